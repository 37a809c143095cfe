/*
 * Maps a value to Visibility in one of two ways. With no parameter, it shows the element when the
 * bool value is false, and a null value counts as false. With a parameter, it shows the element
 * when the value's string form equals the parameter, for example a bool true with "True".
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class VisibilityNegationConverter:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            bool result = false;
            if(parameter == null)
            {
                result = !(bool)(value ?? false);
            }
            else
            {
                // A parameter that is not a string becomes null here and never matches. A null
                // value with a non-null parameter throws NullReferenceException.
                string par = parameter as string;
                result = (value.ToString() == par);
            }

            return result ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // The parameter is ignored here: Visible gives true and anything else gives false.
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
