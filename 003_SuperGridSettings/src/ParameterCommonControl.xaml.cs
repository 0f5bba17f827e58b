/*
 * A child dialog that collects one text value. The constructor can record the name of an event,
 * and OK copies the text box into Commonparameter and raises OKButtonClicked before it closes the
 * window with a true result. Cancel closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SuperGridSettings.ViewModel;

namespace SuperGridSettings
{
    public partial class ParameterCommonControl : ChildWindow
    {
        #region constructor
        private string commonparameter;
        public string Commonparameter
        {
            get { return commonparameter; }
            set { commonparameter = value; }
        }

        private string eventName;
        public string EventName
        {
            get{ return eventName;
            }
            set { eventName = value; }
        }
        
        public ParameterCommonControl()
        {
            this.InitializeComponent();
        }
        public ParameterCommonControl(string name)
        {
            this.InitializeComponent();
            eventName = name;
           
        }

        #endregion
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The text is copied and the event raised only when a listener is attached; with no
            // listener, Commonparameter keeps its earlier value, but the window still closes with
            // a true result.
            if (OKButtonClicked != null)
            {
                
                   commonparameter=textBox1.Text;
                   OKButtonClicked(this, new EventArgs());
               
            }
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// A window closed without OK or Cancel counts as a cancel; a result already given stays.
        /// </summary>
        private void ChildWindow_Closed(object sender, EventArgs e)
        {
            if (this.DialogResult == null)
                this.DialogResult = false;
        }

        public event EventHandler OKButtonClicked;
    }
}
