/*
 * Shows an element according to the support modes of an earphone. The value and the converter
 * parameter are both parsed as EarphoneSupport. ConvertBack returns the value unchanged.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;
using System;

namespace PcControlCenter.Converters
{
    class EarphoneMode2VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Enum.Parse throws on text that names no EarphoneSupport member, and ToString throws
            // on a null value or parameter.
            var earphoneSupport = (EarphoneSupport)Enum.Parse(typeof(EarphoneSupport), value.ToString());
            var paraSupport = (EarphoneSupport)Enum.Parse(typeof(EarphoneSupport), parameter.ToString());
            // kUnSupportedCnB is compared by equality and inverted, so the element hides only when
            // the earphone reports exactly that mode. Any other parameter shows the element only
            // when all of its flags are set in the value.
            if (paraSupport == EarphoneSupport.kUnSupportedCnB)
            {
                return earphoneSupport == paraSupport ? Visibility.Collapsed : Visibility.Visible;
            }
            return earphoneSupport.HasFlag(paraSupport) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return value;
        }
    }
}
