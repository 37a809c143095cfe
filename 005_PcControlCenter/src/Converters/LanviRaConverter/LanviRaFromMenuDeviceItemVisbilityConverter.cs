/*
 * Maps a bool to Visibility. A null parameter collapses on true, and any non-null parameter
 * inverts this. A null value counts as false.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace PcControlCenter.Converters.LanviRaConverter
{
   internal class LanviRaFromMenuDeviceItemVisbilityConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            bool param;
            if (parameter == null)
            {
                param = (bool)(value ?? false);
            }
            else
            {
                param = !(bool)(value ?? false);
            }
            

            return param ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // The parameter is ignored here: only Visible gives true, and every other value gives
            // false.
            if(value is Visibility && (Visibility)value == Visibility.Visible)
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
