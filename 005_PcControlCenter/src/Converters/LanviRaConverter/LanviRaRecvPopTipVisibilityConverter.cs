/*
 * Shows the popup tip that matches the notification stage. Each NotifyContentType maps to a tag of
 * "RecvSucess", "RecvBefore" or "Recving", and the element is visible when its parameter equals
 * that tag.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaRecvPopTipVisibilityConverter : IValueConverter
    {

        /// <summary>
        /// The NFC variants share the tags of their plain counterparts. Unlisted types give an
        /// empty string, which matches no non-empty parameter.
        /// </summary>
        private string EnumToVisibilityString(NotifyContentType type)
        {
            string vis = string.Empty;
            switch (type)
            {
                case NotifyContentType.RECEIVE_FILE_R:
                case NotifyContentType.NFC_RECEIVE_FILE_R:
                    vis = "RecvSucess";
                    break;
                case NotifyContentType.SEND_REQUIRE_R:
                    vis = "RecvBefore";
                    break;
                case NotifyContentType.RECEIVING_R:
                case NotifyContentType.NFC_RECEIVING_R:
                    vis = "Recving";
                    break;
            }

            return vis;
        }
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string vis = string.Empty;
            string otherVis = parameter as string;
            if (Enum.TryParse(value.ToString(), out NotifyContentType msgEnum))
            {
                vis = EnumToVisibilityString(msgEnum);
                if (otherVis == vis)
                {
                    return Visibility.Visible;
                }
            }
            // A value that does not parse, or a tag mismatch, gives Collapsed.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
