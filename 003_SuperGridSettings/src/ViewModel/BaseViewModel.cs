using System.ComponentModel;
using System.Windows;
namespace SuperGridSettings.ViewModel
{
    /// <summary>
    /// Base of the view models and of SuperGridSettingsCustom: raises PropertyChanged for bindings.
    /// </summary>
    public class BaseViewModel : DependencyObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string property)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
