/*
 * Shows an element only when the bound number equals the count named by the parameter. "one" means
 * 1, "two" means 2, and any other parameter means 0.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaDragAreaTextVisibilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string visParam = parameter as string;

            double param = 0;

            if(visParam == "one")
            {
                param = 1;
            }else if(visParam == "two")
            {
                param = 2;
            }

            // The value is unboxed straight to double. A boxed int or any other type throws
            // InvalidCastException.
            return ((double)value == param) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
