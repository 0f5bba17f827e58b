/*
 * Code-behind for the ribbon-button page: the constructor loads the XAML-defined controls, then
 * sets DataContext to RibbonButtonViewModel from a new ViewModelLocator, which the page's bindings
 * read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Security;

using LANTEBEX.CRM;
using LANTEBEX.CRM.OrionService;
using SuperGridSettings.ViewModel;

namespace SuperGridSettings
{
    /// <summary>
    /// Ribbon Buttom control page to update Grid settings
    /// </summary>
    public partial class UpdateRibbon : UserControl
    {
        public UpdateRibbon()
        {
            InitializeComponent();
            DataContext = new ViewModelLocator().RibbonButtonViewModel;
        }
    }
}
