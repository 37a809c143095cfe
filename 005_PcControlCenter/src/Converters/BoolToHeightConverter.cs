/*
 * Turns a boolean binding into a height: true yields the integer given as the converter parameter,
 * and false or null yields 0. ConvertBack returns true only for Visibility.Visible.
 */
using Microsoft.UI.Xaml.Data;
using System;

namespace PcControlCenter.Converters
{
    public class BoolToHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Null counts as false, but a non-null value that is not a bool throws an
            // InvalidCastException on this cast.
            bool isTrue = (bool)(value ?? false);
            // A missing or non-numeric parameter leaves heightSize at 0, so true then also returns
            // 0. For example, true with parameter "48" returns 48.
            int.TryParse(parameter?.ToString(), out int heightSize);
            return isTrue ? heightSize : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            if (value is Microsoft.UI.Xaml.Visibility && (Microsoft.UI.Xaml.Visibility)value == Microsoft.UI.Xaml.Visibility.Visible)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
