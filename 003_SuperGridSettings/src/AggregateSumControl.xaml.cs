/*
 * A dialog that sorts the attributes selected in a list into a sum group or an average group. On
 * OK it first requires one of the two modes. It then moves each selected attribute into that
 * mode's collection, taking it out of the other one, and records the attribute on the current
 * setting. The radio handlers clear the opposite flag so that only one mode is active at a time.
 * Each handler fetches the view model again from a new ViewModelLocator rather than keeping a
 * field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using SuperGridSettings.ViewModel;
using System.Xml.Linq;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using LANTEBEX.CRM.OrionService;

namespace SuperGridSettings
{
    public partial class AggregateSumControl : ChildWindow
    {
        public AggregateSumControl()
        {
            InitializeComponent();
            DataContext = new ViewModelLocator().SGridSeetingviewModel;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            SuperGridSettings.ViewModel.GetSettingsViewModel _vm = new ViewModelLocator().SGridSeetingviewModel;

            // If neither mode is chosen, the dialog stays open, because DialogResult is left
            // unset.
            if (!_vm.IsAggregateSum && !_vm.IsAggregateAvg)
            {
                MessageBox.Show("please select Either Sum or Average Option");
            }
            else
            {
 
                // Each selected attribute is handled on its own, and the Contains checks keep the
                // collections free of duplicates.
                foreach (AttributeMetadata Entatt in LstAggreSum.SelectedItems)
                {
                    if (_vm.IsAggregateAvg)
                    {
                       if (_vm.AggregateAvg == null)
                           _vm.AggregateAvg = new ObservableCollection<AttributeMetadata>();
                        // Taking the attribute out of the sum collection keeps it in at most one
                        // of the two collections.
                        if(_vm.AggregateSum != null && _vm.AggregateSum.Contains(Entatt))
                          _vm.AggregateSum.Remove(Entatt);
                        if (_vm.AggregateAvg != null && !_vm.AggregateAvg.Contains(Entatt))
                            _vm.AggregateAvg.Add(Entatt);
                    }
                    // If both flags were true, this block runs second, so the attribute would end
                    // up only in AggregateSum.
                    if (_vm.IsAggregateSum)
                    {
                        if ( _vm.AggregateSum == null)
                           _vm.AggregateSum = new ObservableCollection<AttributeMetadata>();
                        if (_vm.AggregateAvg != null && _vm.AggregateAvg.Contains(Entatt))
                            _vm.AggregateAvg.Remove(Entatt);
                        if (_vm.AggregateSum != null && !_vm.AggregateSum.Contains(Entatt))
                            _vm.AggregateSum.Add(Entatt);
                        
                    }
                    // Attributes from both modes go into this one list, which is never cleared
                    // here, so entries from earlier confirmations remain.
                    if (!_vm.SelectedSetting.AggregateSumAttributeMetadata.Contains(Entatt))
                    {
                        _vm.SelectedSetting.AggregateSumAttributeMetadata.Add(Entatt);
                    }
                }
                    // Setting DialogResult closes the ChildWindow and reports a positive result.
                    DialogResult = true;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void radio_sum_Checked(object sender, RoutedEventArgs e)
        {
            SuperGridSettings.ViewModel.GetSettingsViewModel _vm = new ViewModelLocator().SGridSeetingviewModel;
            // When sum is checked, average is switched off, so the OK handler sees a single mode.
            _vm.IsAggregateAvg = false;
        }

        private void radio_avg_Checked(object sender, RoutedEventArgs e)
        {
            SuperGridSettings.ViewModel.GetSettingsViewModel _vm = new ViewModelLocator().SGridSeetingviewModel;
            // When average is checked, sum is switched off, mirroring the sum handler.
            _vm.IsAggregateSum = false;
        }
    }
}
