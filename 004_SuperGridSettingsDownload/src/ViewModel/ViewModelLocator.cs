/*
 * Builds one SuperGridSettingsDownloadViewModel the first time the property is read, then returns
 * that same object on every later read.
 */
namespace SuperGridSettingsDownload.ViewModel
{
    public class ViewModelLocator
    {
        /// <summary>
        /// Static, so every ViewModelLocator instance hands out the same view model.
        /// </summary>
        private static SuperGridSettingsDownloadViewModel _superGridSettingsDownloadViewModel;

        public SuperGridSettingsDownloadViewModel SuperGridSettingsDownloadViewModel
        {
            get
            {
                if (_superGridSettingsDownloadViewModel == null)
                    _superGridSettingsDownloadViewModel = new SuperGridSettingsDownloadViewModel();

                return _superGridSettingsDownloadViewModel;
            }
        }
    }
}
