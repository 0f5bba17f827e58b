/*
 * Converts a sequence of attribute metadata into one display string by concatenating each item's
 * user-localized label. Each label is followed by ", ", and attributes with no such label are
 * skipped. Any value that is not such a sequence converts to null, and ConvertBack is not
 * supported.
 */
using System;
using System.Windows.Data;
using LANTEBEX.CRM.OrionService;
using System.Collections.Generic;

namespace SuperGridSettings.Converters
{
    public class AttributeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is IEnumerable<AttributeMetadata>)
            {
                IEnumerable<AttributeMetadata> metadatacol = value as IEnumerable<AttributeMetadata>;
                string attributeName = "";
                foreach (AttributeMetadata metadata in metadatacol)
                {
                    if (metadata.DisplayName.UserLocalizedLabel != null)
                    {
                        attributeName = attributeName + metadata.DisplayName.UserLocalizedLabel.Label + ", ";
                    }
                }
                // The separator stays after the last label, so "Name" and "City" give "Name, City,
                // ", and an empty sequence gives "".
                return attributeName;
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
