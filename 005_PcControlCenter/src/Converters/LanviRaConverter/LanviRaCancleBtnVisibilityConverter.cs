/*
 * Decides whether one of two cancel button variants is shown, so that the blue or the white
 * variant appears depending on the drop device status.
 */
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using System;

namespace PcControlCenter.Converters.LanviRaConverter
{
    /// <summary>
    /// Converts a device status and a button colour parameter into the cancel button's
    /// visibility for a XAML binding.
    /// </summary>
    internal class LanviRaCancleBtnVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only Prepare and Connected count as a blue background; every other status returns false.
        /// </summary>
        private bool IsBlueBackground(EnumDefinition.DropDeviceStatus type)
        {
            if (type == EnumDefinition.DropDeviceStatus.Prepare ||
                type == EnumDefinition.DropDeviceStatus.Connected)
            {
                return true;
            }
            return false;
        }

        public object Convert(object value, Type targetType, object? parameter, string language)
        {
            string strParameter = parameter as string;

            bool buttonBlue = false;
            bool isBlueBackground = false;

            if (Enum.TryParse(value.ToString(), out EnumDefinition.DropDeviceStatus deviceEnum))
            {
                isBlueBackground = IsBlueBackground(deviceEnum);
                // A parameter other than Blue or White leaves buttonBlue false, so it behaves like
                // White.
                if(strParameter == "Blue")
                {
                    buttonBlue = true;
                }
                else if(strParameter == "White")
                {
                    buttonBlue = false;
                }
            }

            // Collapsed when exactly one flag is true. For Connected with White, true ^ false
            // collapses the button; with Blue, true ^ true shows it. An unparsable value leaves
            // both flags false, so either button stays Visible.
            if(isBlueBackground ^ buttonBlue)
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
