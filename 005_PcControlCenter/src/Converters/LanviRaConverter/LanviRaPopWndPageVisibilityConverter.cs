/*
 * Shows the popup section whose name equals the parameter, using the LanviRaPopWndType value.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaPopWndPageVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// This returns the member name for Short, Height and Medium, and an empty string for any
        /// other member.
        /// </summary>
        private string EnumToString(LanviRaPopWndType type)
        {
            string vis = string.Empty;
            switch (type)
            {
                case LanviRaPopWndType.Short:
                    vis = "Short";
                    break;
                case LanviRaPopWndType.Height:
                    vis = "Height";
                    break;
                case LanviRaPopWndType.Medium:
                    vis = "Medium";
                    break;
            }

            return vis;
        }
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string otherVis = parameter as string;
            if(Enum.TryParse(value.ToString() ,out LanviRaPopWndType type))
            {
                string s = EnumToString(type);
                // For an unnamed member, s is empty, so only an empty-string parameter would match
                // it. A null parameter never matches.
                if (otherVis == s)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
