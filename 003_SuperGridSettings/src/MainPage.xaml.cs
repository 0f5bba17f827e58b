/*
 * Code-behind for the grid settings page, working against two view models reached through
 * ViewModelLocator: the settings view model and the ribbon button view model. The remove handlers
 * take the items selected in a list box out of the matching list on the currently selected
 * setting, or show a message when no setting is selected. The add and update buttons fill the
 * ribbon button view model, open their panel through a flag on the settings view model, and attach
 * a completion handler. That handler detaches itself when it runs, hides the panel and, unless the
 * panel was cancelled, reloads the settings. Comparer lets the add path drop entities that share a
 * logical name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using LANTEBEX.CRM.OrionService;
using SuperGridSettings.ViewModel;
using SilverlightGrid.Model;

namespace SuperGridSettings
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            // The settings view model's load chain starts when the page opens.
            DataContext = new ViewModelLocator().SGridSeetingviewModel;
        }

        private void RemoveField_Click(object sender, RoutedEventArgs e)
        {
             // The selected items are copied into a separate list before any removal, so the
             // removal loop runs over a fixed snapshot of the selection rather than over
             // SelectedItems itself.
             var vm = new ViewModelLocator().SGridSeetingviewModel;
             List<AttributeMetadata> selectedAttributes = new List<AttributeMetadata>();
             foreach (AttributeMetadata selectitem in listBox1.SelectedItems)
             {
                 selectedAttributes.Add(selectitem);  
             }
             // Without a selected setting there is no list to remove from, so nothing is removed
             // and the user is told to pick an entity.
             if (vm.SelectedSetting !=null)
             {
                 foreach (AttributeMetadata item in selectedAttributes)
                 {
                     vm.SelectedSetting.NonEdiatableAttributesMetadata.Remove(item);
                 }
             }
             else { MessageBox.Show("Please Select Entity"); }
        
        }

        private void RemoveView_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            List<ICRMView> tempview = new List<ICRMView>();
            // Each selected view is cast to ICRMView, so the list box must hold only items of that
            // type.
            foreach (ICRMView selectitem in viewslistbox.SelectedItems)
            {
                tempview.Add(selectitem);
            }
            if (vm.SelectedSetting != null)
            {
                foreach (ICRMView item in tempview)
                {
                    vm.SelectedSetting.ViewsList.Remove(item);
                }
            }
            else { MessageBox.Show("Please Select Entity"); }
        }

        private void RemoveFiltering_Click(object sender, RoutedEventArgs e)
        {

        }

        private void RemoveBusineesRules_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            List<ICRMView> tempview = new List<ICRMView>();
            // Business rules are handled as ICRMView items in the same way as views, and are
            // removed from the setting's EntityBusinessRulesList.
            foreach (ICRMView selectitem in BusinessRulesList.SelectedItems)
            {
                tempview.Add(selectitem);
            }
            if (vm.SelectedSetting != null)
            {
                foreach (ICRMView item in tempview)
                {
                  if( vm.SelectedSetting!=null)   vm.SelectedSetting.EntityBusinessRulesList.Remove(item);
                }
            }
            else { MessageBox.Show("Please Select Entity"); }
        }
        /// <summary>
        /// Prepares the add panel: it offers only entities that have no display setting yet and
        /// pass the filter below, then clears every script field so the panel starts empty.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            vm.ButtonVisible = true;
            var rvm = new ViewModelLocator().RibbonButtonViewModel;
            // Any entity whose logical name already appears in a display setting is taken out of
            // the choices; for example, an existing setting for "account" removes the "account"
            // entity, so a second setting cannot be added for it.
            if (vm.DisaplaySettings != null)
            {
                rvm.DisplaySetting = vm.DisaplaySettings;
                foreach (var ds in rvm.DisplaySetting)
                {
                    var removeEntity = rvm.Entities.FirstOrDefault(a => a.LogicalName == ds.EntityName);
                    if (removeEntity != null)
                        rvm.Entities.Remove(removeEntity);
                    rvm.Entities.OrderBy(a => a.DisplayName.UserLocalizedLabel.Label);
                }
            }

            // Distinct with Comparer keeps the first entity for each logical name and drops later
            // ones.
            Comparer comp = new Comparer();
            var SelectList = rvm.Entities.Distinct(comp);
            rvm.Entities = new ObservableCollection<EntityMetadata>(SelectList);



            List<EntityMetadata> filteredentity = new List<EntityMetadata>();
            // These codes are compared with each entity's ObjectTypeCode turned into a string; a
            // matching entity is left out of the list.
            List<string> unwantedEntities = new List<string>()
            {
                "127",
                "4402",
                "3234",
                "1022",
                "4214",
                "4251",
                "2029",
                "2013",
                "1038",
                "1004",
                "1038",
                "4005",
                "1019"
            };

            List<string> unwantedEntitiesLogicalName = new List<string>()
            {
                "kbarticle",
                "contracttemplate",
                "competitoraddress",
                "transactioncurrency",
                "importmap",
                "processsession",
                "savedquery",
                "userqueryvisualization",
                "sharepointdocumentlocation",
                "duplicaterule",
                "duplicaterulecondition",
                "savedqueryvisualization",
                "subject",
                "solution",
                "role",
                "resourcegroupexpansion",
                "workflow",
                "annotation",
                "publisher",
                "mailmergetemplate",
                "fieldsecurityprofile", "lantebex_supergridsetting"
            };

            foreach (EntityMetadata item in rvm.Entities)
            {
                // An entity is kept only when it has a localized display label, allows charts,
                // views and new attributes, is not a non-custom business-owned entity, is
                // customizable and valid for Advanced Find, and matches neither exclusion list.
                // Failing any one test skips it.
                if (!(item.DisplayName != null && item.DisplayName.UserLocalizedLabel != null &&
                    item.CanCreateCharts.Value && item.CanCreateViews.Value && item.CanCreateAttributes.Value
                    && !(
                    item.OwnershipType == OwnershipTypes.BusinessOwned && item.IsCustomEntity == false
                    )
                    && item.IsCustomizable.Value 
                    && item.IsValidForAdvancedFind.Value
                    && !unwantedEntities.Contains((item.ObjectTypeCode).Value.ToString())
                    && !unwantedEntitiesLogicalName.Contains((item.LogicalName).ToString())))
                {
                    continue;
                }
                filteredentity.Add(item);
            }


            // The list is sorted by display label before it replaces the bound collection; every
            // entity left here already passed the non-null label test.
            filteredentity = filteredentity.OrderBy(b => b.DisplayName != null ? b.DisplayName.UserLocalizedLabel.Label : "").ToList();
            rvm.Entities =new ObservableCollection<EntityMetadata>(filteredentity);
            
            // The add panel opens in add mode with new-row creation allowed, and both the
            // main-grid fields and the subgrid fields (those ending in SG) are blanked.
            rvm.IsAddButtons = true;
            rvm.DisableNewRowCreate = false;
            rvm.WebResource = "";
            rvm.OnLoad = "";
            rvm.OnSave = "";
            rvm.OnSaveCompleted = "";
            rvm.OnChange = "";
            rvm.OnAddRow = ""; 
            rvm.WebResourceSG = "";
            rvm.OnLoadSG = "";
            rvm.OnSaveSG = "";
            rvm.OnSaveCompletedSG = "";
            rvm.OnChangeSG = "";
            rvm.OnAddRowSG = "";
            // One handler per open panel: a second Add click does not attach it twice.
            rvm.Addcomplete -= new EventHandler(rvm_Addcomplete);
            rvm.Addcomplete += new EventHandler(rvm_Addcomplete);

        }
        /// <summary>
        /// A sender whose text is "cancel" marks an abandoned add. Both paths hide the add panel,
        /// and only a completed add reloads the settings. The handler is detached with the panel,
        /// so later completions do not reach it until the panel is opened again.
        /// </summary>
        void rvm_Addcomplete(object sender, EventArgs e)
        {
            new ViewModelLocator().RibbonButtonViewModel.Addcomplete -= new EventHandler(rvm_Addcomplete);
            if (sender.ToString() == "cancel")
            {
                var viewmodel = new ViewModelLocator().SGridSeetingviewModel;
                viewmodel.ButtonVisible = false;
            }
            else
            {
                var viewmodel = new ViewModelLocator().SGridSeetingviewModel;
                viewmodel.ButtonVisible = false;
                viewmodel.GetSettings();
            }
        }

        /// <summary>
        /// Prepares the update panel for the selected setting by copying its grid flags, its
        /// new-row flag and its main-grid and subgrid script fields into the ribbon button view
        /// model.
        /// </summary>
        private void btn_update_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            // The panel flag is set before the selection check; when nothing is selected, it is
            // set back to false below.
            vm.Updateribbon = true;
            var rvm = new ViewModelLocator().RibbonButtonViewModel;
            // Setting IsAddButtons to false switches the shared ribbon view model from add mode to
            // update mode.
            rvm.IsAddButtons = false;
            if (vm.SelectedSetting != null)
            {
                rvm.SelectedSetting = vm.SelectedSetting;
                // Comparing with true gives false for any flag value that is not true, so the
                // update panel receives a plain true or false.
                rvm.IsUpdateMainGrid = vm.SelectedSetting.Maingrid == true ? true : false;
                rvm.IsUpdateSubGrid = vm.SelectedSetting.Subgrid == true ? true : false;
                rvm.DisableNewRowUpdate = vm.SelectedSetting.DisableNewRowUpdate;
 
                rvm.WebResource = vm.SelectedSetting.WebResource;
                rvm.OnLoad = vm.SelectedSetting.Onload;
                rvm.OnSave = vm.SelectedSetting.OnSave;
                rvm.OnSaveCompleted = vm.SelectedSetting.OnSaveCompleted;
                rvm.OnChange = vm.SelectedSetting.OnChange;
                rvm.OnAddRow = vm.SelectedSetting.OnAddRow;

                rvm.WebResourceSG = vm.SelectedSetting.WebResourceSG;
                rvm.OnLoadSG = vm.SelectedSetting.OnloadSG;
                rvm.OnSaveSG = vm.SelectedSetting.OnSaveSG;
                rvm.OnSaveCompletedSG = vm.SelectedSetting.OnSaveCompletedSG;
                rvm.OnChangeSG = vm.SelectedSetting.OnChangeSG;
                rvm.OnAddRowSG = vm.SelectedSetting.OnAddRowSG;

                // Removing before adding keeps a single handler attached, so one completed update
                // runs the reload only once.
                rvm.Updatecomplete -= new EventHandler(rvm_Updatecomplete);
                rvm.Updatecomplete += new EventHandler(rvm_Updatecomplete);

            }
            else
            {
                MessageBox.Show("select any record");
                vm.Updateribbon = false;
            }
        }
        /// <summary>
        /// Uses the same "cancel" convention as rvm_Addcomplete. After a completed update, the edit
        /// fields are cleared and the setting's grid flags are reset before the settings reload.
        /// As with the add panel, the handler is detached when the panel closes.
        /// </summary>
        void rvm_Updatecomplete(object sender, EventArgs e)
        {
            new ViewModelLocator().RibbonButtonViewModel.Updatecomplete -= new EventHandler(rvm_Updatecomplete);
            if (sender.ToString() == "cancel")
            {
                var viewmodel = new ViewModelLocator().SGridSeetingviewModel;
                viewmodel.Updateribbon = false;
            }
            else
            {
                var viewmodel = new ViewModelLocator().SGridSeetingviewModel;
                viewmodel.Updateribbon = false;

                 var rvm = new ViewModelLocator().RibbonButtonViewModel;
                 rvm.IsUpdateMainGrid = false;
                 rvm.IsUpdateSubGrid = false;
                 rvm.DisableNewRowUpdate = false;
                 rvm.WebResource = "";
                 rvm.OnLoad = "";
                 rvm.OnSave = "";
                 rvm.OnChange = "";
                 rvm.OnSaveCompleted = "";
                 rvm.OnAddRow = ""; 
                rvm.WebResourceSG = "";
                rvm.OnLoadSG = "";
                rvm.OnSaveSG = "";
                rvm.OnChangeSG = "";
                rvm.OnSaveCompletedSG = "";
                rvm.OnAddRowSG = "";
                // The grid flags of the setting that was edited are reset only when a setting is
                // still selected.
                if (viewmodel.SelectedSetting != null)
              {
                  viewmodel.SelectedSetting.Maingrid = false;
                  viewmodel.SelectedSetting.Subgrid = false;
              }
                viewmodel.GetSettings(); //Get Setting
               
            }
        }
        
        private void UpdateRibbon_Loaded(object sender, RoutedEventArgs e)
        {
          
        }

        /// <summary>
        /// The settings form is rebuilt only after a save has completed; at any other time this
        /// click does nothing.
        /// </summary>
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            if (vm.IsSaveCompleted == true)
                vm.FormSettings();
        }

        private void buttonr2_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            List<AttributeMetadata> selectedAttributes = new List<AttributeMetadata>();
            // Same snapshot-then-remove pattern as the other remove handlers, applied to the
            // required-field list.
            foreach (AttributeMetadata selectitem in listBoxr.SelectedItems)
            {
                selectedAttributes.Add(selectitem);
            }
            if (vm.SelectedSetting != null)
            {
                foreach (AttributeMetadata item in selectedAttributes)
                {
                    vm.SelectedSetting.RequiredFieldAttributeMetadata.Remove(item);
                }
            }
            else { MessageBox.Show("Please Select Entity"); }
        }   

        private void RemoveAggregateSumField_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            List<AttributeMetadata> selectedAttributes = new List<AttributeMetadata>();
            // Removes the selected attributes from the setting's aggregate-sum list, using the
            // same snapshot of the selection.
            foreach (AttributeMetadata selectitem in aggsumlistbox.SelectedItems)
            {
                selectedAttributes.Add(selectitem);
            }
            if (vm.SelectedSetting != null)
            {
                foreach (AttributeMetadata item in selectedAttributes)
                {
                    vm.SelectedSetting.AggregateSumAttributeMetadata.Remove(item);
                }
            }
            else { MessageBox.Show("Please Select Entity"); }
        }

        private void RemoveGroupField_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ViewModelLocator().SGridSeetingviewModel;
            List<AttributeMetadata> selectedAttributes = new List<AttributeMetadata>();
            // Removes the selected attributes from the setting's grouping list, using the same
            // snapshot of the selection.
            foreach (AttributeMetadata selectitem in Groupinglistbox.SelectedItems)
            {
                selectedAttributes.Add(selectitem);
            }
            if (vm.SelectedSetting != null)
            {
                foreach (AttributeMetadata item in selectedAttributes)
                {
                    vm.SelectedSetting.GroupAttributeMetadata.Remove(item);
                }
            }
            else { MessageBox.Show("Please Select Entity"); }
        }
    }
    /// <summary>
    /// Two entities count as equal when their logical names are equal.
    /// </summary>
    public class Comparer : IEqualityComparer<EntityMetadata>
    {
        public bool Equals(EntityMetadata x, EntityMetadata y)
        {
            return x.LogicalName == y.LogicalName;
        }

        public int GetHashCode(EntityMetadata obj)
        {
            // Every entity gets the same hash code, so each pair falls into one bucket and
            // equality is decided by Equals alone, which compares logical names.
            return 1;
        }

    }
}
