/*
 * A dialog where the user picks attributes in LstGroup; OK appends each one not already present to
 * the selected setting's grouping list and closes with true, while Cancel closes with false and
 * changes nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Linq;
using LANTEBEX.CRM.OrionService;
using SuperGridSettings.ViewModel;


namespace SuperGridSettings
{
    public partial class GroupingChildControl : ChildWindow
    {
        public GroupingChildControl()
        {
            InitializeComponent();
            DataContext = new ViewModelLocator().SGridSeetingviewModel;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            var objSettingsViewModel = new ViewModelLocator().SGridSeetingviewModel;

            foreach (LANTEBEX.CRM.OrionService.AttributeMetadata attribute in LstGroup.SelectedItems)
            {
                // The Contains check keeps an attribute from being grouped twice when it was
                // picked in an earlier dialog.
                if (!objSettingsViewModel.SelectedSetting.GroupAttributeMetadata.Contains(attribute))
                {
                    objSettingsViewModel.SelectedSetting.GroupAttributeMetadata.Add(attribute);
                }
            }        
            // Setting DialogResult closes the ChildWindow.
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
