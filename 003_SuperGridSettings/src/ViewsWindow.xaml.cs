/*
 * Child dialog bound to the shared settings view model, whose OK and Cancel buttons close it by
 * setting the dialog result.
 */
using System.Windows;
using System.Windows.Controls;

namespace SuperGridSettings
{
    public partial class ViewsWindow : ChildWindow
    {
        public ViewsWindow()
        {
            InitializeComponent();
            // The locator caches its view model statically, so every window shares one instance
            // and its state.
            DataContext = new ViewModel.ViewModelLocator().SGridSeetingviewModel;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
