/*
 * Builds a ribbon customization export for CRM entities from stored super grid setting records,
 * through a chain of asynchronous service calls that the constructor starts. Entity metadata is
 * fetched first and filtered into Entities. Its callback then checks whether any
 * lantebex_supergridsetting records exist, and only if some do are they queried again. Each record
 * becomes an EntityRibbon holding parsed XML custom actions, command definitions and rules for the
 * main grid, the sub grid or both. The list goes to RibbonEditor.Export and the returned bytes are
 * published through ByteArray, while the Show…Indicatort flags mark each stage for a bound view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using LANTEBEX.CRM;
using LANTEBEX.CRM.OrionService;
using LANTEBEX.RibbonEditor;
using System.Xml.Linq;
using System.Windows.Browser;

namespace SuperGridSettingsDownload.ViewModel
{
    /// <summary>
    /// Every setter in this class calls NotifyPropertyChanged with the property's own name and
    /// never compares old and new values, so assigning an equal value still raises a change
    /// notification.
    /// </summary>
    public class SuperGridSettingsDownloadViewModel : BaseViewModel
    {
        /// <summary>
        /// Filled only in reqcomp, and RetrExistingRecCompleted matches record names against it, so
        /// it must be set before that callback runs. The chain from reqcomp ensures this; calling
        /// startDownload directly before reqcomp has run leaves it null for that lookup.
        /// </summary>
        private ObservableCollection<EntityMetadata> _entities;
        private bool _showBusyIndicator;
        private bool _ShowDownloadIndicatort;
        private bool _showRetrievingIndicatort;
        private bool _showAlertMessagIndicatort;
        private bool _showDataSettingCompletedIndicatort;
        /// <summary>
        /// Public and also exposed through EntityProperties; assigning the field directly raises no
        /// change notification.
        /// </summary>
        public List<EntityRibbon> _entityProperties;
        /// <summary>
        /// Holds the bytes returned by RibbonEditor.Export and stays null until the first export
        /// completes.
        /// </summary>
        private byte[] _byteArray;
        /// <summary>
        /// Replaced with a context built from ServerUtility.ServiceUrl before each service request,
        /// so it refers to the context of the latest request.
        /// </summary>
        public EntityContext Context;



        /// <summary>
        /// Construction starts the whole retrieval chain at once, and results arrive later through
        /// the callbacks, so Entities and ByteArray are still null when the constructor returns.
        /// </summary>
        public SuperGridSettingsDownloadViewModel()
        {
            IntializeCommands();
        }

        public ObservableCollection<EntityMetadata> Entities
        {
            get { return _entities; }
            set { _entities = value;NotifyPropertyChanged("Entities"); }

        }

        /// <summary>
        /// Set true in IntializeCommands and then false at once in RetrieveEntites, so in this flow
        /// the view sees it raised only briefly before retrieval starts.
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
        public bool ShowDownloadIndicatort
        {
            get
            {
                return _ShowDownloadIndicatort;
            }
            set
            {
                _ShowDownloadIndicatort = value;
                NotifyPropertyChanged("ShowDownloadIndicatort");
            }
        }
        /// <summary>
        /// True while a service query is in flight: set in RetrieveEntites and startDownload,
        /// cleared in reqcomp and after the export.
        /// </summary>
        public bool ShowRetrievingIndicatort
        {
            get
            {
                return _showRetrievingIndicatort;
            }
            set
            {
                _showRetrievingIndicatort = value;
                NotifyPropertyChanged("ShowRetrievingIndicatort");
            }
        }
        /// <summary>
        /// Set only when the settings query returns no records, telling the view there is nothing
        /// to export.
        /// </summary>
        public bool ShowAlertMessagIndicatort
        {
            get
            {
                return _showAlertMessagIndicatort;
            }
            set
            {
                _showAlertMessagIndicatort = value;
                NotifyPropertyChanged("ShowAlertMessagIndicatort");
            }
        }
        /// <summary>
        /// Set when records are found and again after the export finishes; startDownload clears it
        /// in between.
        /// </summary>
        public bool ShowDataSettingCompletedIndicatort
        {
            get
            {
                return _showDataSettingCompletedIndicatort;
            }
            set
            {
                _showDataSettingCompletedIndicatort = value;
                NotifyPropertyChanged("ShowDataSettingCompletedIndicatort");
            }
        }

        public List<EntityRibbon> EntityProperties
        {
            get { return _entityProperties; }
            set
            {
                _entityProperties = value;
                NotifyPropertyChanged("EntityProperties");
            }
        }

        public byte[] ByteArray
        {
            get { return _byteArray; }
            set { _byteArray = value; NotifyPropertyChanged("ByteArray"); }
        }


        /// <summary>
        /// Clears the completion, retrieving and alert flags so the view starts with no stage
        /// shown, then begins the metadata retrieval.
        /// </summary>
        public void IntializeCommands()
        {
            ShowDataSettingCompletedIndicatort = false;
            ShowRetrievingIndicatort = false;
            ShowAlertMessagIndicatort = false;
            ShowBusyIndicator = true;
            RetrieveEntites();
        }

        /// <summary>
        /// Requests metadata for all entities with EntityFilters.Entity and hands the result to
        /// reqcomp; the call returns before any data arrives.
        /// </summary>
        public void RetrieveEntites()
        {
            ShowBusyIndicator = false;
            ShowRetrievingIndicatort = true;
            Context = EntityContext.GetEntityContext(new Uri(ServerUtility.ServiceUrl));
            Context.RetrieveAllEntityMetadata(new RequestCompleted(reqcomp), EntityFilters.Entity, null);
        }

        /// <summary>
        /// Runs when the metadata request completes. The cast to ExecuteCompletedEventArgs throws
        /// if e is any other type, and the Result must contain an EntityMetadata entry.
        /// </summary>
        public void reqcomp(AsyncCompletedEventArgs e, object ObjectState)
        {
            Entities = new ObservableCollection<EntityMetadata>((IEnumerable<EntityMetadata>)((ExecuteCompletedEventArgs)e).Result["EntityMetadata"]);          

            // Keeps only entities valid for Advanced Find that have a non-empty user label, sorted
            // by that label. For example, an entity labeled Contact with IsValidForAdvancedFind
            // true stays, while one whose UserLocalizedLabel is null is dropped by the null check
            // before its Label is read.
            Entities = new ObservableCollection<EntityMetadata>(Entities.Where(a => a.IsValidForAdvancedFind == true && a.DisplayName.UserLocalizedLabel != null && a.DisplayName.UserLocalizedLabel.Label != string.Empty).OrderBy(c => c.DisplayName.UserLocalizedLabel.Label));
            ShowRetrievingIndicatort = false;
            // The settings check starts only after Entities is filtered, because the export step
            // later matches record names against this list.
            RetrieveExistingRecordsToDownload();
        }

        /// <summary>
        /// Clears the completion flag that RetrExistingRecToDownCompleted set, then queries the
        /// settings records a second time, now to build the export.
        /// </summary>
        public void startDownload()
        {
            
                ShowDataSettingCompletedIndicatort = false;
                ShowRetrievingIndicatort = true;
                RetrieveExistingRecords();
          
        }

        /// <summary>
        /// Only checks whether any lantebex_supergridsetting records exist; RetrieveExistingRecords
        /// repeats the same query to build the export.
        /// </summary>
        public void RetrieveExistingRecordsToDownload()
        {
            Context = EntityContext.GetEntityContext(new Uri(ServerUtility.ServiceUrl));
            QueryExpression query = new QueryExpression();
            query.EntityName = "lantebex_supergridsetting";
            ColumnSet cols = new ColumnSet();
            cols.AllColumns = true;
            query.ColumnSet = cols;
            Context.RetrieveMultiple(query, null, new RequestCompleted(RetrExistingRecToDownCompleted));

        }

        /// <summary>
        /// Reads the EntityCollection from the first response. With at least one record it sets the
        /// completion flag and calls startDownload at once; with none it sets the alert flag and
        /// the chain stops here.
        /// </summary>
        public void RetrExistingRecToDownCompleted(AsyncCompletedEventArgs e, object ObjectState)
        {
            if (((EntityCollection)((ExecuteCompletedEventArgs)e).Result.Results[0].Value).Entities.Count > 0)
            {
                ShowDataSettingCompletedIndicatort = true;
                ShowBusyIndicator = false;
                startDownload();
            }
            else
            {
                ShowBusyIndicator = false;
                ShowAlertMessagIndicatort = true;
            }
        }
        /// <summary>
        /// Fetches all columns because lantebex_name, lantebex_maingrid and lantebex_subgrid are
        /// all read per record.
        /// </summary>
        public void RetrieveExistingRecords()
        {
            Context = EntityContext.GetEntityContext(new Uri(ServerUtility.ServiceUrl));
            QueryExpression query = new QueryExpression();
            query.EntityName = "lantebex_supergridsetting";
            ColumnSet cols = new ColumnSet();
            cols.AllColumns = true;
            query.ColumnSet = cols;
            Context.RetrieveMultiple(query, null, new RequestCompleted(RetrExistingRecCompleted));
            
        }

        /// <summary>
        /// Turns each settings record into an EntityRibbon and exports them. When the query returns
        /// no records, nothing inside runs and the indicator flags keep their current values.
        /// </summary>
        public void RetrExistingRecCompleted(AsyncCompletedEventArgs e, object ObjectState)
        {
            if (((EntityCollection)((ExecuteCompletedEventArgs)e).Result.Results[0].Value).Entities.Count > 0)
            {
                // The collection is cast again at each use instead of being stored; the count here
                // sizes the two flag arrays.
                int iRecLength = ((EntityCollection)((ExecuteCompletedEventArgs)e).Result.Results[0].Value).Entities.Count;

                // Both arrays start all false, so with these values each index takes the plain Add
                // Row command, adds no display rule and leaves DisplayRule unassigned.
                bool[] isForMainGrid = new bool[iRecLength];
                bool[] isForWebCli = new bool[iRecLength];
                EntityProperties = new List<EntityRibbon>();


                // Requires the hosting page to expose an Xrm object on window.
                ScriptObject scriptObject = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");

                // ClientNames is tried first and ClientName only when that is null or empty. The
                // result decides both the ribbon tab used below and showTemplate.
                dynamic clientName = ((dynamic)scriptObject).GetProperty("ClientNames");
                if (clientName == null || clientName == "")
                {
                    clientName = ((dynamic)scriptObject).GetProperty("ClientName");
                }

                string mainGridConfigStr = "";
                string addRowConfigStr = "";
                // With no client name, buttons go to the Collaborate group of the home page grid's
                // main tab with no Sequence attributes. Otherwise they go to the Management group,
                // with Sequence 10 on the action and 21 for Super Grid or 22 for Add Row on the
                // button.
                if (clientName == null)
                {
                    mainGridConfigStr = "<CustomAction Id=\"ProjectTemplateExport\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><ToggleButton Id=\"{0}supergridbtn\" Command=\"btnExport.Grid.Command\" QueryCommand=\"btnExport.Grid.Query\" LabelText=\"Super Grid\" Image16by16=\"$webresource:lantebex_SupergridBtnImg16X16\" Image32by32=\"$webresource:lantebex_SupergridBtnImg32X32\" ToolTipTitle=\"Show Super Grid\" ToolTipDescription=\"Show Super Grid\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";

                    addRowConfigStr = "<CustomAction Id=\"AddnewRowTempalte\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><Button Id=\"{0}addnewrowbtn\" Command=\"addnewrowbtn.Grid.Command\" LabelText=\"Add Row\" Image16by16=\"$webresource:lantebex_AddNewRowBtnImg16X16\" Image32by32=\"$webresource:lantebex_AddNewRowBtnImg32X32\" ToolTipTitle=\"Add New Row\" ToolTipDescription=\"Add New Row\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
                }
                else
                {
                    mainGridConfigStr = "<CustomAction Id=\"ProjectTemplateExport\" Sequence=\"10\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Management.Controls._children\"><CommandUIDefinition><ToggleButton Id=\"{0}supergridbtn\" Command=\"btnExport.Grid.Command\" QueryCommand=\"btnExport.Grid.Query\" LabelText=\"Super Grid\" Image16by16=\"$webresource:lantebex_SupergridBtnImg16X16\" Image32by32=\"$webresource:lantebex_SupergridBtnImg32X32\" ToolTipTitle=\"Show Super Grid\" ToolTipDescription=\"Show Super Grid\" Sequence=\"21\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";

                    addRowConfigStr = "<CustomAction Id=\"AddnewRowTempalte\" Sequence=\"10\" Location=\"Mscrm.HomepageGrid.{0}.MainTab.Management.Controls._children\"><CommandUIDefinition><Button Id=\"{0}addnewrowbtn\" Command=\"addnewrowbtn.Grid.Command\" LabelText=\"Add Row\" Image16by16=\"$webresource:lantebex_AddNewRowBtnImg16X16\" Image32by32=\"$webresource:lantebex_AddNewRowBtnImg32X32\" ToolTipTitle=\"Add New Row\" ToolTipDescription=\"Add New Row\" Sequence=\"22\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";

                }
                
                // Left open after the CrmParameter; its closing tags are appended further down,
                // and parsing it before then would throw.
                string commandMainJavaScriptfunction = "<CommandDefinition Id=\"btnExport.Grid.Command\"><EnableRules></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction Library=\"$webresource:lantebex_ButtonScript.js\" FunctionName=\"ShowSilverlightObject\"><CrmParameter Value=\"SelectedControl\"/>";
                string queryMainJavaScriptfunction = "<CommandDefinition Id=\"btnExport.Grid.Query\"><EnableRules /><DisplayRules /><Actions><JavaScriptFunction FunctionName=\"togglefunction\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
                string commandMainAddRow = "<CommandDefinition Id=\"addnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"enablebtngrid\" /></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
                // Same command id as commandMainAddRow but references the SGridDisableGridbtnDR
                // display rule. Only one of the two is added per record, so a record never gets
                // two definitions for that id.
                string commandMainAddNewRowDis = "<CommandDefinition Id=\"addnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"enablebtngrid\" /></EnableRules><DisplayRules><DisplayRule Id=\"SGridDisableGridbtnDR\" /></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";

                // Referenced by id enablebtngrid from both main Add Row command definitions, so it
                // is added together with either of them.
                string enableMainRule = "<EnableRule Id=\"enablebtngrid\"><CustomRule Default=\"false\" FunctionName=\"EnableAddRowBtn\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"SelectedControl\" /></CustomRule></EnableRule>";
                // Puts the Outlook and Web client type rules under the one display rule id that
                // commandMainAddNewRowDis references.
                string displayMainRuleString = "<DisplayRule Id=\"SGridDisableGridbtnDR\"><CrmClientTypeRule Type=\"Outlook\"  /><CrmClientTypeRule Type=\"Web\"  /></DisplayRule>";

                // Sub grid actions use the Collaborate location whatever client name was found,
                // and they use sg-prefixed ids, commands and rules, distinct from the main grid
                // ones.
                string customActionSubGrid = "<CustomAction Id=\"sgProjectTemplateExport\" Location=\"Mscrm.SubGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><ToggleButton Id=\"{0}sgsupergridbtn\" Command=\"sgbtnExport.Grid.Command\" QueryCommand=\"sgbtnExport.Grid.Query\" LabelText=\"Super Grid\" Image16by16=\"$webresource:lantebex_SupergridBtnImg16X16\" Image32by32=\"$webresource:lantebex_SupergridBtnImg32X32\" ToolTipTitle=\"Show Super Grid\" ToolTipDescription=\"Show Super Grid\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";
                string customActionAddRowSubGrid = "<CustomAction Id=\"sgAddnewRowTempalte\" Location=\"Mscrm.SubGrid.{0}.MainTab.Collaborate.Controls._children\"><CommandUIDefinition><Button Id=\"{0}sgaddnewrowbtn\" Command=\"sgaddnewrowbtn.Grid.Command\" LabelText=\"Add Row\" Image16by16=\"$webresource:lantebex_AddNewRowBtnImg16X16\" Image32by32=\"$webresource:lantebex_AddNewRowBtnImg32X32\" ToolTipTitle=\"Add New Row\" ToolTipDescription=\"Add New Row\" TemplateAlias=\"o1\" /></CommandUIDefinition></CustomAction>";

                string subGridCommandJavaScriptfunction = "<CommandDefinition Id=\"sgbtnExport.Grid.Command\"><EnableRules></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction Library=\"$webresource:lantebex_ButtonScript.js\" FunctionName=\"ShowSilverlightObject\"><CrmParameter Value=\"SelectedControl\"/>";
                string subGridQueryJavaScriptfunction = "<CommandDefinition Id=\"sgbtnExport.Grid.Query\"><EnableRules /><DisplayRules /><Actions><JavaScriptFunction FunctionName=\"togglefunction\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
                string commandSubGridAddRow = "<CommandDefinition Id=\"sgaddnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"sgenablebtngrid\" /></EnableRules><DisplayRules></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";
                string commandSubGridAddRowDis = "<CommandDefinition Id=\"sgaddnewrowbtn.Grid.Command\"><EnableRules><EnableRule Id=\"sgenablebtngrid\" /></EnableRules><DisplayRules><DisplayRule Id=\"SGridsgDisableGridbtnDR\" /></DisplayRules><Actions><JavaScriptFunction FunctionName=\"AddNewRow\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"CommandProperties\" /><CrmParameter Value=\"SelectedControl\" /></JavaScriptFunction></Actions></CommandDefinition>";

                string subGridEnableRule = "<EnableRule Id=\"sgenablebtngrid\"><CustomRule Default=\"false\" FunctionName=\"EnableAddRowBtn\" Library=\"$webresource:lantebex_ButtonScript.js\"><CrmParameter Value=\"SelectedControl\" /></CustomRule></EnableRule>";
                string subGridDisplayRuleString = "<DisplayRule Id=\"SGridsgDisableGridbtnDR\"><CrmClientTypeRule Type=\"Outlook\"  /><CrmClientTypeRule Type=\"Web\"  /></DisplayRule>";


                // Closes the two open command definitions; this has to happen before the
                // XElement.Parse calls, which throw on unclosed XML.
                commandMainJavaScriptfunction += "</JavaScriptFunction> </Actions> </CommandDefinition>";
                subGridCommandJavaScriptfunction += "</JavaScriptFunction> </Actions> </CommandDefinition>";


                // Each string is parsed once here. The same XElement objects then go into the
                // lists of every record that needs them, so a change to one parsed element would
                // appear in the ribbons of all those records.
                XElement xGridBtn = XElement.Parse(mainGridConfigStr);
                XElement xaddRowBtn = XElement.Parse(addRowConfigStr);
                XElement xCommandMain = XElement.Parse(commandMainJavaScriptfunction);
                XElement xQueryMain = XElement.Parse(queryMainJavaScriptfunction);
                XElement xCommandMainAddRow = XElement.Parse(commandMainAddRow);
                XElement xCommandMainAddRowDis = XElement.Parse(commandMainAddNewRowDis);

                XElement xEnableMainRule = XElement.Parse(enableMainRule);
                XElement xDisplayMainRule = XElement.Parse(displayMainRuleString);

                //// Sub Grid
                XElement xSubGridBtn = XElement.Parse(customActionSubGrid);
                XElement xSubGridAddRowBtn = XElement.Parse(customActionAddRowSubGrid);
                XElement xCommandSubGrid = XElement.Parse(subGridCommandJavaScriptfunction);
                XElement xQuerySubGrid = XElement.Parse(subGridQueryJavaScriptfunction);
                XElement xCommandSubGridAddRow = XElement.Parse(commandSubGridAddRow);
                XElement xCommandSubGridAddRowDis = XElement.Parse(commandSubGridAddRowDis);

                XElement xEnableSubGridRule = XElement.Parse(subGridEnableRule);
                XElement xDisplaySubGridRule = XElement.Parse(subGridDisplayRuleString);

                // Per record, these collect custom actions, command definitions, enable rules and
                // display rules, in the order each grid type adds them.
                List<XElement> childNodes = new List<XElement>();
                List<XElement> childNodesCommand = new List<XElement>();
                List<XElement> childNodesRule = new List<XElement>();
                List<XElement> childNodesDisplayRule = new List<XElement>();

                for (int i = 0; i < ((EntityCollection)((ExecuteCompletedEventArgs)e).Result.Results[0].Value).Entities.Count; i++)
                {
                    // Each record after the first gets new lists, since the previous lists are now
                    // owned by the previous EntityRibbon, even when they stayed empty.
                    if (i > 0)
                    {
                        childNodes = new List<XElement>();
                        childNodesCommand = new List<XElement>();
                        childNodesRule = new List<XElement>();
                        childNodesDisplayRule = new List<XElement>();

                    }
                    // Null entries are skipped, so EntityProperties can hold fewer items than the
                    // record count.
                    if (((EntityCollection)((ExecuteCompletedEventArgs)e).Result.Results[0].Value).Entities[i] != null)
                    {

                        Entity supergridRec = ((EntityCollection)((ExecuteCompletedEventArgs)e).Result.Results[0].Value).Entities[i];
                        // Matches the record's lantebex_name to an entity logical name without
                        // regard to case. For example, "Account" matches logical name "account".
                        ObservableCollection<EntityMetadata> entitiesData = new ObservableCollection<EntityMetadata>(Entities.Where(a => a.LogicalName.ToLower() == supergridRec["lantebex_name"].ToString().ToLower()));
                        EntityRibbon entityRibbonObj = new EntityRibbon();

                       
                        // If no filtered entity matches, for example a name excluded by the
                        // Advanced Find filter in reqcomp, the raw lantebex_name is used for both
                        // EntityName and LogicalName. When a match exists, both take the
                        // metadata's logical name.
                        if (entitiesData != null && entitiesData.Count > 0)
                        {
                            entityRibbonObj.EntityName = entitiesData[0].LogicalName;
                            
                        }
                        else
                        {
                            entityRibbonObj.EntityName = supergridRec["lantebex_name"].ToString();
                        }
                        if (entitiesData != null && entitiesData.Count > 0)
                        {
                            entityRibbonObj.LogicalName = entitiesData[0].LogicalName.ToString();
                        }
                        else
                        {
                            entityRibbonObj.LogicalName = supergridRec["lantebex_name"].ToString();
                        }

                        // Both casts need the attributes to hold booleans. A null or other type
                        // makes the unboxing cast throw, which ends the method before any record
                        // is exported.
                        entityRibbonObj.Maingrid = (bool)supergridRec["lantebex_maingrid"];
                        entityRibbonObj.Subgrid = (bool)supergridRec["lantebex_subgrid"];

                        // Main grid adds two custom actions, three commands and one enable rule,
                        // and sub grid adds the same counts. A record with both flags true gets
                        // four actions, six commands and two enable rules; one with neither gets
                        // empty lists.
                        if (entityRibbonObj.Maingrid == true)
                        {
                            childNodes.Add(xGridBtn);
                            childNodes.Add(xaddRowBtn);
                            childNodesCommand.Add(xCommandMain);
                            childNodesCommand.Add(xQueryMain);
                            if (isForMainGrid[i] || isForWebCli[i])
                                childNodesCommand.Add(xCommandMainAddRowDis);
                            else
                                childNodesCommand.Add(xCommandMainAddRow);
                            childNodesRule.Add(xEnableMainRule);
                            if (isForMainGrid[i] || isForWebCli[i])
                                childNodesDisplayRule.Add(xDisplayMainRule);
                        }
                        if (entityRibbonObj.Subgrid == true)
                        {
                            childNodes.Add(xSubGridBtn);
                            childNodes.Add(xSubGridAddRowBtn);
                            childNodesCommand.Add(xCommandSubGrid);
                            childNodesCommand.Add(xQuerySubGrid);
                            if (isForMainGrid[i] || isForWebCli[i])
                                childNodesCommand.Add(xCommandSubGridAddRowDis);
                            else
                                childNodesCommand.Add(xCommandSubGridAddRow);
                            childNodesRule.Add(xEnableSubGridRule);
                            if (isForMainGrid[i] || isForWebCli[i])
                                childNodesDisplayRule.Add(xDisplaySubGridRule);

                        }

                        entityRibbonObj.CustomAction = childNodes;
                        entityRibbonObj.CommandDefinition = childNodesCommand;
                        entityRibbonObj.EnableRule = childNodesRule;
                        // DisplayRule is assigned only when a display rule was added; otherwise it
                        // keeps whatever value EntityRibbon starts with.
                        if (childNodesDisplayRule.Count() > 0)
                            entityRibbonObj.DisplayRule = childNodesDisplayRule;
                        EntityProperties.Add(entityRibbonObj);
                    }
                }


                // The export uses the same service URL as the queries. showTemplate is true
                // exactly when a client name was found, the same case that chose the Management
                // tab layout above.
                Uri EgUri = new Uri(ServerUtility.ServiceUrl);
                RibbonEditor _ribboneditor = new RibbonEditor();
                bool showTemplate = false;
                if (clientName != null)
                    showTemplate = true;

                // Export receives the solution name, every built EntityRibbon, the URL and the
                // flag, and its bytes become the download content.
                byte[] data = _ribboneditor.Export("SGRibbonSolution", EntityProperties, EgUri, showTemplate);
                // Assigning null and then the data raises two ByteArray notifications, the first
                // carrying null, so listeners that act on each change run twice.
                ByteArray = null;
                ByteArray = data;
                // The flags switch only after the bytes are set, so a view reacting to completion
                // can already read ByteArray.
                ShowRetrievingIndicatort = false;
                ShowDataSettingCompletedIndicatort = true;
            }
        }

    }
}
