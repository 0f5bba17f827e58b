using System;
using System.Windows.Input;
using LANTEBEX.CRM;
using LANTEBEX.RibbonEditor;
using SGridApp;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows;
using System.Collections;
using System.Xml.Serialization;
using System.Text;
using System.Windows.Browser;
using System.Linq;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace SuperGridSettings.ViewModel
{
    using LANTEBEX.CRM.OrionService;
    using ServerUtility = SGridApp.ServerUtility;

      public class RibbonButtonViewModel : BaseViewModel
    {

        #region Private Members
            /// <summary>
            /// Publisher records; PublisherColl_LoadCompleted picks the one whose unique name
            /// contains "default" to fill PublisherId.
            /// </summary>
            RecordCollection _publisherColl;
            /// <summary>
            /// Publisher written onto each new solution record in AddButtons.
            /// </summary>
            EntityReference _publisherId;
            /// <summary>
            /// Unfiltered entity metadata from the first constructor request;
            /// exportSolutionRequestCompleted looks up each entity's SchemaName here by logical
            /// name.
            /// </summary>
            private ObservableCollection<EntityMetadata> _entitiesMetadata;
            /// <summary>
            /// Filtered, label-sorted entities offered for adding; an entity leaves this list when
            /// its settings record is added and returns when its record is removed.
            /// </summary>
            private ObservableCollection<EntityMetadata> _entities;
            /// <summary>
            /// Solution unique names that ExistingSolutions_LoadCompleted checks before a new
            /// solution is created.
            /// </summary>
            private RecordCollection _existingSolutions;
            private EntityMetadata _selectedEntity;
            private RecordCollection _entityDetails;
            /// <summary>
            /// Per-entity ribbon definitions, rebuilt from scratch on each run of
            /// exportSolutionRequestCompleted and passed to the ribbon editor.
            /// </summary>
            private List<EntityRibbon> _entityProperties;
            /// <summary>
            /// Service address from ServerUtility, used for the entity context and again as the
            /// ribbon editor's target.
            /// </summary>
            public string serverUrl;
            private EntityContext context;
            /// <summary>
            /// Unique name "mtcsol_" plus an entity logical name, set in AddButtons and reused by
            /// the component and export requests.
            /// </summary>
            private string _solutionName;
            /// <summary>
            /// Solution package and its customizations document; ImportSolution writes docX back
            /// into zip as customizations.xml and sends the bytes of memoryStream.
            /// </summary>
            private MemoryStream memoryStream;
            private ZipFile zip;
            private XDocument docX;
            private Guid _solutionId;
            private Record _recSol;
            /// <summary>
            /// True while adding a new entity and false while editing an existing setting; most
            /// steps branch on it.
            /// </summary>
            private bool _isAddButtons;
            /// <summary>
            /// Add-panel and edit-panel flags that are stored as lantebex_disableaddnewrow and
            /// select the add-row command variant that carries a display rule.
            /// </summary>
            private bool _disableNewRowCreate;
            private bool _disableNewRowUpdate;
            /// <summary>
            /// Grid choices for the edit path; when both are false, the entity's settings record is
            /// removed.
            /// </summary>
            private bool _isUpdateMainGrid;
            private bool _isUpdateSubGrid;
            /// <summary>
            /// All settings records, loaded by GetSupergridEntites before the ribbon is built.
            /// </summary>
            private RecordCollection _superGridEntities;
            /// <summary>
            /// A second, fresh load of the settings records, taken after the ribbon import, in
            /// which the chosen entity's record is added, changed or removed.
            /// </summary>
            private RecordCollection _btndetailrecs;
            private SuperGridSettingsCustom _selectedSetting;
            private ObservableCollection<SuperGridSettingsCustom> _displaySetting;
            private string _parameter;
            /// <summary>
            /// Grid choices for the add path; AddSolution requires at least one of them when
            /// IsAddButtons is true.
            /// </summary>
            private bool _isAddMainGrid;
            private bool _isAddSubGrid;
            private bool _loadingPanel;
            private string _loadingText;
            /// <summary>
            /// Script settings for the main grid, saved into the lantebex_webresource, onload,
            /// onsave, onsavecompleted, onaddrow and onchange fields.
            /// </summary>
            string webResource;
            string onLoad;
            string onSave;
            string onSaveCompleted;
            string onAddRow;
            string onChange;
            /// <summary>
            /// The same script settings for the subgrid, saved into the fields whose names end in
            /// subgrid.
            /// </summary>
            string webResourceSG;
            string onLoadSG;
            string onSaveSG;
            string onSaveCompletedSG;
            string onAddRowSG;
            string onChangeSG;
            /// <summary>
            /// Licensing records that match the name used by whichever lookup in the licensing
            /// chain ran last.
            /// </summary>
            private RecordCollection _LicensingEntities;
            private bool _isEgp;
            /// <summary>
            /// Replacement ribbon elements that the get*Element methods put in place of, or ahead
            /// of, elements they find by Id.
            /// </summary>
            private XElement xeleNewCustAction;
            private XElement XeleAddNewRowCustAction;
            private XElement xelebtnSGEditableGrid;
            private XElement xelebtnSGEditableGrid2;
            private XElement XeleSGAddRowEnablerule;
            private XElement XeleBtnSGAddNewRow;
            private XElement xeleSubGridNewCustAction;
            private XElement XeleSubGridAddNewRowCustomAction;
            private XElement xelebtnEditableGrid;
            private XElement xelebtnEditableGrid2;
            private XElement XeleBtnAddNewRow;
            private XElement XeleAddRowEnablerule;
        #endregion

        #region public Members

            /// <summary>
            /// Not raised through NotifyPropertyChanged, so views bound to it are not told when the
            /// list is replaced.
            /// </summary>
            public List<EntityRibbon> EntityProperties
            {
                get { return _entityProperties; }
                set
                {
                    _entityProperties = value;
                }
            }

            public string WebResource
            {
                get { return webResource; }
                set
                {
                    webResource = value;
                    NotifyPropertyChanged("WebResource");
                }
            }

            public string OnLoad
            {
                get { return onLoad; }
                set
                {
                    onLoad = value;
                    NotifyPropertyChanged("OnLoad");
                }
            }

            public string OnSave
            {
                get { return onSave; }
                set
                {
                    onSave = value;
                    NotifyPropertyChanged("OnSave");
                }
            }

            public string OnSaveCompleted
            {
                get { return onSaveCompleted; }
                set
                {
                    onSaveCompleted = value;
                    NotifyPropertyChanged("OnSaveCompleted");
                }

            }

            public string OnAddRow
            {
                get { return onAddRow; }
                set
                {
                    onAddRow = value;
                    NotifyPropertyChanged("OnAddRow");
                }
            }

            public string OnChange
            {
                get { return onChange; }
                set
                {
                    onChange = value;
                    NotifyPropertyChanged("OnChange");
                }
            }

            public string WebResourceSG
            {
                get { return webResourceSG; }
                set
                {
                    webResourceSG = value;
                    NotifyPropertyChanged("WebResourceSG");
                }
            }

            public string OnLoadSG
            {
                get { return onLoadSG; }
                set
                {
                    onLoadSG = value;
                    NotifyPropertyChanged("OnLoadSG");
                }
            }

            public string OnSaveSG
            {
                get { return onSaveSG; }
                set
                {
                    onSaveSG = value;
                    NotifyPropertyChanged("OnSaveSG");
                }
            }

            public string OnSaveCompletedSG
            {
                get { return onSaveCompletedSG; }
                set
                {
                    onSaveCompletedSG = value;
                    NotifyPropertyChanged("OnSaveCompletedSG");
                }

            }

            public string OnAddRowSG
            {
                get { return onAddRowSG; }
                set
                {
                    onAddRowSG = value;
                    NotifyPropertyChanged("OnAddRowSG");
                }
            }

            public string OnChangeSG
            {
                get { return onChangeSG; }
                set
                {
                    onChangeSG = value;
                    NotifyPropertyChanged("OnChangeSG");
                }
            }

            public RecordCollection EntityDetails
            {
                get { return _entityDetails; }
                set
                {
                    _entityDetails = value;
                    NotifyPropertyChanged("EntityDetails");
                }
            }

            public string LoadingText
            {
                get { return _loadingText; }
                set
                {
                    _loadingText = value;
                    NotifyPropertyChanged("LoadingText");
                }
            }

            /// <summary>
            /// Set to true at the start of the constructor and of AddSolution; the licensing chain
            /// and PublisherColl_LoadCompleted set it back to false.
            /// </summary>
            public bool LoadingPanel
            {
                get
                {
                    return _loadingPanel;
                }
                set
                {
                    _loadingPanel = value;
                    NotifyPropertyChanged("LoadingPanel");
                }
            }

            public bool IsAddSubGrid
            {
                get { return _isAddSubGrid; }
                set
                {
                    _isAddSubGrid = value;
                    NotifyPropertyChanged("IsAddSubGrid");
                }
            }

            public bool IsAddMainGrid
            {
                get { return _isAddMainGrid; }
                set
                {
                    _isAddMainGrid = value;
                    NotifyPropertyChanged("IsAddMainGrid");
                }
            }

            public bool IsUpdateSubGrid
            {
                get { return _isUpdateSubGrid; }
                set
                {
                    _isUpdateSubGrid = value;
                    NotifyPropertyChanged("IsUpdateSubGrid");
                }
            }

            public bool IsUpdateMainGrid
            {
                get { return _isUpdateMainGrid; }
                set
                {
                    _isUpdateMainGrid = value;
                    NotifyPropertyChanged("IsUpdateMainGrid");
                }
            }

            public bool DisableNewRowUpdate
            {
                get { return _disableNewRowUpdate; }
                set
                {
                    _disableNewRowUpdate = value;
                    NotifyPropertyChanged("DisableNewRowUpdate");
                }
            }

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
            /// Cleared by SaveCompleted after each save.
            /// </summary>
            public string Parameter
            {
                get { return _parameter; }
                set
                {
                    _parameter = value;
                    NotifyPropertyChanged("Parameter");
                }

            }

            /// <summary>
            /// The existing setting being edited; its EntityName and EntityMetadata drive the
            /// update path.
            /// </summary>
            public SuperGridSettingsCustom SelectedSetting
            {
                get { return _selectedSetting; }
                set
                {
                    _selectedSetting = value;
                    NotifyPropertyChanged("SelectedSetting");
                }
            }

            public ObservableCollection<SuperGridSettingsCustom> DisplaySetting
            {
                get { return _displaySetting; }
                set
                {
                    _displaySetting = value;
                    NotifyPropertyChanged("DisplaySetting");
                }
            
            }

            public RecordCollection LicensingEntities
            {
                get
                {
                    return _LicensingEntities;
                }
                set
                {
                    _LicensingEntities = value;
                    NotifyPropertyChanged("LicensingEntities");
                }
            }

            /// <summary>
            /// True only when no record matches the first licensing name and a record matches the
            /// second.
            /// </summary>
            public bool IsEgp
            {
                get
                {
                    return _isEgp;
                }
                set
                {
                    _isEgp = value;
                    NotifyPropertyChanged("IsEgp");
                }
            }

            public RecordCollection SuperGridEntities
            {
                get { return _superGridEntities; }
                set
                {
                    _superGridEntities = value;
                    NotifyPropertyChanged("SuperGridEntities");
                }
            }

            public RecordCollection Btndetailrecs
            {
                get { return _btndetailrecs; }
                set
                {
                    _btndetailrecs = value;
                    NotifyPropertyChanged("Btndetailrecs");
                }
            }
       
       
        public bool IsAddButtons
        {
            get { return _isAddButtons; }
            set 
            { 
                _isAddButtons = value;
                NotifyPropertyChanged("IsAddButtons");
            }
        }

        /// <summary>
        /// New solution record built in AddButtons.
        /// </summary>
        public Record RecSol
        {
            get { return _recSol; }
            set { _recSol = value; 
            NotifyPropertyChanged("RecSol"); 
            }
        }

        public Guid SolutionId
        {
            get { return _solutionId; }
            set {
                _solutionId = value;
                NotifyPropertyChanged("SolutionId");
            
            }
        }

        /// <summary>
        /// Plain field access with no change notification.
        /// </summary>
        public ZipFile Zip
        {
            get { return zip; }
            set { zip = value;}
        }

        /// <summary>
        /// Entity chosen for adding; it defaults to the first entry of Entities once that list
        /// loads.
        /// </summary>
        public EntityMetadata SelectedEntity
        {
            get { return _selectedEntity; }
            set { _selectedEntity = value;
            NotifyPropertyChanged("SelectedEntity");
            }
        }

        public RecordCollection ExistingSolutions
        {
            get { return _existingSolutions; }
            set { _existingSolutions = value; NotifyPropertyChanged("ExistingSolutions"); }
        }
        
        public ObservableCollection<EntityMetadata> Entities
        {
            get { return _entities; }
            set { _entities = value; NotifyPropertyChanged("Entities"); }
        }
        
         public EntityReference PublisherId
        {
            get { return _publisherId; }
            set { _publisherId = value; NotifyPropertyChanged("PublisherId"); }
        }


        public EntityContext Context
        {
            get { return context; }
            set { context = value; NotifyPropertyChanged("Context"); }
        }

        public RecordCollection PublisherColl
        {
            get { return _publisherColl; }
            set { _publisherColl = value; NotifyPropertyChanged("PublisherColl"); }
        }
        
        /// <summary>
        /// Like Zip, set without change notification; the component and export requests read it.
        /// </summary>
        public string SolutionName
        {
            get { return _solutionName; }
            set { _solutionName = value; }
        }

        public ObservableCollection<EntityMetadata> EntitiesMetadata
        {
            get { return _entitiesMetadata; }
            set { _entitiesMetadata = value; NotifyPropertyChanged("EntitiesMetadata"); }
        }
    #endregion
        #region Constructors

        /// <summary>
        /// Starts two asynchronous metadata requests whose callbacks can finish in either order,
        /// and builds the record collections the later steps load into.
        /// </summary>
        public RibbonButtonViewModel()
        {
            // The context must exist before the RecordCollections below, which are bound to it.
            serverUrl = ServerUtility.ServiceUrl;
            context = EntityContext.GetEntityContext(new Uri(serverUrl));
            // Fills EntitiesMetadata with every entity; this callback does not depend on the
            // second request.
            context.RetrieveAllEntityMetadata(GetAllEntitiesMetadaCompleted, EntityFilters.Entity, null);
            LoadingPanel = true;
            EntitiesMetadata = new ObservableCollection<EntityMetadata>();
            Entities = new ObservableCollection<EntityMetadata>();
            // Btndetailrecs and SuperGridEntities read the same entity but are separate
            // collections, loaded at different steps of the save chain.
            Btndetailrecs = new RecordCollection(context, "lantebex_supergridsetting");
            SuperGridEntities = new RecordCollection(context, "lantebex_supergridsetting");
            LicensingEntities = new RecordCollection(context, "lantebex_licensing");
            EntityProperties = new List<EntityRibbon>();
            // All add, update and disable flags start false, so AddSolution rejects an add until a
            // grid is chosen.
            IsAddSubGrid = false;
            IsAddMainGrid = false;
            IsUpdateMainGrid = false;
            IsUpdateSubGrid = false;
            DisableNewRowCreate = false;
            DisableNewRowUpdate = false;
            IsEgp = false;
            // The second request passes RetrieveAsIfPublished false. Its callback builds the
            // filtered Entities list and only then starts the licensing chain, so licensing is
            // checked after this request returns.
            OrganizationRequest request1 = new OrganizationRequest();
            request1.RequestName = "RetrieveAllEntities";
            request1.Parameters = new ParameterCollection();
            request1.Parameters.Add(new KeyValuePair<string, object>("EntityFilters", EntityFilters.Entity));
            request1.Parameters.Add(new KeyValuePair<string, object>("RetrieveAsIfPublished", false));
            Context.ExecuteRequest(request1, null, GetAllEntitiesRequestCompleted);
        }

        #endregion

        #region LoadCompletes

        /// <summary>
        /// Stores every entity's metadata. The args are cast with "as", so an args object of
        /// another type leaves result null, and indexing it then throws.
        /// </summary>
        private void GetAllEntitiesMetadaCompleted(System.ComponentModel.AsyncCompletedEventArgs e, object ObjectState)
        {
            var result = (e as ExecuteCompletedEventArgs);
            EntitiesMetadata = ServerUtility.ToObservableCollection<EntityMetadata>((IEnumerable<EntityMetadata>)result.Result["EntityMetadata"]);
            
        }

        /// <summary>
        /// Builds the list of entities that can be picked, sets the default selection and then
        /// starts licensing.
        /// </summary>
        private void GetAllEntitiesRequestCompleted(System.ComponentModel.AsyncCompletedEventArgs e, object ObjectState)
        {
            var result = (e as ExecuteCompletedEventArgs);
            Entities = ServerUtility. ToObservableCollection<EntityMetadata>((IEnumerable<EntityMetadata>)result.Result["EntityMetadata"]);
            // Keeps entities that are customizable, are not activitypointer and have a non-empty
            // user label, ordered by that label. For example, an entity whose UserLocalizedLabel
            // is null is left out, and labels Account, Contact and Case sort as Account, Case,
            // Contact.
            Entities = ServerUtility.ToObservableCollection(Entities.Where(a => (a.IsCustomizable.Value) && (a.LogicalName != "activitypointer") && (a.DisplayName.UserLocalizedLabel != null) && (a.DisplayName.UserLocalizedLabel.Label != String.Empty)).OrderBy(a => a.DisplayName.UserLocalizedLabel.Label));
           
                var vmSG = new ViewModelLocator().SGridSeetingviewModel;
                // The first entry is chosen only when nothing is selected yet; otherwise the same
                // value is assigned again, which raises the SelectedEntity change notification so
                // bindings refresh against the new list.
                if (SelectedEntity == null)
                    SelectedEntity = Entities.FirstOrDefault();
                else
                    SelectedEntity = SelectedEntity;
                // Licensing is checked only after the filtered list is ready.
                GetLicensingRecords();

        }

        /// <summary>
        /// Looks up licensing records whose lantebex_name equals the first licensing name; the
        /// handler decides whether a second lookup is needed.
        /// </summary>
        private void GetLicensingRecords()
        {

            QueryExpression exportqueryExpression = new QueryExpression
            {
                EntityName = "lantebex_licensing",
                ColumnSet = new ColumnSet { AllColumns = true },
                Criteria = new FilterExpression
                {
                    Conditions = new ObservableCollection<ConditionExpression>
                       {
                        new ConditionExpression
                           {

                               AttributeName = "lantebex_name",
                               Operator = ConditionOperator.Equal,
                               Values = new ObservableCollection<object>
                               {
                                  "SuperGrid"
                               }
                           }
                       }
                }
            };

            // The handler is attached before LoadAsync so the completion is caught, and it
            // detaches itself when it runs.
            LicensingEntities.LoadCompleted += LicensingSolutions_LoadCompleted;
            LicensingEntities.LoadAsync(exportqueryExpression);
        }

        private void LicensingSolutions_LoadCompleted(object sender, System.EventArgs e)
        {

            LicensingEntities.LoadCompleted -= LicensingSolutions_LoadCompleted;
            // A match on the first name keeps IsEgp false, and loading ends here.
            if (LicensingEntities.Count > 0)
            {
                IsEgp = false;
                LoadingPanel = false;

            }
            else
            {
                // With no match, the same collection is reused for a lookup by the second
                // licensing name, which egpLicensingSolutions_LoadCompleted handles.
                QueryExpression exportqueryExpression = new QueryExpression
                {
                    EntityName = "lantebex_licensing",
                    ColumnSet = new ColumnSet { AllColumns = true },
                    Criteria = new FilterExpression
                    {
                        Conditions = new ObservableCollection<ConditionExpression>
                       {
                        new ConditionExpression
                           {

                               AttributeName = "lantebex_name",
                               Operator = ConditionOperator.Equal,
                               Values = new ObservableCollection<object>
                               {
                                  "EditableGridPro"
                               }
                           }
                       }
                    }
                };

                LicensingEntities.LoadCompleted += egpLicensingSolutions_LoadCompleted;
                LicensingEntities.LoadAsync(exportqueryExpression);
            }

        }

        /// <summary>
        /// Finishes the licensing chain: a match on the second name sets IsEgp, and the panel is
        /// hidden whether or not it matched.
        /// </summary>
        private void egpLicensingSolutions_LoadCompleted(object sender, System.EventArgs e)
        {

            if (LicensingEntities.Count > 0)
            {
                IsEgp = true;
                // When the settings page has formed its settings before this answer, it forms
                // them again so that it reads IsEgp.
                var vmSG = new ViewModelLocator().SGridSeetingviewModel;
                if (vmSG.DisaplaySettings != null)
                    vmSG.FormSettings();
            }
            LoadingPanel = false;

        }

        /// <summary>
        /// Loads every settings record with all columns; exportSolutionRequestCompleted then builds
        /// the ribbon from them.
        /// </summary>
        private void GetSupergridEntites()
        {
            
            QueryExpression exportqueryExpression = new QueryExpression
            {
                EntityName = "lantebex_supergridsetting",
                ColumnSet = new ColumnSet { AllColumns = true }
            };

            // Subscribed on each call and removed by the handler, so repeated saves do not stack
            // handlers.
            SuperGridEntities.LoadCompleted += exportSolutionRequestCompleted;
            SuperGridEntities.LoadAsync(exportqueryExpression);
        }

        /// <summary>
        /// Requires at least one publisher whose unique name contains "default" in any letter case;
        /// for example, a name of MyDEFAULTPub matches after lowercasing. With no match, recSol is
        /// null and reading its Id throws.
        /// </summary>
        private void PublisherColl_LoadCompleted(object sender, System.EventArgs e)
        {
            PublisherColl.LoadCompleted -= PublisherColl_LoadCompleted;

            var recSol = PublisherColl.FirstOrDefault(a => a.Properties["uniquename"].ToString().ToLower().Contains("default"));
            PublisherId = new EntityReference { Id = recSol.Id };
            LoadingPanel = false;
        }

        #endregion

        #region Private Methods
    
        /// <summary>
        /// Entry point of AddSolutionCommand. Worked cases: IsAddButtons true with an entity and
        /// the main grid chosen proceeds; IsAddButtons true with neither grid shows the grid
        /// message; IsAddButtons true with no entity shows the entity message. IsAddButtons false
        /// proceeds without further checks, since clearing both update flags is how the edit path
        /// removes an entity's buttons.
        /// </summary>
        void AddSolution(object param)
        {
            if (SelectedEntity != null && ((IsAddButtons == true && IsAddMainGrid == true) || (IsAddButtons == true && IsAddSubGrid == true)))
            {
                LoadingPanel = true;
                GetSupergridEntites();
            }
            else if (IsAddButtons == false)
            {
                // The edit path starts the same settings load; exportSolutionRequestCompleted then
                // uses SelectedSetting instead of SelectedEntity.
                LoadingPanel = true;
                GetSupergridEntites();
            
            }
            else
            {
                if(SelectedEntity == null)
                MessageBox.Show("Select an Entity");
                else
                MessageBox.Show("select either Maingrid or Subgrid or Both to proceed.");
            
            }


        }
  
        /// <summary>
        /// Reads solution ids and unique names; ExistingSolutions_LoadCompleted compares them with
        /// the name that AddButtons would create.
        /// </summary>
        private void GetExistingSolutions()
        {
            LoadingText = "Retrieving existing solutions...";
            QueryExpression queryExpression = new QueryExpression
            {
                EntityName = "solution",
                ColumnSet = new ColumnSet { Columns = new ObservableCollection<string> { "solutionid", "uniquename" } },
            };

            ExistingSolutions.LoadCompleted += ExistingSolutions_LoadCompleted;
            ExistingSolutions.LoadAsync(queryExpression);

        }

        /// <summary>
        /// Builds the expected name, such as "mtcsol_account" when adding account, and compares it
        /// exactly and case-sensitively with each solution's uniquename. A solution is created only
        /// when none matches; when one exists, this method does nothing further.
        /// </summary>
        private void ExistingSolutions_LoadCompleted(object sender, System.EventArgs e)
        {
            ExistingSolutions.LoadCompleted -= ExistingSolutions_LoadCompleted;
            string SolName = "";
            Record solution = new Record();
            bool IsSolutionExist = false;
            if (IsAddButtons == true)
                SolName = "mtcsol_" + SelectedEntity.LogicalName;
            else
                SolName = "mtcsol_" + SelectedSetting.EntityName;
            // ToList takes a copy, so the loop does not iterate the live collection.
            foreach (var existSol in ExistingSolutions.ToList())
            {
                if (existSol.Properties["uniquename"].ToString() == SolName)
                {
                    IsSolutionExist = true;
                    solution = existSol;
                    break;
                }
            }

            if (!IsSolutionExist)
                AddButtons();
        }

        /// <summary>
        /// After a solution deletion completes, the solution is created again from scratch.
        /// </summary>
        void SolutionDeleteComplete(Dictionary<System.ComponentModel.AsyncCompletedEventArgs, object> arg)
        {

            AddButtons();

        }

        /// <summary>
        /// Creates the solution record. The name rule must match ExistingSolutions_LoadCompleted,
        /// because that check decides whether this runs, and PublisherId must already be set by
        /// PublisherColl_LoadCompleted.
        /// </summary>
        public void AddButtons()
        {
            LoadingText = "Creating Solution...";
            if (IsAddButtons == true)
                SolutionName = "mtcsol_" + SelectedEntity.LogicalName;
            else
                SolutionName = "mtcsol_" + SelectedSetting.EntityName;

            // A client-side Guid is assigned so the record id is known before the save returns.
            RecSol = context.GetNewRecord("solution");
            RecSol.Properties["solutionid"] = Guid.NewGuid();

            RecSol.Properties["publisherid"] = PublisherId;
            RecSol.Properties["uniquename"] = SolutionName;
            RecSol.Properties["friendlyname"] = "sol";
            // Version and friendly name are fixed; only the unique name varies per entity.
            RecSol.Properties["version"] = "1.0.0.0";
            context.AddRecord(RecSol);
            
             // SaveChanges sends the pending add and then calls SolutionCreateRequestCompleted,
             // which adds the entity to this solution.
             context.SaveChanges(SolutionCreateRequestCompleted);

        }

        /// <summary>
        /// Adds the chosen entity's metadata, from SelectedEntity or SelectedSetting, to the
        /// solution named in SolutionName; MetadataId.Value throws when that metadata carries no
        /// id.
        /// </summary>
        void SolutionCreateRequestCompleted(Dictionary<System.ComponentModel.AsyncCompletedEventArgs, object> arg)
        {
            Guid componentId = Guid.Empty;
            LoadingText = "Adding Components to the Current Solution...";
            if (IsAddButtons == true)
                componentId = SelectedEntity.MetadataId.Value;
            if (IsAddButtons == false)
                componentId = SelectedSetting.EntityMetadata.MetadataId.Value;

            OrganizationRequest request = new OrganizationRequest();
            request.RequestName = "AddSolutionComponent";
            request.Parameters = new ParameterCollection();
            // AddRequiredComponents false keeps the request to this one entity instead of also
            // adding the components it depends on.
            request.Parameters.Add(new KeyValuePair<string, object>("AddRequiredComponents", false));
            request.Parameters.Add(new KeyValuePair<string, object>("SolutionUniqueName", SolutionName));
            request.Parameters.Add(new KeyValuePair<string, object>("ComponentId", componentId));
            request.Parameters.Add(new KeyValuePair<string, object>("ComponentType", 1));
            context.ExecuteRequest(request, null, ComponentRequestCompleted);

        }

        /// <summary>
        /// Continues the chain once the component request returns; e is not inspected, so this runs
        /// whether or not the request succeeded.
        /// </summary>
        private void ComponentRequestCompleted(System.ComponentModel.AsyncCompletedEventArgs e, object ObjectState)
        {
            ExportSolution();
        }

        private void ExportSolution()
        {
            LoadingText = "Exporting Solution,Please Wait this may take few minutes...";
            OrganizationRequest request = new OrganizationRequest();
            request.RequestName = "ExportSolution";
            request.Parameters = new ParameterCollection();
            request.Parameters.Add(new KeyValuePair<string, object>("SolutionName", SolutionName));
            request.Parameters.Add(new KeyValuePair<string, object>("Managed", false));

        }

        #region exportSolutionRequestCompleted

        /// <summary>
        /// Builds the ribbon definition for every configured entity. It reads the host page's Xrm
        /// object to pick the ribbon layout and fills parallel arrays with one slot for the pending
        /// entity and one per settings record. Each filled slot becomes an EntityRibbon whose lists
        /// hold parsed XML templates, and the list goes to RibbonEditor.Import, whose completion
        /// continues at PublishRequestCompleted.
        /// </summary>
        private void exportSolutionRequestCompleted(object sender, System.EventArgs e)
        {
            // Detached first, so the next GetSupergridEntites call leaves a single handler
            // subscribed.
            SuperGridEntities.LoadCompleted -= exportSolutionRequestCompleted;
            // Xrm is read from the browser window through the HTML bridge. The ClientNames
            // property is tried before ClientName, and clientName stays null only when both are
            // absent.
            dynamic xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
            dynamic clientName = xrm.GetProperty("ClientNames");
            if (clientName == null)
                clientName = xrm.GetProperty("ClientName");
            LoadingPanel = true;
            LoadingText = "Modifying the customizations,Please wait...";

            string EntityNameL;
            EntityNameL = "";
            string custActionxml = "";
            string custAddActionxml = "";
            // A null client name puts the buttons in the Collaborate group with no Sequence.
            // Otherwise they go to the Management group, with Sequence 10 on each action and 21
            // and 22 on the buttons, and IsOutlook is later passed as true.
            if (clientName == null)
            {
                // {0} is left in the Location and button Id and is not formatted here; the strings
                // are parsed with the placeholder in place.
                custActionxml = "<CustomAction Id=\"ProjectTemplateExport\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><ToggleButton Id=\"{0}supergridbtn\" Command=\"btnExport.Grid.Command\" QueryCommand=\"btnExport.Grid.Query\" LabelText=\"Super Grid\" Image16by16=\"$webresource:lantebex_SupergridBtnImg16X16\" Image32by32=\"$webresource:lantebex_SupergridBtnImg32X32\" ToolTipTitle=\"Show Super Grid\" ToolTipDescription=\"Show Super Grid\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
                custAddActionxml = "<CustomAction Id=\"AddnewRowTempalte\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><Button Id=\"{0}addnewrowbtn\" Command=\"addnewrowbtn.Grid.Command\" LabelText=\"Add Row\" Image16by16=\"$webresource:lantebex_AddNewRowBtnImg16X16\" Image32by32=\"$webresource:lantebex_AddNewRowBtnImg32X32\" ToolTipTitle=\"Add New Row\" ToolTipDescription=\"Add New Row\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
            }
            else
            {
                custActionxml = "<CustomAction Id=\"ProjectTemplateExport\" Sequence=\"10\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Management.Controls._children\"><CommandUIDefinition><ToggleButton Id=\"{0}supergridbtn\" Command=\"btnExport.Grid.Command\" QueryCommand=\"btnExport.Grid.Query\" LabelText=\"Super Grid\" Image16by16=\"$webresource:lantebex_SupergridBtnImg16X16\" Image32by32=\"$webresource:lantebex_SupergridBtnImg32X32\" ToolTipTitle=\"Show Super Grid\" ToolTipDescription=\"Show Super Grid\" Sequence=\"21\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
                custAddActionxml = "<CustomAction Id=\"AddnewRowTempalte\" Sequence=\"10\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Management.Controls._children\"><CommandUIDefinition><Button Id=\"{0}addnewrowbtn\" Command=\"addnewrowbtn.Grid.Command\" LabelText=\"Add Row\" Image16by16=\"$webresource:lantebex_AddNewRowBtnImg16X16\" Image32by32=\"$webresource:lantebex_AddNewRowBtnImg32X32\" ToolTipTitle=\"Add New Row\" ToolTipDescription=\"Add New Row\" Sequence=\"22\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
            }
            // This template stops inside the JavaScriptFunction element and only becomes
            // well-formed once custDefendcmndxml is appended; XElement.Parse would throw on it as
            // written.
            string custDefcmndxml = "<CommandDefinition Id=\"btnExport.Grid.Command\"><EnableRules></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction Library=\"$webresource:lantebex_ButtonScript.js\" FunctionName=\"ShowSilverlightObject\"><CrmParameter Value=\"SelectedControl\"/>";
            string custDefcmndxml2 = "<CommandDefinition Id=\"btnExport.Grid.Query\"><EnableRules /><DisplayRules /><Actions><JavaScriptFunction FunctionName=\"togglefunction\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
            // The add-row command refers to enable rule enablebtngrid, so enableruledefxml has to
            // travel with it into the same ribbon.
            string custAddCmndrdefxml = "<CommandDefinition Id=\"addnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"enablebtngrid\" /></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
            // A variant of the add-row command that also names display rule SGridDisableGridbtnDR;
            // it is chosen instead of custAddCmndrdefxml when the entity's disable flag is true.
            string outlookAddCmndrdefxml = "<CommandDefinition Id=\"addnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"enablebtngrid\" /></EnableRules><DisplayRules><DisplayRule Id=\"SGridDisableGridbtnDR\" /></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
            string enableruledefxml = "<EnableRule Id=\"enablebtngrid\"><CustomRule Default=\"false\" FunctionName=\"EnableAddRowBtn\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"SelectedControl\" /></CustomRule></EnableRule>";
            // Display rule listing the Outlook and Web client types; it is attached only together
            // with the variant add-row command.
            string displayruleDefxml = "<DisplayRule Id=\"SGridDisableGridbtnDR\"><CrmClientTypeRule Type=\"Outlook\"  /><CrmClientTypeRule Type=\"Web\"  /></DisplayRule>";

            // Subgrid copies of the main-grid templates: every Id carries an sg prefix and the
            // Location targets Mscrm.SubGrid, so both sets can sit in one ribbon without Id
            // clashes. They are placed in the Collaborate group whatever the client name.
            string sgcustActionxml = "<CustomAction Id=\"sgProjectTemplateExport\" Location=\"Mscrm.SubGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><ToggleButton Id=\"{0}sgsupergridbtn\" Command=\"sgbtnExport.Grid.Command\" QueryCommand=\"sgbtnExport.Grid.Query\" LabelText=\"Super Grid\" Image16by16=\"$webresource:lantebex_SupergridBtnImg16X16\" Image32by32=\"$webresource:lantebex_SupergridBtnImg32X32\" ToolTipTitle=\"Show Super Grid\" ToolTipDescription=\"Show Super Grid\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
            string sgcustAddActionxml = "<CustomAction Id=\"sgAddnewRowTempalte\" Location=\"Mscrm.SubGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><Button Id=\"{0}sgaddnewrowbtn\" Command=\"sgaddnewrowbtn.Grid.Command\" LabelText=\"Add Row\" Image16by16=\"$webresource:lantebex_AddNewRowBtnImg16X16\" Image32by32=\"$webresource:lantebex_AddNewRowBtnImg32X32\" ToolTipTitle=\"Add New Row\" ToolTipDescription=\"Add New Row\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
            string sgcustDefcmndxml = "<CommandDefinition Id=\"sgbtnExport.Grid.Command\"><EnableRules></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction Library=\"$webresource:lantebex_ButtonScript.js\" FunctionName=\"ShowSilverlightObject\"><CrmParameter Value=\"SelectedControl\"/>";
            string sgcustDefcmndxml2 = "<CommandDefinition Id=\"sgbtnExport.Grid.Query\"><EnableRules /><DisplayRules /><Actions><JavaScriptFunction FunctionName=\"togglefunction\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
            string sgcustAddCmndrdefxml = "<CommandDefinition Id=\"sgaddnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"sgenablebtngrid\" /></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
            string sgoutlookAddCmndrdefxml = "<CommandDefinition Id=\"sgaddnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"sgenablebtngrid\" /></EnableRules><DisplayRules><DisplayRule Id=\"SGridsgDisableGridbtnDR\" /></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
            string sgenableruledefxml = "<EnableRule Id=\"sgenablebtngrid\"><CustomRule Default=\"false\" FunctionName=\"EnableAddRowBtn\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"SelectedControl\" /></CustomRule></EnableRule>";
            string sgdisplayruleDefxml = "<DisplayRule Id=\"SGridsgDisableGridbtnDR\"><CrmClientTypeRule Type=\"Outlook\"  /><CrmClientTypeRule Type=\"Web\"  /></DisplayRule>";

            // Closing tags shared by both incomplete command templates.
            string custDefendcmndxml = "</JavaScriptFunction> </Actions> </CommandDefinition>";

            // Cleared on each run, so EntityProperties describes only the current settings records
            // plus the pending choice.
            EntityProperties = new List<EntityRibbon>();
            if (IsAddButtons == true)
            {
                EntityNameL = SelectedEntity.LogicalName;
            }
            else
                EntityNameL = SelectedSetting.EntityName;
            // Parallel arrays of length Count + 1: slot 0 holds the entity being added or edited,
            // and the slots from 1 hold the other records. With three stored records, each array
            // has four slots; unfilled slots keep null or false and are skipped below.
            string[] ERN = new string[SuperGridEntities.Count() + 1];
            string[] ERSchema = new string[SuperGridEntities.Count() + 1];
            bool[] MaingridC = new bool[SuperGridEntities.Count() + 1];
            bool[] SubgridC = new bool[SuperGridEntities.Count() + 1];
            bool[] DisablenewrowC = new bool[SuperGridEntities.Count() + 1];
            if (IsAddButtons == true)
            {
                ERN[0] = EntityNameL;
                // FirstOrDefault returns null when the entity is not in EntitiesMetadata, and
                // reading SchemaName then throws, so the first metadata request must have
                // finished.
                ERSchema[0] = EntitiesMetadata.FirstOrDefault(a => a.LogicalName == EntityNameL).SchemaName;
                MaingridC[0] = IsAddMainGrid;
                SubgridC[0] = IsAddSubGrid;
                DisablenewrowC[0] = DisableNewRowCreate;
                if (SuperGridEntities != null)
                {
                    int i = 1;
                    foreach (Record reco in SuperGridEntities.ToList())
                    {
                        // i starts at 1 and grows by one per record, so it reaches at most Count
                        // and stays within the arrays.
                        if (i <= SuperGridEntities.Count)
                        {
                                ERN[i] = reco["lantebex_name"].ToString();
                                ERSchema[i] = EntitiesMetadata.FirstOrDefault(a => a.LogicalName == reco.Properties["lantebex_name"].ToString()).SchemaName;
                                // A null flag leaves the array's default of false.
                                if (reco.Properties["lantebex_maingrid"] != null)
                                    MaingridC[i] = (bool)reco.Properties["lantebex_maingrid"];
                                if (reco.Properties["lantebex_subgrid"] != null)
                                    SubgridC[i] = (bool)reco.Properties["lantebex_subgrid"];
                                if (reco.Properties["lantebex_disableaddnewrow"] != null)
                                    DisablenewrowC[i] = (bool)reco.Properties["lantebex_disableaddnewrow"];
                                i++;

                        }


                    }
                }
          }
          else
            {
                // Slot 0 is filled only when at least one grid is still chosen. With both false it
                // stays null, so the edited entity gets no EntityRibbon and its buttons are left
                // out of the import.
                if (IsUpdateMainGrid == true || IsUpdateSubGrid == true)
                {
                    ERN[0] = SelectedSetting.EntityName;
                    ERSchema[0] = EntitiesMetadata.FirstOrDefault(a => a.LogicalName == SelectedSetting.EntityName).SchemaName;
                    MaingridC[0] = IsUpdateMainGrid;
                    SubgridC[0] = IsUpdateSubGrid;
                    DisablenewrowC[0] = DisableNewRowUpdate;
                }
                if (SuperGridEntities != null)
                {
                    int i = 1;
                    foreach (Record reco in SuperGridEntities.ToList())
                    {
                        // The edited entity's stored record is skipped, since slot 0 already
                        // carries its new choices. Example: with records account and contact,
                        // editing account with both grids off gives ERN = [null, contact, null],
                        // and only contact gets a ribbon.
                        if (reco.Properties["lantebex_name"].ToString() != SelectedSetting.EntityName.ToString())
                        {
                            if (i <= SuperGridEntities.Count)
                            {
                                    ERN[i] = reco["lantebex_name"].ToString();
                                    ERSchema[i] = EntitiesMetadata.FirstOrDefault(a => a.LogicalName == reco.Properties["lantebex_name"].ToString()).SchemaName;
                                    // The update path uses conditional expressions with the same
                                    // null-means-false rule as the add path.
                                    MaingridC[i] = reco.Properties["lantebex_maingrid"] != null ? (bool)reco.Properties["lantebex_maingrid"] : false;
                                    SubgridC[i] = reco.Properties["lantebex_subgrid"] != null ? (bool)reco.Properties["lantebex_subgrid"] : false;
                                    DisablenewrowC[i] = reco.Properties["lantebex_disableaddnewrow"] != null ? (bool)reco.Properties["lantebex_disableaddnewrow"] : false;
                                    i++;

                                
                            }

                        }


                    }
                }

            }

            // The incomplete templates must be completed before they are parsed.
            custDefcmndxml = custDefcmndxml + custDefendcmndxml;
            // Each template is parsed once, and the same XElement objects are placed in the lists
            // of every entity that needs them.
            XElement BtnCustomAction = XElement.Parse(custActionxml);
            XElement BtnAddCustomAction = XElement.Parse(custAddActionxml);
            XElement BtnCommanddef = XElement.Parse(custDefcmndxml);
            XElement BtnCommanddef2 = XElement.Parse(custDefcmndxml2);
            XElement BtnAddCommanddef = XElement.Parse(custAddCmndrdefxml);
            XElement BtnOutlookAddCommanddef = XElement.Parse(outlookAddCmndrdefxml);
            XElement BtnEnableruledef = XElement.Parse(enableruledefxml);
            XElement BtnDisplayruledef = XElement.Parse(displayruleDefxml);

            sgcustDefcmndxml = sgcustDefcmndxml + custDefendcmndxml;
            XElement SGBtnCustomAction = XElement.Parse(sgcustActionxml);
            XElement SGBtnAddCustomAction = XElement.Parse(sgcustAddActionxml);
            XElement SGBtnCommanddef = XElement.Parse(sgcustDefcmndxml);
            XElement SGBtnCommanddef2 = XElement.Parse(sgcustDefcmndxml2);
            XElement SGBtnAddCommanddef = XElement.Parse(sgcustAddCmndrdefxml);
            XElement SGBtnOutlookAddCommanddef = XElement.Parse(sgoutlookAddCmndrdefxml);
            XElement SGBtnEnableruledef = XElement.Parse(sgenableruledefxml);
            XElement SGBtnDisplayruledef = XElement.Parse(sgdisplayruleDefxml);

            List<XElement> customActions = new List<XElement>();
            List<XElement> commandDefinitions = new List<XElement>();
            List<XElement> enableRules = new List<XElement>();
            List<XElement> displayRules = new List<XElement>();

            EntityRibbon entityRibbon;

            // Each slot with a name becomes one EntityRibbon. Its lists are filled in the order
            // custom actions, command definitions, enable rules, display rules, with the main grid
            // before the subgrid.
            for (int i = 0; i < ERN.Count(); i++)
            {
                // Fresh lists are started once the previous entity's lists hold anything, because
                // the lists are assigned to each EntityRibbon, and refilling them would alter one
                // already added.
                if (customActions.Count() > 0)
                {
                    customActions = new List<XElement>();
                    commandDefinitions = new List<XElement>();
                    enableRules = new List<XElement>();
                    displayRules = new List<XElement>();
                }
                // Both null and empty slots are skipped.
                if (ERN[i] != "" && ERN[i] != null)
                {
                    entityRibbon = new EntityRibbon();
                    // EntityName gets the schema name and LogicalName gets the logical name.
                    entityRibbon.EntityName = ERSchema[i];
                    entityRibbon.LogicalName = ERN[i];
                    entityRibbon.Maingrid = MaingridC[i];
                    entityRibbon.Subgrid = SubgridC[i];

                    // A main-grid entity gets two custom actions (toggle and add row), three
                    // command definitions, one enable rule and, when its disable flag is set, one
                    // display rule. Example: with the disable flag false it receives
                    // BtnCustomAction, BtnAddCustomAction, BtnCommanddef, BtnCommanddef2,
                    // BtnAddCommanddef and BtnEnableruledef.
                    if (entityRibbon.Maingrid == true)
                    {
                        customActions.Add(BtnCustomAction);
                        customActions.Add(BtnAddCustomAction);

                        commandDefinitions.Add(BtnCommanddef);
                        commandDefinitions.Add(BtnCommanddef2);

                        var BtnSGridEnabledetails = SuperGridEntities.SingleOrDefault(dbr => dbr["lantebex_name"].ToString() == ERN[i]);
                        if (DisablenewrowC[i] == true || DisablenewrowC[i] == true)
                            commandDefinitions.Add(BtnOutlookAddCommanddef);
                        else
                            commandDefinitions.Add(BtnAddCommanddef);

                        enableRules.Add(BtnEnableruledef);

                        if (DisablenewrowC[i] == true || DisablenewrowC[i] == true)
                            displayRules.Add(BtnDisplayruledef);
                    }
                    // Subgrid entries mirror the main-grid ones using the sg templates, so an
                    // entity with both grids gets four custom actions and six command definitions.
                    if (entityRibbon.Subgrid == true)
                    {
                        customActions.Add(SGBtnCustomAction);
                        customActions.Add(SGBtnAddCustomAction);

                        commandDefinitions.Add(SGBtnCommanddef);
                        commandDefinitions.Add(SGBtnCommanddef2);

                        var BtnSGridEnabledetails = SuperGridEntities.SingleOrDefault(dbr => dbr["lantebex_name"].ToString() == ERN[i]);
                        if (DisablenewrowC[i] == true || DisablenewrowC[i] == true)
                            commandDefinitions.Add(SGBtnOutlookAddCommanddef);
                        else
                            commandDefinitions.Add(SGBtnAddCommanddef);

                        enableRules.Add(SGBtnEnableruledef);

                        if (DisablenewrowC[i] == true || DisablenewrowC[i] == true)
                            displayRules.Add(SGBtnDisplayruledef);
                    }

                    entityRibbon.CustomAction = customActions;
                    entityRibbon.CommandDefinition = commandDefinitions;
                    entityRibbon.EnableRule = enableRules;
                    // DisplayRule is set only when a disable flag added a rule; otherwise it keeps
                    // whatever value EntityRibbon starts with.
                    if (displayRules.Count() > 0)
                        entityRibbon.DisplayRule = displayRules;
                    EntityProperties.Add(entityRibbon);

                }

            }


            RibbonEditor rib = new RibbonEditor();
            bool IsOutlook = false;
            // A client-name property that was found sets IsOutlook, matching the Management-group
            // layout chosen above.
            if (clientName != null)
                IsOutlook = true;
            // Hands all EntityRibbons to the ribbon editor under the name SGRibbonSolution;
            // PublishRequestCompleted then updates the settings records.
            rib.Import("SGRibbonSolution", EntityProperties, PublishRequestCompleted, new Uri(serverUrl), IsOutlook);
        }

        #endregion
        /// <summary>
        /// Replaces customizations.xml inside the solution package with docX serialized as UTF-8.
        /// It then sends the package bytes to the server in an ImportSolution request that
        /// continues at importSolutionRequestCompleted.
        /// </summary>
        private void ImportSolution()
        {
            LoadingText = "Importing Solution, Please wait this may take few minutes...";
            byte[] uentry = Encoding.UTF8.GetBytes(docX.ToString());
            Stream strpj = new MemoryStream();
            strpj.Write(uentry, 0, uentry.Length);
            CustomStaticDataSource src = new CustomStaticDataSource();
            src.SetStream(strpj);
            // BeginUpdate and CommitUpdate group the delete and the add into one rewrite of the
            // archive; the old entry is deleted before the new entry of the same name is added.
            zip.BeginUpdate();
            zip.Delete("customizations.xml");
            zip.Add(src, "customizations.xml");
            zip.CommitUpdate();
            // With IsStreamOwner false, closing the archive does not close its stream, and
            // memoryStream is rewound before it is read.
            zip.IsStreamOwner = false;
            memoryStream.Position = 0;

            OrganizationRequest request = new OrganizationRequest();
            request.RequestName = "ImportSolution";
            request.Parameters = new ParameterCollection();
            request.Parameters.Add(new KeyValuePair<string, object>("CustomizationFile", memoryStream.ToArray()));
            request.Parameters.Add(new KeyValuePair<string, object>("ImportJobId", Guid.Empty));
            request.Parameters.Add(new KeyValuePair<string, object>("PublishWorkflows", false));
            // OverwriteUnmanagedCustomizations false leaves unmanaged customizations already on
            // the server in place.
            request.Parameters.Add(new KeyValuePair<string, object>("OverwriteUnmanagedCustomizations", false));


            context.ExecuteRequest(request, null, importSolutionRequestCompleted);
        }

        /// <summary>
        /// Continues to the publish step once the import returns; e is not inspected.
        /// </summary>
        private void importSolutionRequestCompleted(System.ComponentModel.AsyncCompletedEventArgs e, object ObjectState)
        {
            PublishSolution();
        }

        private void PublishSolution()
        {
            LoadingText = "Publishing all customizations, Please wait this may take few minutes...";
            OrganizationRequest request = new OrganizationRequest();
            request.RequestName = "PublishAllXml";
        }

        /// <summary>
        /// Completion callback of the ribbon editor; it continues by reloading the settings
        /// records.
        /// </summary>
        private void PublishRequestCompleted(object sender, LANTEBEX.CRM.OrionService.ExecuteCompletedEventArgs e)
        {
            GetEntityDetails();
        }

        /// <summary>
        /// Loads the settings records into Btndetailrecs, which is separate from SuperGridEntities,
        /// the collection loaded before the ribbon step.
        /// </summary>
        private void GetEntityDetails()
        {

            QueryExpression queryExpression = new QueryExpression
            {
                EntityName = "lantebex_supergridsetting",
                ColumnSet = new ColumnSet { AllColumns = true }
            };

            // Subscribed per call and removed by the handler, like the other one-shot loads.
            Btndetailrecs.LoadCompleted += Btndetailrecs_LoadCompleted;
            Btndetailrecs.LoadAsync(queryExpression);

        }

        /// <summary>
        /// Writes the outcome to the settings records. On the add path it creates a new record for
        /// SelectedEntity with its grid flags and scripts. On the edit path, the record matching
        /// SelectedSetting.EntityName is removed when both update flags are false, and otherwise
        /// has its flags and scripts overwritten; both paths end with SaveChanges and
        /// SaveCompleted.
        /// </summary>
        private void Btndetailrecs_LoadCompleted(object sender, System.EventArgs e)
        {
            LoadingText = "Updating records,Please wait...";
            Btndetailrecs.LoadCompleted -= Btndetailrecs_LoadCompleted;
            // SelectedEntity is checked again here because the add path dereferences it.
            if (IsAddButtons == true && SelectedEntity != null)
            {
                Record lantebexEntityDetails = context.GetNewRecord("lantebex_supergridsetting");
                // A client-side id makes the record ready for AddRecord.
                lantebexEntityDetails.Properties["lantebex_supergridsettingid"] = Guid.NewGuid();
                lantebexEntityDetails.Properties["lantebex_name"] = SelectedEntity.LogicalName;
                // Grid flags are written only when true; a grid that was not chosen leaves its
                // field unset rather than false.
                if (IsAddMainGrid == true)
                    lantebexEntityDetails.Properties["lantebex_maingrid"] = true;
                if (IsAddSubGrid == true)
                    lantebexEntityDetails.Properties["lantebex_subgrid"] = true;
                // The add panel's flag is stored, as the ribbon is built from it.
                if (DisableNewRowCreate == true)
                    lantebexEntityDetails.Properties["lantebex_disableaddnewrow"] = true;
                else
                    lantebexEntityDetails.Properties["lantebex_disableaddnewrow"] = false;
                // Only the chosen grid's scripts are written, stored as they are, including null.
                if (IsAddMainGrid == true)
                {


                    lantebexEntityDetails.Properties["lantebex_webresource"] = WebResource;
                    lantebexEntityDetails.Properties["lantebex_onload"] = OnLoad;
                    lantebexEntityDetails.Properties["lantebex_onsave"] = OnSave;
                    lantebexEntityDetails.Properties["lantebex_onsavecompleted"] = OnSaveCompleted;
                    lantebexEntityDetails.Properties["lantebex_onchange"] = OnChange;
                    lantebexEntityDetails.Properties["lantebex_onaddrow"] = OnAddRow;
                }
                if (IsAddSubGrid == true)
                {
                    lantebexEntityDetails.Properties["lantebex_webresourcesubgrid"] = WebResourceSG;
                    lantebexEntityDetails.Properties["lantebex_onloadsubgrid"] = OnLoadSG;
                    lantebexEntityDetails.Properties["lantebex_onsavesubgrid"] = OnSaveSG;
                    lantebexEntityDetails.Properties["lantebex_onsavecompletedsubgrid"] = OnSaveCompletedSG;
                    lantebexEntityDetails.Properties["lantebex_onchangesubgrid"] = OnChangeSG;
                    lantebexEntityDetails.Properties["lantebex_onaddrowsubgrid"] = OnAddRowSG;
                }
                context.AddRecord(lantebexEntityDetails);
                context.SaveChanges(SaveCompleted);

                // The entity leaves the list of choices as soon as the save is queued, not when it
                // returns, so it cannot be picked twice.
                Entities.Remove(SelectedEntity);

            }
            if (IsAddButtons == false)
            {

                // ToList takes a snapshot, so removing dbr from Btndetailrecs inside the loop does
                // not disturb the iteration; every record with a matching name is handled.
                foreach (Record dbr in Btndetailrecs.ToList())
                {
                    if (dbr.Properties["lantebex_name"].ToString() == SelectedSetting.EntityName)
                    {
                        // With both grids cleared, the entity is dropped: its record leaves the
                        // collection and its metadata goes back into Entities so it can be added
                        // again.
                        if (IsUpdateMainGrid == false && IsUpdateSubGrid == false)
                        {
                            Btndetailrecs.Remove(dbr);
                            Entities.Add(SelectedSetting.EntityMetadata);
                        }
                        else
                        {


                            // Flags are written here as explicit true or false, unlike on the add
                            // path.
                            if (IsUpdateMainGrid == true)
                                dbr.Properties["lantebex_maingrid"] = true;
                            else
                                dbr.Properties["lantebex_maingrid"] = false;
                            if (IsUpdateSubGrid == true)
                                dbr.Properties["lantebex_subgrid"] = true;
                            else
                                dbr.Properties["lantebex_subgrid"] = false;

                            if (DisableNewRowUpdate == true)
                                dbr.Properties["lantebex_disableaddnewrow"] = true;
                            else
                                dbr.Properties["lantebex_disableaddnewrow"] = false;

                            // Null or empty script values are stored as empty strings. Only a grid
                            // that is kept has its scripts written, so turning off the subgrid
                            // while keeping the main grid leaves the subgrid script fields as
                            // stored.
                            if (IsUpdateMainGrid == true)
                            {
                                if (WebResource != null && WebResource != string.Empty)
                                    dbr.Properties["lantebex_webresource"] = WebResource;
                                else
                                    dbr.Properties["lantebex_webresource"] = "";

                                if (OnLoad != null && OnLoad != string.Empty)
                                    dbr.Properties["lantebex_onload"] = OnLoad;
                                else
                                    dbr.Properties["lantebex_onload"] = "";

                                if (OnSave != null && OnSave != string.Empty)
                                    dbr.Properties["lantebex_onsave"] = OnSave;
                                else
                                    dbr.Properties["lantebex_onsave"] = "";

                                if (OnSaveCompleted != null && OnSaveCompleted != string.Empty)
                                    dbr.Properties["lantebex_onsavecompleted"] = OnSaveCompleted;
                                else
                                    dbr.Properties["lantebex_onsavecompleted"] = "";

                                if (OnChange != null && OnChange != string.Empty)
                                    dbr.Properties["lantebex_onchange"] = OnChange;
                                else
                                    dbr.Properties["lantebex_onchange"] = "";

                                if (OnAddRow != null && OnAddRow != string.Empty)
                                    dbr.Properties["lantebex_onaddrow"] = OnAddRow;
                                else
                                    dbr.Properties["lantebex_onaddrow"] = "";

                                



                            }
                            if (IsUpdateSubGrid == true)
                            {
                                if (WebResourceSG != null && WebResourceSG != string.Empty)
                                    dbr.Properties["lantebex_webresourcesubgrid"] = WebResourceSG;
                                else
                                    dbr.Properties["lantebex_webresourcesubgrid"] = "";
                                if (OnLoadSG != null && OnLoadSG != string.Empty)
                                    dbr.Properties["lantebex_onloadsubgrid"] = OnLoadSG;
                                else
                                    dbr.Properties["lantebex_onloadsubgrid"] = "";
                                if (OnSaveSG != null && OnSaveSG != string.Empty)
                                    dbr.Properties["lantebex_onsavesubgrid"] = OnSaveSG;
                                else
                                    dbr.Properties["lantebex_onsavesubgrid"] = "";
                                if (OnSaveCompletedSG != null && OnSaveCompletedSG != string.Empty)
                                    dbr.Properties["lantebex_onsavecompletedsubgrid"] = OnSaveCompletedSG;
                                else
                                    dbr.Properties["lantebex_onsavecompletedsubgrid"] = "";
                                if (OnChangeSG != null && OnChangeSG != string.Empty)
                                    dbr.Properties["lantebex_onchangesubgrid"] = OnChangeSG;
                                else
                                    dbr.Properties["lantebex_onchangesubgrid"] = "";
                                if (OnAddRowSG != null && OnAddRowSG != string.Empty)  
                                    dbr.Properties["lantebex_onaddrowsubgrid"] = OnAddRowSG;
                                else
                                    dbr.Properties["lantebex_onaddrowsubgrid"] = "";
                            }
                            // Queued for update; nothing is sent until the single SaveChanges
                            // after the loop.
                            context.UpdateRecord(dbr);

                        }
                    }
                }

                // One save covers the removal and every update. It runs even when no record
                // matched, and the callback still resets the form.
                context.SaveChanges(SaveCompleted);

            }


        }

        /// <summary>
        /// Clears Parameter and the add-path flags, then raises both completion events with this
        /// view model as sender; the update flags, the DisableNewRow flags and the script texts
        /// keep their values.
        /// </summary>
        private void SaveCompleted(Dictionary<System.ComponentModel.AsyncCompletedEventArgs, object> arg)
        {


            Parameter = "";
            IsAddButtons = false;
            IsAddMainGrid = false;
            IsAddSubGrid = false;
            if (Addcomplete != null)
            {
                Addcomplete(this, new EventArgs());
            }
            if (Updatecomplete != null)
            {
                Updatecomplete(this, new EventArgs());
            }

        }

        /// <summary>
        /// Raises both events with the string "cancel" as sender, which lets listeners tell a
        /// cancel from a completed save, whose sender is the view model.
        /// </summary>
        private void CancelButton(object param)
        {

            if (Addcomplete != null)
            {
                Addcomplete("cancel", new EventArgs());
            }
            if (Updatecomplete != null)
            {
                Updatecomplete("cancel", new EventArgs());
            }
        }

        /// <summary>
        /// Merges the four generated custom actions into a ribbon element. CustomActions is created
        /// as the first child when absent, each generated action found by Id is replaced in place,
        /// and an action not found is inserted at the front.
        /// </summary>
        private XElement getCustomActionsElement(XElement ribbon)
        {

            XElement customActionsE = ribbon.Element("CustomActions");
            if (customActionsE == null)
            {

                ribbon.AddFirst(new XElement("CustomActions"));
                customActionsE = ribbon.Element("CustomActions");
            }

            string custNewRowID = "ProjectTemplateExport";
            string custAddRowID = "AddnewRowTempalte";
            string sgcustNewRowID = "sgProjectTemplateExport";
            string sgcustAddRowID = "sgAddnewRowTempalte";


            // Attribute("Id").Value throws if any CustomAction has no Id attribute.
            XElement custActionE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == custNewRowID);
            XElement custAddActionE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == custAddRowID);
            XElement custActionSGE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == sgcustNewRowID);
            XElement custAddActionSGE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == sgcustAddRowID);

            // Main-grid actions are placed when that grid is chosen on either path. Because each
            // insert uses AddFirst, when neither is present the add-row action ends up ahead of
            // the toggle action.
            if (IsAddMainGrid == true || IsUpdateMainGrid == true)
            {
                if (custActionE != null)
                {
                    custActionE.ReplaceWith(xeleNewCustAction);

                }

                else
                {

                    customActionsE.AddFirst(xeleNewCustAction);
                }

                if (custAddActionE != null)
                {
                    custAddActionE.ReplaceWith(XeleAddNewRowCustAction);

                }

                else
                {

                    customActionsE.AddFirst(XeleAddNewRowCustAction);
                }
            }
            // The subgrid pair follows the same replace-or-prepend rule, so newly inserted subgrid
            // actions end up before any main-grid ones inserted just above.
            if (IsAddSubGrid == true || IsUpdateSubGrid == true)
            {

                if (custActionSGE != null)
                {
                    custActionSGE.ReplaceWith(xeleSubGridNewCustAction);

                }

                else
                {

                    customActionsE.AddFirst(xeleSubGridNewCustAction);
                }
                if (custAddActionSGE != null)
                {
                    custAddActionSGE.ReplaceWith(XeleSubGridAddNewRowCustomAction);

                }

                else
                {

                    customActionsE.AddFirst(XeleSubGridAddNewRowCustomAction);
                }
            }

            return ribbon;
        }

        /// <summary>
        /// Merges the six generated command definitions by Id, in the same replace-or-prepend way
        /// as getCustomActionsElement: the main-grid ones when a main-grid flag is set and the sg
        /// ones when a subgrid flag is set.
        /// </summary>
        private XElement getCommandDefinitionsElement(XElement ribbon)
        {

            XElement commandDefinitionE = ribbon.Element("CommandDefinitions");
            if (commandDefinitionE == null)
            {

                ribbon.AddFirst(new XElement("CommandDefinition"));
                commandDefinitionE = ribbon.Element("CommandDefinition");
            }

            string cmdDefId = "btnExport.Grid.Command";
            string cmddefId2 = "btnExport.Grid.Query";
            string AddNewRowId = "addnewrowbtn.Grid.Command";

            string sgcmdDefId = "sgbtnExport.Grid.Command";
            string sgcmddefId2 = "sgbtnExport.Grid.Query";
            string sgAddNewRowId = "sgaddnewrowbtn.Grid.Command";
            XElement commandDefE, commandDefE2, AddCommandDefE;
            XElement sgcommandDefE, sgcommandDefE2, AddsgCommandDefE;


            if (IsAddMainGrid == true || IsUpdateMainGrid == true)
            {
                // The Count check and the FirstOrDefault query run the same filter twice; when the
                // count is positive the element is found, so the null test inside always passes.
                if (commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == cmdDefId).Count() > 0)
                {
                    commandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == cmdDefId).FirstOrDefault();

                    if (commandDefE != null)
                    {
                        commandDefE.ReplaceWith(xelebtnEditableGrid);

                    }

                }
                else
                {

                    // Prepending puts the last inserted definition first: when none are present,
                    // the final order is add-row command, query, then toggle command, all ahead of
                    // the existing definitions.
                    commandDefinitionE.AddFirst(xelebtnEditableGrid);
                }



                if (commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == cmddefId2).Count() > 0)
                {
                    commandDefE2 = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == cmddefId2).FirstOrDefault();

                    if (commandDefE2 != null)
                    {
                        commandDefE2.ReplaceWith(xelebtnEditableGrid2);

                    }

                }
                else
                {

                    commandDefinitionE.AddFirst(xelebtnEditableGrid2);
                }

                if (commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == AddNewRowId).Count() > 0)
                {
                    AddCommandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == AddNewRowId).FirstOrDefault();

                    if (AddCommandDefE != null)
                    {
                        AddCommandDefE.ReplaceWith(XeleBtnAddNewRow);

                    }

                }
                else
                {

                    commandDefinitionE.AddFirst(XeleBtnAddNewRow);
                }





            }
            // Subgrid definitions go through the same three checks using the sg Ids.
            if (IsAddSubGrid == true || IsUpdateSubGrid == true)
            {
                if (commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgcmdDefId).Count() > 0)
                {
                    sgcommandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgcmdDefId).FirstOrDefault();

                    if (sgcommandDefE != null)
                    {
                        sgcommandDefE.ReplaceWith(xelebtnSGEditableGrid);

                    }

                }
                else
                {

                    commandDefinitionE.AddFirst(xelebtnSGEditableGrid);
                }



                if (commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgcmddefId2).Count() > 0)
                {
                    sgcommandDefE2 = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgcmddefId2).FirstOrDefault();

                    if (sgcommandDefE2 != null)
                    {
                        sgcommandDefE2.ReplaceWith(xelebtnSGEditableGrid2);

                    }

                }
                else
                {

                    commandDefinitionE.AddFirst(xelebtnSGEditableGrid2);
                }

                if (commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgAddNewRowId).Count() > 0)
                {
                    AddsgCommandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgAddNewRowId).FirstOrDefault();

                    if (AddsgCommandDefE != null)
                    {
                        AddsgCommandDefE.ReplaceWith(XeleBtnSGAddNewRow);

                    }

                }
                else
                {

                    commandDefinitionE.AddFirst(XeleBtnSGAddNewRow);
                }





            }

            return ribbon;
        }

        /// <summary>
        /// Merges the two generated enable rules. A ribbon with no RuleDefinitions gets one
        /// appended after its last node, seeded with an empty TabDisplayRules, and EnableRules is
        /// then appended after that when absent.
        /// </summary>
        private XElement getRuleDefinitionsElement(XElement ribbon)
        {

            XElement ruleDefinitionsE = ribbon.Element("RuleDefinitions");
            if (ruleDefinitionsE == null)
            {
                // LastNode is null for a ribbon element with no child nodes, so this step needs
                // the ribbon to have at least one child.
                ribbon.LastNode.AddAfterSelf(new XElement("RuleDefinitions"));
                ruleDefinitionsE = ribbon.Element("RuleDefinitions");
                ruleDefinitionsE.AddFirst(new XElement("TabDisplayRules"));
            }

            XElement enableRulesE = ruleDefinitionsE.Element("EnableRules");
            if (enableRulesE == null)
            {
                ruleDefinitionsE.Add(new XElement("EnableRules"));
                enableRulesE = ruleDefinitionsE.Element("EnableRules");
            }

            // The main-grid rule is looked up by the Id "enablebtngrid", as generated in
            // exportSolutionRequestCompleted.
            XElement enableRuleE = enableRulesE.Elements("EnableRule").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == "enablebtngrid");
            // The subgrid rule is found by the Id sgenablebtngrid, as generated in
            // exportSolutionRequestCompleted.
            XElement sgenableRuleE = enableRulesE.Elements("EnableRule").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == "sgenablebtngrid");

            // Each rule is replaced in place or prepended, as with the custom actions.
            if (IsAddMainGrid == true || IsUpdateMainGrid == true)
            {
                if (enableRuleE != null)
                {
                    enableRuleE.ReplaceWith(XeleAddRowEnablerule);

                }

                else
                {

                    enableRulesE.AddFirst(XeleAddRowEnablerule);
                }



            }
            if (IsAddSubGrid == true || IsUpdateSubGrid == true)
            {
                if (sgenableRuleE != null)
                {
                    sgenableRuleE.ReplaceWith(XeleSGAddRowEnablerule);

                }

                else
                {

                    enableRulesE.AddFirst(XeleSGAddRowEnablerule);
                }

            }
            return ribbon;
        }

        /// <summary>
        /// Removes the generated custom actions by Id; a ribbon with no CustomActions is returned
        /// unchanged.
        /// </summary>
        private XElement setCustomActionsElement(XElement ribbon)
        {

            XElement customActionsE = ribbon.Element("CustomActions");
            if (customActionsE != null)
            {
                string custNewRowID = "ProjectTemplateExport";
                string custAddRowID = "AddnewRowTempalte";
                string sgcustNewRowID = "sgProjectTemplateExport";
                string sgcustAddRowID = "sgAddnewRowTempalte";


                XElement custActionE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == custNewRowID);
                XElement custAddActionE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == custAddRowID);
                XElement custActionSGE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == sgcustNewRowID);
                XElement custAddActionSGE = customActionsE.Elements("CustomAction").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == sgcustAddRowID);

                // A pair is removed whenever either of its two flags is false. For example, adding
                // the main grid only (IsAddMainGrid true, IsUpdateMainGrid false) still satisfies
                // the condition and removes the main-grid pair; the pair stays only when both
                // flags are true.
                if (IsAddMainGrid == false || IsUpdateMainGrid == false)
                {
                    if (custActionE != null)
                    {
                        custActionE.Remove();
                    }
                    if (custAddActionE != null)
                    {
                        custAddActionE.Remove();
                    }



                }
                // The same either-flag rule applies to the subgrid pair.
                if (IsAddSubGrid == false || IsUpdateSubGrid == false)
                {

                    if (custActionSGE != null)
                    {
                        custActionSGE.Remove();
                    }
                    if (custAddActionSGE != null)
                    {
                        custAddActionSGE.Remove();
                    }
                }




            }

            return ribbon;
        }

        /// <summary>
        /// Removes the generated enable rules using the same either-flag-false condition as
        /// setCustomActionsElement. The main-grid rule is matched by the Id "enablebtngrid", as
        /// generated in exportSolutionRequestCompleted.
        /// </summary>
        private XElement setRuleDefinitionsElement(XElement ribbon)
        {

            XElement ruleDefinitionsE = ribbon.Element("RuleDefinitions");
            if (ruleDefinitionsE != null)
            {
                XElement enableRulesE = ruleDefinitionsE.Element("EnableRules");
                if (enableRulesE != null)
                {
                    XElement enableRuleE = enableRulesE.Elements("EnableRule").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == "enablebtngrid");
                    XElement enableruleSGE = enableRulesE.Elements("EnableRule").FirstOrDefault(cutAct => cutAct.Attribute("Id").Value == "sgenablebtngrid");
                    // On the edit path, once SaveCompleted has cleared IsAddMainGrid, this
                    // condition holds whatever IsUpdateMainGrid is, so the main-grid rule is
                    // removed.
                    if (IsAddMainGrid == false || IsUpdateMainGrid == false)
                    {
                        if (enableRuleE != null)
                            enableRuleE.Remove();

                    }
                    if (IsAddSubGrid == false || IsUpdateSubGrid == false)
                    {
                        if (enableruleSGE != null)
                            enableruleSGE.Remove();
                    }

                }
            }

            return ribbon;
        }

        /// <summary>
        /// Removes the six generated command definitions by Id under the same either-flag-false
        /// rule as setCustomActionsElement; without a CommandDefinitions element, the ribbon is
        /// returned unchanged.
        /// </summary>
        private XElement setCommandDefinitionsElement(XElement ribbon)
        {

            XElement commandDefinitionE = ribbon.Element("CommandDefinitions");
            if (commandDefinitionE != null)
            {
                string cmdDefId = "btnExport.Grid.Command";
                string cmddefId2 = "btnExport.Grid.Query";
                string AddRowCmdDef = "addnewrowbtn.Grid.Command";

                string sgcmdDefId = "sgbtnExport.Grid.Command";
                string sgcmddefId2 = "sgbtnExport.Grid.Query";
                string sgAddNewRowId = "sgaddnewrowbtn.Grid.Command";
                XElement commandDefE, commandDefE2, addCommandDefE;
                XElement sgcommandDefE, sgcommandDefE2, addsgCommandDefE;
                if (IsAddMainGrid == false || IsUpdateMainGrid == false)
                {
                    

                    // Each lookup tolerates an absent definition, and only the first match of each
                    // Id is removed.
                    commandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == cmdDefId).FirstOrDefault();
                    if (commandDefE != null)
                        commandDefE.Remove();

                    commandDefE2 = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == cmddefId2).FirstOrDefault();
                    if (commandDefE2 != null)
                        commandDefE2.Remove();

                    addCommandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == AddRowCmdDef).FirstOrDefault();
                    if (addCommandDefE != null)
                        addCommandDefE.Remove();
                }
                if (IsAddSubGrid == false || IsUpdateSubGrid == false)
                {
                    

                    sgcommandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgcmdDefId).FirstOrDefault();

                    if (sgcommandDefE != null)
                        sgcommandDefE.Remove();

                    sgcommandDefE2 = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgcmddefId2).FirstOrDefault();

                    if (sgcommandDefE2 != null)
                        sgcommandDefE2.Remove();

                    addsgCommandDefE = commandDefinitionE.Elements("CommandDefinition").Where(cutAct => cutAct.Attribute("Id").Value == sgAddNewRowId).FirstOrDefault();

                    if (addsgCommandDefE != null)
                        addsgCommandDefE.Remove();

                }
            }

            return ribbon;
        }
        #endregion
        #region ICommand
        /// <summary>
        /// Each read of the property builds a new BaseCommand over CancelButton.
        /// </summary>
        public ICommand CancelButtonCommand
        {
            get
            {
                return new BaseCommand(CancelButton);
            }
        }

        /// <summary>
        /// Built the same way on each read, so a binding that re-reads the property receives a new
        /// command object.
        /// </summary>
        public ICommand AddSolutionCommand
        {
            get
            {
                return new BaseCommand(AddSolution);
            }
        }

        /// <summary>
        /// Both events are raised together by SaveCompleted and CancelButton; the sender is the
        /// view model after a save and the string "cancel" after a cancel.
        /// </summary>
        public event EventHandler Addcomplete;

        public event EventHandler Updatecomplete;
        #endregion

    }
}
