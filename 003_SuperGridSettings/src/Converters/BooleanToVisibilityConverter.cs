using System;
using System.Windows;
using System.Windows.Data;

namespace SuperGridSettings.Converters
{
    /// <summary>
    /// Shows an element while the bound flag is true (the add and update ribbon panels).
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is bool && (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// One-way only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
