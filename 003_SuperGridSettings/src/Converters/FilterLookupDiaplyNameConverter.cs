using System;
using System.Windows.Data;
using LANTEBEX.CRM.OrionService;
using SuperGridSettings.ViewModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace SuperGridSettings.Converters
{
    /// <summary>
    /// A collection gives the display names of each lookup's attribute joined by ",", with a
    /// trailing comma. A single FilterLookup gives its own display name. Missing metadata, no
    /// attributes, or a lookup attribute that is not in the metadata or has no label gives an
    /// empty string (in a collection, that lookup is left out).
    /// </summary>
    public class FilterLookupDiaplyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SuperGridSettings.ViewModel.GetSettingsViewModel vm = new ViewModelLocator().SGridSeetingviewModel;
            if (value is ObservableCollection<FilterLookup>)
            {
                ObservableCollection<FilterLookup> FilterLookupcol = value as ObservableCollection<FilterLookup>;
                string attributeName = "";
                foreach(FilterLookup FilterLookup in FilterLookupcol)
                {
                EntityMetadata metadata=	vm.Context.GetEntityMetadata(FilterLookup.	EntityName);
                if (metadata!=null &&metadata.Attributes.Count>0)
                {
                      // SingleOrDefault throws when more than one attribute shares the logical
                      // name.
                      AttributeMetadata AtributeMetadt=   metadata.Attributes.SingleOrDefault(at=>at.LogicalName ==FilterLookup.AttributeName);
                      if (AtributeMetadt != null && AtributeMetadt.DisplayName != null && AtributeMetadt.DisplayName.UserLocalizedLabel != null)
                          attributeName += AtributeMetadt.DisplayName.UserLocalizedLabel.Label+",";
                }
                }
                return attributeName;
            }
            else
            {
                string attributeName = "";
                FilterLookup FilterLookup =value as FilterLookup;
               EntityMetadata metadata= vm.Context.GetEntityMetadata( FilterLookup.EntityName);
               if (metadata != null && metadata.Attributes.Count > 0)
                {
                      AttributeMetadata AtributeMetadt=   metadata.Attributes.SingleOrDefault(at=>at.LogicalName==FilterLookup.AttributeName);
                      if (AtributeMetadt != null && AtributeMetadt.DisplayName != null && AtributeMetadt.DisplayName.UserLocalizedLabel != null)
                          attributeName += AtributeMetadt.DisplayName.UserLocalizedLabel.Label;
                       return attributeName;
                }
               else
                       {
                           return "";
                }
            }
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
