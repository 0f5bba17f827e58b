/*
 * Holds the grid-settings values that the settings page binds to, as a view model built on
 * BaseViewModel. Most properties store a value in a backing field and then call
 * NotifyPropertyChanged with their own name. Five boolean switches and EntityMetadata also write
 * into the wrapped Record under fixed attribute keys, so Record carries those values alongside the
 * fields. The constructor stores the Record first and gives most list properties empty
 * collections, while the four attribute-metadata collections are created lazily by their getters.
 * Because the writing setters index into Record, Record must be non-null before any of them is
 * assigned.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using LANTEBEX.CRM.OrionService;
using LANTEBEX.CRM;
using SuperGridSettings.ViewModel;
using SilverlightGrid.Model;

namespace SuperGridSettings
{
    /// <summary>
    /// Class to store Global setting control
    /// </summary>
    public class SuperGridSettingsCustom : BaseViewModel
    {
        /// <summary>
        ///  Disable Add Rows from Grid
        /// </summary>
        private bool _disableAddNewRow;
        /// <summary>
        /// _disableNewRowCreate and _disableNewRowUpdate have no attribute key in Record, unlike
        /// _disableAddNewRow. Nothing in this class copies them into Record, so their values exist
        /// only in these fields.
        /// </summary>
        private bool _disableNewRowCreate;
        private bool _disableNewRowUpdate;
        /// <summary>
        /// The setter stores the value and then notifies under its own name. Record is left
        /// untouched, so this switch never appears among Record's attributes.
        /// </summary>
        public bool DisableNewRowUpdate
        {
            get { return _disableNewRowUpdate; }
            set
            {
                _disableNewRowUpdate = value;
                NotifyPropertyChanged("DisableNewRowUpdate");
            }
        }

        /// <summary>
        /// Follows the same pattern as DisableNewRowUpdate: the field is set and a notification is
        /// raised, with no write into Record.
        /// </summary>
        public bool DisableNewRowCreate
        {
            get { return _disableNewRowCreate; }
            set
            {
                _disableNewRowCreate = value;
                NotifyPropertyChanged("DisableNewRowCreate");
            }
        }

        /// <summary>
        /// The getter reads only the field, never Record. A value placed in
        /// Record["lantebex_disableaddnewrow"] by other code is therefore not seen here, and the
        /// two agree only after this setter runs. For example, setting true stores true in
        /// _disableAddNewRow and then in Record before listeners are notified.
        /// </summary>
        public bool DisableAddNewRow
        {
            get
            {                
                return _disableAddNewRow;
            }
            set
            {                
                // The field is updated first. If the Record write below throws, the field already
                // holds the new value, while Record and the listeners do not see it.
                _disableAddNewRow = value;
                // Record is indexed without a null check, so this throws NullReferenceException
                // when Record is null.
                Record["lantebex_disableaddnewrow"] = value;
                // Notification comes last, so any handler that reads this property or Record sees
                // both already updated.
                NotifyPropertyChanged("DisableAddNewRow");
            }
        }

        /// <summary>
        /// Auto Save on Cell edit
        /// </summary>
        private bool _isAutoSave;

        /// <summary>
        /// Mirrored into the lantebex_autosave attribute of Record on every set, in the same way as
        /// DisableAddNewRow.
        /// </summary>
        public bool IsAutoSave
        {
            get
            {                
                return _isAutoSave;
            }
            set
            {                
                _isAutoSave = value;
                // The steps run in the same order as in DisableAddNewRow: field, then Record, then
                // notification. A null Record throws here just as it does there.
                Record["lantebex_autosave"] = value;
                NotifyPropertyChanged("IsAutoSave");                
            }
        }

        /// <summary>
        /// Disable Inactive Rows from Grid
        /// </summary>
        private bool _disableInactive;

        /// <summary>
        /// Mirrored into lantebex_disableinactiverecords on every set.
        /// </summary>
        public bool DisableInactive
        {
            get
            {               
                return _disableInactive;
            }
            set
            {                
                _disableInactive = value;
                // The key is lantebex_disableinactiverecords, which differs from the property
                // name, so a search by property name will not find where the value is stored.
                Record["lantebex_disableinactiverecords"] = value;
                NotifyPropertyChanged("DisableInactive");
            }
        }

        /// <summary>
        /// Is CRM Required Field Attributes
        /// </summary>
        private bool _isCRMRequiredField;
        /// <summary>
        /// Mirrored into lantebex_iscrmrequiredfields on every set.
        /// </summary>
        public bool IsCRMRequiredField
        {
            get
            {                
                return _isCRMRequiredField;
            }
            set
            {                
                _isCRMRequiredField = value;
                // The value is stored under lantebex_iscrmrequiredfields, a key that ends in a
                // plural although the property name does not.
                Record["lantebex_iscrmrequiredfields"] = value;
                NotifyPropertyChanged("IsCRMRequiredField");
            }
        }

        /// <summary> 
        /// Non Ediatable Attributes
        /// </summary>
        private string _nonEdiatableAttributes;

        /// <summary>
        /// This plain string lives only in the field and is never written to Record. The
        /// EntityMetadata setter also raises a notification under this name, so bindings on it
        /// re-read the value whenever an entity is assigned.
        /// </summary>
        public string NonEdiatableAttributes
        {
            get
            {                
                return _nonEdiatableAttributes;
            }
            set
            {                
                _nonEdiatableAttributes = value;
                NotifyPropertyChanged("NonEdiatableAttributes");                
            }
        }
      
        /// <summary> 
        /// Required Attributes
        /// </summary>
        private string _requiredFieldAttributes;

        /// <summary>
        /// Like NonEdiatableAttributes, this string and the AggregatedSumAttributes and
        /// GroupableAttributes strings that follow are held only in fields. Nothing here keeps them
        /// in step with the matching metadata collections further down.
        /// </summary>
        public string RequiredFieldAttributes
        {
            get
            {                
                return _requiredFieldAttributes;
            }
            set
            {                
                _requiredFieldAttributes = value;
                NotifyPropertyChanged("RequiredFieldAttributes");
            }
        }
  
        /// <summary> 
        /// Aggregated Sum Attributes
        /// </summary>
        private string _aggregatedSumAttributes;

        /// <summary>
        /// Stores the value and notifies, with no Record write and no parsing of the string's
        /// content.
        /// </summary>
        public string AggregatedSumAttributes
        {
            get
            {                
                return _aggregatedSumAttributes;
            }
            set
            {                
                _aggregatedSumAttributes = value;
                NotifyPropertyChanged("AggregatedSumAttributes");
            }
        }

        /// <summary> 
        /// Groupable Attributes
        /// </summary>
        private string _groupableAttributes;

        /// <summary>
        /// The same field-and-notify pattern as the other attribute strings.
        /// </summary>
        public string GroupableAttributes
        {
            get
            {
                return _groupableAttributes;
            }
            set
            {
                _groupableAttributes = value;
                NotifyPropertyChanged("GroupableAttributes");
            }
        }

        /// <summary>
        /// Selected Views
        /// </summary>
        private string _selectedViews;

        /// <summary>
        /// SelectedViews and SelectedRelations are plain strings kept apart from ViewsList and
        /// RelationsList. Assigning one does not change the matching collection.
        /// </summary>
        public string SelectedViews
        {
            get
            {                
                return _selectedViews;
            }
            set
            {                
                _selectedViews = value;
                NotifyPropertyChanged("SelectedViews");
            }
        }

        /// <summary>
        /// Selected Relations
        /// </summary>
        private string _selectedRelations;

        /// <summary>
        /// No Record write; the setter only stores and notifies.
        /// </summary>
        public string SelectedRelations
        {
            get
            {                
                return _selectedRelations;
            }
            set
            {                
                _selectedRelations = value;
                NotifyPropertyChanged("SelectedRelations");
            }
        }

        /// <summary>
        /// List of Views
        /// </summary>
        private ObservableCollection<ICRMView> _viewsList;

        /// <summary>
        /// The setter replaces the whole collection and notifies under ViewsList. Adding or
        /// removing items in the existing collection goes instead through ObservableCollection's
        /// own CollectionChanged. The constructor assigns an empty collection, so this starts
        /// non-null unless null is assigned later.
        /// </summary>
        public ObservableCollection<ICRMView> ViewsList
        {
            get
            {                
                return _viewsList;
            }
            set
            {                
                _viewsList = value;
                NotifyPropertyChanged("ViewsList");
            }
        }

        /// <summary>
        /// List of Filtered Lookup Relations
        /// </summary>
        private ObservableCollection<FilterLookup> _relationsList;

        /// <summary>
        /// It starts as an empty collection from the constructor. Unlike the metadata collections
        /// below, the getter does not recreate it if null is assigned.
        /// </summary>
        public ObservableCollection<FilterLookup> RelationsList
        {
            get
            {                
                return _relationsList;
            }
            set
            {                
                _relationsList = value;
                NotifyPropertyChanged("RelationsList");
            }
        }

        /// <summary>
        /// Selected Business Rules
        /// </summary>
        private string _selectedBusinessRules;

        /// <summary>
        /// A string kept only in the field, separate from EntityBusinessRulesList.
        /// </summary>
        public string SelectedBusinessRules
        {
            get
            {                
                return _selectedBusinessRules;
            }
            set
            {                
                _selectedBusinessRules = value;
                NotifyPropertyChanged("SelectedBusinessRules");
            }
        }

        /// <summary>
        /// List of Entity Business Rules
        /// </summary>
        private ObservableCollection<ICRMView> _entityBusinessRulesList;

        /// <summary>
        /// Uses the same ICRMView element type as ViewsList. It is created empty in the constructor
        /// and has no lazy fallback.
        /// </summary>
        public ObservableCollection<ICRMView> EntityBusinessRulesList
        {
            get
            {                
                return _entityBusinessRulesList;
            }
            set
            {                
                _entityBusinessRulesList = value;
                NotifyPropertyChanged("EntityBusinessRulesList");
            }
        }

        /// <summary>
        /// Relations List
        /// </summary>
        private ObservableCollection<string> _crmRelationData;

        /// <summary>
        /// Holds plain strings, created empty by the constructor.
        /// </summary>
        public ObservableCollection<string> CrmRelationData
        {
            get
            {                
                return _crmRelationData;
            }
            set
            {                
                _crmRelationData = value;
                NotifyPropertyChanged("CrmRelationData");
            }
        }

        /// <summary>
        /// This is a List rather than an ObservableCollection, so Add or Remove on it raises no
        /// notification. Bindings see a change only when a new list is assigned through the setter.
        /// </summary>
        private List<string> _selectedRelation; 

        /// <summary>
        /// The constructor assigns an empty list, so reads return non-null until null is assigned.
        /// </summary>
        public List<string> SelectedRelation
        {
            get
            {
                return _selectedRelation;
            }
            set
            {
                _selectedRelation = value;
                NotifyPropertyChanged("SelectedRelation");
            }
        }

        /// <summary>
        /// Non Ediatable View Metadata
        /// </summary>
        private ObservableCollection<AttributeMetadata> _nonEdiatableAttributesMetadata;

        /// <summary>
        /// The getter never returns null. A null field, either before the first read or after null
        /// is assigned, is replaced by a new empty collection. For example, assigning null raises a
        /// notification, and the next read stores and returns a fresh empty collection without any
        /// further notification. Code holding the old instance then sees no later changes made
        /// through this property.
        /// </summary>
        public ObservableCollection<AttributeMetadata> NonEdiatableAttributesMetadata
        {
            get
            {
                // The lazy creation happens inside the getter, so the first read, including one
                // from a binding, allocates the collection.
                if (_nonEdiatableAttributesMetadata == null)
                    _nonEdiatableAttributesMetadata = new ObservableCollection<AttributeMetadata>();
                return _nonEdiatableAttributesMetadata;
            }
            set
            {
                _nonEdiatableAttributesMetadata = value;
                NotifyPropertyChanged("NonEdiatableAttributesMetadata");
            }
        }

       /// <summary>
       /// Required Field View Metadata
       /// </summary>
        private ObservableCollection<AttributeMetadata> _requiredFieldAttributeMetadata;

        /// <summary>
        /// It is created lazily on read, just as NonEdiatableAttributesMetadata is, so reads never
        /// yield null.
        /// </summary>
        public ObservableCollection<AttributeMetadata> RequiredFieldAttributeMetadata
        {            
            get
            {
                if (_requiredFieldAttributeMetadata == null)
                    _requiredFieldAttributeMetadata = new ObservableCollection<AttributeMetadata>();
                return _requiredFieldAttributeMetadata;
            }
            set
            {                
                _requiredFieldAttributeMetadata = value;
                NotifyPropertyChanged("RequiredFieldAttributeMetadata");
            }
        }

        /// <summary>
        /// Aggregate Sum Attributes View Metadata
        /// </summary>
        private ObservableCollection<AttributeMetadata> _aggregateSumAttributeMetadata;

        /// <summary>
        /// The same lazy, never-null getter as the other attribute-metadata collections.
        /// </summary>
        public ObservableCollection<AttributeMetadata> AggregateSumAttributeMetadata
        {           
            get
            {
                if (_aggregateSumAttributeMetadata == null)
                    _aggregateSumAttributeMetadata = new ObservableCollection<AttributeMetadata>();
                return _aggregateSumAttributeMetadata;
            }
            set
            {                
                _aggregateSumAttributeMetadata = value;
                NotifyPropertyChanged("AggregateSumAttributeMetadata");
            }
        }

        private ObservableCollection<AttributeMetadata> _groupAttributeMetadata ;

        /// <summary>
        /// It is created lazily on read as well, so assigning null is undone at the next get.
        /// </summary>
        public ObservableCollection<AttributeMetadata> GroupAttributeMetadata
        {
            get
            {
                if (_groupAttributeMetadata == null)
                    _groupAttributeMetadata = new ObservableCollection<AttributeMetadata>();
                return _groupAttributeMetadata;
            }
            set
            {
                _groupAttributeMetadata = value ;
                 NotifyPropertyChanged("GroupAttributeMetadata");
            }
        }
     
        /// <summary>
        /// Realtionship Metadata example N:1 relation 
        /// </summary>
        private ObservableCollection<OneToManyRelationshipMetadata> _relationShipmetadata;

        /// <summary>
        /// Not lazy: the constructor creates it empty, and assigning null makes the getter return
        /// null.
        /// </summary>
        public ObservableCollection<OneToManyRelationshipMetadata> RelationShipmetadata
        {
            get
            {                
                return _relationShipmetadata;
            }
            set
            {                
                _relationShipmetadata = value;               
                NotifyPropertyChanged("RelationShipmetadata");
            }
        }

        /// <summary>
        /// Record of the settings entity
        /// </summary>
        private Record _record;

        /// <summary>
        /// Replacing Record does not copy the current boolean fields into the new Record. Mirrored
        /// values reach it only through later assignments to the writing setters.
        /// </summary>
        public Record Record
        {
            get
            {                
                return _record;
            }
            set
            {                               
                // No null check: a null stored here makes every writing setter throw until a
                // Record is assigned again.
                _record = value;
                NotifyPropertyChanged("Record");
            }
        }

        /// <summary>
        /// Selected View
        /// </summary>
        private ICRMView _cRMView;
        /// <summary>
        /// The selected view is stored independently of ViewsList; nothing checks that it is a
        /// member of that list.
        /// </summary>
        public ICRMView CRMView
        {
            get
            {
                return _cRMView;
            }
            set
            {               
                _cRMView = value;
                NotifyPropertyChanged("CRMView");
            }
        }

        /// <summary>
        /// Selected Entity Metadata
        /// </summary>
        private EntityMetadata _entityMetadata;

        public EntityMetadata EntityMetadata
        {
            get
            {                
                return _entityMetadata;
            }
            set
            {                
                // The field is assigned before the check below, so the getter it calls returns the
                // new value.
                _entityMetadata = value;
                // Only a non-null value writes its LogicalName into lantebex_name and EntityName.
                // Assigning null leaves the previous name in Record.
                if (EntityMetadata != null)
                {
                    // The write into Record happens before EntityName is set, so a null Record
                    // throws here and EntityName keeps its old value.
                    Record["lantebex_name"] = EntityMetadata.LogicalName;                    
                    EntityName = EntityMetadata.LogicalName;
                }
                // Both notifications are raised for every assignment, null included.
                NotifyPropertyChanged("NonEdiatableAttributes");
                NotifyPropertyChanged("EntityMetadata");
            }
        }

        /// <summary>
        /// Name of the Current Entity
        /// </summary>
        private string _entityName;

        /// <summary>
        /// EntityName is set as a side effect of a non-null EntityMetadata, or directly. Unlike the
        /// other setters, this one calls NotifyPropertyChanged for no name.
        /// </summary>
        public string EntityName
        {
            get
            {                
                return _entityName;
            }
            set
            {                
                _entityName = value;
            }
        }

        /// <summary>
        /// Binding Checkbox of Main Grid
        /// </summary>
        private bool _maingrid;

        /// <summary>
        /// Holds the main-grid checkbox state in the field only, with no Record write.
        /// </summary>
        public bool Maingrid
        {
            get
            {               
                return _maingrid;
            }
            set
            {                
                _maingrid = value;
                NotifyPropertyChanged("Maingrid");
            }
        }

        /// <summary>
        /// Binding Checkbox of Sub Grid
        /// </summary>
        private bool _subgrid;

        /// <summary>
        /// Holds the sub-grid checkbox state, stored and notified the same way as Maingrid.
        /// </summary>
        public bool Subgrid
        {
            get
            {                
                return _subgrid;
            }
            set
            {                
                _subgrid = value;
                NotifyPropertyChanged("Subgrid");
            }
        }


        /// <summary>
        /// hold Main Grid web resource text 
        /// </summary>
        private string _webResource;

        /// <summary>
        /// This and the five properties after it hold main-grid texts, and the six whose names end
        /// in SG hold the sub-grid counterparts. None of these twelve touches Record; each only
        /// stores its value and notifies under its own name.
        /// </summary>
        public string WebResource
        {
            get
            {               
                return _webResource;
            }
            set
            {                
                _webResource = value;
                NotifyPropertyChanged("WebResource");
            }
        }
        
        /// <summary>
        /// hold Main Grid onload text 
        /// </summary>
        private string _onload;

        /// <summary>
        /// The value is stored as given, with no trimming or validation.
        /// </summary>
        public string Onload
        {
            get
            {                
                return _onload;
            }
            set
            {                
                _onload = value;
                NotifyPropertyChanged("Onload");
            }
        }
        
        /// <summary>
        /// hold Main Grid onSave text 
        /// </summary>
        private string _onSave;
        /// <summary>
        /// Stored and notified like the other main-grid texts.
        /// </summary>
        public string OnSave
        {
            get
            {               
                return _onSave;
            }
            set
            {                
                _onSave = value;
                NotifyPropertyChanged("OnSave");
            }
        }
        
        /// <summary>
        /// hold Main Grid OnSave Completed text 
        /// </summary>
        private string _onSaveCompleted;
        /// <summary>
        /// Stored and notified like the other main-grid texts.
        /// </summary>
        public string OnSaveCompleted
        {
            get
            {                
                return _onSaveCompleted;
            }
            set
            {               
                _onSaveCompleted = value;
                NotifyPropertyChanged("OnSaveCompleted");
            }
        }

        /// <summary>
        /// hold Main Grid OnChange text 
        /// </summary>
        private string _onChange;
        /// <summary>
        /// Stored and notified like the other main-grid texts.
        /// </summary>
        public string OnChange
        {
            get
            {                
                return _onChange;
            }
            set
            {                
                _onChange = value;
                NotifyPropertyChanged("OnChange");
            }
        }

        /// <summary>
        /// hold Main Grid OnAddRow text 
        /// </summary>
        private string _onAddRow;
        /// <summary>
        /// This is the last of the main-grid texts; the SG group follows.
        /// </summary>
        public string OnAddRow
        {
            get
            {                
                return _onAddRow;
            }
            set
            {                
                _onAddRow = value;
                NotifyPropertyChanged("OnAddRow");
            }
        }

        /// <summary>
        ///  Sub Grid web resource text 
        /// </summary>
        private string _webResourceSG;

        /// <summary>
        /// This is the first of the six sub-grid texts, matching WebResource on the main grid.
        /// </summary>
        public string WebResourceSG
        {
            get
            {                
                return _webResourceSG;
            }
            set
            {                
                _webResourceSG = value;
                NotifyPropertyChanged("WebResourceSG");
            }
        }

        /// <summary>
        ///  Sub Grid OnLoad text 
        /// </summary>
        private string _onloadSG;
        /// <summary>
        /// It pairs with Onload and follows the same store-and-notify steps.
        /// </summary>
        public string OnloadSG
        {
            get
            {                
                return _onloadSG;
            }
            set
            {               
                _onloadSG = value;
                NotifyPropertyChanged("OnloadSG");
            }
        }

        /// <summary>
        ///  Sub Grid OnSave text 
        /// </summary>
        private string _onSaveSG;
        /// <summary>
        /// It pairs with OnSave.
        /// </summary>
        public string OnSaveSG
        {
            get
            {
                return _onSaveSG;
            }
            set
            {
                _onSaveSG = value;
                NotifyPropertyChanged("OnSaveSG");
            }
        }

        /// <summary>
        ///  Sub Grid OnSaveCompleted text 
        /// </summary>    
        private string _onSaveCompletedSG;
        /// <summary>
        /// It pairs with OnSaveCompleted.
        /// </summary>
        public string OnSaveCompletedSG
        {
            get
            {                
                return _onSaveCompletedSG;
            }
            set
            {                
                _onSaveCompletedSG = value;
                NotifyPropertyChanged("OnSaveCompletedSG");
            }
        }

        /// <summary>
        ///  Sub Grid OnChange text 
        /// </summary> 
        private string _onChangeSG;
        /// <summary>
        /// It pairs with OnChange.
        /// </summary>
        public string OnChangeSG
        {
            get
            {                
                return _onChangeSG;
            }
            set
            {                
                _onChangeSG = value;
                NotifyPropertyChanged("OnChangeSG");
            }
        }

        /// <summary>
        ///  Sub Grid OnAddRow text 
        /// </summary>     
        private string _onAddRowSG;
        /// <summary>
        /// It pairs with OnAddRow.
        /// </summary>
        public string OnAddRowSG
        {
            get
            {               
                return _onAddRowSG;
            }
            set
            {                
                _onAddRowSG = value;
                NotifyPropertyChanged("OnAddRowSG");
            }
        }

        /// <summary>
        /// The Main Grid is groupable
        /// </summary>
        private bool _isGridGroupable;

        /// <summary>
        /// Mirrored into lantebex_isgroupable on every set.
        /// </summary>
        public bool IsGridGroupable
        {
            // The value is mirrored under the lantebex_isgroupable key. Nothing here links it to
            // GroupableAttributes or GroupAttributeMetadata.
            get
            {                
                return _isGridGroupable;
            }
            set
            {                
                _isGridGroupable = value;
                // Like the other writes into Record, this throws when Record is null and leaves
                // the field already changed.
                Record["lantebex_isgroupable"] = value;
                NotifyPropertyChanged("IsGridGroupable");
            }
        }

       
        /// <summary>
        /// Record is assigned first, through its setter, so a Record notification is raised during
        /// construction. The lists built here start empty, while the four attribute-metadata
        /// collections are left to their lazy getters. A null rec is accepted, but any later
        /// assignment to a writing setter then throws.
        /// </summary>
        public SuperGridSettingsCustom(Record rec)
        {            
            Record = rec;
            ViewsList = new ObservableCollection<ICRMView>();
            RelationsList = new ObservableCollection<FilterLookup>();
            CrmRelationData = new ObservableCollection<string>();
            RelationShipmetadata = new ObservableCollection<OneToManyRelationshipMetadata>();
            // SelectedRelation gets a plain List, so later item changes raise no notification.
            SelectedRelation = new List<string>(); 
            EntityBusinessRulesList = new ObservableCollection<ICRMView>();
        }
    }
}
