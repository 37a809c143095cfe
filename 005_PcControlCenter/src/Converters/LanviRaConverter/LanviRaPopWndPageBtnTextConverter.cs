/*
 * Supplies the localized captions of the notification popup's two buttons. The NotifyContentType
 * picks the message kind and the parameter picks "Left" or "Right".
 */
using System;
using Microsoft.UI.Xaml.Data;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    internal class LanviRaPopWndPageBtnTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string result = string.Empty;
            string par = parameter as string;
            // The NFC variants take the same captions as their plain counterparts. Any other type,
            // or a parameter other than "Left" or "Right", leaves the empty string.
            if (Enum.TryParse(value.ToString(), out NotifyContentType msgEnum))
            {
                
                switch (par)
                {
                    // The left button dismisses: Close after a file is received, Ignore for a send
                    // request, and cancel while receiving.
                    case "Left":
                        if(msgEnum == NotifyContentType.RECEIVE_FILE_R || msgEnum == NotifyContentType.NFC_RECEIVE_FILE_R)
                        {
                            result = ResourcesHelper.Resources("Close/Text");
                        }else if(msgEnum == NotifyContentType.SEND_REQUIRE_R)
                        {
                            result = ResourcesHelper.Resources("Ignore/Text");
                        }else if(msgEnum == NotifyContentType.RECEIVING_R || msgEnum == NotifyContentType.NFC_RECEIVING_R)
                        {
                            result = ResourcesHelper.Resources("CancelReceiving/Text");
                        }
                        break;

                    // The right button acts: View a received file, Receive a request, or the
                    // Stealth text while receiving.
                    case "Right":
                        if(msgEnum == NotifyContentType.RECEIVE_FILE_R || msgEnum == NotifyContentType.NFC_RECEIVE_FILE_R)
                        {
                            result = ResourcesHelper.Resources("View/Text");
                        }else if(msgEnum == NotifyContentType.SEND_REQUIRE_R)
                        {
                            result = ResourcesHelper.Resources("Receive/Text");
                        }else if(msgEnum == NotifyContentType.RECEIVING_R || msgEnum == NotifyContentType.NFC_RECEIVING_R)
                        {
                            result = ResourcesHelper.Resources("Stealth/Text");
                        }
                        break;
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
