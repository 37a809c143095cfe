/*
 * Shows an element when a device's feature set includes the feature named by the converter
 * parameter. Both the value and the parameter are parsed from their text as DeviceFeatureType.
 * ConvertBack is not supported.
 */
using PcControlCenter.Model.DeviceModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using System;
namespace PcControlCenter.Converters
{
    public class DeviceFeatureStateToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Visibility visibility = Visibility.Collapsed;
            if (Enum.TryParse(value.ToString(), out DeviceFeatureType type))
            {
                // A parameter that fails to parse leaves target at zero, and HasFlag of zero is
                // true for any value, so the element is then shown. A null parameter throws at
                // ToString instead. A value holding two features is Visible for either feature's
                // name.
                Enum.TryParse(parameter.ToString(), out DeviceFeatureType target);
                if (type.HasFlag(target))
                {
                    visibility = Visibility.Visible;
                }
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
