/*
 * Maps a toast button style enum to a named button Style fetched through ResourcesHelper, for a
 * XAML binding.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using System;

namespace PcControlCenter.Converters
{
    public class ToastButtonStyleToStyle: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // An empty Style is the result for unparsable text and for enum members without a
            // case.
            Style style = new Style();
            if (Enum.TryParse(value.ToString(), out EnumDefinition.ToastButtonStyle buttonStyle))
            {
                switch (buttonStyle)
                {
                    case EnumDefinition.ToastButtonStyle.kGrayBlackButton:
                        style = ResourcesHelper.GetButtonStyle("GrayBlackButton");
                        break;
                    case EnumDefinition.ToastButtonStyle.kBlueWhiteButton:
                        style = ResourcesHelper.GetButtonStyle("BlueWhiteButton");
                        break;
                    // Each case passes a fixed key string; the keys drop the k prefix of the enum
                    // member names, so renaming a member does not change its key.
                    case EnumDefinition.ToastButtonStyle.kRedWhilteButton:
                        style = ResourcesHelper.GetButtonStyle("RedWhiteButton");
                        break;
                }
            }

            return style;
        }


        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
