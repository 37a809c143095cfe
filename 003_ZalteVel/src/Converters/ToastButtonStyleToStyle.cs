/*
 * A one-way WPF value converter that turns a ToastButtonStyle value, or its name as text, into a
 * button Style taken from ResourcesHelper.GetButtonStyle. Values it cannot parse or match give an
 * empty Style.
 */
using System.Windows;
using System.Globalization;
using static ZalteVel.Helper.EnumDefinition;
using ZalteVel.Helper;
using System.Windows.Data;

namespace ZalteVel.Converters
{
    public class ToastButtonStyleToStyle : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The result starts as an empty Style, so an unparsable value or the default branch
            // still returns a usable Style and never null.
            Style style = new Style();
            // Parsing value.ToString() accepts an enum value, its member name, or its numeric
            // text. For example, "kBlueWhiteButton" leads to the BlueWhiteButton resource key.
            if(Enum.TryParse(value.ToString(), out ToastButtonStyle temp)){
                switch(temp)
                {
                    case ToastButtonStyle.kGrayBlackButton:
                        {
                            style = ResourcesHelper.GetButtonStyle("GrayBlackButton");
                            break;
                        }
                    case ToastButtonStyle.kBlueWhiteButton:
                        {
                            style = ResourcesHelper.GetButtonStyle("BlueWhiteButton");
                            break;
                        }
                    case ToastButtonStyle.kRedWhilteButton:
                        {
                            style = ResourcesHelper.GetButtonStyle("RedWhiteButton");
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            return style;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the enum-to-style direction exists, so bindings must be one-way.
            throw new NotSupportedException();
        }
    }
}
