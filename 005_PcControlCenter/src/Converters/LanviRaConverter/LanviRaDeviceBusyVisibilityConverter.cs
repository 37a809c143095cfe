/*
 * Shows an element only when the converter parameter names the label derived from the drop device
 * status.
 */
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using System;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaDeviceBusyVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Connected maps to Busy and every other status to Prepare, so a Declined device, for
        /// example, makes the Prepare element visible.
        /// </summary>
        private string StatusToString(EnumDefinition.DropDeviceStatus type)
        {
            string res = "Prepare";

            if (type == EnumDefinition.DropDeviceStatus.Connected)
            {
                res = "Busy";
            }
            return res;
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, string language)
        {
            string visibilityStr = parameter as string;
            if (Enum.TryParse(value.ToString(), out EnumDefinition.DropDeviceStatus deviceEnum))
            {
                string type = StatusToString(deviceEnum);

                // The comparison is case-sensitive; a null or unmatched parameter, or an
                // unparsable value, ends in Collapsed.
                if (visibilityStr == type)
                {
                    return Visibility.Visible;
                }
            }

            return Visibility.Collapsed;
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
