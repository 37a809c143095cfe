/*
 * Shows an element only when a device connection state is Error, or, with the parameter "Neg",
 * only when it is not Error. The state is read from the value's ToString text as a
 * DeviceConnectState. ConvertBack is not supported.
 */
using PcControlCenter.Model.DeviceModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using System;
namespace PcControlCenter.Converters
{
    public class ConnectFailedToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Visibility visibility = Visibility.Collapsed;
            // Text that does not parse as DeviceConnectState leaves the result Collapsed in both
            // modes. A null value throws here, because ToString is called on it.
            if (Enum.TryParse(value.ToString(), out DeviceConnectState result))
            {
                if (parameter != null && parameter.ToString().CompareTo("Neg") == 0)
                {
                    visibility = result == DeviceConnectState.Error ? Visibility.Collapsed : Visibility.Visible;
                }
                else
                {
                    visibility = result == DeviceConnectState.Error ? Visibility.Visible : Visibility.Collapsed;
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
