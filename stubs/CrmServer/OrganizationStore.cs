// Stand-in for the CRM 2011 organization's data: entity metadata and records held in memory,
// loaded from a data file (crm-data.xml), with the operations the project sends. Failures throw and
// reach the client as SOAP faults.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using LANTEBEX.CRM.OrionService;

namespace CrmServer
{
    public class OrganizationStore
    {
        readonly List<EntityMetadata> metadata = new List<EntityMetadata>();
        readonly Dictionary<string, List<Entity>> rows = new Dictionary<string, List<Entity>>();
        readonly Dictionary<string, XDocument> customizations = new Dictionary<string, XDocument>(StringComparer.OrdinalIgnoreCase);
        readonly object sync = new object();

        public OrganizationStore(string dataFile)
        {
            XElement data = XElement.Load(dataFile);
            foreach (XElement e in data.Elements("entity"))
                metadata.Add(ReadEntity(e));
            foreach (EntityMetadata m in metadata)
                rows[m.LogicalName] = new List<Entity>();
            foreach (XElement r in data.Elements("row"))
                Create(ReadRow(r));
        }

        #region data file

        static bool Flag(XElement e, string name)
        {
            return (string)e.Attribute(name) != "false";
        }

        static Label Label(string text)
        {
            return text == null ? new Label() : new Label { UserLocalizedLabel = new LocalizedLabel { Label = text } };
        }

        static EntityMetadata ReadEntity(XElement e)
        {
            string name = (string)e.Attribute("name");
            return new EntityMetadata
            {
                MetadataId = Guid.NewGuid(),
                LogicalName = name,
                SchemaName = (string)e.Attribute("schema") ?? name,
                DisplayName = Label((string)e.Attribute("label")),
                ObjectTypeCode = (int)e.Attribute("otc"),
                OwnershipType = (OwnershipTypes)Enum.Parse(typeof(OwnershipTypes), (string)e.Attribute("ownership") ?? "UserOwned"),
                IsCustomEntity = (string)e.Attribute("custom") == "true",
                IsCustomizable = new BooleanManagedProperty { Value = Flag(e, "customizable") },
                IsValidForAdvancedFind = Flag(e, "advancedfind"),
                CanCreateAttributes = new BooleanManagedProperty { Value = Flag(e, "cancreate") },
                CanCreateCharts = new BooleanManagedProperty { Value = Flag(e, "cancreate") },
                CanCreateViews = new BooleanManagedProperty { Value = Flag(e, "cancreate") },
                Attributes = new ObservableCollection<AttributeMetadata>(e.Elements("attribute").Select(ReadAttribute)),
                OneToManyRelationships = new ObservableCollection<OneToManyRelationshipMetadata>(e.Elements("onetomany").Select(r => ReadOneToMany(r, name, true))),
                ManyToOneRelationships = new ObservableCollection<OneToManyRelationshipMetadata>(e.Elements("manytoone").Select(r => ReadOneToMany(r, name, false))),
                ManyToManyRelationships = new ObservableCollection<ManyToManyRelationshipMetadata>(e.Elements("manytomany").Select(r => new ManyToManyRelationshipMetadata
                {
                    MetadataId = Guid.NewGuid(),
                    SchemaName = (string)r.Attribute("schema"),
                    Entity2LogicalName = (string)r.Attribute("entity2"),
                    Entity2IntersectAttribute = (string)r.Attribute("intersect")
                }))
            };
        }

        static OneToManyRelationshipMetadata ReadOneToMany(XElement r, string entity, bool referenced)
        {
            return new OneToManyRelationshipMetadata
            {
                MetadataId = Guid.NewGuid(),
                SchemaName = (string)r.Attribute("schema"),
                ReferencedEntity = referenced ? entity : (string)r.Attribute("entity"),
                ReferencingEntity = referenced ? (string)r.Attribute("entity") : entity,
                ReferencingAttribute = (string)r.Attribute("attribute")
            };
        }

        static double? Double(XElement e, string name)
        {
            return e.Attribute(name) == null ? (double?)null : double.Parse((string)e.Attribute(name), CultureInfo.InvariantCulture);
        }

        static AttributeMetadata ReadAttribute(XElement e)
        {
            AttributeTypeCode type = (AttributeTypeCode)Enum.Parse(typeof(AttributeTypeCode), (string)e.Attribute("type"));
            AttributeMetadata a;
            switch (type)
            {
                case AttributeTypeCode.String:
                    a = new StringAttributeMetadata { MaxLength = (int?)e.Attribute("maxlength") ?? 100, Format = (StringFormat)Enum.Parse(typeof(StringFormat), (string)e.Attribute("format") ?? "Text") };
                    break;
                case AttributeTypeCode.Memo:
                    a = new MemoAttributeMetadata { MaxLength = (int?)e.Attribute("maxlength") ?? 2000 };
                    break;
                case AttributeTypeCode.Integer:
                    a = new IntegerAttributeMetadata { MinValue = (int?)e.Attribute("min") ?? int.MinValue, MaxValue = (int?)e.Attribute("max") ?? int.MaxValue };
                    break;
                case AttributeTypeCode.Decimal:
                    a = new DecimalAttributeMetadata { MinValue = (decimal?)Double(e, "min") ?? 0, MaxValue = (decimal?)Double(e, "max") ?? 1000000000 };
                    break;
                case AttributeTypeCode.Double:
                    a = new DoubleAttributeMetadata { MinValue = Double(e, "min") ?? 0, MaxValue = Double(e, "max") ?? 1000000000 };
                    break;
                case AttributeTypeCode.Money:
                    a = new MoneyAttributeMetadata { MinValue = Double(e, "min") ?? 0, MaxValue = Double(e, "max") ?? 1000000000 };
                    break;
                case AttributeTypeCode.Boolean: a = new BooleanAttributeMetadata(); break;
                case AttributeTypeCode.DateTime: a = new DateTimeAttributeMetadata(); break;
                case AttributeTypeCode.Lookup:
                case AttributeTypeCode.Customer:
                case AttributeTypeCode.Owner: a = new LookupAttributeMetadata(); break;
                case AttributeTypeCode.Picklist: a = new PicklistAttributeMetadata(); break;
                case AttributeTypeCode.State: a = new StateAttributeMetadata(); break;
                case AttributeTypeCode.Status: a = new StatusAttributeMetadata(); break;
                case AttributeTypeCode.EntityName: a = new EntityNameAttributeMetadata(); break;
                case AttributeTypeCode.BigInt: a = new BigIntAttributeMetadata(); break;
                default: a = new AttributeMetadata(); break;
            }
            a.MetadataId = Guid.NewGuid();
            a.LogicalName = (string)e.Attribute("name");
            a.AttributeType = type;
            a.DisplayName = Label((string)e.Attribute("label") ?? a.LogicalName);
            return a;
        }

        /// <summary>
        /// A seed row: &lt;row entity="x" id="guid"&gt; with a child per attribute, its text
        /// converted by the attribute's type; a lookup child carries entity and id attributes and
        /// the referenced record's name as text.
        /// </summary>
        Entity ReadRow(XElement r)
        {
            EntityMetadata m = Metadata((string)r.Attribute("entity"));
            Entity entity = new Entity { LogicalName = m.LogicalName, Id = (Guid?)r.Attribute("id") ?? Guid.NewGuid(), Attributes = new AttributeCollection() };
            foreach (XElement v in r.Elements())
            {
                AttributeMetadata a = Attribute(m, v.Name.LocalName);
                string text = v.Value;
                object value;
                switch (a.AttributeType.Value)
                {
                    case AttributeTypeCode.Integer: value = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case AttributeTypeCode.Boolean: value = bool.Parse(text); break;
                    case AttributeTypeCode.Decimal: value = decimal.Parse(text, CultureInfo.InvariantCulture); break;
                    case AttributeTypeCode.Double: value = double.Parse(text, CultureInfo.InvariantCulture); break;
                    case AttributeTypeCode.Money: value = new Money { Value = decimal.Parse(text, CultureInfo.InvariantCulture) }; break;
                    case AttributeTypeCode.DateTime: value = DateTime.Parse(text, CultureInfo.InvariantCulture); break;
                    case AttributeTypeCode.Uniqueidentifier: value = Guid.Parse(text); break;
                    case AttributeTypeCode.Picklist:
                    case AttributeTypeCode.State:
                    case AttributeTypeCode.Status: value = new OptionSetValue { Value = int.Parse(text, CultureInfo.InvariantCulture) }; break;
                    case AttributeTypeCode.Lookup:
                    case AttributeTypeCode.Customer:
                    case AttributeTypeCode.Owner: value = new EntityReference { LogicalName = (string)v.Attribute("entity"), Id = (Guid)v.Attribute("id"), Name = text }; break;
                    default: value = text; break;
                }
                entity.Attributes.Add(new System.Collections.Generic.KeyValuePair<string, object>(a.LogicalName, value));
            }
            return entity;
        }

        #endregion

        #region metadata

        EntityMetadata Metadata(string logicalName)
        {
            EntityMetadata m = metadata.FirstOrDefault(e => e.LogicalName == logicalName);
            if (m == null)
                throw new InvalidOperationException("Could not find an entity with name " + logicalName + ".");
            return m;
        }

        static AttributeMetadata Attribute(EntityMetadata m, string logicalName)
        {
            AttributeMetadata a = m.Attributes.FirstOrDefault(x => x.LogicalName == logicalName);
            if (a == null)
                throw new InvalidOperationException("'" + m.LogicalName + "' entity doesn't contain attribute with Name = '" + logicalName + "'.");
            return a;
        }

        /// <summary>
        /// A copy holding what the filters ask for, as CRM answers: the entity's own properties
        /// always, the attributes with Attributes, the three relationship lists with Relationships.
        /// </summary>
        static EntityMetadata Filtered(EntityMetadata m, EntityFilters filters)
        {
            bool attributes = (filters & EntityFilters.Attributes) != 0, relationships = (filters & EntityFilters.Relationships) != 0;
            return new EntityMetadata
            {
                MetadataId = m.MetadataId,
                LogicalName = m.LogicalName,
                SchemaName = m.SchemaName,
                DisplayName = m.DisplayName,
                ObjectTypeCode = m.ObjectTypeCode,
                OwnershipType = m.OwnershipType,
                IsCustomEntity = m.IsCustomEntity,
                IsCustomizable = m.IsCustomizable,
                IsValidForAdvancedFind = m.IsValidForAdvancedFind,
                CanCreateAttributes = m.CanCreateAttributes,
                CanCreateCharts = m.CanCreateCharts,
                CanCreateViews = m.CanCreateViews,
                Attributes = attributes ? m.Attributes : null,
                OneToManyRelationships = relationships ? m.OneToManyRelationships : null,
                ManyToOneRelationships = relationships ? m.ManyToOneRelationships : null,
                ManyToManyRelationships = relationships ? m.ManyToManyRelationships : null
            };
        }

        #endregion

        #region records

        /// <summary>The stored rows of an entity, copies, for checks from outside.</summary>
        public List<Entity> Rows(string entityName)
        {
            lock (sync)
                return rows[Metadata(entityName).LogicalName].Select(e => Copy(e, null)).ToList();
        }

        /// <summary>customizations.xml of an imported solution, or null.</summary>
        public XDocument Customizations(string uniqueName)
        {
            lock (sync)
                return customizations.TryGetValue(uniqueName, out XDocument doc) ? new XDocument(doc) : null;
        }

        static string PrimaryId(EntityMetadata m)
        {
            return m.LogicalName + "id";
        }

        Entity Find(string entityName, Guid id)
        {
            Entity row = rows[Metadata(entityName).LogicalName].FirstOrDefault(e => e.Id == id);
            if (row == null)
                throw new InvalidOperationException(entityName + " With Id = " + id + " Does Not Exist");
            return row;
        }

        public Guid Create(Entity entity)
        {
            lock (sync)
            {
                EntityMetadata m = Metadata(entity.LogicalName);
                Guid id = entity.Id;
                if (id == Guid.Empty && entity[PrimaryId(m)] is Guid given)
                    id = given;
                if (id == Guid.Empty)
                    id = Guid.NewGuid();
                if (rows[m.LogicalName].Any(e => e.Id == id))
                    throw new InvalidOperationException("Cannot insert duplicate key.");
                // The row gets only the given attributes and the primary id. CRM also fills system
                // attributes such as createdon, ownerid and statecode on create.
                Entity row = new Entity { LogicalName = m.LogicalName, Id = id, Attributes = new AttributeCollection() };
                Merge(m, row, entity);
                if (m.Attributes.Any(a => a.LogicalName == PrimaryId(m)))
                    row[PrimaryId(m)] = id;
                rows[m.LogicalName].Add(row);
                return id;
            }
        }

        public void Update(Entity entity)
        {
            lock (sync)
            {
                EntityMetadata m = Metadata(entity.LogicalName);
                Merge(m, Find(m.LogicalName, entity.Id), entity);
            }
        }

        /// <summary>Copies the given attributes onto the row; a null value clears the attribute.</summary>
        static void Merge(EntityMetadata m, Entity row, Entity changes)
        {
            foreach (var pair in changes.Attributes ?? new AttributeCollection())
            {
                Attribute(m, pair.Key);
                if (pair.Key == PrimaryId(m))
                    continue;
                var old = row.Attributes.FirstOrDefault(p => p.Key == pair.Key);
                if (old.Key != null)
                    row.Attributes.Remove(old);
                if (pair.Value != null)
                    row.Attributes.Add(pair);
            }
        }

        public void Delete(string entityName, Guid id)
        {
            lock (sync)
                rows[Metadata(entityName).LogicalName].Remove(Find(entityName, id));
        }

        #endregion

        #region queries

        public EntityCollection RetrieveMultiple(QueryBase query)
        {
            lock (sync)
            {
                if (query is FetchExpression fetch)
                    return Fetch(fetch.Query);
                QueryExpression q = query as QueryExpression;
                if (q == null)
                    throw new InvalidOperationException("The query type is not supported.");
                EntityMetadata m = Metadata(q.EntityName);
                var conditions = q.Criteria == null || q.Criteria.Conditions == null ? new List<ConditionExpression>() : q.Criteria.Conditions.ToList();
                var columns = q.ColumnSet == null || q.ColumnSet.AllColumns ? null : (q.ColumnSet.Columns ?? new ObservableCollection<string>()).ToList();
                // The condition's Operator, the filter's FilterOperator and nested Filters are
                // ignored here. Each condition is read as "the value is one of Values" and all of
                // them must hold, so NotEqual or an Or filter give other rows than CRM would.
                // Orders, LinkEntities and PageInfo are ignored too, and every match comes back at
                // once. CRM honours all of these and returns results in pages.
                return Select(m, columns, conditions.Select(c => Tuple.Create(c.AttributeName, (IList<object>)(c.Values ?? new ObservableCollection<object>()).ToList())).ToList());
            }
        }

        /// <summary>
        /// FetchXML: one entity with attribute / all-attributes and and-filters of eq and in
        /// conditions.
        /// </summary>
        EntityCollection Fetch(string fetchXml)
        {
            XElement entity = XElement.Parse(fetchXml).Element("entity");
            if (entity == null)
                throw new InvalidOperationException("The fetch has no entity.");
            EntityMetadata m = Metadata((string)entity.Attribute("name"));
            var columns = entity.Element("all-attributes") != null ? null : entity.Elements("attribute").Select(a => (string)a.Attribute("name")).ToList();
            // Only condition elements directly under the entity's filters are read. The filter
            // type, nested filters, link-entity and order elements are ignored, unlike CRM's
            // FetchXML handling.
            var conditions = entity.Elements("filter").SelectMany(f => f.Elements("condition")).Select(c =>
            {
                string op = (string)c.Attribute("operator");
                // Only eq and in are accepted, and any other operator throws, while CRM's FetchXML
                // supports many more operators.
                if (op != "eq" && op != "in")
                    throw new InvalidOperationException("The condition operator " + op + " is not supported.");
                IList<object> values = c.Attribute("value") != null ? new List<object> { (string)c.Attribute("value") } : c.Elements("value").Select(v => (object)v.Value).ToList();
                return Tuple.Create((string)c.Attribute("attribute"), values);
            }).ToList();
            return Select(m, columns, conditions);
        }

        /// <summary>
        /// The rows for which every condition (attribute, values) holds: the stored value equals
        /// one of the values (Equal is In with one value).
        /// </summary>
        EntityCollection Select(EntityMetadata m, List<string> columns, List<Tuple<string, IList<object>>> conditions)
        {
            foreach (var column in columns ?? new List<string>())
                Attribute(m, column);
            foreach (var c in conditions)
                Attribute(m, c.Item1);
            var found = rows[m.LogicalName].Where(row => conditions.All(c =>
                c.Item2.Any(v => Text(m, c.Item1, v) == Text(m, c.Item1, row[c.Item1]))));
            return new EntityCollection { Entities = new ObservableCollection<Entity>(found.Select(row => Copy(row, columns == null ? null : columns.Concat(new[] { PrimaryId(m) }).ToList()))) };
        }

        /// <summary>
        /// A value as compared by conditions: option sets by number, lookups by id, entity names
        /// also by object type code, text without case.
        /// </summary>
        string Text(EntityMetadata m, string attribute, object value)
        {
            if (value == null)
                return null;
            if (value is OptionSetValue o)
                value = o.Value;
            else if (value is EntityReference r)
                value = r.Id;
            else if (value is Money money)
                value = money.Value;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim('{', '}').ToLowerInvariant();
            if (Attribute(m, attribute).AttributeType == AttributeTypeCode.EntityName && int.TryParse(text, out int code))
                text = metadata.Where(e => e.ObjectTypeCode == code).Select(e => e.LogicalName).FirstOrDefault() ?? text;
            return text;
        }

        static Entity Copy(Entity row, List<string> columns)
        {
            Entity copy = new Entity { LogicalName = row.LogicalName, Id = row.Id, Attributes = new AttributeCollection() };
            foreach (var pair in row.Attributes)
                if (columns == null || columns.Contains(pair.Key))
                    copy.Attributes.Add(pair);
            return copy;
        }

        #endregion

        #region requests

        public OrganizationResponse Execute(OrganizationRequest request)
        {
            ParameterCollection p = request.Parameters ?? new ParameterCollection();
            ParameterCollection results = new ParameterCollection();
            lock (sync)
            {
                // Only these four requests are handled, and any other request name throws. CRM's
                // organization service accepts many more, such as PublishAllXml.
                switch (request.RequestName)
                {
                    case "RetrieveAllEntities":
                        results.SetItem("EntityMetadata", new ObservableCollection<EntityMetadata>(metadata.Select(m => Filtered(m, (EntityFilters)p.GetItem("EntityFilters")))));
                        break;
                    case "RetrieveEntity":
                        results.SetItem("EntityMetadata", Filtered(Metadata((string)p.GetItem("LogicalName")), (EntityFilters)p.GetItem("EntityFilters")));
                        break;
                    case "RetrieveMultiple":
                        results.SetItem("EntityCollection", RetrieveMultiple((QueryBase)p.GetItem("Query")));
                        break;
                    case "ImportSolution":
                        ImportSolution(p.GetItem("CustomizationFile") as byte[]);
                        break;
                    default:
                        throw new InvalidOperationException("The request " + request.RequestName + " is not supported.");
                }
            }
            return new OrganizationResponse { ResponseName = request.RequestName, Results = results };
        }

        /// <summary>
        /// Unzips the package, reads solution.xml's UniqueName and customizations.xml, checks that
        /// each customized entity exists, then creates or updates the solution record and keeps its
        /// customizations.
        /// </summary>
        void ImportSolution(byte[] file)
        {
            XDocument solution, custom;
            try
            {
                // A missing entry makes GetEntry return null and Open throw, so any of the three
                // files being absent, or unreadable XML, ends in the single error below.
                using (ZipArchive zip = new ZipArchive(new MemoryStream(file ?? new byte[0]), ZipArchiveMode.Read))
                {
                    solution = XDocument.Load(zip.GetEntry("solution.xml").Open());
                    custom = XDocument.Load(zip.GetEntry("customizations.xml").Open());
                    XDocument.Load(zip.GetEntry("[Content_Types].xml").Open());
                }
            }
            catch (Exception)
            {
                throw new InvalidOperationException("The import file is invalid: a solution package needs solution.xml, customizations.xml and [Content_Types].xml.");
            }
            XElement manifest = solution.Descendants("SolutionManifest").FirstOrDefault();
            string uniqueName = manifest == null ? null : (string)manifest.Element("UniqueName");
            if (string.IsNullOrWhiteSpace(uniqueName))
                throw new InvalidOperationException("The import file is invalid: solution.xml has no UniqueName.");
            foreach (XElement name in custom.Descendants("Entity").Select(e => e.Element("Name")).Where(n => n != null))
                if (!metadata.Any(m => string.Equals(m.LogicalName, name.Value, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("The import failed: entity " + name.Value + " does not exist.");

            Entity record = rows["solution"].FirstOrDefault(e => string.Equals(e["uniquename"] as string, uniqueName, StringComparison.OrdinalIgnoreCase));
            Entity values = new Entity { LogicalName = "solution", Attributes = new AttributeCollection() };
            values["uniquename"] = uniqueName;
            values["friendlyname"] = (string)manifest.Descendants("LocalizedName").Attributes("description").FirstOrDefault() ?? uniqueName;
            // The stored version is the root element's version attribute. CRM takes a solution's
            // version from the Version element in SolutionManifest.
            values["version"] = (string)solution.Root.Attribute("version");
            // Only a solution row is written and customizations.xml is kept. Nothing in it is
            // applied to the metadata, whereas CRM applies the imported solution's components.
            if (record == null)
                Create(values);
            else
            {
                values.Id = record.Id;
                Update(values);
            }
            customizations[uniqueName] = custom;
        }

        #endregion
    }
}
