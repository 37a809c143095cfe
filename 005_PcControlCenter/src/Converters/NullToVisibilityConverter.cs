using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using System;

namespace PcControlCenter.Converters
{
    /// <summary>
    /// Shows an element only while its value is set: null or an empty string collapses it.
    /// </summary>
    public class NullToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value == null || value is string text && text.Length == 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
