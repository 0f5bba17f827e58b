/*
 * Lets the user build twelve comma-separated lists of names: web resource, on-load, on-save,
 * on-change, on-save-completed and on-add-row, each in a plain form and an "SG" form. Each add
 * button opens a ParameterCommonControl or ParameterOnChangeControl tagged with an event name. Its
 * OK event returns to a shared handler that uses that tag to choose which text box to append to.
 * Each remove button splits the matching text box into a RemoveItems dialog, and that dialog's
 * RemoveComplete event rebuilds the list without the chosen entry. After every add or remove, the
 * text box's whole text is copied into the matching property of the RibbonButtonViewModel reached
 * through a new ViewModelLocator, so the box and that property hold the same string, such as
 * "a,b,".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SuperGridSettings.ViewModel;
namespace SuperGridSettings
{
    public partial class SGParameters : UserControl
    {
        #region Constructor

        /// <summary>
        /// InitializeComponent creates the named text boxes (txt_wr, txtsg_wr and the rest) that
        /// every handler below reads and writes.
        /// </summary>
        public SGParameters()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Shared OK handler for every ParameterCommonControl opened by the ten add buttons other
        /// than the two on-change ones. The sender must be that control type, or the cast throws
        /// InvalidCastException. Its EventName is one of WebResource, WebResourceSG, Onload,
        /// OnloadSG, OnSave, OnSaveSG, OnSaveCompleted, OnSaveCompletedSG, OnAddRow or OnAddRowSG,
        /// and it picks the text box and view model property to update.
        /// </summary>
        private void commonparam_OKButtonClicked(object sender, EventArgs e)
        {

            ViewModelLocator viewModel = new ViewModelLocator();
            ParameterCommonControl commonparam = new ParameterCommonControl();
            // The blocks are separate ifs rather than else-ifs, but the ten names are distinct, so
            // at most one block runs. An unrecognised name changes nothing.
            if (((ParameterCommonControl)sender).EventName == "WebResource")
            {
                // Only a non-null, non-empty parameter is appended, and it is always followed by a
                // comma. For example, "a," plus "b" gives "a,b,". The remove path splits on that
                // comma, so a parameter that itself contains a comma will later appear as several
                // separate entries.
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txt_wr.Text = txt_wr.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                // The view model is assigned even when nothing was appended, so it always ends up
                // equal to the current text of txt_wr.
                viewModel.RibbonButtonViewModel.WebResource = txt_wr.Text;
            }
            // Same append rule as above, but for the SG web resource list held in txtsg_wr.
            if (((ParameterCommonControl)sender).EventName == "WebResourceSG")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txtsg_wr.Text = txtsg_wr.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.WebResourceSG = txtsg_wr.Text;
            }
            // The add path tags on-load dialogs as "Onload" with a lowercase l, to match
            // btn_ol_Click. The remove path uses "OnLoad" to match its own button. Each spelling
            // must stay paired with the handler that tests it.
            if (((ParameterCommonControl)sender).EventName == "Onload")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txt_ol.Text = txt_ol.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnLoad = txt_ol.Text;
            }

            if (((ParameterCommonControl)sender).EventName == "OnloadSG")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txtsg_ol.Text = txtsg_ol.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnLoadSG = txtsg_ol.Text;
            }

            // On-save list: a non-empty parameter is appended with a trailing comma, then the
            // whole txt_os text is copied to OnSave.
            if (((ParameterCommonControl)sender).EventName == "OnSave")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txt_os.Text = txt_os.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnSave = txt_os.Text;
            }
            if (((ParameterCommonControl)sender).EventName == "OnSaveSG")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txtsg_os.Text = txtsg_os.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnSaveSG = txtsg_os.Text;
            }

            // On-save-completed lists follow the same rule, writing txt_osc to OnSaveCompleted and
            // txtsg_osc to OnSaveCompletedSG.
            if (((ParameterCommonControl)sender).EventName == "OnSaveCompleted")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txt_osc.Text = txt_osc.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnSaveCompleted = txt_osc.Text;
            }
            if (((ParameterCommonControl)sender).EventName == "OnSaveCompletedSG")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txtsg_osc.Text = txtsg_osc.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnSaveCompletedSG = txtsg_osc.Text;
            }
            // On-add-row lists are the last two handled here. Any name not matched by one of the
            // ten blocks falls through with no effect.
            if (((ParameterCommonControl)sender).EventName == "OnAddRow")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txt_ar.Text = txt_ar.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnAddRow = txt_ar.Text;
            }
            if (((ParameterCommonControl)sender).EventName == "OnAddRowSG")
            {
                if (((ParameterCommonControl)sender).Commonparameter != string.Empty && ((ParameterCommonControl)sender).Commonparameter != null)
                    txtsg_ar.Text = txtsg_ar.Text + ((ParameterCommonControl)sender).Commonparameter + ",";
                viewModel.RibbonButtonViewModel.OnAddRowSG = txtsg_ar.Text;
            }
        }

        /// <summary>
        /// Each click creates a new dialog tagged "WebResource", and the tag is how
        /// commonparam_OKButtonClicked later finds txt_wr. The OK handler is attached to this new
        /// object only, so one click adds exactly one subscription.
        /// </summary>
        private void btn_wr_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("WebResource");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// The tag here is "Onload", the exact string the shared OK handler compares against.
        /// </summary>
        private void btn_ol_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("Onload");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// The dialog is tagged "OnSave", so a confirmed value lands in txt_os and OnSave.
        /// </summary>
        private void btn_os_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("OnSave");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// On-change uses a ParameterOnChangeControl and a separate handler, because that dialog
        /// exposes its tag as Eventname and its value as OnChange, not EventName and
        /// Commonparameter.
        /// </summary>
        private void btn_oc_Click(object sender, RoutedEventArgs e)
        {
            ParameterOnChangeControl commonparam = new ParameterOnChangeControl("OnChange");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(Change_OKButtonClicked);

        }
        /// <summary>
        /// The dialog is tagged "OnSaveCompleted", routing its value to txt_osc.
        /// </summary>
        private void btn_osc_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("OnSaveCompleted");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// The dialog is tagged "OnAddRow", routing its value to txt_ar.
        /// </summary>
        private void btn_ar_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("OnAddRow");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// SG variants reuse the same dialog type and handler. Only the "SG" suffix on the tag
        /// sends the value to the txtsg_ box instead of the txt_ box.
        /// </summary>
        private void btnsg_wr_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("WebResourceSG");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// The dialog is tagged "OnloadSG" with a lowercase l, matching the add handler's test.
        /// </summary>
        private void btnsg_ol_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("OnloadSG");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// The dialog is tagged "OnSaveSG", routing its value to txtsg_os.
        /// </summary>
        private void btnsg_os_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("OnSaveSG");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// The SG on-change dialog also returns to Change_OKButtonClicked, which tells the two
        /// apart by the "OnChangeSG" tag.
        /// </summary>
        private void btnsg_oc_Click(object sender, RoutedEventArgs e)
        {
            ParameterOnChangeControl commonparam = new ParameterOnChangeControl("OnChangeSG");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(Change_OKButtonClicked);

        }
        /// <summary>
        /// The dialog is tagged "OnSaveCompletedSG", routing its value to txtsg_osc.
        /// </summary>
        private void btnsg_osc_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("OnSaveCompletedSG");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// The dialog is tagged "OnAddRowSG", routing its value to txtsg_ar.
        /// </summary>
        private void btnsg_ar_Click(object sender, RoutedEventArgs e)
        {
            ParameterCommonControl commonparam = new ParameterCommonControl("OnAddRowSG");
            commonparam.Show();
            commonparam.OKButtonClicked += new EventHandler(commonparam_OKButtonClicked);
        }
        /// <summary>
        /// OK handler for both on-change dialogs. The sender must be a ParameterOnChangeControl or
        /// the cast throws. Only the tags "OnChange" and "OnChangeSG" are recognised.
        /// </summary>
        private void Change_OKButtonClicked(object sender, EventArgs e)
        {
            ParameterOnChangeControl commonparam = new ParameterOnChangeControl();
            ViewModelLocator viewModel = new ViewModelLocator();
            if (((ParameterOnChangeControl)sender).Eventname == "OnChange")
            {
                // Uses the same append rule as the shared handler: only a non-empty value is
                // added, followed by a comma, so "x," plus "y" becomes "x,y,".
                if (((ParameterOnChangeControl)sender).OnChange != string.Empty && ((ParameterOnChangeControl)sender).OnChange != null)
                    txt_oc.Text = txt_oc.Text + ((ParameterOnChangeControl)sender).OnChange + ",";
                // The view model is written even when nothing was appended, keeping OnChange equal
                // to the txt_oc text.
                viewModel.RibbonButtonViewModel.OnChange = txt_oc.Text;
            }
            if (((ParameterOnChangeControl)sender).Eventname == "OnChangeSG")
            {
                // SG counterpart: the value is appended to txtsg_oc and copied to OnChangeSG.
                if (((ParameterOnChangeControl)sender).OnChange != string.Empty && ((ParameterOnChangeControl)sender).OnChange != null)
                    txtsg_oc.Text = txtsg_oc.Text + ((ParameterOnChangeControl)sender).OnChange + ",";
                viewModel.RibbonButtonViewModel.OnChangeSG = txtsg_oc.Text;
            }

        }
        /// <summary>
        /// Handles RemoveComplete from every RemoveItems dialog, including the on-change ones, so a
        /// single handler covers all twelve lists. The sender must be a RemoveItems or the cast
        /// throws. Its EventName picks the list, and its SelectedItem is the entry to drop.
        /// </summary>
        private void ri_RemoveComplete(object sender, EventArgs e)
        {
            // As on Add, the view model gets the new list, since it is what is saved.
            ViewModelLocator viewModel = new ViewModelLocator();

            // Rebuilds the list by splitting on commas, skipping every entry equal to SelectedItem
            // and every empty entry, then rejoining with a trailing comma after each survivor.
            if (((RemoveItems)sender).EventName == "WebResource")
            {
                // When the text box is empty, val stays "" and both the box and the view model are
                // set to the empty string.
                string val = "";
                if (txt_wr.Text != null && txt_wr.Text != string.Empty)
                {
                    // Worked example: "a,b,c," splits into "a", "b", "c" and a final "". Removing
                    // "b" keeps "a" and "c" and drops the empty piece, giving "a,c,". Every
                    // occurrence equal to the selection is dropped, so duplicates all go at once.
                    // Empty pieces from ",," are discarded too, so the rebuilt list is always
                    // entries each followed by one comma.
                    string[] attributes = txt_wr.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                // The rebuilt string replaces the box text before the view model reads it, so the
                // two end up identical.
                txt_wr.Text = val;
                viewModel.RibbonButtonViewModel.WebResource = txt_wr.Text;
            }
            // The SG web resource list is filtered the same way from txtsg_wr.
            if (((RemoveItems)sender).EventName == "WebResourceSG")
            {
                string val = "";
                if (txtsg_wr.Text != null && txtsg_wr.Text != string.Empty)
                {
                    string[] attributes = txtsg_wr.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txtsg_wr.Text = val;
                viewModel.RibbonButtonViewModel.WebResourceSG = txtsg_wr.Text;
            }

            // The tag tested here is "OnLoad" with a capital L, which is what btn_closeol_Click
            // passes. The add path's "Onload" never reaches this handler.
            if (((RemoveItems)sender).EventName == "OnLoad")
            {
                string val = "";
                if (txt_ol.Text != null && txt_ol.Text != string.Empty)
                {
                    string[] attributes = txt_ol.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txt_ol.Text = val;
                viewModel.RibbonButtonViewModel.OnLoad = txt_ol.Text;
            }

            // SG on-load removal, tagged "OnLoadSG" by btnsg_closeol_Click.
            if (((RemoveItems)sender).EventName == "OnLoadSG")
            {
                string val = "";
                if (txtsg_ol.Text != null && txtsg_ol.Text != string.Empty)
                {
                    string[] attributes = txtsg_ol.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txtsg_ol.Text = val;
                viewModel.RibbonButtonViewModel.OnLoadSG = txtsg_ol.Text;
            }

            // The on-save list is filtered from txt_os and written back to OnSave.
            if (((RemoveItems)sender).EventName == "OnSave")
            {
                string val = "";
                if (txt_os.Text != null && txt_os.Text != string.Empty)
                {
                    string[] attributes = txt_os.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txt_os.Text = val;
                viewModel.RibbonButtonViewModel.OnSave = txt_os.Text;
            }
            // The SG on-save list is filtered from txtsg_os and written back to OnSaveSG.
            if (((RemoveItems)sender).EventName == "OnSaveSG")
            {
                string val = "";
                if (txtsg_os.Text != null && txtsg_os.Text != string.Empty)
                {
                    string[] attributes = txtsg_os.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txtsg_os.Text = val;
                viewModel.RibbonButtonViewModel.OnSaveSG = txtsg_os.Text;
            }

            // The on-save-completed list is filtered from txt_osc.
            if (((RemoveItems)sender).EventName == "OnSaveCompleted")
            {
                string val = "";
                if (txt_osc.Text != null && txt_osc.Text != string.Empty)
                {
                    string[] attributes = txt_osc.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txt_osc.Text = val;
                viewModel.RibbonButtonViewModel.OnSaveCompleted = txt_osc.Text;
            }
            // The SG on-save-completed list is filtered from txtsg_osc.
            if (((RemoveItems)sender).EventName == "OnSaveCompletedSG")
            {
                string val = "";
                if (txtsg_osc.Text != null && txtsg_osc.Text != string.Empty)
                {
                    string[] attributes = txtsg_osc.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txtsg_osc.Text = val;
                viewModel.RibbonButtonViewModel.OnSaveCompletedSG = txtsg_osc.Text;
            }

            // The on-add-row list is filtered from txt_ar.
            if (((RemoveItems)sender).EventName == "OnAddRow")
            {
                string val = "";
                if (txt_ar.Text != null && txt_ar.Text != string.Empty)
                {
                    string[] attributes = txt_ar.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txt_ar.Text = val;
                viewModel.RibbonButtonViewModel.OnAddRow = txt_ar.Text;
            }
            // The SG on-add-row list is filtered from txtsg_ar.
            if (((RemoveItems)sender).EventName == "OnAddRowSG")
            {
                string val = "";
                if (txtsg_ar.Text != null && txtsg_ar.Text != string.Empty)
                {
                    string[] attributes = txtsg_ar.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txtsg_ar.Text = val;
                viewModel.RibbonButtonViewModel.OnAddRowSG = txtsg_ar.Text;
            }
            // On-change removal comes through this same RemoveItems handler, even though adding
            // on-change values uses its own dialog and handler.
            if (((RemoveItems)sender).EventName == "OnChange")
            {
                string val = "";
                if (txt_oc.Text != null && txt_oc.Text != string.Empty)
                {
                    string[] attributes = txt_oc.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txt_oc.Text = val;
                viewModel.RibbonButtonViewModel.OnChange = txt_oc.Text;
            }
            // The SG on-change list is the last case. An unmatched EventName leaves every list as
            // it was.
            if (((RemoveItems)sender).EventName == "OnChangeSG")
            {
                string val = "";
                if (txtsg_oc.Text != null && txtsg_oc.Text != string.Empty)
                {
                    string[] attributes = txtsg_oc.Text.Split(',');


                    foreach (string attribut in attributes)
                    {
                        if (attribut != ((RemoveItems)sender).SelectedItem)
                        {
                            if (attribut != string.Empty)
                                val = val + attribut + ",";
                        }
                    }
                }
                txtsg_oc.Text = val;
                viewModel.RibbonButtonViewModel.OnChangeSG = txtsg_oc.Text;
            }
        }

        /// <summary>
        /// If txt_wr is empty, a message is shown and no dialog opens. Otherwise the dialog is
        /// tagged "WebResource", the tag ri_RemoveComplete tests.
        /// </summary>
        private void btn_closewr_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("WebResource");
            if (txt_wr.Text != null && txt_wr.Text != string.Empty)
            {

            
            // Every piece of the split goes into the list box, including the empty one after the
            // final comma. For example, "a,b," yields the items "a", "b" and "".
            string[] attributes = txt_wr.Text.Split(',');
          
                
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
                ri.Show();
                // RemoveComplete is wired to this new dialog only, so each remove click adds one
                // subscription to one dialog.
                ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
        }

        /// <summary>
        /// The tag "OnLoad" must match the capital-L test in ri_RemoveComplete, not the "Onload"
        /// used when adding.
        /// </summary>
        private void btn_closeol_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnLoad");
            if (txt_ol.Text != null && txt_ol.Text != string.Empty)
            {
            string[] attributes = txt_ol.Text.Split(',');
            
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
            ri.Show();
            ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
            
        }

        /// <summary>
        /// Lists the txt_os entries for removal under the tag "OnSave". An empty box shows a
        /// message instead.
        /// </summary>
        private void btn_closeos_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnSave");
            if (txt_os.Text != null && txt_os.Text != string.Empty)
            {
            string[] attributes = txt_os.Text.Split(',');
           
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
            ri.Show();
            ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
        }
        /// <summary>
        /// On-change removal uses RemoveItems like the others, tagged "OnChange", and returns to
        /// ri_RemoveComplete.
        /// </summary>
        private void btn_closeoc_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnChange");
            if (txt_oc.Text != null && txt_oc.Text != string.Empty)
            {
                string[] attributes = txt_oc.Text.Split(',');
              
                    foreach (string attribut in attributes)
                    {
                        ri.listBox1.Items.Add(attribut);
                    }
                    ri.Show();
                    ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
            
        }
        /// <summary>
        /// Lists the txt_osc entries under "OnSaveCompleted", including the empty piece after the
        /// last comma.
        /// </summary>
        private void btn_closeosc_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnSaveCompleted");
            if (txt_osc.Text != null && txt_osc.Text != string.Empty)
            {
                string[] attributes = txt_osc.Text.Split(',');
              
                    foreach (string attribut in attributes)
                    {
                        ri.listBox1.Items.Add(attribut);
                    }
                    ri.Show();
                   ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
        }

        /// <summary>
        /// Lists the txt_ar entries under "OnAddRow". Nothing opens when the box is empty.
        /// </summary>
        private void btn_closear_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnAddRow");
            if (txt_ar.Text != null && txt_ar.Text != string.Empty)
            {
            string[] attributes = txt_ar.Text.Split(',');
           
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
            ri.Show();
            ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
            
        }
        /// <summary>
        /// SG removal buttons mirror the plain ones, reading txtsg_ boxes and adding "SG" to the
        /// tag. Here the tag is "WebResourceSG".
        /// </summary>
        private void btnsg_closewr_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("WebResourceSG");
            if (txtsg_wr.Text != null && txtsg_wr.Text != string.Empty)
            {

            
            string[] attributes = txtsg_wr.Text.Split(',');
          
                
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
                ri.Show();
                ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
        }

        /// <summary>
        /// The dialog is tagged "OnLoadSG" with a capital L, matching ri_RemoveComplete.
        /// </summary>
        private void btnsg_closeol_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnLoadSG");
            if (txtsg_ol.Text != null && txtsg_ol.Text != string.Empty)
            {
            string[] attributes = txtsg_ol.Text.Split(',');
            
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
            ri.Show();
            ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
            
        }

        /// <summary>
        /// Lists the txtsg_os entries under "OnSaveSG".
        /// </summary>
        private void btnsg_closeos_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnSaveSG");
            if (txtsg_os.Text != null && txtsg_os.Text != string.Empty)
            {
            string[] attributes = txtsg_os.Text.Split(',');
           
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
            ri.Show();
            ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
        }
        /// <summary>
        /// Lists the txtsg_oc entries under "OnChangeSG". Removal is then handled by
        /// ri_RemoveComplete, not Change_OKButtonClicked.
        /// </summary>
        private void btnsg_closeoc_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnChangeSG");
            if (txtsg_oc.Text != null && txtsg_oc.Text != string.Empty)
            {
                string[] attributes = txtsg_oc.Text.Split(',');

                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
                ri.Show();
                ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");

        }
        /// <summary>
        /// Lists the txtsg_osc entries under "OnSaveCompletedSG".
        /// </summary>
        private void btnsg_closeosc_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnSaveCompletedSG");
            if (txtsg_osc.Text != null && txtsg_osc.Text != string.Empty)
            {
                string[] attributes = txtsg_osc.Text.Split(',');

                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
                ri.Show();
                ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
        }

        /// <summary>
        /// Lists the txtsg_ar entries under "OnAddRowSG". An empty box shows the "no items to
        /// remove" message instead of opening a dialog.
        /// </summary>
        private void btnsg_closear_Click(object sender, RoutedEventArgs e)
        {
            RemoveItems ri = new RemoveItems("OnAddRowSG");
            if (txtsg_ar.Text != null && txtsg_ar.Text != string.Empty)
            {
            string[] attributes = txtsg_ar.Text.Split(',');
           
                foreach (string attribut in attributes)
                {
                    ri.listBox1.Items.Add(attribut);
                }
            ri.Show();
            ri.RemoveComplete += new EventHandler(ri_RemoveComplete);
            }
            else MessageBox.Show("no items to remove");
            
        }
        #endregion
    }
}
