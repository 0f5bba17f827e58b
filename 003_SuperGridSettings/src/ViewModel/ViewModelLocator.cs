namespace SuperGridSettings.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Static fields, so every locator instance hands out the same two view models for the life
        /// of the application.
        /// </summary>
        private static GetSettingsViewModel _sGridSeetingviewModel;
        private static RibbonButtonViewModel _ribbonButtonViewModel;

        /// <summary>
        /// Gets the RibbonButtonViewModel property.
        /// </summary>
        public RibbonButtonViewModel RibbonButtonViewModel
        {
            get
            {
                // Created on first read; the check is not locked, so this relies on access from
                // the UI thread only.
                if (_ribbonButtonViewModel == null)
                    _ribbonButtonViewModel = new RibbonButtonViewModel();
                return _ribbonButtonViewModel;
            }
        }

        /// <summary>
        /// Gets the SGridSeetingviewModel property.
        /// </summary>
        public GetSettingsViewModel SGridSeetingviewModel
        {
            get
            {
                // Lazily created once and then shared, so settings state persists across screens
                // that bind here.
                if (_sGridSeetingviewModel == null)
                    _sGridSeetingviewModel = new GetSettingsViewModel();

                return _sGridSeetingviewModel;
            }
        }
    }
}
