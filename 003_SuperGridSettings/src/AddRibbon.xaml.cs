/*
 * Hosts a user control that binds to the RibbonButtonViewModel taken from a freshly created
 * ViewModelLocator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SuperGridSettings.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SilverlightGrid.Model;
using LANTEBEX.CRM.OrionService;
using Telerik.Windows.Controls;
using LANTEBEX.CRM;
using System.Windows.Browser;
using Telerik.Windows.Controls.GridView;

namespace SuperGridSettings
{
    public partial class AddRibbon : UserControl
    {
        public AddRibbon()
        {
            InitializeComponent();
            // The data context is assigned once in the constructor, so every binding in this
            // control resolves against that view model.
            DataContext = new ViewModelLocator().RibbonButtonViewModel;
           
        }

        
    }
}
