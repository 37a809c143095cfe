/*
 * Shows an element only when the bound page status equals the LanviRaFromMenuPageStatus member
 * named in the parameter.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaFromMenuPageControlVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // The parse result is ignored. If the parameter is null or does not name a member,
            // enumType stays at the enum's default value and is compared as that.
            Enum.TryParse((string)parameter, out LanviRaFromMenuPageStatus enumType);

            // The value must be a boxed LanviRaFromMenuPageStatus. Any other type throws
            // InvalidCastException when unboxed.
            if (enumType == (LanviRaFromMenuPageStatus)value)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
