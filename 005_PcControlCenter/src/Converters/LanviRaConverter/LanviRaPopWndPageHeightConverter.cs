using System;
using Microsoft.UI.Xaml.Data;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Converters.LanviRaConverter
{
    /// <summary>
    /// Sets the popup height: 140 for a send request or a received file, 161 while receiving, and
    /// 80 otherwise.
    /// </summary>
    internal class LanviRaPopWndPageHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            double svalue = 80;
            if(Enum.TryParse(value.ToString(), out NotifyContentType msgEnum))
            {
                // The NFC variants are not listed here, so they fall back to 80 even though the
                // other converters treat them like their plain counterparts.
                if(msgEnum == NotifyContentType.SEND_REQUIRE_R || msgEnum == NotifyContentType.RECEIVE_FILE_R)
                {
                    svalue = 140;
                }else if(msgEnum == NotifyContentType.RECEIVING_R)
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
