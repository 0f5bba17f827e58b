/*
 * Tests EntityContext against the server store. Rows are seeded straight into Server.Store,
 * records are loaded, edited and saved through the context, and the store's rows are then read
 * back to see what reached the server. The helpers wrap the context's callback methods in Wait, so
 * each test reads a reply as a plain return value. The metadata tests check how entity metadata is
 * fetched, merged into EntityContext.Entities and reused, and how faults and the caller's state
 * object reach the callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using LANTEBEX.CRM;
using LANTEBEX.CRM.OrionService;
using Xunit;
using Record = LANTEBEX.CRM.Record;
using AttributeCollection = LANTEBEX.CRM.OrionService.AttributeCollection;

namespace LANTEBEX.Tests
{
    public class EntityContextTests : CrmTest
    {
        /// <summary>
        /// One context per test, built from the test's Url in the constructor.
        /// </summary>
        readonly EntityContext context;

        public EntityContextTests()
        {
            context = Ui(() => EntityContext.GetEntityContext(Url));
        }

        /// <summary>
        /// Sets each name/value pair on a new entity and returns the id the store assigns to it.
        /// </summary>
        Guid Seed(string entityName, params (string, object)[] values)
        {
            Entity entity = new Entity { LogicalName = entityName, Attributes = new AttributeCollection() };
            foreach (var (key, value) in values)
                entity[key] = value;
            return Server.Store.Create(entity);
        }

        /// <summary>
        /// Asks for every column of the entity. Load and the reload test both use it.
        /// </summary>
        static QueryExpression All(string entityName)
        {
            return new QueryExpression { EntityName = entityName, ColumnSet = new ColumnSet { AllColumns = true } };
        }

        /// <summary>
        /// The LoadCompleted handler is attached only after LoadAsync returns, so this helper
        /// relies on the event firing after that call.
        /// </summary>
        RecordCollection Load(string entityName)
        {
            return Wait<RecordCollection>(done =>
            {
                RecordCollection records = new RecordCollection(context, entityName);
                records.LoadAsync(All(entityName));
                records.LoadCompleted += (s, e) => done((RecordCollection)s);
            });
        }

        /// <summary>
        /// Only the error is passed on. The metadata itself is read back later from the context's
        /// cache.
        /// </summary>
        void LoadMetadata(string entityName)
        {
            Wait<object>(done => context.RetrieveEntityMetadata(entityName, (e, o) => done(e)));
        }

        Dictionary<AsyncCompletedEventArgs, object> Save()
        {
            // One entry per request sent by a single SaveChanges call. For example, an update, a
            // delete and a create give three entries.
            return Wait<Dictionary<AsyncCompletedEventArgs, object>>(done => context.SaveChanges(replies => done(replies)));
        }

        List<string> Names()
        {
            // Sorted so that the asserts don't depend on the order the store returns rows in.
            return Server.Store.Rows("account").Select(e => (string)e["name"]).OrderBy(n => n).ToList();
        }

        Entity Pending(Record record)
        {
            // The descriptor's Entity holds the changes recorded for the record. The tests read it
            // to see which attributes an edit left pending.
            return context.RecordDescriptors.Single(d => d.Record == record).Entity;
        }

        [Fact]
        public void SaveChangesSendsCreatesUpdatesAndDeletesAndCopiesCreatedIdsBack()
        {
            Guid keep = Seed("account", ("name", "Keep"), ("numberofemployees", 10));
            Seed("account", ("name", "Drop"));
            RecordCollection loaded = Load("account");
            Record created = null;
            Ui(() =>
            {
                // A record built by hand with just the id. Once tracked, only the changed name is
                // sent, so numberofemployees keeps its seeded 10, which is checked below.
                Record existing = new Record { EntityName = "account", Id = keep };
                context.TrackRecordForUpdate(existing);
                existing["name"] = "Kept";
                context.DeleteRecord(loaded.Single(r => (string)r["name"] == "Drop"));
                created = context.GetNewRecord("account");
                context.AddRecord(created);
                created["name"] = "New";
            });

            var replies = Save();

            Assert.Equal(3, replies.Count);
            Assert.All(replies.Keys, e => Assert.Null(e.Error));
            Assert.Equal(new[] { "Kept", "New" }, Names());
            Assert.Equal(10, Server.Store.Rows("account").Single(e => e.Id == keep)["numberofemployees"]);
            // The id the store gave the new row must be copied back onto the created record.
            Assert.Equal(Server.Store.Rows("account").Single(e => (string)e["name"] == "New").Id, created.Id);
            // After a fully successful save, every descriptor is back to UnChanged.
            Assert.All(context.RecordDescriptors, d => Assert.Equal(RecordState.UnChanged, d.RecordState));
        }

        [Fact]
        public void AFailedSaveKeepsItsChangesForTheNextSave()
        {
            Guid id = Seed("account", ("name", "Before"));
            Record record = Load("account").Single();
            Ui(() => record["name"] = "After");
            // Removing the row behind the context's back makes the pending update fail on the
            // server.
            Server.Store.Delete("account", id);

            var failed = Save();

            Assert.NotNull(failed.Keys.Single().Error);
            // The failed record stays Updated, so its change is still pending.
            Assert.Equal(RecordState.Updated, context.RecordDescriptors.Single(d => d.Record == record).RecordState);
            // The row is recreated with the same id and no name. The retried save must then write
            // "After", which proves the pending change was kept whole.
            Server.Store.Create(new Entity { LogicalName = "account", Id = id, Attributes = new AttributeCollection() });
            Assert.Null(Save().Keys.Single().Error);
            Assert.Equal(new[] { "After" }, Names());
        }

        [Fact]
        public void SaveRecordCreatesOneRecordAndHandsBackTheCallersState()
        {
            LoadMetadata("account");
            Record record = null;
            Ui(() =>
            {
                record = context.GetNewRecord("account");
                context.AddRecord(record);
                record["name"] = "Single";
            });

            // SaveRecord hands the "mine" state back unchanged. The record's id is filled in
            // separately, hence the WaitUntil below.
            object state = Wait<object>(done => context.SaveRecord(record, "mine", (e, s) => done(s)));

            Assert.Equal("mine", state);
            WaitUntil(() => record.Id != Guid.Empty);
            Assert.Equal(new[] { "Single" }, Names());
        }

        static string Text(object value)
        {
            // Turns a value into invariant-culture text so the theory can compare strings. Money
            // is unwrapped to its Value (revenue 1000 reads "1000"), and null stays null.
            return value == null ? null : Convert.ToString(value is Money money ? money.Value : value, System.Globalization.CultureInfo.InvariantCulture);
        }

        // One row per attribute-type rule of record_PropertyChanging
        [Theory]
        [InlineData("numberofemployees", "1000001", "250", "250")]
        [InlineData("exchangerate", "100.5", "2.5", "2.5")]
        [InlineData("address1_latitude", "91", "45.5", "45.5")]
        [InlineData("revenue", "-1", "1000", "1000")]
        [InlineData("name", "a name longer than the one hundred and sixty characters that the account name attribute allows in its metadata a name longer than the one hundred and sixty characters that the account name attribute allows in its metadata", "", null)]
        [InlineData("emailaddress1", "not an address", "someone@example.com", "someone@example.com")]
        [InlineData("websiteurl", "example", "http://www.example.com", "http://www.example.com")]
        [InlineData("creditonhold", 5, "TRUE", "True")]
        [InlineData("primarycontactid", "contact", null, null)]
        public void EditsAreValidatedAndNormalisedByTheAttributeType(string attribute, object rejected, object accepted, string stored)
        {
            // Each row sets the accepted value first, then expects the rejected value to throw.
            // Afterwards both the record and its pending entity must still hold the accepted value
            // in stored form: creditonhold turns "TRUE" into True, the empty name is stored as
            // null, and primarycontactid keeps null.
            LoadMetadata("account");
            Record record = Ui(() => { Record r = context.GetNewRecord("account"); context.AddRecord(r); r[attribute] = accepted; return r; });

            // A rejected edit must leave the earlier value in place, on the record and in the
            // pending changes alike.
            Assert.ThrowsAny<Exception>(() => Ui(() => record[attribute] = rejected));

            Assert.Equal(stored, Text(record[attribute]));
            Assert.Equal(stored, Text(Pending(record)[attribute]));
        }

        [Fact]
        public void AMemoLongerThanItsMaximumIsRejectedAndAnUnchangedValueRecordsNothing()
        {
            Seed("account", ("name", "Same"));
            Record record = Load("account").Single();

            // 2001 characters is past the memo's maximum, so the edit throws and description stays
            // null.
            Assert.ThrowsAny<Exception>(() => Ui(() => record["description"] = new string('x', 2001)));
            // Setting name to the value it already has records nothing: the pending entity stays
            // empty and the state stays UnChanged.
            Ui(() => record["name"] = "Same");

            Assert.Null(record["description"]);
            Assert.Empty(Pending(record).Attributes);
            Assert.Equal(RecordState.UnChanged, context.RecordDescriptors.Single(d => d.Record == record).RecordState);
        }

        [Fact]
        public void EditsOnAValidatedNewRecordAreKeptUntilItIsAdded()
        {
            LoadMetadata("account");
            // Passing true gives a new record that validates its edits before it is added. The
            // accepted "250" survives AddRecord and the save, while 1000001 is rejected.
            Record record = Ui(() => context.GetNewRecord("account", true));

            Ui(() => record["numberofemployees"] = "250");
            Assert.ThrowsAny<Exception>(() => Ui(() => record["numberofemployees"] = "1000001"));
            Ui(() => context.AddRecord(record));
            Save();

            // The string "250" reaches the store as the integer 250.
            Assert.Equal(250, Server.Store.Rows("account").Single()["numberofemployees"]);
        }

        [Fact]
        public void AnOptionSetNumberIsWrappedOnlyWhenTheFieldHadAValue()
        {
            LoadMetadata("account");
            Record record = Ui(() => { Record r = context.GetNewRecord("account"); context.AddRecord(r); return r; });

            // The first value set on an empty field is kept as the plain int 3.
            Ui(() => record["industrycode"] = 3);
            Assert.Equal(3, record["industrycode"]);
            Ui(() => record["industrycode"] = 4);
            // Once the field has a value, the next one (4) is recorded in the pending entity
            // wrapped in an OptionSetValue.
            Assert.Equal(4, ((OptionSetValue)Pending(record)["industrycode"]).Value);
        }

        [Fact]
        public void QueriesLoadTheEntityMetadataFirst()
        {
            Seed("contact", ("lastname", "Smith"), ("firstname", "Ann"));
            Seed("contact", ("lastname", "Jones"));

            // The entity name lets FetchData load contact metadata before it runs the query. The
            // filter value "smith" matches the stored "Smith", and since only firstname is asked
            // for, lastname comes back null.
            var fetched = Wait<AsyncCompletedEventArgs>(done => context.FetchData(new FetchExpression
            {
                Query = "<fetch><entity name='contact'><attribute name='firstname'/><filter><condition attribute='lastname' operator='eq' value='smith'/></filter></entity></fetch>"
            }, "contact", null, (e, o) => done(e)));

            Entity found = ((EntityCollection)((ExecuteCompletedEventArgs)fetched).Result.Results[0].Value).Entities.Single();
            Assert.Equal("Ann", found["firstname"]);
            Assert.Null(found["lastname"]);
            // The metadata cached by the fetch carries both attributes and relationships.
            EntityMetadata cached = context.GetEntityMetadata("contact");
            Assert.NotNull(cached.Attributes);
            Assert.NotNull(cached.OneToManyRelationships);

            // The two conditions select the two views asserted below. The query also leaves
            // savedquery metadata cached, so the fetchxml attribute can be looked up.
            var retrieved = Wait<AsyncCompletedEventArgs>(done => context.RetrieveMultiple(new QueryExpression
            {
                EntityName = "savedquery",
                ColumnSet = new ColumnSet { Columns = new ObservableCollection<string> { "name" } },
                Criteria = new FilterExpression
                {
                    Conditions = new ObservableCollection<ConditionExpression>
                    {
                        new ConditionExpression { AttributeName = "querytype", Operator = ConditionOperator.In, Values = new ObservableCollection<object> { 0, 64 } },
                        new ConditionExpression { AttributeName = "returnedtypecode", Operator = ConditionOperator.Equal, Values = new ObservableCollection<object> { 1 } }
                    }
                }
            }, null, (e, o) => done(e)));

            var views = ((EntityCollection)((ExecuteCompletedEventArgs)retrieved).Result.Results[0].Value).Entities;
            Assert.Equal(new[] { "Account Lookup View", "Active Accounts" }, views.Select(v => (string)v["name"]).OrderBy(n => n));
            Assert.NotNull(context.GetAttributeMetadata("savedquery", "fetchxml"));
        }

        [Fact]
        public void ALoadedCollectionHoldsTrackedRecordsAndSchedulesCreatesAndDeletes()
        {
            Seed("account", ("name", "Old"));
            RecordCollection accounts = Load("account");
            Record old = accounts.Single();
            Assert.Equal("Old", old["name"]);
            // A one-to-many relationship name reads as a RecordCollection on the loaded record.
            Assert.IsType<RecordCollection>(old["contact_customer_accounts"]);

            Ui(() =>
            {
                // Removing from and adding to the loaded collection schedules a delete and a
                // create, and the single Save below applies both.
                accounts.Remove(old);
                Record added = context.GetNewRecord("account");
                added["name"] = "Added";
                accounts.Add(added);
            });
            Save();

            Assert.Equal(new[] { "Added" }, Names());
            // The same collection is reloaded, and again its handler is attached after LoadAsync.
            RecordCollection reloaded = Wait<RecordCollection>(done =>
            {
                accounts.LoadAsync(All("account"));
                accounts.LoadCompleted += (s, e) => done(accounts);
            });
            Assert.Equal("Added", reloaded.Single()["name"]);
        }

        [Fact]
        public void EntityMetadataIsMergedFromAttributesAndRelationshipsAndCachedOnce()
        {
            // A retrieve of all entities filtered to Entity caches contact without its attributes.
            var all = Wait<AsyncCompletedEventArgs>(done => context.RetrieveAllEntityMetadata((e, o) => done(e), EntityFilters.Entity, null));
            Assert.Null(all.Error);
            Assert.Null(context.GetEntityMetadata("contact").Attributes);

            // A full retrieve of contact then fills the cached object in place. The Assert.Same
            // below shows it is the same instance, not a second entry.
            var single = Wait<AsyncCompletedEventArgs>(done => context.RetrieveEntityMetadata("contact", (e, o) => done(e)));

            EntityMetadata merged = (EntityMetadata)((ExecuteCompletedEventArgs)single).Result.Results.GetItem("EntityMetadata");
            Assert.Same(merged, EntityContext.Entities.Single(m => m.LogicalName == "contact"));
            Assert.Equal("parentcustomerid", merged.ManyToOneRelationships.Single().ReferencingAttribute);
            Assert.IsType<LookupAttributeMetadata>(context.GetAttributeMetadata("contact", "parentcustomerid"));
            // An unknown attribute gives null rather than an exception.
            Assert.Null(context.GetAttributeMetadata("contact", "nosuchfield"));

            // A later retrieve of all entities keeps the merged object, and contact is still
            // listed once.
            Wait<object>(done => context.RetrieveAllEntityMetadata((e, o) => done(e), EntityFilters.Entity, null));
            Assert.Same(merged, EntityContext.Entities.Single(m => m.LogicalName == "contact"));
            Assert.Null(Wait<AsyncCompletedEventArgs>(done => context.RetrieveEntityMetadata("contact", (e, o) => done(e))).Error);
            Assert.Single(EntityContext.Entities, m => m.LogicalName == "contact");
        }

        [Fact]
        public void TheFilteredOverloadCachesOnlyAnUnknownEntityAndAFaultReachesTheCallback()
        {
            // Account is first cached with its attributes only. The relationships retrieve then
            // leaves it unchanged, because the filtered overload only caches an entity not yet
            // known.
            Wait<object>(done => context.RetrieveEntityMetadata("account", (e, o) => done(e), EntityFilters.Attributes, null));
            Wait<object>(done => context.RetrieveEntityMetadata("account", (e, o) => done(e), EntityFilters.Relationships, null));
            Assert.NotNull(context.GetEntityMetadata("account").Attributes);
            Assert.Null(context.GetEntityMetadata("account").OneToManyRelationships);

            // A raw RetrieveEntity for an unknown name: the fault message names the entity, and
            // the caller's state object comes back as the same instance.
            var request = new OrganizationRequest { RequestName = "RetrieveEntity", Parameters = new ParameterCollection() };
            request.Parameters.Add(new LANTEBEX.CRM.OrionService.KeyValuePair<string, object>("LogicalName", "nosuchentity"));
            request.Parameters.Add(new LANTEBEX.CRM.OrionService.KeyValuePair<string, object>("EntityFilters", EntityFilters.Entity));
            var state = new object();
            var reply = Wait<(AsyncCompletedEventArgs, object)>(done => context.ExecuteRequest(request, state, (e, o) => done((e, o))));
            Assert.Contains("nosuchentity", reply.Item1.Error.Message);
            Assert.Same(state, reply.Item2);

            // Both RetrieveEntityMetadata overloads pass the same fault on. The filtered one also
            // returns the state it was given.
            var full = Wait<AsyncCompletedEventArgs>(done => context.RetrieveEntityMetadata("nosuchentity", (e, o) => done(e)));
            Assert.Contains("nosuchentity", full.Error.Message);
            var filtered = Wait<(AsyncCompletedEventArgs, object)>(done => context.RetrieveEntityMetadata("nosuchentity", (e, o) => done((e, o)), EntityFilters.Entity, state));
            Assert.Contains("nosuchentity", filtered.Item1.Error.Message);
            Assert.Same(state, filtered.Item2);
            // With the server disposed, retrieving all metadata must report an error through the
            // callback.
            Server.Dispose();
            var all = Wait<AsyncCompletedEventArgs>(done => context.RetrieveAllEntityMetadata((e, o) => done(e), EntityFilters.Entity, null));
            Assert.NotNull(all.Error);
        }
    }
}
