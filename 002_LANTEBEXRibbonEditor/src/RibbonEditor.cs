/*
 * Builds a CRM solution zip from three embedded XML templates, adding a root component and ribbon
 * definitions (display and enable rules, command definitions, custom actions) for each requested
 * entity. Export returns the zip bytes, while the Import overloads send them to the Organization
 * service as an ImportSolution request. Import first sets up a basic HTTP binding to the service
 * endpoint under the given server URL. When any entity asks for main-grid or sub-grid buttons,
 * Import then queries for a solution with a fixed unique name and deletes the first match before
 * building the package. These steps run as a chain of asynchronous callbacks: the list overload's
 * ribbons travel as the call's user state, while the array overload's arguments wait in private
 * fields, so a null user state selects the array path; the final ExecuteCompleted result goes
 * straight to the delegate held in Response.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Xml.Linq;
using LANTEBEX.CRM.OrionService;
using CRMService = LANTEBEX.CRM.OrionService;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;

namespace LANTEBEX.RibbonEditor
{
    public class RibbonEditor : INotifyPropertyChanged
    {
        /// <summary>
        /// Delegate that receives the ImportSolution completion. Each ImportSol call overwrites it
        /// with its res argument, and it must be set by the time ExecuteCompleted fires, since
        /// service_ExecuteCompleted invokes it directly.
        /// </summary>
        public RequestCompletedDel Response { get { return response; } set { response = value; } }
        /// <summary>
        /// Wraps the service field. Import assigns a fresh client on every call, and
        /// getexistingsolution and the callbacks reach that same client through the field.
        /// </summary>
        public OrganizationServiceClient Service { get { return service; } set { service = value; } }
        #region Variables
        OrganizationServiceClient service;
        /// <summary>
        /// Solution name kept for the callbacks, which build the package only after the lookup or
        /// delete has finished.
        /// </summary>
        String solname = "";
        RequestCompletedDel response;
        /// <summary>
        /// Selects the alternate manifest attributes in ImportSol and Export. It is set only by the
        /// list Import and by Export, so the array Import runs with whatever value an earlier call
        /// on this instance left, which is false for a new instance.
        /// </summary>
        bool isNewCRM;
        /// <summary>
        /// These arrays hold the array Import's arguments so that service_RetrieveMultipleCompleted
        /// and service_DeleteCompleted can pass them on to the array ImportSol; the async user
        /// state is null on that path and carries none of them.
        /// </summary>
        string[] ename;
        string[] lname;
        XElement[] cusacti;
        XElement[] comndefi;
        XElement[] enarle;
        XElement[] disrle;
        bool[] maigri;
        bool[] subgri;
        /// <summary>
        /// Delegate handed to ImportSol by the callbacks; ImportSol then copies it into Response.
        /// </summary>
        RequestCompletedDel resptoreturn;
        /// <summary>
        /// Server URL forwarded to ImportSol by the callbacks.
        /// </summary>
        Uri servurl;
        #endregion
        #region Import

        /// <summary>
        /// Array form of the entry point. Entityname[i], LogicalName[i], Maingrid[i] and Subgrid[i]
        /// describe one entity. The XElement arrays are shared templates, and ImportSol picks
        /// elements from them per entity by their Id attribute.
        /// </summary>
        public void Import(string SolutionName, string[] Entityname, string[] LogicalName, XElement[] CustomAction, XElement[] CommandDefinition, XElement[] EnableRule, XElement[] DisplayRule, bool[] Maingrid, bool[] Subgrid, RequestCompletedDel res, Uri serverurl)
        {
            //Variable for Solution and Entity
            solname = SolutionName;
            ename = Entityname;
            lname = LogicalName;
            cusacti = CustomAction;
            comndefi = CommandDefinition;
            enarle = EnableRule;
            disrle = DisplayRule;
            maigri = Maingrid;
            subgri = Subgrid;
            resptoreturn = res;
            servurl = serverurl;

            //Prepare Service

            BasicHttpBinding serBinding = new BasicHttpBinding(serverurl.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly);
            // The solution zip travels inside the message as a byte array, so the receive and
            // buffer limits are raised to the maximum. Both are set to the same value, as buffered
            // transfer requires.
            serBinding.MaxReceivedMessageSize = Int32.MaxValue;
            serBinding.MaxBufferSize = Int32.MaxValue;
            // Ten minutes for every phase lets a long-running ImportSolution call finish instead
            // of hitting the binding's default timeouts.
            serBinding.SendTimeout = TimeSpan.FromMinutes(10);
            serBinding.CloseTimeout = TimeSpan.FromMinutes(10);
            serBinding.OpenTimeout = TimeSpan.FromMinutes(10);
            serBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            // The Organization service path is appended to the string form of serverurl.
            Uri EndpointUrl = new Uri(serverurl + "/XRMServices/2011/Organization.svc/web");
            Service = new OrganizationServiceClient(serBinding, new EndpointAddress(EndpointUrl));

            // A deletion pass is needed only when at least one entity asks for main-grid or
            // sub-grid buttons. With every flag false, the package is imported without looking up
            // or removing any existing solution.
            bool delexistingsol = false;
            // Subgrid is read at the same index i, so it must be at least as long as Maingrid. The
            // loop keeps going after the first true flag, but the result is the same.
            for (int i = 0; i < Maingrid.Length; i++)
            {
                if (Maingrid[i] || Subgrid[i])
                {
                    delexistingsol = true;
                }
            }

            // Both branches end in ImportSol. The lookup branch reaches it through the async
            // handlers, which use the fields saved above.
            if (delexistingsol)
                getexistingsolution();
            else
                ImportSol(SolutionName, Entityname, LogicalName, CustomAction, CommandDefinition, EnableRule, DisplayRule, Maingrid, Subgrid, res, serverurl);
        }

        /// <summary>
        /// List form of the entry point. Each EntityRibbon carries its own rules, commands and
        /// custom actions, so ImportSol adds them all without filtering by Id. newCRM is stored in
        /// isNewCRM for ImportSol to read later.
        /// </summary>
        public void Import(string SolutionName, List<EntityRibbon> EntityRibbons, RequestCompletedDel res, Uri serverurl, bool newCRM)
        {
            isNewCRM = newCRM;
            //Variable for Solution and Entity
            solname = SolutionName;
            resptoreturn = res;
            servurl = serverurl;

            //Prepare Service
            BasicHttpBinding serBinding = new BasicHttpBinding(serverurl.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly);
            serBinding.MaxReceivedMessageSize = Int32.MaxValue;
            serBinding.MaxBufferSize = Int32.MaxValue;
            serBinding.SendTimeout = TimeSpan.FromMinutes(10);
            serBinding.CloseTimeout = TimeSpan.FromMinutes(10);
            serBinding.OpenTimeout = TimeSpan.FromMinutes(10);
            serBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
            Uri EndpointUrl = new Uri(serverurl + "/XRMServices/2011/Organization.svc/web");
            Service = new OrganizationServiceClient(serBinding, new EndpointAddress(EndpointUrl));
            bool delexistingsol = false;
            // Example: ribbons with flags (false, false) and (true, false) give a count of 1, so
            // the existing solution is looked up and deleted before the import.
            delexistingsol = EntityRibbons.Count(er => er.Maingrid || er.Subgrid) > 0;

            if (delexistingsol)
                getexistingsolution(EntityRibbons);
            else
                ImportSol(SolutionName, EntityRibbons, res, serverurl);
        }

        /// <summary>
        /// Queries solution records whose uniquename equals a fixed value, not the SolutionName
        /// passed to Import. No user state is passed, so the completion arrives with UserState null
        /// and the handler resumes with the array overload.
        /// </summary>
        public void getexistingsolution()
        {
            QueryExpression query = new QueryExpression
            {
                EntityName = "solution",
                ColumnSet = new ColumnSet { AllColumns = true },
                Criteria = new FilterExpression
                   {
                       Conditions = new ObservableCollection<ConditionExpression>
                       {
                           new ConditionExpression
                           {
                               AttributeName = "uniquename",
                               Operator = ConditionOperator.Equal,
                               Values = new ObservableCollection<object>{"SGRibbonSolution"}
                           }
                       }
                   }
            };
            service.RetrieveMultipleAsync(query);
            // The handler is attached right after the call and detaches itself when it runs.
            // Delegates compare by target and method, so the fresh delegate in the handler removes
            // this one, and a later lookup on the same client does not run ImportSol twice.
            service.RetrieveMultipleCompleted += new EventHandler<RetrieveMultipleCompletedEventArgs>(service_RetrieveMultipleCompleted);
        }

        /// <summary>
        /// Same query as the parameterless version, but the ribbon list rides along as the async
        /// user state, so the handlers know to call the list ImportSol with it.
        /// </summary>
        public void getexistingsolution(List<EntityRibbon> EntityRibbons)
        {

            QueryExpression query = new QueryExpression
            {
                EntityName = "solution",
                ColumnSet = new ColumnSet { AllColumns = true },
                Criteria = new FilterExpression
                {
                    Conditions = new ObservableCollection<ConditionExpression>
                       {
                           new ConditionExpression
                           {
                               AttributeName = "uniquename",
                               Operator = ConditionOperator.Equal,
                               Values = new ObservableCollection<object>{"SGRibbonSolution"}
                           }
                       }
                }
            };
            service.RetrieveMultipleAsync(query, EntityRibbons);
            service.RetrieveMultipleCompleted += new EventHandler<RetrieveMultipleCompletedEventArgs>(service_RetrieveMultipleCompleted);
        }

        /// <summary>
        /// Chooses between deleting the solution that was found and importing straight away. If the
        /// query failed, reading e.Result throws the stored error instead of returning entities.
        /// </summary>
        private void service_RetrieveMultipleCompleted(object sender, RetrieveMultipleCompletedEventArgs e)
        {
            service.RetrieveMultipleCompleted -= new EventHandler<RetrieveMultipleCompletedEventArgs>(service_RetrieveMultipleCompleted);
            bool noExistingSolution = e.Result.Entities.Count == 0;
            if (!noExistingSolution)
            {// delete Existing solution
                // Only the first match is deleted.
                // The user state is passed on unchanged so DeleteCompleted can choose the same
                // import overload.
                service.DeleteAsync("solution", e.Result.Entities[0].Id, e.UserState);//solution as' name of entity
                service.DeleteCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(service_DeleteCompleted);
            }
            else if (e.UserState == null)
                ImportSol(solname, ename, lname, cusacti, comndefi, enarle, disrle, maigri, subgri, resptoreturn, servurl);
            else if (e.UserState != null && e.UserState.GetType() == typeof(List<EntityRibbon>))
                ImportSol(solname, (List<EntityRibbon>)e.UserState, resptoreturn, servurl);
        }

        /// <summary>
        /// Runs once the delete has finished and continues with the same overload choice as the
        /// retrieve handler. The import goes ahead whether or not e.Error reports a failed delete.
        /// </summary>
        private void service_DeleteCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Detached first, for the same reason as the retrieve handler, so each delete leads to
            // exactly one import.
            service.DeleteCompleted -= new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(service_DeleteCompleted);
            if (e.UserState == null)
                ImportSol(solname, ename, lname, cusacti, comndefi, enarle, disrle, maigri, subgri, resptoreturn, servurl);
            else if (e.UserState != null && e.UserState.GetType() == typeof(List<EntityRibbon>))
                ImportSol(solname, (List<EntityRibbon>)e.UserState, resptoreturn, servurl);
        }


        //Import Solution
        public void ImportSol(string SolutionName, List<EntityRibbon> EntityRibbons, RequestCompletedDel res, Uri serverurl)
        {
            // Stores the delegate that service_ExecuteCompleted will call. Each ImportSol call
            // replaces it.
            Response = res;
            // The zip is written into memory, and its bytes become the CustomizationFile parameter
            // of the request below.
            System.IO.MemoryStream output = new MemoryStream();
            using (ZipOutputStream zipStream = new ZipOutputStream(output))
            {

                // Loads the template from the application package by its component path. Each call
                // loads a fresh copy, so changes made for one package never carry over into the
                // next.
                XDocument solutionxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/solution.xml");

                // With isNewCRM, the root's version attribute is replaced, minimumversion is
                // dropped and SolutionPackageVersion is added. The template must have a version
                // attribute, or FirstOrDefault returns null and setting Value throws.
                if (isNewCRM)
                {
                    solutionxml.Root.Attributes("version").FirstOrDefault().Value = "6.0.0002.0051";
                    solutionxml.Root.Attributes("minimumversion").Remove();
                    solutionxml.Root.Add(new XAttribute("SolutionPackageVersion","6.0"));
                }
                // The content-types template is copied into the zip unchanged.
                XDocument contenttypesxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/[Content_Types].xml");
                XDocument customizationsxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/customizations.xml");

                // The template must contain a SolutionManifest element, since every later step
                // writes into it.
                var solutionManifest = solutionxml.Descendants("SolutionManifest").FirstOrDefault();
                // Only a direct LocalizedName child is looked for. When there is none, a
                // LocalizedNames block is inserted whose single LocalizedName has SolutionName as
                // its description and languagecode 1033.
                var localnames = solutionManifest.Element("LocalizedName");

                // SolutionName is put into the markup as is, so a double quote, ampersand or angle
                // bracket in it makes XElement.Parse throw.
                if (localnames == null)
                    solutionManifest.AddFirst(XElement.Parse(string.Format("<LocalizedNames><LocalizedName description=\"{0}\" languagecode=\"1033\" /></LocalizedNames>", SolutionName)));
                // UniqueName is also added at the front, so when both are inserted the manifest
                // starts with UniqueName followed by LocalizedNames.
                var uniquename = solutionManifest.Element("UniqueName");
                if (uniquename == null)
                    solutionManifest.AddFirst(XElement.Parse(string.Format(" <UniqueName>{0}</UniqueName>", SolutionName)));

                var entityIndex = 0;

                // Entries that are null, or whose LogicalName is null or empty, are skipped
                // entirely and contribute nothing to either document.
                foreach (var entityRibbon in EntityRibbons)
                {
                    if (entityRibbon != null && entityRibbon.LogicalName != "" && entityRibbon.LogicalName != null)
                    {
                        #region root comp
                        // RootComponents must already exist in the template. Each entity adds a
                        // type 1 root component at the front, so entities a then b leave the list
                        // reading b, a.
                        var rootcomp = solutionManifest.Element("RootComponents");
                        rootcomp.AddFirst(XElement.Parse(string.Format("<RootComponent schemaName=\"{0}\" type=\"1\" />", entityRibbon.LogicalName)));
                        #endregion

                        #region Customization

                        // Descendants finds Entities at any depth in customizations.xml, and only
                        // the first one is used.
                        var entities = customizationsxml.Descendants("Entities").FirstOrDefault();
                        if (entities == null)
                        {
                            customizationsxml.AddFirst(new XElement("Entities"));
                            entities = customizationsxml.Element("Entities");
                        }

                        // The match lowercases the template's Name but not EntityName, so
                        // EntityName must be lowercase: a template Name of Account matches account
                        // but not Account. Every Entity in the template needs a Name child.
                        var enti = entities.Descendants("Entity").FirstOrDefault(obj => obj.Element("Name").Value.ToLower() == entityRibbon.EntityName);
                        if (enti == null)
                        {
                            // New entities go first, so the first Entity is the one just added.
                            entities.AddFirst(XElement.Parse(string.Format("<Entity><Name LocalizedName=\"{0}\" OriginalName=\"{0}\">{0}</Name><ObjectTypeCode>1</ObjectTypeCode><RibbonDiffXml></RibbonDiffXml></Entity>", entityRibbon.EntityName)));
                            enti = entities.Element("Entity");
                        }

                        // A matched template Entity must contain a RibbonDiffXml element, because
                        // every section below is added to it.
                        var ribbondifferences = enti.Descendants("RibbonDiffXml").FirstOrDefault();

                        #region Rules

                        // The rule sections are built only when the ribbon has at least one enable
                        // or display rule. With only enable rules, an empty DisplayRules element
                        // is still created.
                        if ((entityRibbon.EnableRule != null && entityRibbon.EnableRule.Count() > 0) || (entityRibbon.DisplayRule != null && entityRibbon.DisplayRule.Count() > 0))
                        {
                            var rules = ribbondifferences.Element("RuleDefinitions");
                            if (rules == null)
                            {
                                // A new RuleDefinitions gets a TabDisplayRules child so that
                                // LastNode is not null when DisplayRules is appended. For the same
                                // reason, an existing RuleDefinitions must already hold at least
                                // one node.
                                ribbondifferences.AddFirst(new XElement("RuleDefinitions"));
                                rules = ribbondifferences.Element("RuleDefinitions");
                                rules.AddFirst(new XElement("TabDisplayRules"));
                            }

                            var disru = rules.Element("DisplayRules");
                            if (disru == null)
                            {
                                // Appending after the last node gives a fresh RuleDefinitions the
                                // order TabDisplayRules, DisplayRules, EnableRules.
                                rules.LastNode.AddAfterSelf(new XElement("DisplayRules"));
                                disru = rules.Element("DisplayRules");
                            }
                            if (entityRibbon.DisplayRule != null && entityRibbon.DisplayRule.Count() > 0)
                            {
                                foreach (var displayrule in entityRibbon.DisplayRule)
                                {
                                    // Each rule goes first, so rules A, B, C end up as C, B, A. An
                                    // element that already has a parent is copied by AddFirst
                                    // rather than moved.
                                    disru.AddFirst(displayrule);
                                }
                            }

                            var enru = rules.Element("EnableRules");
                            if (enru == null)
                            {
                                rules.LastNode.AddAfterSelf(new XElement("EnableRules"));
                                enru = rules.Element("EnableRules");
                            }


                            if (entityRibbon.EnableRule != null && entityRibbon.EnableRule.Count() > 0)
                            {
                                foreach (var enablerule in entityRibbon.EnableRule)
                                {
                                    // Enable rules use the same front insertion, so they also
                                    // appear in reverse order.
                                    enru.AddFirst(enablerule);
                                }
                            }

                        }
                        #endregion
                        #region Ribbon Command defintion
                        // CommandDefinitions and then CustomActions are each placed first in
                        // RibbonDiffXml. On a RibbonDiffXml that started empty and received rules,
                        // the result reads CustomActions, CommandDefinitions, RuleDefinitions.
                        var ribcomm = ribbondifferences.Element("CommandDefinitions");
                        if (ribcomm == null)
                        {
                            ribbondifferences.AddFirst(new XElement("CommandDefinitions"));
                            ribcomm = ribbondifferences.Element("CommandDefinitions");
                        }

                        // Unlike the rule lists, CommandDefinition and CustomAction are not tested
                        // for null, so both must be set, though either may be empty.
                        if (entityRibbon.CommandDefinition.Count() > 0)
                        {
                            foreach (var commandDef in entityRibbon.CommandDefinition)
                            {
                                ribcomm.AddFirst(commandDef);
                            }
                        }
                        #endregion
                        #region Ribbon Custom action
                        var cusact = ribbondifferences.Element("CustomActions");
                        if (cusact == null)
                        {
                            ribbondifferences.AddFirst(new XElement("CustomActions"));
                            cusact = ribbondifferences.Element("CustomActions");
                        }

                        if (entityRibbon.CustomAction.Count() > 0)
                        {
                            foreach (var customact in entityRibbon.CustomAction)
                            {
                                // The custom action is turned into text and used as a format
                                // string with LogicalName as {0}, so an Id of btn.{0} for contact
                                // becomes btn.contact. Any other literal brace must be doubled, or
                                // string.Format throws FormatException.
                                var cusactionxml = customact.ToString();
                                XElement cusactcheck = XElement.Parse(string.Format(cusactionxml, entityRibbon.LogicalName));
                                cusact.AddFirst(cusactcheck);
                            }
                        }
                        #endregion
                        #endregion
                    }
                    entityIndex++;
                }

                // Each template is written as the UTF-8 bytes of XDocument.ToString(), which is
                // indented and has no XML declaration. The entry names are the fixed file names of
                // the package.
                zipStream.PutNextEntry(new ZipEntry("solution.xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(solutionxml.ToString()), 0, Encoding.UTF8.GetBytes(solutionxml.ToString()).Length);
                zipStream.PutNextEntry(new ZipEntry("[Content_Types].xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(contenttypesxml.ToString()), 0, Encoding.UTF8.GetBytes(contenttypesxml.ToString()).Length);
                zipStream.PutNextEntry(new ZipEntry("customizations.xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(customizationsxml.ToString()), 0, Encoding.UTF8.GetBytes(customizationsxml.ToString()).Length);
                byte[] data = new byte[output.Length];
                // Finish writes the zip's central directory, so the memory stream holds a complete
                // archive before its bytes are taken.
                zipStream.Finish();
                output.Read(data, 0, data.Length);
                output.Position = 0;
            }
            // output.ToArray() below is called after the using block. MemoryStream.ToArray still
            // returns the contents after the stream has been closed, which disposing the zip
            // stream may do.
            OrganizationRequest request = new OrganizationRequest();
            request.RequestName = "ImportSolution";

            request.Parameters = new ParameterCollection();
            // The whole zip is sent as one byte array, which is why the binding's message size
            // limits were raised.
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("CustomizationFile", output.ToArray()));
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("ImportJobId", Guid.Empty));
            // The import does not publish workflows and does not overwrite existing unmanaged
            // customizations.
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("PublishWorkflows", false));
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("OverwriteUnmanagedCustomizations", false));
            // Completion is reported through service_ExecuteCompleted, which forwards it to
            // Response.
            Service.ExecuteAsync(request);
            Service.ExecuteCompleted += new EventHandler<ExecuteCompletedEventArgs>(service_ExecuteCompleted);
        }

        /// <summary>
        /// Array form of the build. Every entity is checked against the same CustomAction,
        /// CommandDefinition, EnableRule and DisplayRule arrays, and only elements whose Id matches
        /// that entity's main-grid or sub-grid names are added. LogicalName, Maingrid and Subgrid
        /// are all read at entityIndex, so each must be at least as long as Entityname.
        /// </summary>
        public void ImportSol(string SolutionName, string[] Entityname, string[] LogicalName, XElement[] CustomAction, XElement[] CommandDefinition, XElement[] EnableRule, XElement[] DisplayRule, bool[] Maingrid, bool[] Subgrid, RequestCompletedDel res, Uri serverurl)
        {
            Response = res;
            System.IO.MemoryStream output = new MemoryStream();
            using (ZipOutputStream zipStream = new ZipOutputStream(output))
            {

                XDocument solutionxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/solution.xml");

                // The isNewCRM strings here differ from those used by the list overload and by
                // Export: version and SolutionPackageVersion take the 6.1 values.
                if (isNewCRM)
                {
                    solutionxml.Root.Attributes("version").FirstOrDefault().Value = "6.1.0001.1847";
                    solutionxml.Root.Attributes("minimumversion").Remove();
                    solutionxml.Root.Add(new XAttribute("SolutionPackageVersion", "6.1"));
                }
                XDocument contenttypesxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/[Content_Types].xml");
                XDocument customizationsxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/customizations.xml");

                var solutionManifest = solutionxml.Descendants("SolutionManifest").FirstOrDefault();
                var localnames = solutionManifest.Element("LocalizedName");

                if (localnames == null)
                    solutionManifest.AddFirst(XElement.Parse(string.Format("<LocalizedNames><LocalizedName description=\"{0}\" languagecode=\"1033\" /></LocalizedNames>", SolutionName)));
                var uniquename = solutionManifest.Element("UniqueName");
                if (uniquename == null)
                    solutionManifest.AddFirst(XElement.Parse(string.Format(" <UniqueName>{0}</UniqueName>", SolutionName)));

                int entityIndex = 0;
                foreach (var entityname in Entityname)
                {
                    // Null names are skipped, but entityIndex still advances below, so
                    // LogicalName[i] and the flags stay paired with Entityname[i].
                    if (entityname != null)
                    {


                        #region root comp
                        var rootcomp = solutionManifest.Element("RootComponents");
                        // Unlike the list overload, a null or empty LogicalName is not skipped
                        // here. Either one becomes an empty schemaName.
                        rootcomp.AddFirst(XElement.Parse(string.Format("<RootComponent schemaName=\"{0}\" type=\"1\" />", LogicalName[entityIndex])));
                        #endregion

                        #region Customization

                        var entities = customizationsxml.Descendants("Entities").FirstOrDefault();
                        if (entities == null)
                        {
                            customizationsxml.AddFirst(new XElement("Entities"));
                            entities = customizationsxml.Element("Entities");
                        }

                        // Same lowercase match as in the list overload, here against entityname,
                        // so entityname must be lowercase to reuse a template Entity.
                        var enti = entities.Descendants("Entity").FirstOrDefault(obj => obj.Element("Name").Value.ToLower() == entityname);
                        if (enti == null)
                        {
                            entities.AddFirst(XElement.Parse(string.Format("<Entity><Name LocalizedName=\"{0}\" OriginalName=\"{0}\">{0}</Name><ObjectTypeCode>1</ObjectTypeCode><RibbonDiffXml></RibbonDiffXml></Entity>", entityname)));
                            enti = entities.Element("Entity");
                        }

                        var ribbondifferences = enti.Descendants("RibbonDiffXml").FirstOrDefault();

                        #region Rules

                        // The test looks at the shared arrays, not at the flags. An entity with
                        // both flags false therefore still gets empty RuleDefinitions,
                        // DisplayRules and EnableRules sections whenever any rule array is
                        // non-empty.
                        if ((EnableRule != null && EnableRule.Count() > 0) || (DisplayRule != null && DisplayRule.Count() > 0))
                        {
                            var rules = ribbondifferences.Element("RuleDefinitions");
                            if (rules == null)
                            {
                                ribbondifferences.AddFirst(new XElement("RuleDefinitions"));
                                rules = ribbondifferences.Element("RuleDefinitions");
                                rules.AddFirst(new XElement("TabDisplayRules"));
                            }

                            var disru = rules.Element("DisplayRules");
                            if (disru == null)
                            {
                                rules.LastNode.AddAfterSelf(new XElement("DisplayRules"));
                                disru = rules.Element("DisplayRules");
                            }
                            if (DisplayRule != null && DisplayRule.Count() > 0)
                            {
                                foreach (var displayrule in DisplayRule)
                                {
                                    // Every display rule needs an Id attribute, or .Value throws.
                                    // With both flags true, the main-grid and the sub-grid display
                                    // rules are both added.
                                    var valuedisply = displayrule.Attribute("Id").Value;
                                    if (Maingrid[entityIndex])
                                    {
                                        if (valuedisply == "SGridDisableGridbtnDR")
                                        {
                                            // The same rule element can be picked for several
                                            // entities. After the first entity it has a parent, so
                                            // later AddFirst calls insert a copy and leave the
                                            // earlier entity's rule in place.
                                            disru.AddFirst(displayrule);
                                        }
                                    }
                                    if (Subgrid[entityIndex])
                                    {

                                        if (valuedisply == "SGridsgDisableGridbtnDR")
                                        {
                                            disru.AddFirst(displayrule);
                                        }
                                    }

                                }

                            }
                            var enru = rules.Element("EnableRules");
                            if (enru == null)
                            {
                                rules.LastNode.AddAfterSelf(new XElement("EnableRules"));
                                enru = rules.Element("EnableRules");
                            }

                            if (EnableRule != null && EnableRule.Count() > 0)
                            {
                                foreach (var enablerule in EnableRule)
                                {

                                    // An enable rule whose Id matches neither grid name is never
                                    // added, whatever the flags.
                                    var valueenable = enablerule.Attribute("Id").Value;
                                    if (Maingrid[entityIndex])
                                    {

                                        if (valueenable == "enablebtngrid")
                                        {
                                            enru.AddFirst(enablerule);
                                        }
                                    }
                                    if (Subgrid[entityIndex])
                                    {

                                        if (valueenable == "sgenablebtngrid")
                                        {
                                            enru.AddFirst(enablerule);
                                        }
                                    }
                                }
                            }

                        }
                        #endregion
                        #region Ribbon Command defintion
                        var ribcomm = ribbondifferences.Element("CommandDefinitions");
                        if (ribcomm == null)
                        {
                            ribbondifferences.AddFirst(new XElement("CommandDefinitions"));
                            ribcomm = ribbondifferences.Element("CommandDefinitions");
                        }

                        // CommandDefinition must be non-null. Each flag admits three command Ids,
                        // so with both flags true up to six definitions are added for the entity.
                        if (CommandDefinition.Count() > 0)
                        {
                            foreach (var commandDef in CommandDefinition)
                            {
                                var valuecomm = commandDef.Attribute("Id").Value;
                                if (Maingrid[entityIndex])
                                {
                                    if (valuecomm == "btnExport.Grid.Command" || valuecomm == "btnExport.Grid.Query" || valuecomm == "addnewrowbtn.Grid.Command")
                                    {
                                        ribcomm.AddFirst(commandDef);
                                    }
                                }
                                if (Subgrid[entityIndex])
                                {
                                    if (valuecomm == "sgbtnExport.Grid.Command" || valuecomm == "sgbtnExport.Grid.Query" || valuecomm == "sgaddnewrowbtn.Grid.Command")
                                    {
                                        ribcomm.AddFirst(commandDef);
                                    }
                                }
                            }
                        }
                        #endregion
                        #region Ribbon Custom action
                        var cusact = ribbondifferences.Element("CustomActions");
                        if (cusact == null)
                        {
                            ribbondifferences.AddFirst(new XElement("CustomActions"));
                            cusact = ribbondifferences.Element("CustomActions");
                        }

                        if (CustomAction.Count() > 0)
                        {
                            foreach (var customact in CustomAction)
                            {
                                // Custom actions also need an Id. The matching ones are formatted
                                // and parsed for each entity, so every entity gets its own new
                                // element carrying its own logical name.
                                var valueca = customact.Attribute("Id").Value;
                                if (Maingrid[entityIndex])
                                {
                                    if (valueca == "ProjectTemplateExport" || valueca == "AddnewRowTempalte")
                                    {
                                        var cusactionxml = customact.ToString();
                                        // LogicalName[entityIndex] fills {0}; the same brace
                                        // rule as in the list overload applies.
                                        XElement cusactcheck = XElement.Parse(string.Format(cusactionxml, LogicalName[entityIndex]));
                                        cusact.AddFirst(cusactcheck);
                                    }
                                }
                                if (Subgrid[entityIndex])
                                {
                                    if (valueca == "sgProjectTemplateExport" || valueca == "sgAddnewRowTempalte")
                                    {
                                        var cusactionxml = customact.ToString();
                                        XElement cusactcheck = XElement.Parse(string.Format(cusactionxml, LogicalName[entityIndex]));
                                        cusact.AddFirst(cusactcheck);
                                    }
                                }
                            }
                        }
                        #endregion
                        #endregion

                    }
                    entityIndex++;
                }

                zipStream.PutNextEntry(new ZipEntry("solution.xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(solutionxml.ToString()), 0, Encoding.UTF8.GetBytes(solutionxml.ToString()).Length);
                zipStream.PutNextEntry(new ZipEntry("[Content_Types].xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(contenttypesxml.ToString()), 0, Encoding.UTF8.GetBytes(contenttypesxml.ToString()).Length);
                zipStream.PutNextEntry(new ZipEntry("customizations.xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(customizationsxml.ToString()), 0, Encoding.UTF8.GetBytes(customizationsxml.ToString()).Length);
                byte[] data = new byte[output.Length];
                zipStream.Finish();
                output.Read(data, 0, data.Length);
                output.Position = 0;
            }
            OrganizationRequest request = new OrganizationRequest();
            request.RequestName = "ImportSolution";

            request.Parameters = new ParameterCollection();
            // The parameters match the list overload, so both paths import the package with the
            // same options.
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("CustomizationFile", output.ToArray()));
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("ImportJobId", Guid.Empty));
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("PublishWorkflows", false));
            request.Parameters.Add(new CRMService.KeyValuePair<string, object>("OverwriteUnmanagedCustomizations", false));
            Service.ExecuteAsync(request);
            Service.ExecuteCompleted += new EventHandler<ExecuteCompletedEventArgs>(service_ExecuteCompleted);
        }

        /// <summary>
        /// Passes the raw sender and event args to Response. Checking e.Error and reading e.Result
        /// is left to that delegate.
        /// </summary>
        private void service_ExecuteCompleted(object sender, ExecuteCompletedEventArgs e)
        {
            Response(sender, e);
        }


        #endregion
        #region Export
        /// <summary>
        /// Builds the same package as the list ImportSol, using the 6.0 manifest strings when
        /// newCRM is set, and returns the zip bytes without contacting the server. Setting isNewCRM
        /// here also changes which manifest attributes later ImportSol calls on this instance use.
        /// </summary>
        public byte[] Export(string SolutionName, List<EntityRibbon> EntityRibbons, Uri serverurl, bool newCRM)
        {
            isNewCRM = newCRM;
            System.IO.MemoryStream output = new MemoryStream();
            using (ZipOutputStream zipStream = new ZipOutputStream(output))
            {

                XDocument solutionxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/solution.xml");

                if (isNewCRM)
                {
                    solutionxml.Root.Attributes("version").FirstOrDefault().Value = "6.0.0002.0051";
                    solutionxml.Root.Attributes("minimumversion").Remove();
                    solutionxml.Root.Add(new XAttribute("SolutionPackageVersion", "6.0"));
                }
                XDocument contenttypesxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/[Content_Types].xml");
                XDocument customizationsxml = XDocument.Load("LANTEBEX.RibbonEditor;component/Resources/customizations.xml");

                var solutionManifest = solutionxml.Descendants("SolutionManifest").FirstOrDefault();
                var localnames = solutionManifest.Element("LocalizedName");

                if (localnames == null)
                    solutionManifest.AddFirst(XElement.Parse(string.Format("<LocalizedNames><LocalizedName description=\"{0}\" languagecode=\"1033\" /></LocalizedNames>", SolutionName)));
                var uniquename = solutionManifest.Element("UniqueName");
                if (uniquename == null)
                    solutionManifest.AddFirst(XElement.Parse(string.Format(" <UniqueName>{0}</UniqueName>", SolutionName)));

                var entityIndex = 0;

                foreach (var entityRibbon in EntityRibbons)
                {
                    // The skip rule matches the list ImportSol: null entries, and entries whose
                    // LogicalName is null or empty, are ignored.
                    if (entityRibbon != null && entityRibbon.LogicalName != "" && entityRibbon.LogicalName != null)
                    {
                        #region root comp
                        var rootcomp = solutionManifest.Element("RootComponents");
                        rootcomp.AddFirst(XElement.Parse(string.Format("<RootComponent schemaName=\"{0}\" type=\"1\" />", entityRibbon.LogicalName)));
                        #endregion

                        #region Customization

                        var entities = customizationsxml.Descendants("Entities").FirstOrDefault();
                        if (entities == null)
                        {
                            customizationsxml.AddFirst(new XElement("Entities"));
                            entities = customizationsxml.Element("Entities");
                        }

                        // If EntityName is not lowercase, no template Entity matches, and a second
                        // Entity with that name is added at the front.
                        var enti = entities.Descendants("Entity").FirstOrDefault(obj => obj.Element("Name").Value.ToLower() == entityRibbon.EntityName);
                        if (enti == null)
                        {
                            entities.AddFirst(XElement.Parse(string.Format("<Entity><Name LocalizedName=\"{0}\" OriginalName=\"{0}\">{0}</Name><ObjectTypeCode>1</ObjectTypeCode><RibbonDiffXml></RibbonDiffXml></Entity>", entityRibbon.EntityName)));
                            enti = entities.Element("Entity");
                        }

                        var ribbondifferences = enti.Descendants("RibbonDiffXml").FirstOrDefault();

                        #region Rules

                        // Each ribbon's own rules are added in full; no Id filtering happens in
                        // this method.
                        if ((entityRibbon.EnableRule != null && entityRibbon.EnableRule.Count() > 0) || (entityRibbon.DisplayRule != null && entityRibbon.DisplayRule.Count() > 0))
                        {
                            var rules = ribbondifferences.Element("RuleDefinitions");
                            if (rules == null)
                            {
                                ribbondifferences.AddFirst(new XElement("RuleDefinitions"));
                                rules = ribbondifferences.Element("RuleDefinitions");
                                rules.AddFirst(new XElement("TabDisplayRules"));
                            }

                            var disru = rules.Element("DisplayRules");
                            if (disru == null)
                            {
                                rules.LastNode.AddAfterSelf(new XElement("DisplayRules"));
                                disru = rules.Element("DisplayRules");
                            }
                            if (entityRibbon.DisplayRule != null && entityRibbon.DisplayRule.Count() > 0)
                            {
                                foreach (var displayrule in entityRibbon.DisplayRule)
                                {
                                    disru.AddFirst(displayrule);
                                }
                            }

                            var enru = rules.Element("EnableRules");
                            if (enru == null)
                            {
                                rules.LastNode.AddAfterSelf(new XElement("EnableRules"));
                                enru = rules.Element("EnableRules");
                            }


                            if (entityRibbon.EnableRule != null && entityRibbon.EnableRule.Count() > 0)
                            {
                                foreach (var enablerule in entityRibbon.EnableRule)
                                {
                                    enru.AddFirst(enablerule);
                                }
                            }

                        }
                        #endregion
                        #region Ribbon Command defintion
                        var ribcomm = ribbondifferences.Element("CommandDefinitions");
                        if (ribcomm == null)
                        {
                            ribbondifferences.AddFirst(new XElement("CommandDefinitions"));
                            ribcomm = ribbondifferences.Element("CommandDefinitions");
                        }

                        if (entityRibbon.CommandDefinition.Count() > 0)
                        {
                            foreach (var commandDef in entityRibbon.CommandDefinition)
                            {
                                ribcomm.AddFirst(commandDef);
                            }
                        }
                        #endregion
                        #region Ribbon Custom action
                        var cusact = ribbondifferences.Element("CustomActions");
                        if (cusact == null)
                        {
                            ribbondifferences.AddFirst(new XElement("CustomActions"));
                            cusact = ribbondifferences.Element("CustomActions");
                        }

                        if (entityRibbon.CustomAction.Count() > 0)
                        {
                            foreach (var customact in entityRibbon.CustomAction)
                            {
                                var cusactionxml = customact.ToString();
                                // Custom actions are parsed into new elements, so the caller's
                                // originals are not attached to this document, unlike the rule and
                                // command elements added above.
                                XElement cusactcheck = XElement.Parse(string.Format(cusactionxml, entityRibbon.LogicalName));
                                cusact.AddFirst(cusactcheck);
                            }
                        }
                        #endregion
                        #endregion
                    }
                    entityIndex++;
                }


                zipStream.PutNextEntry(new ZipEntry("solution.xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(solutionxml.ToString()), 0, Encoding.UTF8.GetBytes(solutionxml.ToString()).Length);
                zipStream.PutNextEntry(new ZipEntry("[Content_Types].xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(contenttypesxml.ToString()), 0, Encoding.UTF8.GetBytes(contenttypesxml.ToString()).Length);
                zipStream.PutNextEntry(new ZipEntry("customizations.xml"));
                zipStream.Write(Encoding.UTF8.GetBytes(customizationsxml.ToString()), 0, Encoding.UTF8.GetBytes(customizationsxml.ToString()).Length);
                byte[] data = new byte[output.Length];
                zipStream.Finish();
                output.Read(data, 0, data.Length);
                output.Position = 0;
                // ToArray runs inside the using block, after Finish has completed the archive, so
                // the returned bytes form a complete zip.
                return output.ToArray();
            }
        }

        #endregion
        #region notification
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
