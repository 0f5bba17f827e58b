/*
 * Drives the settings app ("003") the way a user does: it clicks page and dialog buttons, fills
 * picker text boxes and executes RibbonButtonViewModel commands. The results are read from the
 * setting rows and from the customizations the store keeps for SGRibbonSolution. Start waits until
 * the settings list and the view model's entity and metadata lists are loaded, so that the
 * commands have entities to work on.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;
using LANTEBEX.CRM.OrionService;
using SuperGridSettings;
using SuperGridSettings.ViewModel;
using Xunit;

namespace LANTEBEX.Tests
{
    /// <summary>
    /// The ribbon panels of the settings page (003): AddRibbon, UpdateRibbon and their script hooks
    /// (SGParameters), against the CRM stand-in with its one account setting (main grid).
    /// </summary>
    public class RibbonButtonTests : AppTest
    {
        MainPage Page { get { return (MainPage)App.RootVisual; } }
        GetSettingsViewModel Vm { get { return (GetSettingsViewModel)Page.DataContext; } }
        /// <summary>
        /// A new ViewModelLocator is made on each read. The tests expect its view model to reflect
        /// what the page's panels change, as the asserts on WebResource and OnChangeSG show.
        /// </summary>
        RibbonButtonViewModel Rvm { get { return new ViewModelLocator().RibbonButtonViewModel; } }

        void Start()
        {
            Launch("003");
            // Waits for the busy indicator to clear as well as for the lists, so that no load is
            // still pending when the test starts clicking.
            WaitUntil(() => Vm.DisaplaySettings != null && !Vm.ShowBusyIndicator && Rvm.Entities.Count > 0 && Rvm.EntitiesMetadata.Count > 0);
        }

        Entity Setting(string entity)
        {
            // Null when there is no row, so it serves both to wait for a create and to check a
            // removal.
            return Server.Store.Rows("lantebex_supergridsetting").SingleOrDefault(e => (string)e["lantebex_name"] == entity);
        }

        XElement Ribbon(string entity)
        {
            // Entity names are compared in lower case. Single requires exactly one Entity element
            // per name.
            return Server.Store.Customizations("SGRibbonSolution").Descendants("Entity").Single(e => ((string)e.Element("Name")).ToLower() == entity).Element("RibbonDiffXml");
        }

        static string[] Ids(XElement ribbon, string element)
        {
            return ribbon.Descendants(element).Select(e => (string)e.Attribute("Id")).ToArray();
        }

        /// <summary>Adds a hook value through the panel's Add button and its picker.</summary>
        static void AddHook(SGParameters hooks, Button add, string value)
        {
            Click(add);
            ParameterCommonControl picker = Shown<ParameterCommonControl>();
            // Typing the value and pressing OK is what adds it to the panel's hook list.
            Ui(() => { picker.textBox1.Text = value; picker.OKButton.RaiseClick(); });
        }

        [Fact]
        public void AddingButtonsImportsTheRibbonAndSavesANewSetting()
        {
            Start();
            Click(Page.addbtn);
            Assert.True(Vm.ButtonVisible);
            // Account already has a setting, so the add panel doesn't offer it.
            Assert.DoesNotContain(Rvm.Entities, e => e.LogicalName == "account");

            SGParameters hooks = Page.addRibbon.sGParameters1;
            AddHook(hooks, hooks.btn_ol, "onLoadGrid");
            Ui(() =>
            {
                Rvm.SelectedEntity = Rvm.Entities.Single(e => e.LogicalName == "contact");
                Rvm.IsAddMainGrid = true;
                Rvm.DisableNewRowCreate = true;
                Rvm.AddSolutionCommand.Execute(null);
            });

            WaitUntil(() => !Vm.ButtonVisible && Setting("contact") != null && Vm.DisaplaySettings.Any(s => s.EntityName == "contact"));
            Entity created = Setting("contact");
            Assert.Equal(true, created["lantebex_maingrid"]);
            Assert.Equal(true, created["lantebex_disableaddnewrow"]);
            // Hooks are stored as comma-terminated text, so one hook reads "onLoadGrid,".
            Assert.Equal("onLoadGrid,", created["lantebex_onload"]);
            XElement contact = Ribbon("contact");
            // With "contact" swapped for {0}, the id must be "{0}supergridbtn", which is the
            // main-grid form of the button.
            Assert.Contains("{0}supergridbtn", Ids(contact, "ToggleButton").Select(i => i.Replace("contact", "{0}")));
            // DisableNewRowCreate puts display rule SGridDisableGridbtnDR on the add-row command,
            // and that rule must also be defined in the ribbon.
            XElement addRow = contact.Descendants("CommandDefinition").Single(c => (string)c.Attribute("Id") == "addnewrowbtn.Grid.Command");
            Assert.Equal("SGridDisableGridbtnDR", (string)addRow.Element("DisplayRules").Element("DisplayRule").Attribute("Id"));
            Assert.Contains("SGridDisableGridbtnDR", Ids(contact, "DisplayRule"));
            // Importing contact's ribbon keeps account's existing button.
            Assert.Contains("accountsupergridbtn", Ids(Ribbon("account"), "ToggleButton"));
        }

        [Fact]
        public void AddingNeedsAnEntityAndAGridAndCancelClosesThePanel()
        {
            Start();
            Click(Page.addbtn);

            Ui(() => { Rvm.SelectedEntity = null; Rvm.AddSolutionCommand.Execute(null); });
            Ui(() => { Rvm.SelectedEntity = Rvm.Entities.First(); Rvm.AddSolutionCommand.Execute(null); });
            // Each failed attempt shows its own message, in order: first no entity, then an entity
            // but no grid.
            Assert.Equal(new[] { "Select an Entity", "select either Maingrid or Subgrid or Both to proceed." }, Messages());

            Ui(() => Rvm.CancelButtonCommand.Execute(null));
            Assert.False(Vm.ButtonVisible);
            // A cancelled panel closes without importing any solution.
            Assert.Null(Server.Store.Customizations("SGRibbonSolution"));
        }

        [Fact]
        public void PanelsOpenedAgainReloadTheSettingsOncePerCompletion()
        {
            Start();
            int reloads = 0;
            // Counts the CRMSettings change notifications, one per reload of the settings list.
            Ui(() => Vm.PropertyChanged += (s, e) => { if (e.PropertyName == "CRMSettings") reloads++; });

            Ui(() => Vm.SelectedSetting = Vm.DisaplaySettings.Single());
            // The update panel is opened twice but completes once, so only one reload is counted.
            // The cancelled add and the completed add below bring the total to two.
            Click(Page.btn_update);
            Click(Page.btn_update);
            Ui(() => { Rvm.IsUpdateSubGrid = true; Rvm.AddSolutionCommand.Execute(null); });
            WaitUntil(() => !Vm.Updateribbon && Vm.DisaplaySettings.Single().Subgrid);
            Assert.Equal(1, Ui(() => reloads));

            Click(Page.addbtn);
            Ui(() => Rvm.CancelButtonCommand.Execute(null));
            Click(Page.addbtn);
            Ui(() =>
            {
                Rvm.SelectedEntity = Rvm.Entities.Single(e => e.LogicalName == "contact");
                Rvm.IsAddMainGrid = true;
                Rvm.AddSolutionCommand.Execute(null);
            });
            WaitUntil(() => !Vm.ButtonVisible && Vm.DisaplaySettings.Any(s => s.EntityName == "contact"));
            Assert.Equal(2, Ui(() => reloads));
        }

        [Fact]
        public void UpdatingTheSelectedSettingSavesItAndImportsTheRibbonAgain()
        {
            Start();
            Click(Page.btn_update);
            // With nothing selected, update only shows a message and the panel stays closed.
            Assert.Equal(new[] { "select any record" }, Messages());
            Assert.False(Vm.Updateribbon);

            Ui(() => Vm.SelectedSetting = Vm.DisaplaySettings.Single());
            Click(Page.btn_update);
            Assert.True(Vm.Updateribbon);
            // The update panel starts from the selected setting's grid flags: account has its main
            // grid ticked.
            Assert.True(Rvm.IsUpdateMainGrid);
            Ui(() => { Rvm.IsUpdateSubGrid = true; Rvm.AddSolutionCommand.Execute(null); });

            WaitUntil(() => !Vm.Updateribbon && Equals(Setting("account")["lantebex_subgrid"], true));
            // Ticking the sub grid adds the "sg" form of the button id.
            Assert.Contains("accountsgsupergridbtn", Ids(Ribbon("account"), "ToggleButton"));
            WaitUntil(() => Vm.DisaplaySettings.Single().Subgrid);
        }

        [Fact]
        public void UntickingBothGridsRemovesTheSetting()
        {
            Start();
            Ui(() => Vm.SelectedSetting = Vm.DisaplaySettings.Single());
            Click(Page.btn_update);

            // With both grids unticked, the setting row and its list entry go away, and account is
            // offered for adding again.
            Ui(() => { Rvm.IsUpdateMainGrid = false; Rvm.IsUpdateSubGrid = false; Rvm.AddSolutionCommand.Execute(null); });

            WaitUntil(() => !Vm.Updateribbon && Setting("account") == null);
            WaitUntil(() => Vm.DisaplaySettings.Count == 0);
            Assert.Contains(Rvm.Entities, e => e.LogicalName == "account");
        }

        [Fact]
        public void HooksAreAddedAndRemovedInTheTextAndTheViewModel()
        {
            Start();
            SGParameters hooks = Page.addRibbon.sGParameters1;

            AddHook(hooks, hooks.btn_wr, "lantebex_/a.js");
            AddHook(hooks, hooks.btn_wr, "lantebex_/b.js");
            Click(hooks.btnsg_oc);
            ParameterOnChangeControl onChange = Shown<ParameterOnChangeControl>();
            Ui(() => { onChange.textBox1.Text = "name"; onChange.textBox2.Text = "nameChanged"; onChange.OKButton.RaiseClick(); });
            // Web resources are joined with trailing commas. On-change hooks are stored as
            // "attribute:handler," in both the text box and the view model.
            Assert.Equal("lantebex_/a.js,lantebex_/b.js,", Rvm.WebResource);
            Assert.Equal("name:nameChanged,", hooks.txtsg_oc.Text);
            Assert.Equal("name:nameChanged,", Rvm.OnChangeSG);

            Click(hooks.btn_closewr);
            RemoveItems remove = Shown<RemoveItems>();
            // Removing a.js updates the panel text and the view model together.
            Ui(() => { remove.listBox1.SelectedItem = "lantebex_/a.js"; remove.RemoveButton.RaiseClick(); });
            Assert.Equal("lantebex_/b.js,", hooks.txt_wr.Text);
            Assert.Equal("lantebex_/b.js,", Rvm.WebResource);

            Click(hooks.btn_closear);
            // The list behind this button is empty, so only the message appears.
            Assert.Equal(new[] { "no items to remove" }, Messages());
        }

        [Fact]
        public void HookPickersKeepTheirOkAndAnIncompleteOnChangeStaysOpen()
        {
            Start();
            SGParameters hooks = Page.addRibbon.sGParameters1;

            Click(hooks.btn_os);
            ParameterCommonControl picker = Shown<ParameterCommonControl>();
            Ui(() => { picker.textBox1.Text = "onSave"; picker.OKButton.RaiseClick(); });
            Assert.Equal(true, picker.DialogResult);

            Click(hooks.btn_oc);
            ParameterOnChangeControl onChange = Shown<ParameterOnChangeControl>();
            // With only one of the two boxes filled, OK shows a message and the dialog stays open
            // until both are filled.
            Ui(() => { onChange.textBox1.Text = "name"; onChange.OKButton.RaiseClick(); });
            Assert.Equal(new[] { "Enter Both Values." }, Messages());
            Assert.True(onChange.IsOpen);

            Ui(() => { onChange.textBox2.Text = "nameChanged"; onChange.OKButton.RaiseClick(); });
            Assert.Equal(true, onChange.DialogResult);
            Assert.Equal("name:nameChanged,", Rvm.OnChange);
        }
    }
}
