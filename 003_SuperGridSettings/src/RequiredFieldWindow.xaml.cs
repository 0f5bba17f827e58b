/*
 * A child window that takes the attributes chosen in LstAttributes and adds each one that is not
 * already there to the required-field list of the view model's SelectedSetting, then closes with a
 * true DialogResult; Cancel closes with false and changes nothing.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SuperGridSettings.ViewModel;
using LANTEBEX.CRM.OrionService;

namespace SuperGridSettings
{
    public partial class RequiredFieldWindow : ChildWindow
    {
        public RequiredFieldWindow()
        {
            InitializeComponent();
            DataContext = new ViewModelLocator().SGridSeetingviewModel;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModelLocator vLocator = new ViewModelLocator();
            GetSettingsViewModel vModel = vLocator.SGridSeetingviewModel;

            // Only selected items are added; entries already in the list stay, so this window
            // never removes a required field.
            foreach(var item in LstAttributes.SelectedItems)
            {
                AttributeMetadata att=item as AttributeMetadata;

                // The Contains check keeps duplicates out, so picking an attribute that is already
                // required adds nothing.
                if (!vModel.SelectedSetting.RequiredFieldAttributeMetadata.Contains(att))
                {
                    vModel.SelectedSetting.RequiredFieldAttributeMetadata.Add(att);
                }
            }
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
