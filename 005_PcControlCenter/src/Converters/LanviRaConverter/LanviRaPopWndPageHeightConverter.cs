using System;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    /// <summary>
    /// Sets the popup height: 140 for a send request or a received file, 161 while receiving, and
    /// 80 otherwise. The NFC variants take the height of their plain counterparts.
    /// </summary>
    internal class LanviRaPopWndPageHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            double svalue = 80;
            if(Enum.TryParse(value.ToString(), out NotifyContentType msgEnum))
            {
                if(msgEnum == NotifyContentType.SEND_REQUIRE_R || msgEnum == NotifyContentType.RECEIVE_FILE_R || msgEnum == NotifyContentType.NFC_RECEIVE_FILE_R)
                {
                    svalue = 140;
                }else if(msgEnum == NotifyContentType.RECEIVING_R || msgEnum == NotifyContentType.NFC_RECEIVING_R)
                {
                    svalue = 161;
                }
            }
            return svalue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
