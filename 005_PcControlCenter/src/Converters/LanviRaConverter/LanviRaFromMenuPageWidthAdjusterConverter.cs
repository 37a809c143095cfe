/*
 * Chooses an element width from a device's DropDeviceStatus. The width narrows to 87 only for a
 * Connected device bound without a parameter, and stays at 206 otherwise.
 */
using System;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaFromMenuPageWidthAdjusterConverter : IValueConverter
    {

        /// <summary>
        /// Only Connected counts here. Every other status keeps the default width.
        /// </summary>
        private bool IsTransfferingStatus(DropDeviceStatus type)
        {
            if (type == DropDeviceStatus.Connected)
            {
                return true;
            }
            return false;
        }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            double defWidth = 206.0;
            double TransfferingWidth = 87.0;

            string param = parameter as string;

            if(Enum.TryParse(value.ToString(), out DropDeviceStatus dropEnum))
            {
                // Any non-empty parameter forces the default width, even for Connected.
                if(string.IsNullOrEmpty(param) && IsTransfferingStatus(dropEnum))
                {
                    return TransfferingWidth;
                }
            }

            return defWidth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
