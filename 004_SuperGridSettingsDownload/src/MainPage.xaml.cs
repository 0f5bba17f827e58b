using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using SuperGridSettingsDownload.ViewModel;
namespace SuperGridSettingsDownload
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            // The view model's load chain starts when the page opens, so ByteArray is ready by the
            // first Save click.
            DataContext = new ViewModelLocator().SuperGridSettingsDownloadViewModel;
        }        

        private void Savebtn_Click(object sender, RoutedEventArgs e)
        {                  
            ViewModelLocator Viewmodellocator = new ViewModelLocator();
            Viewmodellocator.SuperGridSettingsDownloadViewModel.ShowDataSettingCompletedIndicatort = false;
            Viewmodellocator.SuperGridSettingsDownloadViewModel.ShowBusyIndicator = true;
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultFileName = "SGRibbonSolution";          
            sfd.Filter = "Zip Files|*.zip|All Files|*.*";
            sfd.FilterIndex = 1;
            sfd.DefaultExt = "zip";
            // ShowDialog returns false or null when the user cancels; then nothing is written and
            // the completed indicator stays off.
            if (sfd.ShowDialog() == true){
               using (FileStream fs = (System.IO.FileStream)sfd.OpenFile())
                {
                    // ByteArray must be non-null when Save is clicked; it is written whole in one
                    // call.
                    fs.Write(Viewmodellocator.SuperGridSettingsDownloadViewModel.ByteArray, 0, Viewmodellocator.SuperGridSettingsDownloadViewModel.ByteArray.Length);
                }
                Viewmodellocator.SuperGridSettingsDownloadViewModel.ShowDataSettingCompletedIndicatort = true;
            }            
            // The busy flag is reset here whether or not a file was saved.
            Viewmodellocator.SuperGridSettingsDownloadViewModel.ShowBusyIndicator = false;
        }
    }
}
