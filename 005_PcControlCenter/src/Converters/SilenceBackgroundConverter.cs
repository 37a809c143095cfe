using Microsoft.UI;
using Microsoft.UI.Xaml.Data;
using System;

namespace PcControlCenter.Converters
{
    /// <summary>
    /// Background of the call toast's silence button: marked while the call is silenced, clear otherwise.
    /// </summary>
    public class SilenceBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            return value is true ? Colors.DimGray : Colors.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
