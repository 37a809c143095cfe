/*
 * Colours a drop device's text by status: red for problem statuses, blue otherwise.
 */
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using PcControlCenter.Helper;
using System;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaDeviceItemTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (Enum.TryParse(value.ToString(), out EnumDefinition.DropDeviceStatus deviceEnum))
            {
                switch (deviceEnum)
                {
                    // Abnormal, Declined, Disscovery, TimeOut, XmDeviceNotInstall and Unsafe all
                    // fall through to the same red brush (250, 49, 27); adding a status label here
                    // moves it to red.
                    case EnumDefinition.DropDeviceStatus.Abnormal:
                    case EnumDefinition.DropDeviceStatus.Declined:
                    case EnumDefinition.DropDeviceStatus.Disscovery:
                    case EnumDefinition.DropDeviceStatus.TimeOut:
                    case EnumDefinition.DropDeviceStatus.XmDeviceNotInstall:
                    case EnumDefinition.DropDeviceStatus.Unsafe:

                        return new SolidColorBrush(Windows.UI.Color.FromArgb(255, 250, 49, 27));
                    default:
                        return new SolidColorBrush(Windows.UI.Color.FromArgb(255, 52, 130, 255));
                }
            }
            else
            {
                // Text that does not parse as DropDeviceStatus gets the same blue as the default
                // case, so a brush is returned for any input. A new brush is created on every
                // call.
                return new SolidColorBrush(Windows.UI.Color.FromArgb(255, 52, 130, 255));
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
