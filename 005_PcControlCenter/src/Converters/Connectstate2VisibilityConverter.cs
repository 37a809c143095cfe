/*
 * Decides whether one named part of a device connection panel is shown, from a value string
 * "state;isSameDevice" and the part's name given as the converter parameter. A part is Visible
 * only if it passes two tables: first the same-device table for the second field, then the
 * per-state table for the first field. One extra case shows unpair_button in connect_init for the
 * same device. Input with fewer than two fields, or the unknow state, collapses every part.
 * ConvertBack is not supported.
 */
using SolleRa;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace PcControlCenter.Converters
{
    public class Connectstate2VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Lists, for each connection state, the part names that state shows. conn_no_inter and
        /// unknow list none, so every part is collapsed for them. Lookup uses the indexer, so a
        /// state missing from this table makes Convert throw a KeyNotFoundException.
        /// </summary>
        private Dictionary<ConnectStateWrapper, string[]> stateVisiDic = new Dictionary<ConnectStateWrapper, string[]>
        {
            { ConnectStateWrapper.connect_init, new string[] { "connect_button", "same_device_text" } },
            { ConnectStateWrapper.cancel_conn_cloud_signal, new string[] { "same_device_text", "unpair_button","disconnect_text"  } },
            { ConnectStateWrapper.conn_cloud_waitting, new string[] { "hold_2s_text","same_device_text" } },
            { ConnectStateWrapper.conn_cloud_signaling, new string[] { "connecting_cloud_text", "connectting_local_text", "same_device_text" } },
            { ConnectStateWrapper.conn_cloud_success, new string[] { "already_connect_text", "setting_button" } },
            { ConnectStateWrapper.conn_cloud_failed, new string[] { "connect_failed_text", "retry_button" } },
            { ConnectStateWrapper.conn_local_failed, new string[] { "connect_failed_text", "retry_button" } },
            { ConnectStateWrapper.conn_local_success, new string[] { "already_connect_text", "setting_button" } },
            { ConnectStateWrapper.conn_no_scene, new string[] { "connect_failed_text", "retry_button" } },
            { ConnectStateWrapper.conn_no_inter, new string[] { } },
            { ConnectStateWrapper.unknow, new string[] { }}
        };

        /// <summary>
        /// Filter applied before the state table, keyed by the exact text "true" or "false". The
        /// "true" list leaves out connectting_local_text. The "false" list leaves out
        /// connecting_cloud_text and same_device_text. Those parts stay hidden for that kind of
        /// device even when the state lists them.
        /// </summary>
        private Dictionary<string, string[]> sameDeviceVisiDic = new Dictionary<string, string[]>
        {
            { "true", new string[] { "same_device_text","connect_button", "connect_failed_text", "retry_button", "connecting_cloud_text", "disconnect_text", "reconnct_button", "hold_2s_text","already_connect_text","setting_button" ,"unpair_button"} },
            { "false", new string[] { "connect_button", "connect_failed_text", "retry_button", "connectting_local_text", "disconnect_text", "reconnct_button", "hold_2s_text","already_connect_text","setting_button" ,"unpair_button"} }
        };

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            string _parameter = parameter as string;
            // The value must be a string. For example, "conn_cloud_signaling;true" splits into the
            // state name and the same-device flag. Empty fields are dropped, so ";true" has only
            // one field and is collapsed below.
            string[] values = (value as string).Split(';', StringSplitOptions.RemoveEmptyEntries);
            if (values.Length < 2)
            {
                return Visibility.Collapsed;
            }
            string connState = values[0];
            
            //处理扫描历史设备里可能存在的同一设备问题
            string isSameDevice = values[1];
            if (connState == ConnectStateWrapper.unknow.ToString())
            {
                return Visibility.Collapsed;
            }
            
            // The flag must be exactly "true" or "false", since any other text is not a key here.
            // Worked case: "conn_cloud_signaling;false" with connecting_cloud_text is collapsed at
            // this step because the false list lacks it, while connectting_local_text passes on to
            // the state table and is shown.
            if (!sameDeviceVisiDic[isSameDevice].Contains(_parameter))
            {
                return Visibility.Collapsed;
            }
            // Enum.Parse throws if the first field is neither a ConnectStateWrapper name nor a
            // number.
            ConnectStateWrapper conectState = (ConnectStateWrapper)Enum.Parse(typeof(ConnectStateWrapper), connState);
 
            // connect_init does not list unpair_button, so the following branch is the only way
            // that part shows in that state, and only when the flag is "true".
            if (stateVisiDic[conectState].Contains(_parameter))
            {
                return Visibility.Visible;
            }
            else if (conectState == ConnectStateWrapper.connect_init  // same device = true 作为特例
                && _parameter == "unpair_button"
                && isSameDevice == "true")
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotSupportedException();
        }
    }
}
