/*
 * Drives an editor for grid settings stored in CRM. At startup it fetches metadata for every
 * entity and keeps a filtered, label-sorted entity list. It then loads every
 * lantebex_supergridsetting record and, for each, fetches the entity's full metadata and saved
 * views, then the active business rules, and finally turns each record into a
 * SuperGridSettingsCustom in DisaplaySettings. These steps run through chained async callbacks,
 * and requestcount tracks outstanding metadata and view loads so that FormSettings waits for all
 * of them. Selecting a setting rebuilds the lists the child windows bind to, and collection-change
 * handlers write each edited list back into SelectedSetting.Record as a delimited string.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using LANTEBEX.CRM;
using LANTEBEX.CRM.OrionService;

using SilverlightGrid.Model;
using SuperGridSettings.ChildWindows;
using System.Collections;
using System.Xml.Linq;
using System.Net.Browser;


namespace SuperGridSettings.ViewModel
{
    public class GetSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared CRM service context, built in the constructor from the service URL; every query,
        /// metadata request, save and delete in this view model goes through it.
        /// </summary>
        private EntityContext _context;
        /// <summary>
        /// Entity-level metadata for every entity returned by RetrieveAllEntities, unfiltered.
        /// MetaData_Completed later copies full attribute lists into the matching entries, and
        /// FormSettings looks each setting's entity up here by logical name.
        /// </summary>
        private List<EntityMetadata> _entityMetadata;  
        /// <summary>
        /// Settings shown in the list, one per stored record; FormSettings rebuilds it from
        /// scratch, and save and delete change it in place.
        /// </summary>
        private ObservableCollection<SuperGridSettingsCustom> _disaplaySettings;
        /// <summary>
        /// Raw settings records as loaded from the server; the SelectedSetting setter also reads
        /// them to rebuild the sum and avg picks of the selected entity.
        /// </summary>
        private RecordCollection _cRMSettings;
        /// <summary>
        /// Whether SelectedSetting is an unsaved record; RequestCompleted() uses it to choose
        /// between showing views for a new setting and rebuilding the whole list.
        /// </summary>
        private bool _isNew;
        private SuperGridSettingsCustom _selectedSetting;
        /// <summary>
        /// Counts outstanding metadata requests and view loads. GetSingleEntityMetadata,
        /// FilterLookUpRelations (for a non-null name) and the view query in MetaData_Completed add
        /// one, and each response subtracts one. It is checked for zero only in
        /// Viewcollection_LoadCompleted and RequestCompleted(). The business-rules load is not
        /// counted.
        /// </summary>
        private int requestcount = 0;
        /// <summary>
        /// Attributes of the selected setting that are aggregated by sum; the SelectedSetting
        /// setter rebuilds it from the stored string, and
        /// AggregateSumAttributeMetadata_CollectionChanged tags each attribute found here with
        /// ':sum'.
        /// </summary>
        public ObservableCollection<AttributeMetadata> AggregateSum
        {
            get
            {
                return _aggregateSum;
            }
            set
            {
                _aggregateSum = value;
                NotifyPropertyChanged("AggregateSum");
            }
        }
        /// <summary>
        /// Counterpart of AggregateSum for the ':avg' tag; one attribute may sit in both lists and
        /// is then written with both tags.
        /// </summary>
        public ObservableCollection<AttributeMetadata> AggregateAvg
        {
            get
            {
                return _aggregateAvg;
            }
            set
            {
                _aggregateAvg = value;
                NotifyPropertyChanged("AggregateAvg");
            }
        }

        /// <summary>
        /// Whether a new setting may be created. It starts true in the constructor, and
        /// FormSettings recalculates it only when IsEGPro is set.
        /// </summary>
        public bool IsEnableNew
        {
            get
            {
                return _isEnableNew;
            }
            set
            {
                _isEnableNew = value;
                NotifyPropertyChanged("IsEnableNew");
            }
        }
        /// <summary>
        /// Copied from RibbonButtonViewModel.IsEgp at the end of FormSettings; while it is set, the
        /// number of stored settings limits IsEnableNew.
        /// </summary>
        public bool IsEGPro
        {
            get
            {
                return _isEGPro;
            }
            set
            {
                _isEGPro = value;
                NotifyPropertyChanged("IsEGPro");
            }
        }

        /// <summary>
        /// Turned on by a successful save and off again when FormSettings finishes a load.
        /// </summary>
        public bool ShowRefresh
        {
            get
            {
                return _showRefresh;
            }
            set
            {
                _showRefresh = value;
                NotifyPropertyChanged("ShowRefresh");
            }
        }
        /// <summary>
        /// Set by a successful save; DisaplaySettings_CollectionChanged clears it again on any
        /// change to the settings list.
        /// </summary>
        public bool IsSaveCompleted
        {
            get
            {
                return _isSaveCompleted;
            }
            set
            {
                _isSaveCompleted = value;
                NotifyPropertyChanged("IsSaveCompleted");
            }
        }
        public bool IsSubGrid
        {
            get
            {
                return _isSubGrid;
            }
            set
            {
                _isSubGrid = value;
                NotifyPropertyChanged("IsSubGrid");
            }
        }
        public bool Updateribbon
        {
            get
            {
                return _updateribbon;
            }
            set
            {
                _updateribbon = value;
                NotifyPropertyChanged("Updateribbon");
            }
        }
        public bool Removeribbon
        {
            get
            {
                return _removeribbon;
            }
            set
            {
                _removeribbon = value;
                NotifyPropertyChanged("Removeribbon");
            }
        }
        public bool IsMainGrid
        {
            get
            {
                return _isMainGrid;
            }
            set
            {
                _isMainGrid = value;
                NotifyPropertyChanged("IsMainGrid");
            }
        }
        public bool IsAggregateSum
        {
            get
            {
                return _isAggregateSum;
            }
            set
            {
                _isAggregateSum = value;
                NotifyPropertyChanged("IsAggregateSum");
            }
        }
        public bool IsAggregateAvg
        {
            get
            {
                return _isAggregateAvg;
            }
            set
            {
                _isAggregateAvg = value;
                NotifyPropertyChanged("IsAggregateAvg");
            }
        }
        public bool ButtonVisible
        {
            get
            {
                return _buttonVisible;
            }
            set
            {
                _buttonVisible = value;
                NotifyPropertyChanged("ButtonVisible");
            }
        }
        /// <summary>
        /// True from construction until FormSettings has built the list at the end of the startup
        /// chain.
        /// </summary>
        public bool ShowBusyIndicator
        {
            get
            {
                return _showBusyIndicator;
            }
            set
            {
                _showBusyIndicator = value;
                NotifyPropertyChanged("ShowBusyIndicator");
            }
        }
        #region properties
        /// <summary>
        /// Entitycontext for Crm Service
        /// </summary>
        public EntityContext Context
        {
            get
            {
                return _context; 
            }

            set
            {
                _context = value; 
            }
        }
        /// <summary>
        /// Entity Metadata
        /// </summary>
        public List<EntityMetadata> EntityMetadata
        {
            get
            {
                return _entityMetadata; 
            }
            set
            {
                _entityMetadata = value; 
                NotifyPropertyChanged("EntityMetadata");
            }
        }
        /// <summary>
        /// Entities that pass the filter in RequestCompleted(e, s), ordered by user label;
        /// EntityMetadata itself stays unfiltered.
        /// </summary>
        public List<EntityMetadata> SortedEntities
        {
            get
            {
                return _sortedEntities;
            }
            set
            {
                _sortedEntities = value;
                NotifyPropertyChanged("SortedEntities");
            }
        }
        /// <summary>
        /// Attributes of the selected entity that have a non-empty user label, sorted by that
        /// label. It is rebuilt on each selection of a stored setting and each time the attribute
        /// or required-field window opens.
        /// </summary>
        public List<AttributeMetadata> SortedAttributes
        {
            get
            {
                return _sortedAttributes;
            }
            set
            {
                _sortedAttributes = value;
                NotifyPropertyChanged("SortedAttributes");
            }
        }
        /// <summary>
        /// Numeric attributes only (Float, Integer, Money, BigInt, Decimal, Double) that have a
        /// label, sorted by label; these are the candidates for sum and avg.
        /// </summary>
        public List<AttributeMetadata> AggregateAttributes
        {
            get
            {
                return _aggregateAttributes;
            }
            set
            {
                _aggregateAttributes = value;
                NotifyPropertyChanged("AggregateAttributes");
            }
        }

        /// <summary>
        /// Labelled attributes with a non-null AttributeType, numeric or not; only
        /// OpenGroupAttributeWindow rebuilds it.
        /// </summary>
        public List<AttributeMetadata> GroupAttributes
        {
            get
            {
                return _groupAttributes;
            }
            set
            {
                _groupAttributes = value;
                NotifyPropertyChanged("GroupAttributes");
            }
        }
        /// <summary>
        /// Business rules from AllBusinessRules whose ViewEntityName equals the selected entity
        /// name, rebuilt on each selection of a stored setting.
        /// </summary>
        public List<ICRMView> Brules
        {
            get
            {
                return _brules;
            }
            set
            {
                _brules = value;
                NotifyPropertyChanged("Brules");
            }

        }
        /// <summary>
        /// Display Settings
        /// </summary>
        public ObservableCollection<SuperGridSettingsCustom> DisaplaySettings
        {
            get
            {
                return _disaplaySettings; 
            }
            set
            {
                _disaplaySettings = value; 
                 NotifyPropertyChanged("DisaplaySettings");
            }
        }

        /// <summary>
        /// Assigning a new collection here replaces every record that the setter and FormSettings
        /// read; GetSettings does this on each reload.
        /// </summary>
        public RecordCollection CRMSettings
        {
            get
            {
                return _cRMSettings;
            }
            set
            {
                _cRMSettings = value;
                NotifyPropertyChanged("CRMSettings");
            }
        }

        /// <summary>
        /// Is New Settings
        /// </summary>
        public bool IsNew
        {
            get
            {
                return _isNew; 
            }
            set
            {
                _isNew = value; 
                NotifyPropertyChanged("IsNew");
            }
        }
        /// <summary>
        /// selected settings
        /// </summary>
        public SuperGridSettingsCustom SelectedSetting
        {
            get
            {
                return _selectedSetting; 
            }
            
            // Selecting a setting rebuilds the lists the child windows bind to. A record with an
            // empty Id only sets IsNew, while a stored one also refreshes its attribute, aggregate
            // and business-rule lists. Both then request the entity's metadata for lookup
            // relations. Assigning null stores null and does nothing else, and raises no change
            // notification.
            set
            {
                _selectedSetting = value;
                if (SelectedSetting != null)
                {
                    // Guid.Empty is the Id of a record that has not been saved yet; SaveOperation
                    // uses the same test to decide whether to add the record.
                    if (SelectedSetting.Record.Id == Guid.Empty)
                    { IsNew = true; }
                    else
                    {
                        List<AttributeMetadata> unsortedAttributes = new List<AttributeMetadata>();
                        IsNew = false;
                        // DisplayName.UserLocalizedLabel is read for every attribute, so each
                        // attribute must have a non-null DisplayName or this throws. Attributes
                        // with no user label or an empty one are left out, which also keeps the
                        // sort key below from reaching a null label.
                        foreach (AttributeMetadata att in SelectedSetting.EntityMetadata.Attributes)
                        {
                            if (att.DisplayName.UserLocalizedLabel != null && att.DisplayName.UserLocalizedLabel.Label != "") 
                                unsortedAttributes.Add(att);

                        }
                        SortedAttributes = new List<AttributeMetadata>();
                        SortedAttributes =  unsortedAttributes.OrderBy(at => at.DisplayName != null ? at.DisplayName.UserLocalizedLabel.Label: "").ToList();
                        List<AttributeMetadata> unsortedAggregateAttributes = new List<AttributeMetadata>();
                        // Same label rule, plus the type name must be one of six numeric names;
                        // for example, a labelled String attribute ends up in SortedAttributes but
                        // not in AggregateAttributes.
                        foreach (AttributeMetadata att in SelectedSetting.EntityMetadata.Attributes)
                        {
                            if (att.DisplayName.UserLocalizedLabel != null && att.DisplayName.UserLocalizedLabel.Label != "")
                                if (att.AttributeType != null && (att.AttributeType.ToString() == "Float" || att.AttributeType.ToString() == "Integer" || att.AttributeType.ToString() == "Money" || att.AttributeType.ToString() == "BigInt" || att.AttributeType.ToString() == "Decimal" || att.AttributeType.ToString() == "Double"))
                                    unsortedAggregateAttributes.Add(att);
                        }
                        AggregateAttributes = new List<AttributeMetadata>();
                        AggregateAttributes = unsortedAggregateAttributes.OrderBy(at => at.DisplayName != null ? at.DisplayName.UserLocalizedLabel.Label : "").ToList();

                        // Fresh collections, so picks from the previously selected setting do not
                        // carry over; the aggregate handler reads whichever instances are current
                        // when it runs.
                        AggregateSum = new ObservableCollection<AttributeMetadata>();
                        AggregateAvg = new ObservableCollection<AttributeMetadata>();
                        // Rebuilds the sum and avg picks from the stored string of every settings
                        // record whose lantebex_name matches this entity.
                        for (var k = 0; k < CRMSettings.Count; k++)
                        {
                            
                            // The cast requires lantebex_name to be a string; every record stored
                            // for the same entity name adds its picks, so two such records both
                            // contribute.
                            if ((string)CRMSettings[k].Properties["lantebex_name"] == SelectedSetting.EntityName)
                            {
                                if (CRMSettings[k].Properties["lantebex_aggregatesum"] != null)
                                {
                                    // The stored string is split at ',' into name:op entries. For
                                    // example, 'revenue:sum,discount:avg,' gives 'revenue:sum',
                                    // 'discount:avg' and a trailing empty entry. Each entry's name
                                    // is compared with every attribute's logical name, and the op
                                    // sorts a match into AggregateSum or AggregateAvg.
                                    for (var j = 0; j < CRMSettings[k].Properties["lantebex_aggregatesum"].ToString().Split(',').Length; j++)
                                    {
                                        for (var i = 0; i < SelectedSetting.EntityMetadata.Attributes.Count; i++)
                                        {
                                            if (CRMSettings[k].Properties["lantebex_aggregatesum"].ToString().Split(',')[j].Split(':')[0] == SelectedSetting.EntityMetadata.Attributes[i].LogicalName)
                                            {
                                                // An op other than 'sum' or 'avg' puts the attribute
                                                // in neither list. An entry that names an attribute
                                                // but has no ':' throws at index [1].
                                                if (CRMSettings[k].Properties["lantebex_aggregatesum"].ToString().Split(',')[j].Split(':')[1] == "sum")
                                                    AggregateSum.Add(SelectedSetting.EntityMetadata.Attributes[i]);
                                                if (CRMSettings[k].Properties["lantebex_aggregatesum"].ToString().Split(',')[j].Split(':')[1] == "avg")
                                                    AggregateAvg.Add(SelectedSetting.EntityMetadata.Attributes[i]);
                                            }
                                        }
                                       
                                    }
                                }
                            }

                        }
                        // Filtered from AllBusinessRules, which fills only after the startup views
                        // finish loading, so a selection made before then gets an empty list.
                        Brules = new List<ICRMView>();
                        foreach (var rule in AllBusinessRules)
                        {
                            if (rule.ViewEntityName == SelectedSetting.EntityName)
                                Brules.Add(rule);
                        }
                        
                    }
                    
                    // Runs for new and stored settings alike. When EntityName is null,
                    // FilterLookUpRelations leaves its flag and the counter unchanged.
                    FilterLookUpRelations(SelectedSetting.EntityName);
                    // Raised after every list has been rebuilt, so bindings see lists that match
                    // the new selection.
                    NotifyPropertyChanged("SelectedSetting");
                }
            }
        }
        /// <summary>
        /// Entity views for selected entity
        /// </summary>
        public ObservableCollection<ICRMView> EntityViews
        {
            // Saved views of every entity loaded so far, de-duplicated by ViewID; this grows as
            // settings loads and OpenViews request more entities.
            get
            {
                return _entityViews; 
            }
            set
            {
                _entityViews = value; 
                NotifyPropertyChanged("EntityViews");
            }
        }

        /// <summary>
        /// Active business rules of all entities not created by SYSTEM, de-duplicated by ID. It is
        /// loaded only after counted view loads reach zero, so it stays empty when there are no
        /// stored settings.
        /// </summary>
        public ObservableCollection<ICRMView> AllBusinessRules
        {
            get
            {
                return _allBusinessRules;
            }
            set
            {
                _allBusinessRules = value;
                NotifyPropertyChanged("AllBusinessRules");
            }
        }
        /// <summary>
        /// Entity Views Display
        /// </summary>
        public ObservableCollection<ICRMView> DispalyViews
        {
            get
            {
                return _dispalyViews; 
            }
            // Unlike most properties here, assigning this raises no change notification; each
            // opener assigns it before it constructs the window that shows it.
            set
            {
                _dispalyViews = value; 
            }
        }
        public ObservableCollection<RelationshipMetadataBase> RelationShipCollection
        {
            get
            {
                return _relationShipCollection;
            }
            // Reset to an empty collection by each relations reply in MetaData_Completed while a
            // setting is selected.
            set
            {
                _relationShipCollection = value;
                NotifyPropertyChanged("RelationShipCollection");
            }
        }

        public ObservableCollection<RelationshipMetadataBase> AttributeRelationShipCollection
        {
            get
            {
                return _attributerelationShipCollection;
            }
            // Many-to-one relations of the selected entity, replaced by each relations reply;
            // relations through masterid or customerid are left out.
            set
            {
                _attributerelationShipCollection = value;
                NotifyPropertyChanged("AttributeRelationShipCollection");
            }
        }

        public RelationshipMetadataBase SelectedattributerelationShip
        {
            get
            {
                return _selectedattributerelationShip;
            }
            set
            {
                _selectedattributerelationShip = value;
                NotifyPropertyChanged("SelectedattributerelationShip");
            }
        }

        public List<String> SelectedRelation
        {
            get { return _selectedRelation; }
            // A non-empty list is also handed by reference to SelectedSetting.SelectedRelation, so
            // SelectedSetting must be set first. An empty list only raises the notification, and a
            // null value throws at Count.
            set {
                _selectedRelation = value;
                if (SelectedRelation.Count > 0) 
                {
                    SelectedSetting.SelectedRelation = SelectedRelation;
                     
                }
                NotifyPropertyChanged("SelectedRelation");
            }

        }
        #endregion
        
        #region commands

        /// <summary>
        /// Each command property builds a new BaseCommand on every read, wrapping the matching
        /// private method; the commands hold no state of their own.
        /// </summary>
        public ICommand OpenViewsWindow
        { get { return new BaseCommand(this.OpenViews); } }
        public ICommand viewOkCommand
        { get { return new BaseCommand(this.viewOkclick); } }
        public ICommand OpenWindows
        { get { return new BaseCommand(this.OpenAttributeWindow); } }
        public ICommand OpenAttributesWindow
        {
            get { return new BaseCommand(this.OpenRequiredAttributeWindow); }
        }
        public ICommand SaveCommand
        {
            get { return new BaseCommand(this.SaveOperation); }
        }
        public ICommand NewCommand
        {
            get { return new BaseCommand(this.NewSettings); }
        }
        
        public ICommand DeleteCommand
        {
            get { return new BaseCommand(this.DeleteSetting); }
        }
        public ICommand OpenEntityRelationShipsWindow
        {
            get { return new BaseCommand(this.OpenEntityRelation); }
        }
        public ICommand OpenBusinessRulesCommand
        {
            get { return new BaseCommand(this.OpenBusinessRulesWindow); }
        }
        public ICommand OpenAggregateSumCommand
        {
            get { return new BaseCommand(this.OpenAggregateSumAttributeWindow); }
        }
        public ICommand OpenGroupCommand
        {
            get { return new BaseCommand(this.OpenGroupAttributeWindow); }
        }
        public ICommand EditFilterLookup
        {
            get { return new BaseCommand(this.EditFilterLookupOperation); }
        }
        #endregion

        #region con
        /// <summary>
        /// Sets the loading flags, builds the context and starts the startup chain. EntityViews and
        /// AllBusinessRules must exist before GetEntityMetadata, because the async handlers add to
        /// them.
        /// </summary>
        public GetSettingsViewModel()
        {

            ShowBusyIndicator = true;
            ButtonVisible = false;
            Removeribbon = false;
            Updateribbon = false;
            IsMainGrid = false;
            IsEnableNew = true;
            //Entitycontext For service
            serverUrl = SGridApp.ServerUtility.ServiceUrl;
            _context = EntityContext.GetEntityContext(new Uri(serverUrl));
            EntityViews = new ObservableCollection<ICRMView>();
            AllBusinessRules = new ObservableCollection<ICRMView>();
            //Get all crmentities
            GetEntityMetadata();
            // Assigned last; the list is empty, so the setter does not touch SelectedSetting,
            // which is still null here.
            SelectedRelation = new List<string>();
        }
        #endregion
        #region functions
      
        /// <summary>
        /// Open Edit filter lookup window
        /// </summary>
        /// <param name="param"></param>
        private void EditFilterLookupOperation(object param)
        {
        }

        /// <summary>
        /// Open Attributes for Editing
        /// </summary>
        /// <param name="param"></param>
        private void OpenAttributeWindow(object param)
        {
            // SortedAttributes is rebuilt from the selected setting's current attributes before
            // SelectAttributes opens. This way it reflects metadata that arrived after the
            // selection, and a new setting gets the list too.
            List<AttributeMetadata> unsortedAttributes = new List<AttributeMetadata>();
            /*Null check over selected setting and selected setting entity metadata*/
            if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
            {
                foreach (AttributeMetadata att in SelectedSetting.EntityMetadata.Attributes)
                {
                    if (att.DisplayName.UserLocalizedLabel != null && att.DisplayName.UserLocalizedLabel.Label != "")
                        unsortedAttributes.Add(att);
                }
                SortedAttributes = new List<AttributeMetadata>();
                SortedAttributes = unsortedAttributes.OrderBy(att => att.DisplayName != null ? att.DisplayName.UserLocalizedLabel.Label : "").ToList();
                SelectAttributes selectAttributes = new SelectAttributes();
                selectAttributes.Show();
            }
            else
            {
                MessageBox.Show("Please Select Entity");
            }
        }

        private void OpenBusinessRulesWindow(object param)
        {
            /*Null check over selected setting and selected setting entity metadata*/
            if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
            {
                DispalyViews = new ObservableCollection<ICRMView>();
                // Only rules whose ViewEntityName equals the selected entity name are offered;
                // when none match, the window is constructed but not shown and no message appears.
                DispalyViews = new ObservableCollection<ICRMView>(AllBusinessRules.Where(v => v.ViewEntityName == SelectedSetting.EntityName));
                BusinessRulesControl businessRules = new BusinessRulesControl();
                if (DispalyViews.Count != 0)
                {
                    businessRules.Show();
                }

            }
            else
            {
                MessageBox.Show("Please Select Entity");
            }
        }

        private void OpenAggregateSumAttributeWindow(object param)
        {
            List<AttributeMetadata> unsortedAttributes = new List<AttributeMetadata>();
            /*Null check over selected setting and selected setting entity metadata*/
            if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
            {
                // The same label and numeric-type filter as in the SelectedSetting setter, so
                // AggregateSumControl offers only attributes that can be summed or averaged.
                foreach (AttributeMetadata att in SelectedSetting.EntityMetadata.Attributes)
                {
                    if (att.DisplayName.UserLocalizedLabel != null && att.DisplayName.UserLocalizedLabel.Label != "")
                        if (att.AttributeType != null && (att.AttributeType.ToString() == "Float" || att.AttributeType.ToString() == "Integer" || att.AttributeType.ToString() == "Money" || att.AttributeType.ToString() == "BigInt" || att.AttributeType.ToString() == "Decimal" || att.AttributeType.ToString() == "Double"))
                            unsortedAttributes.Add(att);
                }
                AggregateAttributes = new List<AttributeMetadata>();
                AggregateAttributes = unsortedAttributes.OrderBy(at => at.DisplayName != null ? at.DisplayName.UserLocalizedLabel.Label : "").ToList();
                AggregateSumControl aggregateSumAttributeWindow = new AggregateSumControl();
                aggregateSumAttributeWindow.Show();
            }
            else
            {
                MessageBox.Show("Please Select Entity");
            }
        }
        private void OpenGroupAttributeWindow(object param)
        {
            List<AttributeMetadata> unsortedAttributes = new List<AttributeMetadata>();
            /*Null check over selected setting and selected setting entity metadata*/
            if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
            {
                foreach (AttributeMetadata att in SelectedSetting.EntityMetadata.Attributes)
                {
                    // Any labelled attribute with a known type is groupable, numeric or not; an
                    // attribute with no AttributeType is left out.
                    if (att.DisplayName.UserLocalizedLabel != null && att.DisplayName.UserLocalizedLabel.Label != "" && att.AttributeType != null)
                        unsortedAttributes.Add(att);
                }
                GroupAttributes = new List<AttributeMetadata>();
                GroupAttributes = unsortedAttributes.OrderBy(at => at.DisplayName != null ? at.DisplayName.UserLocalizedLabel.Label : "").ToList();
                GroupingChildControl groupingChildControl = new GroupingChildControl();
                groupingChildControl.Show();
            }
            else
            {
                MessageBox.Show("Please Select Entity");
            }
        }

        private void OpenRequiredAttributeWindow(object param)
        {

            List<AttributeMetadata> unsortedAttributes = new List<AttributeMetadata>();

            /*Null check over selected setting and selected setting entity metadata*/
            if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
            {
                // Same label filter and sort as OpenAttributeWindow, rebuilt before
                // RequiredFieldWindow opens.
                foreach (AttributeMetadata att in SelectedSetting.EntityMetadata.Attributes)
                {
                    if (att.DisplayName.UserLocalizedLabel != null && att.DisplayName.UserLocalizedLabel.Label != "")
                        unsortedAttributes.Add(att);
                }
                SortedAttributes = new List<AttributeMetadata>();
                SortedAttributes = unsortedAttributes.OrderBy(at => at.DisplayName != null ? at.DisplayName.UserLocalizedLabel.Label : "").ToList();
                RequiredFieldWindow requiredAttributeWindow = new RequiredFieldWindow();
                requiredAttributeWindow.Show();
            }
            else
            {
                MessageBox.Show("Please Select Entity");
            }
        }
        /// <summary>
        /// Open Views for editing
        /// </summary>
        /// <param name="obj"></param>
        private void OpenViews(object obj)
        {
            
            /*Null check over selected setting and selected setting entity metadata*/
            if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
            {
                DispalyViews = new ObservableCollection<ICRMView>();
                // Views are matched by ViewEntityName, which holds the savedquery's
                // returnedtypecode converted to text.
                DispalyViews=new ObservableCollection<ICRMView>(EntityViews.Where(v => v.ViewEntityName == SelectedSetting.EntityName));
                ViewsWindow viewsWindow = new ViewsWindow();
                if (DispalyViews.Count != 0)
                {
                    viewsWindow.Show();
                }
                else
                { 
                    //get all views
                    newEntityName = SelectedSetting.EntityMetadata.LogicalName;
                    // No cached views, so the entity's metadata is fetched, and its response
                    // queries the views only if _isGetttingRelations is clear when it arrives.
                    // When the view load brings requestcount to zero, rules reload and
                    // RequestCompleted() runs. For a new setting it shows ViewsWindow for
                    // newEntityName; for a stored one it reruns FormSettings.
                    GetSingleEntityMetadata(newEntityName);
                }
            }
            else
            {
                MessageBox.Show("Please Select Entity");
            }
        }
         
        private void OpenEntityRelation(object obj)
        {
            
            
            
            /*Null check over selected setting and selected setting entity metadata*/
            if (IsNew)
            {
                // For a new setting, relations are requested again by the chosen entity's logical
                // name; a stored setting's relations were already requested when it was selected.
                if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
                {

                    ChildWindows.EntityRelationControl entityRelationShipsWindow = new ChildWindows.EntityRelationControl();
                    //fill related objects
                    entityRelationShipsWindow.Show();
                    // The request is sent after Show, so the window opens first and
                    // MetaData_Completed replaces AttributeRelationShipCollection when the reply
                    // arrives.
                    FilterLookUpRelations(SelectedSetting.EntityMetadata.LogicalName);

                }
                else
                {
                    MessageBox.Show("Please Select Entity");
                }
            }
            else
            {
                if (SelectedSetting != null && SelectedSetting.EntityMetadata != null)
                {

                    ChildWindows.EntityRelationControl entityRelationShipsWindow = new ChildWindows.EntityRelationControl();
                    //fill related objects
                    entityRelationShipsWindow.Show();


                }
                else
                {
                    MessageBox.Show("Please Select Entity");
                }
            }
        }

        
        /// <summary>
        /// Select views
        /// </summary>
        /// <param name="obj"></param>
        private void viewOkclick(object obj)
        {
            // obj must be the ListBox itself; any other argument makes selectedBox null and the
            // loop throws. Each added view raises ViewsList_CollectionChanged, which rewrites
            // lantebex_viewids from the whole list.
            ListBox selectedBox = obj as ListBox;


            // Loop through the selected views and add them to the setting's views
            //  if they are not already in the collection.
            foreach (ICRMView view in selectedBox.SelectedItems)
            {
                if (!SelectedSetting.ViewsList.Contains(view))
                {
                    SelectedSetting.ViewsList.Add(view);
                }
            }
        }
        /// <summary>
        /// Create new Settings
        /// </summary>
        /// <param name="param"></param>
        private void NewSettings(object param)
        {
            // Assigning through the property runs the setter, which sets IsNew from the record's
            // Id and requests relation metadata for the setting's EntityName.
            SelectedSetting = new SuperGridSettingsCustom(Context.GetNewRecord("lantebex_supergridsetting", false));
            // The same write-back handlers as FormSettings attaches to a stored setting, so every
            // pick on the new setting updates its record fields.
            SuperGridSettingsCustom setting = SelectedSetting;
            setting.NonEdiatableAttributesMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(NonEdiatableAttributesMetadata_CollectionChanged);
            setting.RequiredFieldAttributeMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(RequiredFieldAttributeMetadata_CollectionChanged);
            setting.ViewsList.CollectionChanged += new NotifyCollectionChangedEventHandler(ViewsList_CollectionChanged);
            setting.RelationsList.CollectionChanged += new NotifyCollectionChangedEventHandler(RelationsList_CollectionChanged);
            setting.AggregateSumAttributeMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(AggregateSumAttributeMetadata_CollectionChanged);
            setting.GroupAttributeMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(GroupAttributeMetadata_CollectionChanged);
            setting.EntityBusinessRulesList.CollectionChanged += new NotifyCollectionChangedEventHandler(BusinessRules_collectionChanged);
            // Choosing the new setting's entity fetches that entity's full metadata (attributes and
            // relations), as selecting a stored setting does.
            setting.PropertyChanged += (s, a) =>
            {
                if (a.PropertyName == "EntityMetadata" && setting.EntityMetadata != null)
                    FilterLookUpRelations(setting.EntityName);
            };
            // Set explicitly, so the setting counts as new whatever the setter decided from the
            // record Id.
            IsNew = true;
        }
        /// <summary>
        /// Delete Current Settings
        /// </summary>
        /// <param name="param"></param>
        private void DeleteSetting(object param)
        {
            //delete selected supergridsetting
            SelectedSetting = param as SuperGridSettingsCustom;
            // param must be the setting itself; anything else leaves SelectedSetting null and
            // nothing is deleted. A valid setting also runs the setter first, rebuilding its lists
            // and requesting relation metadata.
            if (SelectedSetting != null)
            {
                SuperGridSettingsCustom setting = SelectedSetting;
                // The index is taken before removal so that a rejected delete reinserts at the
                // same place; for example, deleting the third of five settings reinserts at index
                // 2.
                int index = DisaplaySettings.IndexOf(setting);
                Context.DeleteRecord(SelectedSetting.Record);
                // Removed from the list right away, before the server confirms the delete; a
                // delete the server rejects puts it back and shows the server's message.
                DisaplaySettings.Remove(SelectedSetting);
                Context.SaveChanges((args) =>
                {
                    // SaveChanges reports results as a map from AsyncCompletedEventArgs to
                    // RecordDescriptor; the entry whose descriptor holds this record is the reply
                    // for the delete. When no entry matches, the delete is reported as done.
                    AsyncCompletedEventArgs reply = args.Keys.FirstOrDefault(a => ((RecordDescriptor)args[a]).Record == setting.Record);
                    if (reply != null && reply.Error != null)
                    {
                        DisaplaySettings.Insert(index, setting);
                        MessageBox.Show(reply.Error.Message);
                        return;
                    }
                    MessageBox.Show("Setting Deleted....");
                });
                
            }
        }
        /// <summary>
        /// Save Setting
        /// </summary>
        private void SaveOperation(object obj)
        {          
            /*Adding new record to entity context if setting is new*/

            if (SelectedSetting.Record.Id == Guid.Empty)
            {
                // An unsaved record is added to the context and to the list before saving, and
                // SelectedSetting must be non-null. Both branches add the setting; the first also
                // creates the list when it is null or empty.
                Context.AddRecord(SelectedSetting.Record);
                if (DisaplaySettings == null || DisaplaySettings.Count == 0)
                {
                    DisaplaySettings = new ObservableCollection<SuperGridSettingsCustom>();
                    DisaplaySettings.Add(SelectedSetting);
                }
                else
                {
                    DisaplaySettings.Add(SelectedSetting);
                }
            }

            //SaveSettings
            Context.SaveRecord(SelectedSetting.Record,null, SaveRequestCompleted);
        }

        /// <summary>
        /// Save Request
        /// </summary>
        /// <param name="e"></param>
        /// <param name="ObjectState"></param>
        public void SaveRequestCompleted(AsyncCompletedEventArgs e, object ObjectState)
        {
            // A rejected save shows the server's message and leaves the flags as they were.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            MessageBox.Show("Save Completed");
            // A saved setting is no longer new, so later loads form the settings again.
            IsNew = false;
            // Both flags turn true. FormSettings clears ShowRefresh, and any later change to the
            // settings list clears IsSaveCompleted.
            IsSaveCompleted = true;
            ShowRefresh = true;

        }
        /// <summary>
        /// Gets Metadata of Selected Settings
        /// </summary>
        /// <param name="entityname"></param>
        public void GetSingleEntityMetadata(string entityname)
        {
            // Counted before the request goes out, so requestcount cannot reach zero while this
            // response is still pending.
            requestcount++;
            _context.RetrieveEntityMetadata(entityname, MetaData_Completed);
        }
        /// <summary>
        /// Get Entity Metadata
        /// </summary>
        public void GetEntityMetadata()
        {
            //retrieve all entity metadata

            OrganizationRequest orgReq = new OrganizationRequest();

            // RetrieveAllEntities with EntityFilters.Entity returns entity-level metadata without
            // attribute lists; each setting's attributes come later through
            // RetrieveEntityMetadata. RetrieveAsIfPublished false limits the result to published
            // metadata.
            orgReq.RequestName = "RetrieveAllEntities";

            orgReq.Parameters = new ParameterCollection();
            orgReq.Parameters.Add(new LANTEBEX.CRM.OrionService.KeyValuePair<string, object>("EntityFilters", EntityFilters.Entity));
            orgReq.Parameters.Add(new LANTEBEX.CRM.OrionService.KeyValuePair<string, object>("RetrieveAsIfPublished", false));
            // The reply goes to RequestCompleted(e, s), which builds the entity lists and then
            // loads the settings.
            Context.ExecuteRequest(orgReq, null, RequestCompleted);
        }
        /// <summary>
        /// Request Response Handler
        /// </summary>
        /// <param name="e"></param>
        /// <param name="ObjectState"></param>
        public void RequestCompleted(AsyncCompletedEventArgs e, object ObjectState)
        {
            List<EntityMetadata> unsortedEntities = new List<EntityMetadata>();
            // The reply carries the metadata under the 'EntityMetadata' key; it is kept whole here
            // and filtered only into SortedEntities.
            EntityMetadata = ((IEnumerable<EntityMetadata>)((ExecuteCompletedEventArgs)e).Result["EntityMetadata"]).ToList();
            // Remove software objects as they are internal objects
            // Does not allow to add any custom relationship
            List<string> unwantedEntities = new List<string>();
            // Object type codes compared as text with each entity's ObjectTypeCode; a listed
            // entity is kept out of SortedEntities but stays in EntityMetadata.
            unwantedEntities.Add("127");
            unwantedEntities.Add("4402");
            unwantedEntities.Add("3234");
            unwantedEntities.Add("1022");
            unwantedEntities.Add("4214");
            unwantedEntities.Add("4251");
            unwantedEntities.Add("2029");
            unwantedEntities.Add("2013");
            unwantedEntities.Add("1038");
            unwantedEntities.Add("1004");
            unwantedEntities.Add("1038");
            unwantedEntities.Add("4005");
            unwantedEntities.Add("1019");

            // Logical names excluded the same way; a match in either list is enough to drop an
            // entity.
            List<string> unwantedEntitiesLogicalName = new List<string>();
            unwantedEntitiesLogicalName.Add("kbarticle");
            unwantedEntitiesLogicalName.Add("contracttemplate");
            unwantedEntitiesLogicalName.Add("competitoraddress");
            unwantedEntitiesLogicalName.Add("transactioncurrency");
            unwantedEntitiesLogicalName.Add("importmap");
            unwantedEntitiesLogicalName.Add("processsession");
            unwantedEntitiesLogicalName.Add("savedquery");
            unwantedEntitiesLogicalName.Add("userqueryvisualization");
            unwantedEntitiesLogicalName.Add("sharepointdocumentlocation");
            unwantedEntitiesLogicalName.Add("duplicaterule");
            unwantedEntitiesLogicalName.Add("duplicaterulecondition");
            unwantedEntitiesLogicalName.Add("savedqueryvisualization");
            unwantedEntitiesLogicalName.Add("subject");
            unwantedEntitiesLogicalName.Add("solution");
            unwantedEntitiesLogicalName.Add("role");
            unwantedEntitiesLogicalName.Add("resourcegroupexpansion");
            unwantedEntitiesLogicalName.Add("workflow");
            unwantedEntitiesLogicalName.Add("annotation");
            unwantedEntitiesLogicalName.Add("publisher");
            unwantedEntitiesLogicalName.Add("mailmergetemplate");
            unwantedEntitiesLogicalName.Add("fieldsecurityprofile");
            


            foreach (EntityMetadata metadata in EntityMetadata)
            {
                // An entity is offered only if it has a user label, allows charts, views and new
                // attributes, is customizable and valid for Advanced Find, is not an
                // organization-owned non-custom entity, and is on neither exclusion list.
                if (metadata.DisplayName != null && metadata.DisplayName.UserLocalizedLabel != null && metadata.CanCreateCharts.Value && metadata.CanCreateViews.Value && metadata.CanCreateAttributes.Value
                    && !(metadata.OwnershipType == OwnershipTypes.OrganizationOwned && metadata.IsCustomEntity == false)
                    && (metadata.IsCustomizable).Value && (metadata.IsValidForAdvancedFind).Value && !unwantedEntities.Contains(metadata.ObjectTypeCode.Value.ToString()) && !unwantedEntitiesLogicalName.Contains(metadata.LogicalName.ToString())
                    )
                {

                    unsortedEntities.Add(metadata);
                }
            }
            // The filter above already requires a user label, so the sort key never reaches a null
            // label.
            SortedEntities = unsortedEntities.OrderBy(b => b.DisplayName != null ? b.DisplayName.UserLocalizedLabel.Label : "").ToList();

            // Settings are loaded only after EntityMetadata is set, because FormSettings and
            // MetaData_Completed look entities up in it by logical name.
            GetSettings();
        }

        /// <summary>
        /// Metadata response handler for selected Settings
        /// </summary>
        /// <param name="e"></param>
        /// <param name="s"></param>
        private void MetaData_Completed(object e, object s)
        {
            // Decrements for every metadata reply, whether it answers a settings load, OpenViews
            // or FilterLookUpRelations; the value of _isGetttingRelations when the reply arrives
            // decides which path it takes.
            requestcount--;
            OrganizationResponse response = ((ExecuteCompletedEventArgs)e).Result;
            if (response != null && response.Results.Count > 0)
            {
                // Only the first result is read. If it is not EntityMetadata, or the response is
                // empty, nothing else happens after the decrement.
                EntityMetadata entity = response.Results[0].Value as EntityMetadata;
                if (entity != null)
                {
                    // The entity list holds entity-level metadata only; its entry gets the
                    // attributes of this full response, for FormSettings and the selected setting.
                    EntityMetadata.Single(m => m.LogicalName == entity.LogicalName).Attributes = entity.Attributes;
                    // With the flag clear, the reply is treated as part of a settings or views
                    // load and the entity's saved views are queried. With it set, only lookup
                    // relations are collected and the flag is cleared.
                    if (!_isGetttingRelations)
                    {
                        //Retrieve Entity Views
                        QueryExpression viewQuery = new QueryExpression
                        {
                            EntityName = "savedquery",
                            Criteria = new FilterExpression()
                            {
                                Conditions = new ObservableCollection<ConditionExpression>()
                                {
                                   

                                    new ConditionExpression()
                                    {
                                        // Views are limited to these querytype values and to the
                                        // entity's object type code; the numbers are passed to the
                                        // server as they stand.
                                        AttributeName = "querytype", Operator=ConditionOperator.In,Values=new ObservableCollection<object>(){0,1,2,4,64}
                                    },
                                    new ConditionExpression()
                                    {
                                        AttributeName = "returnedtypecode", Operator=ConditionOperator.Equal,Values=new ObservableCollection<object>(){entity.ObjectTypeCode.Value}
                                    }
                                }
                            }
                        };

                        viewQuery.ColumnSet = new ColumnSet() { AllColumns = true };
                        RecordCollection viewRecordCollection = new RecordCollection(_context, "savedquery");
                        // Counted before LoadAsync, after this reply's own decrement. Trace with
                        // two settings records: the count is 2 after the loop, stays 2 after each
                        // metadata reply (minus one, plus one), then goes to 1 and 0 as the two
                        // view loads finish.
                        requestcount++;
                        viewRecordCollection.LoadAsync(viewQuery);
                        // The handler detaches itself when it runs, so each collection reports its
                        // load once.
                        viewRecordCollection.LoadCompleted += Viewcollection_LoadCompleted;
                    }
                    else
                    {
                     
                        // Relations are collected only while a setting is selected; without one,
                        // the reply only copies attributes and clears the flag.
                        if (SelectedSetting != null)
                        {
                            RelationShipCollection = new ObservableCollection<RelationshipMetadataBase>();
                            AttributeRelationShipCollection = new ObservableCollection<RelationshipMetadataBase>();
                            if (entity.ManyToOneRelationships.Count != 0)
                            {
                                for (var r = 0; r < entity.ManyToOneRelationships.Count; r++)
                                {
                                    if (entity.ManyToOneRelationships[r].ReferencingAttribute != "masterid" && entity.ManyToOneRelationships[r].ReferencingAttribute != "customerid")
                                        AttributeRelationShipCollection.Add(entity.ManyToOneRelationships[r]);
                                }
                            }
                        }
                        // Cleared on both branches, so the next metadata reply takes the views
                        // path unless FilterLookUpRelations sets the flag again.
                        _isGetttingRelations = false;

                    }
                }

            }
        }

        private void FilterLookUpRelations(string EntityName)
        {
            // A null name (a new setting) sends nothing, so the flag is set only when a request
            // goes out; it is counted, as MetaData_Completed decrements every response.
            _isGetttingRelations = EntityName != null;
            if (_isGetttingRelations)
                requestcount++;
            _context.RetrieveEntityMetadata(EntityName, MetaData_Completed);
        }
       

        /// <summary>
        /// User Define Query View LoadEvent Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserQueryViewCollection_LoadCompleted(object sender, EventArgs e)
        {
            requestcount--;

            RecordCollection coll = sender as RecordCollection;
            coll.LoadCompleted -= UserQueryViewCollection_LoadCompleted;
            if (coll.Count > 0)
            {
                foreach (Record urecord in coll)
                {
                    //create a new instance of crmview class with relevant saved query information
                    ICRMView v = new UserDefinedCrmView
                    {
                        ViewID = urecord.Id,
                        ViewName = Convert.ToString(urecord.Properties["name"]),
                        FetchXml = Convert.ToString(urecord.Properties["fetchxml"]),
                        LayOutXml = Convert.ToString(urecord.Properties["layoutxml"]),
                        CreatedDate = Convert.ToDateTime(urecord.Properties["createdon"]),
                        ViewEntityName = Convert.ToString(urecord.Properties["returnedtypecode"]),

                    };


                    if (EntityViews.Count(r => r.ViewID == urecord.Id) == 0)
                    {
                        //add views to collection
                        EntityViews.Add(v);

                    }

                }

            }
            //call request completed.
            RequestCompleted();

        }
        /// <summary>
        /// Saved Qury View Collection load event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Viewcollection_LoadCompleted(object sender, EventArgs e)
        {
            requestcount--;
            // Counterpart of the increment made just before this collection's LoadAsync in
            // MetaData_Completed.
            RecordCollection coll = sender as RecordCollection;
            coll.LoadCompleted -= Viewcollection_LoadCompleted;
            if (coll.Count > 0)
            {
                foreach (Record vrecord in coll)
                {
                    // Each savedquery record becomes a SavedCrmView; ViewEntityName takes
                    // returnedtypecode as text, which OpenViews and RequestCompleted() compare
                    // with an entity name.
                    ICRMView v = new SavedCrmView
                    {
                        ViewID = vrecord.Id,
                        ViewName = Convert.ToString(vrecord.Properties["name"]),
                        FetchXml = Convert.ToString(vrecord.Properties["fetchxml"]),
                        LayOutXml = Convert.ToString(vrecord.Properties["layoutxml"]),
                        IsDefault = Convert.ToBoolean(vrecord.Properties["isdefault"]),
                        ViewEntityName = Convert.ToString(vrecord.Properties["returnedtypecode"])

                    };


                    // Views already in EntityViews are skipped by ViewID, because OpenViews can
                    // load the views of an entity that is already cached.
                    if (EntityViews.Count(r => r.ViewID == vrecord.Id) == 0)
                    {
                        //add views to collection
                        EntityViews.Add(v);

                    }

                }

            }
            // Business rules reload only when every counted request is done; with three settings
            // records, this happens after the last of the three view loads, not the first.
            if (requestcount == 0)
            {
                GetBusinessRules();
            }


        }
        /// <summary>
        /// Get Business Rules from Workflow
        /// </summary>
        public void GetBusinessRules()
        {
            // Active workflow records of one category are fetched with all columns; the category
            // and state numbers are sent as they stand. This load is not counted in requestcount.
            QueryExpression workflowViewqueryexp = new QueryExpression
             {
                 EntityName = "workflow",
                 ColumnSet = new ColumnSet() { AllColumns = true },
                 Criteria = new FilterExpression()
                 {
                     Conditions = new ObservableCollection<ConditionExpression>()
                     {
                         new ConditionExpression()
                         {
                             AttributeName = "category", Operator=ConditionOperator.Equal, Values=new ObservableCollection<object>() {2}
                         },
                         new ConditionExpression()
                         {
                             AttributeName = "statecode", Operator=ConditionOperator.Equal, Values=new ObservableCollection<object>() {1}
                         }
                     }
                 }
             };
            RecordCollection workflowViewRecordCollection = new RecordCollection(_context, "workflow");
            workflowViewRecordCollection.LoadAsync(workflowViewqueryexp);
            workflowViewRecordCollection.LoadCompleted += businessRulescollection_LoadCompleted;

        }

        public void businessRulescollection_LoadCompleted(object sender, EventArgs e)
        {
            RecordCollection coll = sender as RecordCollection;
            coll.LoadCompleted -= businessRulescollection_LoadCompleted;
            for (var i = 0; i < coll.Count; i++)
            {
                // Rules whose createdby renders as 'SYSTEM' are skipped; a null createdby throws
                // at ToString.
                if (coll[i].Properties["createdby"].ToString() != "SYSTEM")
                {
                    // Only name, workflowid and primaryentity are kept, and workflowid must parse
                    // as a GUID.
                    ICRMView bRuleView = new SavedCrmView
                    {
                        ViewName = Convert.ToString(coll[i].Properties["name"]),
                        ViewID = new Guid(coll[i].Properties["workflowid"].ToString()),
                        ViewEntityName = Convert.ToString(coll[i].Properties["primaryentity"]),

                    };

                    // Rules are de-duplicated by ID, because every later view load that brings
                    // the count back to zero loads them again.
                    if (AllBusinessRules.Count(r => r.ViewID == bRuleView.ViewID) == 0)
                        AllBusinessRules.Add(bRuleView);
                }
            }
            // Hands over to RequestCompleted(), which either shows views for a new setting or
            // forms the settings list once requestcount is zero.
            RequestCompleted();

        }
        /// <summary>
        /// Get Settings from crm
        /// </summary>
        public void GetSettings()
        {
            //query 
            QueryExpression configSettingQuery = new QueryExpression
            {
                EntityName = "lantebex_supergridsetting",
                ColumnSet = new ColumnSet() { AllColumns = true }
            };
            // A new RecordCollection replaces the old one, so each call reloads every setting; the
            // handler runs FormSettings directly when nothing is stored.
            CRMSettings = new RecordCollection(Context, "lantebex_supergridsetting");
            CRMSettings.LoadAsync(configSettingQuery);
            CRMSettings.LoadCompleted += DisaplaySettings_LoadCompleted;

        }
        /// <summary>
        /// Method to call if new setting crearted or prefilled settings
        /// </summary>
        private void RequestCompleted()
        {
            // IsNew splits the end of a load: a new setting shows the views of newEntityName, and
            // otherwise FormSettings runs once requestcount is zero. While IsNew is true,
            // FormSettings is not reached from here.
            if (IsNew)
            {
                DispalyViews = new ObservableCollection<ICRMView>(EntityViews.Where(v => v.ViewEntityName == newEntityName));
                ViewsWindow viewsWindow = new ViewsWindow();

                // The window is constructed either way but shown only when views exist for that
                // entity.
                if (DispalyViews.Count != 0)
                {
                    viewsWindow.Show();
                }
            }
            else
            {
                if (requestcount == 0)
                {
                    FormSettings();
                }
            }
        }

        /// <summary>
        /// Service URL read once in the constructor to build the context.
        /// </summary>
        public string serverUrl;

        private void DisaplaySettings_LoadCompleted(object sender, EventArgs e)
        {
            // With no stored settings, FormSettings runs at once, and no per-entity metadata,
            // views or business rules are loaded at startup.
            if (CRMSettings.Count > 0)
            {
                foreach (Record record in CRMSettings)
                {
                    // lantebex_name holds the entity logical name and must not be null here, or
                    // ToString throws.
                    GetSingleEntityMetadata(record.Properties["lantebex_name"].ToString());
                }
            }
            else
                FormSettings();
        }

        /// <summary>
        /// Builds DisaplaySettings from CRMSettings, using the attribute lists that
        /// MetaData_Completed copied into EntityMetadata and the views in EntityViews. It then ends
        /// the busy state. Each stored string is parsed in the format the matching
        /// collection-change handler writes.
        /// </summary>
        public void FormSettings()
        {

            RibbonButtonViewModel rbbtn = new ViewModelLocator().RibbonButtonViewModel;
            // A fresh collection, so setting objects from an earlier run and the handlers attached
            // to them are no longer in the list.
            DisaplaySettings = new ObservableCollection<SuperGridSettingsCustom>();
            if (CRMSettings.Count > 0)
            {
                foreach (Record rec in CRMSettings)
                {
                    SuperGridSettingsCustom record = new SuperGridSettingsCustom(rec);
                    // When present, lantebex_name must be a string or the cast throws.
                    record.EntityName = rec.Properties["lantebex_name"] != null ? ((String)rec.Properties["lantebex_name"]) : "";
                    // Records without lantebex_name keep default values for everything except
                    // EntityName.
                    if (rec.Properties["lantebex_name"] != null)
                    {
                        record.SelectedViews = rec.Properties["lantebex_viewids"] != null ? ((String)rec.Properties["lantebex_viewids"]) : "";
                        record.SelectedRelations = rec.Properties["lantebex_filterlookupids"] != null ? ((String)rec.Properties["lantebex_filterlookupids"]) : "";
                        record.SelectedBusinessRules = rec.Properties["lantebex_businessrules"] != null ? ((String)rec.Properties["lantebex_businessrules"]) : "";
                        record.Maingrid = rec.Properties["lantebex_maingrid"] != null ? Convert.ToBoolean(rec.Properties["lantebex_maingrid"]) : false;
                        record.Subgrid = rec.Properties["lantebex_subgrid"] != null ? Convert.ToBoolean(rec.Properties["lantebex_subgrid"]) : false;
                        record.WebResource = rec.Properties["lantebex_webresource"] != null ? ((String)rec.Properties["lantebex_webresource"]) : "";
                        record.Onload = rec.Properties["lantebex_onload"] != null ? ((String)rec.Properties["lantebex_onload"]) : "";
                        record.OnSave = rec.Properties["lantebex_onsave"] != null ? ((String)rec.Properties["lantebex_onsave"]) : "";
                        record.OnSaveCompleted = rec.Properties["lantebex_onsavecompleted"] != null ? ((String)rec.Properties["lantebex_onsavecompleted"]) : "";
                        record.OnChange = rec.Properties["lantebex_onchange"] != null ? ((String)rec.Properties["lantebex_onchange"]) : "";
                        record.OnAddRow = rec.Properties["lantebex_onaddrow"] != null ? ((String)rec.Properties["lantebex_onaddrow"]) : "";
                        record.WebResourceSG = rec.Properties["lantebex_webresourcesubgrid"] != null ? ((String)rec.Properties["lantebex_webresourcesubgrid"]) : "";
                        record.OnloadSG = rec.Properties["lantebex_onloadsubgrid"] != null ? ((String)rec.Properties["lantebex_onloadsubgrid"]) : "";
                        record.OnSaveSG = rec.Properties["lantebex_onsavesubgrid"] != null ? ((String)rec.Properties["lantebex_onsavesubgrid"]) : "";
                        record.OnSaveCompletedSG = rec.Properties["lantebex_onsavecompletedsubgrid"] != null ? ((String)rec.Properties["lantebex_onsavecompletedsubgrid"]) : "";
                        record.OnChangeSG = rec.Properties["lantebex_onchangesubgrid"] != null ? ((String)rec.Properties["lantebex_onchangesubgrid"]) : "";
                        record.OnAddRowSG = rec.Properties["lantebex_onaddrowsubgrid"] != null ? ((String)rec.Properties["lantebex_onaddrowsubgrid"]) : "";
                        record.IsGridGroupable = rec.Properties["lantebex_isgroupable"] != null ? Convert.ToBoolean(rec.Properties["lantebex_isgroupable"]) : false;
                        if (rec.Properties["lantebex_disableaddnewrow"] != null)
                        {
                            // Both flags come from the single lantebex_disableaddnewrow field.
                            record.DisableAddNewRow = (bool)rec.Properties["lantebex_disableaddnewrow"];
                            record.DisableNewRowUpdate = (bool)rec.Properties["lantebex_disableaddnewrow"];
                        }
                        else
                        {
                            record.DisableAddNewRow = false;
                            record.DisableNewRowUpdate = false;
                        }



                        // Single throws unless exactly one entry of the unfiltered EntityMetadata
                        // has this logical name.
                        record.EntityMetadata = EntityMetadata.Single(e => e.LogicalName == ((String)rec.Properties["lantebex_name"]));

                        // These direct bool casts require the fields to hold bool values when
                        // present, unlike the Convert.ToBoolean reads above.
                        if (rec.Properties["lantebex_autosave"] != null)
                            record.IsAutoSave = (bool)rec.Properties["lantebex_autosave"];
                        else
                            record.IsAutoSave = false;
                        if (rec.Properties["lantebex_disableinactiverecords"] != null)
                            record.DisableInactive = (bool)rec.Properties["lantebex_disableinactiverecords"];
                        else
                            record.DisableInactive = false;

                        if (rec.Properties["lantebex_iscrmrequiredfields"] != null)
                            record.IsCRMRequiredField = (bool)rec.Properties["lantebex_iscrmrequiredfields"];
                        else
                            record.IsCRMRequiredField = false;
                        record.NonEdiatableAttributes = rec.Properties["lantebex_noneditableattributes"] != null ? ((String)rec.Properties["lantebex_noneditableattributes"]) : "";
                        // A comma list of logical names, for example 'name,telephone1,'. Matching
                        // attributes are kept in metadata order, not stored order, and an empty
                        // string leaves the default collection.
                        if (record.NonEdiatableAttributes != "")
                            record.NonEdiatableAttributesMetadata = new ObservableCollection<AttributeMetadata>(EntityMetadata.Single(e => e.LogicalName == ((String)rec.Properties["lantebex_name"])).Attributes.Where(a => ((String)rec.Properties["lantebex_noneditableattributes"]).Split(',').Contains(a.LogicalName)));
                        record.RequiredFieldAttributes = rec.Properties["lantebex_requiredfields"] != null ? ((String)rec.Properties["lantebex_requiredfields"]) : "";
                        if (record.RequiredFieldAttributes != "")
                            record.RequiredFieldAttributeMetadata = new ObservableCollection<AttributeMetadata>(EntityMetadata.Single(e => e.LogicalName == ((String)rec.Properties["lantebex_name"])).Attributes.Where(a => ((String)rec.Properties["lantebex_requiredfields"]).Split(',').Contains(a.LogicalName)));

                        // Entries are name:op pairs, but only the name part is used here, so a
                        // ':sum' entry and an ':avg' entry each add their attribute; the
                        // SelectedSetting setter splits them by op.
                        record.AggregatedSumAttributes = rec.Properties["lantebex_aggregatesum"] != null ? ((String)rec.Properties["lantebex_aggregatesum"]) : "";
                        if (record.AggregatedSumAttributes != "")
                        {
                            record.AggregateSumAttributeMetadata = new ObservableCollection<AttributeMetadata>();
                            // Finds the entity, then scans all attributes for each entry, so
                            // attributes are added in stored order; break stops after the first
                            // matching entity.
                            for (int i = 0; i < EntityMetadata.Count; i++)
                            {
                                if (EntityMetadata[i].LogicalName == ((String)rec.Properties["lantebex_name"]))
                                {
                                    for (var j = 0; j < record.AggregatedSumAttributes.Split(',').Length; j++)
                                    {
                                        for (var k = 0; k < EntityMetadata[i].Attributes.Count; k++)
                                        {
                                            if (EntityMetadata[i].Attributes[k].LogicalName == record.AggregatedSumAttributes.Split(',')[j].Split(':')[0])
                                            {
                                                record.AggregateSumAttributeMetadata.Add(EntityMetadata[i].Attributes[k]);
                                            }
                                        }

                                    }
                                    break;
                                }

                            }
                        }

                        // A plain comma list of logical names matched whole; for example,
                        // 'ownerid,statuscode,' adds those two attributes in that order.
                        record.GroupableAttributes = rec.Properties["lantebex_grouponcolumn"] != null ? ((String)rec.Properties["lantebex_grouponcolumn"]) : "";
                        if (record.GroupableAttributes != "")
                        {
                            record.GroupAttributeMetadata = new ObservableCollection<AttributeMetadata>();
                            for (int i = 0; i < EntityMetadata.Count; i++)
                            {
                                if (EntityMetadata[i].LogicalName == ((String)rec.Properties["lantebex_name"]))
                                {
                                    for (var j = 0; j < record.GroupableAttributes.Split(',').Length; j++)
                                    {
                                        for (var k = 0; k < EntityMetadata[i].Attributes.Count; k++)
                                        {
                                            if (EntityMetadata[i].Attributes[k].LogicalName == record.GroupableAttributes.Split(',')[j])
                                            {
                                                record.GroupAttributeMetadata.Add(EntityMetadata[i].Attributes[k]);
                                            }
                                        }

                                    }
                                    break;
                                }

                            }
                        }
                        // Each entry must have five ':' parts
                        // (attribute:dependent:relation:allowFiltering:rtype), and the last two
                        // must be integers, for example 'parentid:contactid:rel_x:1:0'. Blank
                        // entries, such as the one after the final comma, are skipped; fewer parts
                        // throw.
                        if (record.SelectedRelations != "")
                        {
                            record.RelationsList = new ObservableCollection<FilterLookup>();
                            foreach (String s in ((String)rec.Properties["lantebex_filterlookupids"]).Split(','))
                            {
                                if (!String.IsNullOrWhiteSpace(s))
                                {

                                    String[] forattributeDependentAttrrelation = s.Split(':');

                                    FilterLookup lkup = new FilterLookup();
                                    lkup.AttributeName = forattributeDependentAttrrelation[0];
                                    lkup.DependentAttributeName = forattributeDependentAttrrelation[1];
                                    lkup.RelationName = forattributeDependentAttrrelation[2];
                                    lkup.AllowFiltering = Convert.ToInt32(forattributeDependentAttrrelation[3]);
                                    lkup.RType = Convert.ToInt32(forattributeDependentAttrrelation[4]);
                                    lkup.EntityName = ((String)rec.Properties["lantebex_name"]);
                                    record.RelationsList.Add(lkup);

                                }
                            }

                        }
                        // Entries are entity$name$id with a GUID id; they become
                        // UserDefinedCrmView objects built from the string alone, not taken from
                        // AllBusinessRules.
                        if (record.SelectedBusinessRules != "")
                        {
                            record.EntityBusinessRulesList = new ObservableCollection<ICRMView>();
                            foreach (String s in ((String)rec.Properties["lantebex_businessrules"]).Split(','))
                            {
                                if (!String.IsNullOrWhiteSpace(s))
                                {
                                    var entityName = s.Split('$')[0];
                                    var viewname = s.Split('$')[1];
                                    var viewid = s.Split('$')[2];
                                    ICRMView view = new UserDefinedCrmView
                                    {
                                        ViewName = viewname,
                                        ViewID = new Guid(viewid),
                                        ViewEntityName=entityName,
                                     

                                    };
                                    record.EntityBusinessRulesList.Add(view);
                                }
                            }
                        }

                        // Stored IDs are resolved against EntityViews. An ID with no loaded view
                        // is dropped from the list, and the next add or remove rewrites
                        // lantebex_viewids without it.
                        if (record.SelectedViews != "")
                        {
                            record.ViewsList = new ObservableCollection<ICRMView>();

                            foreach (String str in ((String)rec.Properties["lantebex_viewids"]).Split(','))
                            {
                                if (!String.IsNullOrWhiteSpace(str))
                                {
                                    ICRMView view = EntityViews.SingleOrDefault(r => r.ViewID == new Guid(str));
                                    if (view != null)
                                    {
                                        record.ViewsList.Add(view);
                                    }
                                }
                            }
                        }
                    }

                    // Handlers are attached to every setting, including those without
                    // lantebex_name, so later edits to these lists write back into the record.
                    record.NonEdiatableAttributesMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(NonEdiatableAttributesMetadata_CollectionChanged);
                    record.RequiredFieldAttributeMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(RequiredFieldAttributeMetadata_CollectionChanged);
                    record.ViewsList.CollectionChanged += new NotifyCollectionChangedEventHandler(ViewsList_CollectionChanged);
                    record.RelationsList.CollectionChanged += new NotifyCollectionChangedEventHandler(RelationsList_CollectionChanged);
                    record.AggregateSumAttributeMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(AggregateSumAttributeMetadata_CollectionChanged);
                    record.GroupAttributeMetadata.CollectionChanged += new NotifyCollectionChangedEventHandler(GroupAttributeMetadata_CollectionChanged);
                    record.EntityBusinessRulesList.CollectionChanged += new NotifyCollectionChangedEventHandler(BusinessRules_collectionChanged);
                    DisaplaySettings.Add(record);
                    // Attached inside the loop, once per record; the handler only clears
                    // IsSaveCompleted, so running it repeatedly gives the same result.
                    DisaplaySettings.CollectionChanged += new NotifyCollectionChangedEventHandler(DisaplaySettings_CollectionChanged);
                }
            }
            ShowBusyIndicator = false;
            rbbtn.LoadingPanel = false;
            ShowRefresh = false;
            IsEGPro = rbbtn.IsEgp;
            // Only when IsEGPro is set does the number of stored settings limit creation: 2
            // records give false and 1 gives true. Otherwise IsEnableNew keeps its current value.
            if (IsEGPro)
            {
                if (CRMSettings.Count >= 2)
                    IsEnableNew = false;
                else
                    IsEnableNew = true;

            }
        }

        #region collection changed event handlers
        /// <summary>
        /// Rewrites lantebex_businessrules from the whole collection as entity$name$id entries,
        /// each ending in ','. The write goes to SelectedSetting.Record, not to the owner of
        /// sender, so the list must belong to the selected setting when it changes. Replace, Move
        /// and Reset leave the field unchanged.
        /// </summary>
        private void BusinessRules_collectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var record = SelectedSetting.Record;
                string strViewBusinessRule = "";
                foreach (ICRMView view in (ObservableCollection<ICRMView>)sender)
                {
                    strViewBusinessRule = strViewBusinessRule + view.ViewEntityName + "$" + view.ViewName + "$" + view.ViewID + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_businessrules"] = strViewBusinessRule;


            }

            // Remove rebuilds the string from what remains, so removing the last rule stores an
            // empty string.
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var record = SelectedSetting.Record;
                string strViewBusinessRule = "";
                foreach (ICRMView view in (ObservableCollection<ICRMView>)sender)
                {
                    strViewBusinessRule = strViewBusinessRule + view.ViewEntityName + "$" + view.ViewName + "$" + view.ViewID + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_businessrules"] = strViewBusinessRule;
            }
        }
        /// <summary>
        /// Rewrites lantebex_aggregatesum from the whole collection. For example, with sender
        /// [revenue, qty], AggregateSum {revenue} and AggregateAvg {revenue, qty}, it writes
        /// 'revenue:sum,revenue:avg,qty:avg,'. As with the other handlers, it writes to
        /// SelectedSetting.Record and ignores Replace, Move and Reset.
        /// </summary>
        private void AggregateSumAttributeMetadata_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var record = SelectedSetting.Record;
                string strAggSumAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {
                    // The tag depends on membership in AggregateSum and AggregateAvg, so those
                    // lists must already hold an attribute when it is added here; an attribute in
                    // neither list is left out of the string.
                    if (AggregateSum != null && AggregateSum.Contains(attribute))
                        strAggSumAttributes = strAggSumAttributes + attribute.LogicalName + ":sum,";
                    if (AggregateAvg != null && AggregateAvg.Contains(attribute))
                        strAggSumAttributes = strAggSumAttributes + attribute.LogicalName + ":avg,";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_aggregatesum"] = strAggSumAttributes;


            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var record = SelectedSetting.Record;
                string strAggSumAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {

                    if (AggregateSum != null && AggregateSum.Contains(attribute))
                        strAggSumAttributes = strAggSumAttributes + attribute.LogicalName + ":sum,";
                    if (AggregateAvg != null && AggregateAvg.Contains(attribute))
                        strAggSumAttributes = strAggSumAttributes + attribute.LogicalName + ":avg,";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_aggregatesum"] = strAggSumAttributes;
            }
        }
        /// <summary>
        /// Plain comma list of logical names in collection order, which FormSettings reads back
        /// with an exact name match; like the other handlers, it writes to SelectedSetting.Record.
        /// </summary>
        private void GroupAttributeMetadata_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var record = SelectedSetting.Record;
                string strGroupAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {
                    strGroupAttributes = strGroupAttributes + attribute.LogicalName + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_grouponcolumn"] = strGroupAttributes;


            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var record = SelectedSetting.Record;
                string strGroupAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {
                    strGroupAttributes = strGroupAttributes + attribute.LogicalName + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_grouponcolumn"] = strGroupAttributes;
            }
        }
        /// <summary>
        /// Same comma-list format as the group handler; FormSettings reads it back by splitting at
        /// ',' and keeping attributes whose names appear.
        /// </summary>
        private void RequiredFieldAttributeMetadata_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var record = SelectedSetting.Record;
                string strRequiredAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {
                    strRequiredAttributes = strRequiredAttributes + attribute.LogicalName + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_requiredfields"] = strRequiredAttributes;


            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var record = SelectedSetting.Record;
                string strRequiredAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {
                    strRequiredAttributes = strRequiredAttributes + attribute.LogicalName + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_requiredfields"] = strRequiredAttributes;
            }
        }
        /// <summary>
        /// Any add or remove in the settings list, including the add made by SaveOperation, marks
        /// the last save as not current.
        /// </summary>
        private void DisaplaySettings_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsSaveCompleted = false;
        }
        /// <summary>
        /// Writes five ':'-separated parts per lookup, followed by ',', the format FormSettings
        /// parses; the char ':' and the string ':' give the same text. It writes to
        /// SelectedSetting.Record.
        /// </summary>
        void RelationsList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var record = SelectedSetting.Record;
                string strViewRelationShips = "";
                foreach (FilterLookup lookup in (ObservableCollection<FilterLookup>)sender)
                {
                    strViewRelationShips = strViewRelationShips + lookup.AttributeName + ':' + lookup.DependentAttributeName + ":" + lookup.RelationName + ":" + lookup.AllowFiltering + ":" + lookup.RType + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_filterlookupids"] = strViewRelationShips;


            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var record = SelectedSetting.Record;
                string strViewRelationShips = "";
                foreach (FilterLookup lookup in (ObservableCollection<FilterLookup>)sender)
                {
                    strViewRelationShips = strViewRelationShips + lookup.AttributeName + ':' + lookup.DependentAttributeName + ":" + lookup.RelationName + ":" + lookup.AllowFiltering + ":" + lookup.RType + ",";
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_filterlookupids"] = strViewRelationShips;
            }
        }

        /// <summary>
        /// GUIDs in their default text form, each followed by ','; FormSettings parses each entry
        /// with new Guid and resolves it against EntityViews.
        /// </summary>
        private void ViewsList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var record = SelectedSetting.Record;
                string viewsString = "";
                foreach (ICRMView view in (ObservableCollection<ICRMView>)sender)
                {
                    viewsString = viewsString + view.ViewID.ToString() + ',';
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_viewids"] = viewsString;
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var record = SelectedSetting.Record;
                string viewsString = "";
                foreach (ICRMView view in (ObservableCollection<ICRMView>)sender)
                {
                    viewsString = viewsString + view.ViewID.ToString() + ',';
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_viewids"] = viewsString;
            }
        }

        /// <summary>
        /// Comma list of logical names in collection order; FormSettings keeps the attributes whose
        /// names appear in it.
        /// </summary>
        private void NonEdiatableAttributesMetadata_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var record = SelectedSetting.Record;
                string strNonEditableAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {
                    strNonEditableAttributes = strNonEditableAttributes + attribute.LogicalName + ',';
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_noneditableattributes"] = strNonEditableAttributes;


            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                var record = SelectedSetting.Record;
                string strNonEditableAttributes = "";
                foreach (AttributeMetadata attribute in (ObservableCollection<AttributeMetadata>)sender)
                {
                    strNonEditableAttributes = strNonEditableAttributes + attribute.LogicalName + ',';
                }
                // Save Fiels to view it in Grid
                record.Properties["lantebex_noneditableattributes"] = strNonEditableAttributes;
            }
        }
        #endregion
        #endregion

        public bool _showBusyIndicator;

        private bool _buttonVisible;
        private bool _isMainGrid;


        private bool _isSubGrid;
        private bool _showRefresh;
        private bool _isSaveCompleted;
        private bool _removeribbon;
        private bool _updateribbon;
        private List<string> _selectedRelation;
        /// <summary>
        /// Logical name of the entity whose views OpenViews requested; RequestCompleted() filters
        /// EntityViews by it for a new setting.
        /// </summary>
        private string newEntityName;
        /// <summary>
        /// Set by FilterLookUpRelations and cleared by the relations branch of MetaData_Completed;
        /// while it is set, any metadata reply is handled as a relations reply.
        /// </summary>
        private bool _isGetttingRelations;

        /// <summary>
        /// Displaying Records 
        /// </summary>
        private ObservableCollection<ICRMView> _entityViews;

        private ObservableCollection<ICRMView> _dispalyViews;

        private ObservableCollection<RelationshipMetadataBase> _relationShipCollection;

        private ObservableCollection<RelationshipMetadataBase> _attributerelationShipCollection;


        private RelationshipMetadataBase _selectedattributerelationShip;
        private bool _isEGPro;
        private bool _isEnableNew;
        private ObservableCollection<ICRMView> _allBusinessRules;
        private ObservableCollection<AttributeMetadata> _aggregateSum;
        private ObservableCollection<AttributeMetadata> _aggregateAvg;
        private bool _isAggregateSum;
        private bool _isAggregateAvg;
        private List<EntityMetadata> _sortedEntities;
        private List<AttributeMetadata> _sortedAttributes;
        private List<AttributeMetadata> _aggregateAttributes;
        private List<AttributeMetadata> _groupAttributes;
        private List<ICRMView> _brules;
    }
}
