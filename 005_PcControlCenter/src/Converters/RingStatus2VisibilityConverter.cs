/*
 * Turns a telephone status into visibility, where the parameter names which call element is
 * asking, Ring or Answered.
 */
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using System;

namespace PcControlCenter.Converters
{
    class RingStatus2VisibilityConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Visibility visibility = Visibility.Collapsed;
            // A direct cast: null is allowed, but a non-string parameter throws
            // InvalidCastException.
            string type = (string)parameter;
            if (Enum.TryParse(value.ToString(), out EnumDefinition.TelephoneStatus telephoneStatus))
            {
                switch (telephoneStatus)
                {
                    // None, any unlisted status and an unparsable value keep the initial
                    // Collapsed, so both the Ring and the Answered element hide.
                    case EnumDefinition.TelephoneStatus.None://通话结束
                        break;
                    case EnumDefinition.TelephoneStatus.Ringing://来电响铃
                        // Ringing shows only the element whose parameter is exactly Ring; Answered
                        // likewise shows only the Answered element.
                        visibility = type == "Ring" ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    case EnumDefinition.TelephoneStatus.Answered://通话接通
                        visibility = type == "Answered" ? Visibility.Visible : Visibility.Collapsed;
                        break;
                }
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
