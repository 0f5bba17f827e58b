/*
 * A dialog for attaching business rules to the current setting. On OK, each rule selected in the
 * BusinessR list is added to EntityBusinessRulesList unless it is already there, and the window
 * closes with a true result. Cancel closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using SuperGridSettings.ViewModel;
using GalaSoft.MvvmLight;
using LANTEBEX.CRM.OrionService;

namespace SuperGridSettings
{
    public partial class BusinessRulesControl : ChildWindow
    {
        public BusinessRulesControl()
        {
            InitializeComponent();
            DataContext = new ViewModelLocator().SGridSeetingviewModel;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
             SuperGridSettings.ViewModel.GetSettingsViewModel _vm = new ViewModelLocator().SGridSeetingviewModel;
             foreach (SilverlightGrid.Model.ICRMView bs in BusinessR.SelectedItems)
             {
                   // The Contains check stops duplicates when the dialog is confirmed again. Rules
                   // are only ever added, so deselecting a rule here does not remove it.
                   if (!_vm.SelectedSetting.EntityBusinessRulesList.Contains(bs))
                   {
                        _vm.SelectedSetting.EntityBusinessRulesList.Add(bs);
                   }
             }
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
