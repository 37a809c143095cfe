/*
 * Shows or hides parts of the menu page from its LanviRaFromMenuPageStatus. With no parameter it
 * shows the elements for the Wi-Fi group of states. With a parameter it shows elements whose name
 * matches the current state, or the control buttons.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;
using System;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaPageControlVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// This returns the member's name for three statuses. Any other status, BluetoothClosed
        /// included, falls back to "DeviceSearching". So a "DeviceSearching" parameter is also
        /// visible under BluetoothClosed.
        /// </summary>
        private string Enum2Hstring(LanviRaFromMenuPageStatus status)
        {
            string param = "DeviceSearching";
            switch (status)
            {
                case LanviRaFromMenuPageStatus.DeviceSearching:
                    param = "DeviceSearching";
                    break;
                case LanviRaFromMenuPageStatus.DeviceList:
                    param = "DeviceList";
                    break;
                case LanviRaFromMenuPageStatus.WifiClosed:
                    param = "WifiClosed";
                    break;
            }

            return param;
        }
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string paramenter = parameter as string;
            bool isToWifiPage = false;

            if (Enum.TryParse(value.ToString(), out LanviRaFromMenuPageStatus fromPageType))
            {
                if(paramenter == null)
                {
                    // WifiClosed and DeviceList are shown here. DeviceSearching, BluetoothClosed
                    // and any unlisted member keep the false default and are collapsed.
                    switch (fromPageType)
                    {
                        case LanviRaFromMenuPageStatus.DeviceSearching:
                        case LanviRaFromMenuPageStatus.BluetoothClosed:
                            isToWifiPage = false;
                            break;
                        case LanviRaFromMenuPageStatus.WifiClosed:
                        case LanviRaFromMenuPageStatus.DeviceList:
                            isToWifiPage = true;
                            break;
                    }

                    return isToWifiPage ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    // The name check runs first, so a parameter that equals a state name never
                    // reaches the "ControlButton" case.
                    if (Enum2Hstring(fromPageType) == paramenter)
                    {
                        return Visibility.Visible;
                    }

                    // The control buttons are hidden only in WifiClosed and shown in every other
                    // parsed state.
                    if(paramenter == "ControlButton")
                    {
                        if(fromPageType == LanviRaFromMenuPageStatus.WifiClosed)
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            return Visibility.Visible;
                        }
                    }

                    return Visibility.Collapsed;
                }
            }
            // A value that does not parse is always collapsed, whatever the parameter.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
