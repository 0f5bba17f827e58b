/*
 * A child window that lets the user pick one entry from listBox1 and hands that choice to whoever
 * subscribed to RemoveComplete. Pressing Remove copies the list selection into SelectedItem, which
 * raises change notification. It then raises RemoveComplete and only afterwards closes with a true
 * DialogResult, so handlers can read SelectedItem while the window is still open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using LANTEBEX.CRM.OrionService;
using System.ComponentModel;
using SuperGridSettings.ViewModel;

namespace SuperGridSettings
{
    public partial class RemoveItems : ChildWindow, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string property)
        {
            // The event is raised only when a listener is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        private string selectedItem;
        public string EventName { get; set; }

        public string SelectedItem
        {
            get { return this.selectedItem; }
            set { this.selectedItem = value; this.NotifyPropertyChanged("SelectedItem"); }
        }

        public List<string> WebResource { get; set; }

        public RemoveItems()
        {
            InitializeComponent();
        }

        public RemoveItems(string name)
        {
            InitializeComponent();
            EventName = name;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            // Without a RemoveComplete subscriber the click does nothing and the window stays
            // open. With no list selection, SelectedItem keeps its previous value.
            if (RemoveComplete != null)
            {
                if (listBox1.SelectedItem != null) SelectedItem = listBox1.SelectedItem.ToString();
                RemoveComplete(this, new EventArgs());
                DialogResult = true;
            }

        }
        public event EventHandler RemoveComplete;
    }
}
