/*
 * Turns a drag flag into a fill brush, with the converter parameter choosing which element's
 * colours to use.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using System;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class DraggingToBrushConverter : IValueConverter
    {
        public object? Convert(object value, Type targetType, object? parameter, string language)
        {
            var strParameter = parameter as string;

            if (strParameter == "Rectangle")
            {
                // A null value counts as true; a non-null value that is not a bool throws
                // InvalidCastException on this cast.
                if ((bool)(value ?? true))
                {
                    return new SolidColorBrush(Windows.UI.Color.FromArgb(255, 52, 130, 255));
                }
                return new SolidColorBrush(Windows.UI.Color.FromArgb(255, 153, 153, 153));
                
            }
            else if(strParameter == "Grid")
            {
                if ((bool)(value ?? true))
                {
                    // Same blue as the Rectangle case but with alpha 12 of 255, about 5% opacity,
                    // so only a faint tint shows.
                    return new SolidColorBrush(Windows.UI.Color.FromArgb(12, 52, 130, 255));
                }
                return new SolidColorBrush(Windows.UI.Color.FromArgb(255, 248, 249, 252));
            }

            // Any other parameter, including null, gets this fixed brush whatever the value is.
            return new SolidColorBrush(Windows.UI.Color.FromArgb(248, 249, 252, 255));
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return new SolidColorBrush(Windows.UI.Color.FromArgb(248, 249, 252, 255));
        }
    }
}
