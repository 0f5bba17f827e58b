/*
 * Exercises the settings page through the AppTest base. Start launches it and waits until
 * DisaplaySettings is loaded and the busy indicator is off. The tests then set view-model
 * properties, execute its commands and click dialog buttons, and read the outcome from the view
 * model, the page's messages and the server store. Select changes SelectedSetting and waits for
 * the relation list to be replaced. Saved runs SaveCommand, waits for the completion message and
 * returns one stored field, so most dialog tests end by checking the comma-terminated text that
 * the setting record holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using LANTEBEX.CRM.OrionService;
using SilverlightGrid.Model;
using SuperGridSettings;
using SuperGridSettings.ChildWindows;
using SuperGridSettings.ViewModel;
using Xunit;

namespace LANTEBEX.Tests
{
    /// <summary>
    /// The settings page (003) against the CRM stand-in, whose data file holds one account setting
    /// (non-editable emailaddress1, view Active Accounts). The tests do what the page's bindings
    /// would do, then run the project's own commands and handlers.
    /// </summary>
    public class SettingsTests : AppTest
    {
        /// <summary>
        /// The stored account setting already lists this view. Tests expect it first in
        /// lantebex_viewids.
        /// </summary>
        static readonly Guid ActiveAccounts = new Guid("00000000-0000-0000-00aa-000010001001");
        /// <summary>
        /// A second account view, picked in the views dialog and expected after ActiveAccounts in
        /// the saved list.
        /// </summary>
        static readonly Guid LookupView = new Guid("00000000-0000-0000-00aa-000010001002");

        /// <summary>
        /// Page and view model are read from the running app on every use, so they follow whatever
        /// Launch last set up.
        /// </summary>
        MainPage Page { get { return (MainPage)App.RootVisual; } }
        GetSettingsViewModel Vm { get { return (GetSettingsViewModel)Page.DataContext; } }
        RibbonButtonViewModel Ribbon { get { return new ViewModelLocator().RibbonButtonViewModel; } }

        /// <summary>
        /// Single throws when the entity has no setting row or more than one, so a save that
        /// created a duplicate fails here.
        /// </summary>
        Entity Stored(string entity)
        {
            return Server.Store.Rows("lantebex_supergridsetting").Single(e => (string)e["lantebex_name"] == entity);
        }

        /// <summary>
        /// Every list field ends each item with a comma. Aggregates pair an attribute with sum or
        /// avg after a colon. Business rules join the entity, rule name and id with $. The filter
        /// lookup joins the attribute, a dotted pair, the relationship and two trailing fields with
        /// colons.
        /// </summary>
        void SeedContactSetting()
        {
            Entity setting = new Entity { LogicalName = "lantebex_supergridsetting", Attributes = new AttributeCollection() };
            setting["lantebex_name"] = "contact";
            setting["lantebex_maingrid"] = true;
            setting["lantebex_subgrid"] = false;
            setting["lantebex_requiredfields"] = "lastname,";
            setting["lantebex_aggregatesum"] = "numberofchildren:sum,creditlimit:avg,";
            setting["lantebex_grouponcolumn"] = "lastname,";
            setting["lantebex_businessrules"] = "contact$Contact rule$00000000-0000-0000-00bb-000000000002,";
            setting["lantebex_filterlookupids"] = "parentcustomerid:account.primarycontactid:contact_customer_accounts:1:1,";
            Server.Store.Create(setting);
        }

        /// <summary>
        /// The view model is usable only once DisaplaySettings is set and the busy indicator is
        /// cleared, so the test waits for both.
        /// </summary>
        void Start()
        {
            Launch("003");
            WaitUntil(() => Vm.DisaplaySettings != null && !Vm.ShowBusyIndicator);
        }

        /// <summary>
        /// The current relation collection is captured before the change, so the wait ends only
        /// when the new selection has replaced it. Ui runs the assignment on the UI thread and
        /// returns the chosen setting.
        /// </summary>
        SuperGridSettingsCustom Select(string entity)
        {
            var relations = Vm.AttributeRelationShipCollection;
            SuperGridSettingsCustom setting = Ui(() => Vm.SelectedSetting = Vm.DisaplaySettings.Single(s => s.EntityName == entity));
            WaitUntil(() => Vm.AttributeRelationShipCollection != relations);
            return setting;
        }

        /// <summary>What a button bound to the command does when clicked.</summary>
        void Execute(System.Windows.Input.ICommand command, object parameter = null)
        {
            Ui(() => command.Execute(parameter));
        }

        /// <summary>
        /// Sets the list's items and then selects every item the predicate accepts, as a
        /// multi-select before OK would. The matches are collected into a list before any of them
        /// is selected.
        /// </summary>
        static void Pick(ListBox list, System.Collections.IEnumerable source, Func<object, bool> which)
        {
            list.ItemsSource = source;
            foreach (object item in source.Cast<object>().Where(which).ToList())
                list.SelectedItems.Add(item);
        }

        /// <summary>
        /// Casts without a check, so it suits only lists whose items are AttributeMetadata.
        /// </summary>
        static bool Named(object attribute, string name)
        {
            return ((AttributeMetadata)attribute).LogicalName == name;
        }

        /// <summary>
        /// Waits for the Save Completed message, which a failed save never shows. Returns the raw
        /// stored value: a string for list fields, a bool for flags such as lantebex_autosave.
        /// </summary>
        object Saved(string entity, string attribute)
        {
            Execute(Vm.SaveCommand);
            WaitUntil(() => Messages().Contains("Save Completed"));
            return Stored(entity)[attribute];
        }

        [Fact]
        public void AtStartEveryStoredSettingIsShownWithItsListsParsed()
        {
            // The contact record must exist before Start, because the settings are read when the
            // page loads.
            SeedContactSetting();

            Start();

            SuperGridSettingsCustom account = Vm.DisaplaySettings.Single(s => s.EntityName == "account");
            SuperGridSettingsCustom contact = Vm.DisaplaySettings.Single(s => s.EntityName == "contact");
            // Each comma-terminated field is split into metadata objects. The trailing comma adds
            // no empty entry.
            Assert.Equal(new[] { "emailaddress1" }, account.NonEdiatableAttributesMetadata.Select(a => a.LogicalName));
            Assert.Equal(new[] { ActiveAccounts }, account.ViewsList.Select(v => v.ViewID));
            Assert.True(account.Maingrid);
            Assert.Equal(new[] { "lastname" }, contact.RequiredFieldAttributeMetadata.Select(a => a.LogicalName));
            Assert.Equal(new[] { "numberofchildren", "creditlimit" }, contact.AggregateSumAttributeMetadata.Select(a => a.LogicalName));
            Assert.Equal(new[] { "lastname" }, contact.GroupAttributeMetadata.Select(a => a.LogicalName));
            Assert.Equal("Contact rule", contact.EntityBusinessRulesList.Single().ViewName);
            Assert.Equal("contact_customer_accounts", contact.RelationsList.Single().RelationName);
            Assert.Equal(new[] { "Require email for key accounts" }, Vm.AllBusinessRules.Select(r => r.ViewName));
            Assert.Contains(Vm.SortedEntities, e => e.LogicalName == "contact");
            // The entity list is filtered: contact is offered and workflow is not.
            Assert.DoesNotContain(Vm.SortedEntities, e => e.LogicalName == "workflow");
            // The ribbon view model loads its entities separately, so it needs its own wait.
            WaitUntil(() => Ribbon.Entities.Count > 0);
            // With no licensing row, IsEgp is false and new settings stay allowed. The licence
            // test below checks the opposite case.
            Assert.False(Ribbon.IsEgp);
            Assert.True(Vm.IsEnableNew);
        }

        [Fact]
        public void SelectingASettingPreparesTheListsOfItsEntity()
        {
            SeedContactSetting();
            Start();

            Select("contact");

            // The stored numberofchildren:sum,creditlimit:avg is split by operation into
            // AggregateSum and AggregateAvg, while AggregateAttributes lists both candidates.
            Assert.Equal(new[] { "numberofchildren" }, Vm.AggregateSum.Select(a => a.LogicalName));
            Assert.Equal(new[] { "creditlimit" }, Vm.AggregateAvg.Select(a => a.LogicalName));
            Assert.Equal(new[] { "creditlimit", "numberofchildren" }, Vm.AggregateAttributes.Select(a => a.LogicalName));
            Assert.Equal("Birthday", Vm.SortedAttributes.First().DisplayName.UserLocalizedLabel.Label);
            // Contact has no business rule on the server, so Brules is empty here. Selecting
            // account below fills it.
            Assert.Empty(Vm.Brules);
            Assert.Equal(new[] { "contact_customer_accounts" }, Vm.AttributeRelationShipCollection.Select(r => r.SchemaName));

            Select("account");
            Assert.Equal(new[] { "Require email for key accounts" }, Vm.Brules.Select(r => r.ViewName));
            Assert.Equal(new[] { "account_primary_contact" }, Vm.AttributeRelationShipCollection.Select(r => r.SchemaName));
        }

        [Fact]
        public void ANewSettingIsCreatedOnSaveWithWhatWasPickedOnIt()
        {
            Start();

            // NewCommand puts a fresh setting in SelectedSetting with no entity. Picking contact
            // then loads its attributes, which the dialogs need.
            Execute(Vm.NewCommand);
            Assert.True(Vm.IsNew);
            Ui(() => Vm.SelectedSetting.EntityMetadata = Vm.SortedEntities.Single(e => e.LogicalName == "contact"));
            WaitUntil(() => Vm.SelectedSetting.EntityMetadata.Attributes != null);

            Execute(Vm.OpenAttributesWindow);
            RequiredFieldWindow required = Shown<RequiredFieldWindow>();
            Pick(required.LstAttributes, Vm.SortedAttributes, a => Named(a, "lastname"));
            Click(required.OKButton);

            Execute(Vm.OpenViewsWindow);
            // The views dialog appears only after the views are fetched, so the test waits before
            // Shown.
            WaitUntil(() => ChildWindow.OpenWindows.Any(w => w is ViewsWindow));
            ViewsWindow views = Shown<ViewsWindow>();
            Pick(views.ViewListbox, Vm.DispalyViews, v => ((ICRMView)v).ViewName == "Active Contacts");
            // The OK button's command and parameter are set by hand, so the handler receives the
            // list box holding the selection.
            views.OKButton.CommandParameter = views.ViewListbox;
            views.OKButton.Command = Vm.viewOkCommand;
            Click(views.OKButton);

            // The first save creates the record. After that the setting is part of
            // DisaplaySettings and IsNew is false.
            Assert.Equal("lastname,", Saved("contact", "lantebex_requiredfields"));
            Assert.Equal("00000000-0000-0000-00aa-000010002001,", Stored("contact")["lantebex_viewids"]);
            Assert.Contains(Vm.SelectedSetting, Vm.DisaplaySettings);
            Assert.Equal("contact", Vm.SelectedSetting.EntityName);
            Assert.False(Vm.IsNew);
        }

        [Fact]
        public void SavingAnEditedSettingSendsTheChangedField()
        {
            Start();
            Select("account");

            // Changing a single flag is enough to save the setting. ShowRefresh comes on once a
            // save has happened.
            Ui(() => Vm.SelectedSetting.IsAutoSave = true);

            Assert.Equal(true, Saved("account", "lantebex_autosave"));
            Assert.True(Vm.ShowRefresh);
        }

        // Another user has deleted the setting on the server meanwhile
        [Fact]
        public void ASaveOrDeleteTheServerRejectsIsShownAsAFailure()
        {
            Start();
            SuperGridSettingsCustom account = Select("account");
            // The row is deleted on the server directly, so both the following update and the
            // delete fail with the server's Does Not Exist fault.
            Server.Store.Delete("lantebex_supergridsetting", account.Record.Id);

            Ui(() => account.IsAutoSave = true);
            Execute(Vm.SaveCommand);
            // The messages are counted, so the delete's failure has to be a second message rather
            // than the save's message seen again.
            WaitUntil(() => Messages().Count(m => m.Contains("Does Not Exist")) == 1);
            Execute(Vm.DeleteCommand, account);
            WaitUntil(() => Messages().Count(m => m.Contains("Does Not Exist")) == 2);

            Assert.DoesNotContain("Save Completed", Messages());
            Assert.DoesNotContain("Setting Deleted....", Messages());
            Assert.False(Vm.IsSaveCompleted);
            // The failed delete leaves the setting in the list, and the failed save leaves
            // IsSaveCompleted false.
            Assert.Contains(account, Vm.DisaplaySettings);
        }

        [Fact]
        public void TheAttributeDialogsWriteTheirFields()
        {
            Start();
            Select("account");

            // Three dialogs, each opened by its command, filled through Pick and closed with OK.
            // Each one writes a different field.
            Execute(Vm.OpenWindows);
            SelectAttributes nonEditable = Shown<SelectAttributes>();
            Pick(nonEditable.LstAttributes, Vm.SortedAttributes, a => Named(a, "name"));
            Click(nonEditable.OKButton);

            Execute(Vm.OpenAttributesWindow);
            RequiredFieldWindow required = Shown<RequiredFieldWindow>();
            Pick(required.LstAttributes, Vm.SortedAttributes, a => Named(a, "websiteurl"));
            Click(required.OKButton);

            Execute(Vm.OpenGroupCommand);
            GroupingChildControl grouping = Shown<GroupingChildControl>();
            Pick(grouping.LstGroup, Vm.GroupAttributes, a => Named(a, "industrycode"));
            Click(grouping.OKButton);

            Assert.Empty(ChildWindow.OpenWindows);
            // The non-editable pick is added after the stored emailaddress1. The required and
            // group fields hold only the new pick.
            Assert.Equal("emailaddress1,name,", Saved("account", "lantebex_noneditableattributes"));
            Assert.Equal("websiteurl,", Stored("account")["lantebex_requiredfields"]);
            Assert.Equal("industrycode,", Stored("account")["lantebex_grouponcolumn"]);
        }

        [Fact]
        public void TheViewAndBusinessRuleDialogsWriteTheirFields()
        {
            Start();
            Select("account");

            Execute(Vm.OpenViewsWindow);
            ViewsWindow views = Shown<ViewsWindow>();
            Pick(views.ViewListbox, Vm.DispalyViews, v => ((ICRMView)v).ViewID == LookupView);
            views.OKButton.CommandParameter = views.ViewListbox;
            views.OKButton.Command = Vm.viewOkCommand;
            Click(views.OKButton);

            Execute(Vm.OpenBusinessRulesCommand);
            BusinessRulesControl rules = Shown<BusinessRulesControl>();
            // Every item offered is picked.
            Pick(rules.BusinessR, Vm.DispalyViews, r => true);
            Click(rules.OKButton);

            // The new view id follows the existing one. The business rule is stored as
            // entity$name$id followed by a comma.
            Assert.Equal(ActiveAccounts + "," + LookupView + ",", Saved("account", "lantebex_viewids"));
            Assert.Equal("account$Require email for key accounts$00000000-0000-0000-00bb-000000000001,", Stored("account")["lantebex_businessrules"]);
        }

        [Fact]
        public void TheAggregateDialogNeedsSumOrAverageAndWritesTheOperation()
        {
            Start();
            Select("account");

            Execute(Vm.OpenAggregateSumCommand);
            AggregateSumControl aggregate = Shown<AggregateSumControl>();
            Pick(aggregate.LstAggreSum, Vm.AggregateAttributes, a => Named(a, "revenue"));
            // Pressing OK with no operation chosen shows a prompt and keeps the dialog open.
            Click(aggregate.OKButton);
            Assert.Contains("please select Either Sum or Average Option", Messages());
            Assert.True(aggregate.IsOpen);

            // Both the radio button and IsAggregateAvg are set, because the test runs no binding
            // between them.
            Ui(() => { aggregate.radio_avg.IsChecked = true; Vm.IsAggregateAvg = true; });
            Click(aggregate.OKButton);

            Assert.False(aggregate.IsOpen);
            // The attribute is saved with its operation after a colon.
            Assert.Equal("revenue:avg,", Saved("account", "lantebex_aggregatesum"));
        }

        [Fact]
        public void TheRelationDialogBuildsAFilteredLookup()
        {
            Start();
            Select("account");

            Execute(Vm.OpenEntityRelationShipsWindow);
            EntityRelationControl relation = Shown<EntityRelationControl>();
            // Pressing OK before anything is chosen gives the required-fields prompt.
            Click(relation.OKButton);
            Assert.Contains("Please Select all Required Fields", Messages());

            // Each combo box gets its items only after the one before it has a selection, so every
            // step waits for the next ItemsSource.
            Ui(() =>
            {
                relation.AtributeCombx.ItemsSource = Vm.AttributeRelationShipCollection;
                relation.AtributeCombx.SelectedItem = Vm.AttributeRelationShipCollection.Single();
            });
            WaitUntil(() => relation.RelationCombx.ItemsSource != null);
            Ui(() => relation.RelationCombx.SelectedItem = relation.RelationCombx.ItemsSource.Cast<RelationshipMetadataBase>().Single(r => r.SchemaName == "contact_customer_accounts"));
            WaitUntil(() => relation.FilterCombx.ItemsSource != null && relation.FilterCombx.ItemsSource.Cast<object>().Any());
            Ui(() =>
            {
                relation.FilterCombx.SelectedItem = relation.FilterCombx.ItemsSource.Cast<RelationshipMetadataBase>().Single(r => r.SchemaName == "account_primary_contact");
                relation.allowFilerCheckBox.IsChecked = true;
            });
            Click(relation.OKButton);

            // Follows the same layout as the seeded contact value, written from the account side:
            // lookup attribute, dotted pair, relationship and two trailing fields.
            Assert.Equal("primarycontactid:contact.parentcustomerid:account_primary_contact:1:1,", Saved("account", "lantebex_filterlookupids"));
        }

        [Fact]
        public void ADialogWithoutASelectedSettingAsksForOne()
        {
            Start();

            // With no setting selected, the command only shows the prompt and opens no window.
            Execute(Vm.OpenAggregateSumCommand);

            Assert.Equal(new[] { "Please Select Entity" }, Messages());
            Assert.Empty(ChildWindow.OpenWindows);
        }

        [Fact]
        public void RemoveTakesTheSelectedFieldsOutAndWithoutASettingAsksForOne()
        {
            Start();
            // buttonr2 with no setting selected gives the same prompt.
            Click(Page.buttonr2);
            Assert.Equal(new[] { "Please Select Entity" }, Messages());

            SuperGridSettingsCustom account = Select("account");
            Pick(Page.listBox1, account.NonEdiatableAttributesMetadata, a => true);
            Click(Page.button2);

            Assert.Empty(account.NonEdiatableAttributesMetadata);
            // Removing every non-editable attribute stores an empty string, not null.
            Assert.Equal("", Saved("account", "lantebex_noneditableattributes"));
        }

        [Fact]
        public void DeleteRemovesTheSettingOnTheServer()
        {
            Start();
            SuperGridSettingsCustom account = Select("account");

            // Deleting the only setting removes its row and also empties DisaplaySettings.
            Execute(Vm.DeleteCommand, account);

            WaitUntil(() => Messages().Contains("Setting Deleted...."));
            Assert.Empty(Server.Store.Rows("lantebex_supergridsetting"));
            Assert.Empty(Vm.DisaplaySettings);
        }

        [Fact]
        public void RefreshFormsTheSettingsAgainAfterASave()
        {
            Start();
            SuperGridSettingsCustom before = Select("account");
            // A refresh before any save keeps the same setting objects.
            Click(Page.refreshbtn);
            Assert.Contains(before, Vm.DisaplaySettings);

            Ui(() => Vm.SelectedSetting.IsGridGroupable = true);
            Saved("account", "lantebex_isgroupable");
            // After a save, the refresh rebuilds the settings from the server. The setting comes
            // back as a new object carrying the saved flag, and ShowRefresh is cleared.
            Click(Page.refreshbtn);

            SuperGridSettingsCustom after = Vm.DisaplaySettings.Single();
            Assert.NotSame(before, after);
            Assert.True(after.IsGridGroupable);
            Assert.False(Vm.ShowRefresh);
        }

        [Fact]
        public void WithAnEditableGridProLicenceNewSettingsStopAtTwo()
        {
            // A licensing row named EditableGridPro plus the seeded contact gives two settings,
            // and at that count IsEnableNew turns off.
            Server.Store.Create(new Entity { LogicalName = "lantebex_licensing", Attributes = new AttributeCollection { new System.Collections.Generic.KeyValuePair<string, object>("lantebex_name", "EditableGridPro") } });
            SeedContactSetting();

            Start();

            WaitUntil(() => Ribbon.IsEgp && Vm.IsEGPro);
            Assert.False(Vm.IsEnableNew);
        }

        // The filter lookup names shown for a setting
        [Fact]
        public void AFilterLookupWhoseFieldIsNotInTheMetadataShowsNoName()
        {
            Start();
            Select("account");
            var names = new SuperGridSettings.Converters.FilterLookupDiaplyNameConverter();
            FilterLookup known = new FilterLookup { EntityName = "account", AttributeName = "primarycontactid" };
            FilterLookup gone = new FilterLookup { EntityName = "account", AttributeName = "lantebex_removedlookup" };

            // A lookup whose attribute is missing from the loaded account metadata converts to an
            // empty string. In a collection it adds nothing, while a known lookup gives its
            // display name followed by a comma.
            Assert.Equal("", Ui(() => names.Convert(gone, typeof(string), null, null)));
            Assert.Equal("Primary Contact,", Ui(() => names.Convert(new System.Collections.ObjectModel.ObservableCollection<FilterLookup> { known, gone }, typeof(string), null, null)));
        }

        // The page's ServerUtility: a page whose user id is empty (read as the static constructor
        // reads it) gives no fixed user; a page without Xrm has no form element
        [Fact]
        public void AnEmptyUserIdGivesNoUserAndAPageWithoutXrmNoFormElement()
        {
            // getUserId is replaced to return an empty string, and then the private static
            // GetUserId of SGridApp.ServerUtility is called through reflection.
            SilverlightHost.CrmPage.Set(Url, "lantebex_/page.html", UserId);
            ((System.Windows.Browser.ScriptObject)System.Windows.Browser.HtmlPage.Window.Invoke("GetGlobalContext")).SetFunction("getUserId", a => "");
            Assert.Equal(Guid.Empty, typeof(SGridApp.ServerUtility).GetMethod("GetUserId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null));
            System.Windows.Browser.HtmlPage.Window.SetProperty("Xrm", null);
            Assert.Null(SGridApp.ServerUtility.GetCrmFormElement("lantebex_name"));
        }
    }
}
