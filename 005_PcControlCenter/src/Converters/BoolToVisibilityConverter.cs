/*
 * Maps a boolean to Visible or Collapsed, treating null as false. Any non-null converter parameter
 * inverts the mapping. ConvertBack returns true only for Visibility.Visible.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using System;

namespace PcControlCenter.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            bool isTrue = (bool)(value ?? false);
            // Only the presence of a parameter matters, not its text, so even "false" inverts.
            // True with any parameter gives Collapsed.
            if (parameter != null)
            {
                isTrue = !isTrue;
            }
            return isTrue ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;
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
