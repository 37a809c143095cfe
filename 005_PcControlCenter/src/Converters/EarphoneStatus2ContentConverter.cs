/*
 * Turns an earphone connection status into the localized text shown for it. The status parsed from
 * the value's text is matched against five EarphoneStatus cases, each with its own resource key.
 * Text that does not parse, and any status outside the switch, give an empty string. ConvertBack
 * is not supported.
 */
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using System;

namespace PcControlCenter.Converters
{
    class EarphoneStatus2ContentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string content = "";
            // Enum.TryParse also accepts a member's numeric form, so the underlying number maps
            // the same as the name. A null value throws at ToString.
            if (Enum.TryParse(value.ToString(), out EarphoneStatus result))
            {
                switch (result)
                {
                    case EarphoneStatus.kUnConnect:
                        content = ResourcesHelper.Resources("ConnectToEarphone");
                        break;
                    case EarphoneStatus.kConnecting:
                        content = ResourcesHelper.Resources("ConnectingStatus");
                        break;
                    case EarphoneStatus.kConnected:
                        content = ResourcesHelper.Resources("ConnectedStatus");
                        break;
                    case EarphoneStatus.kConnectFailure:
                        content = ResourcesHelper.Resources("FuncConnectionFailed");
                        break;
                    case EarphoneStatus.kSwitchSuccess:
                        // Only the HasSwitchedTo resource text is returned; nothing else is added
                        // to it here.
                        content = ResourcesHelper.Resources("HasSwitchedTo");
                        break;

                }
            }
            return content;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
