using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SuperGridSettings.ViewModel;

namespace SuperGridSettings
{
    public partial class ParameterOnChangeControl : ChildWindow
    {
        #region constructor
        private string onChange;
        public string OnChange
        {
            get { return onChange; }
            set { onChange = value; }
        }
        private string eventname;
        public string Eventname
        {
            get { return eventname;
            }
            set { eventname = value; }
        }
        public ParameterOnChangeControl()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Keeps the given name in Eventname for the caller to read back.
        /// </summary>
        public ParameterOnChangeControl(string name)
        {
            this.InitializeComponent();
            Eventname = name;
           
        }
        #endregion

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (OKButtonClicked != null)
            {
                // Both boxes must be non-empty, and the value is then stored as "first:second":
                // "name" and "value" give "name:value". If either box is empty, OnChange keeps its
                // earlier value, no event is raised and the window stays open to be completed.
                if ((textBox1.Text != null && textBox1.Text != string.Empty) && (textBox2.Text != null && textBox2.Text != string.Empty))
                {
                    OnChange = textBox1.Text + ":" + textBox2.Text;
                    OKButtonClicked(this, new EventArgs());

                }
                else
                {
                    MessageBox.Show("Enter Both Values.");
                    return;
                }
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
