/*
 * Base for view models: a DependencyObject that raises PropertyChanged with a given property name
 * so bound views refresh.
 */
using System.ComponentModel;
using System.Windows;
namespace SuperGridSettingsDownload.ViewModel
{
    public class BaseViewModel : DependencyObject, INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string property)
        {
            // With no subscribers the call does nothing.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
