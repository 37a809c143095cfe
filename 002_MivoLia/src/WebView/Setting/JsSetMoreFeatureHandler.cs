/*
 * Routes the settings page's "more feature" toggle requests to native wrapper singletons and to
 * local settings. HandlMoreFeatureSetBussiness matches the method string. Each get_ request reads
 * a switch and answers through JsSetPageManage's response helpers. Each set_ request converts the
 * incoming flag and writes it without posting a reply. The single instance comes from a Lazy, and
 * its only per-instance state is the query id saved by the car-network registration request.
 */
using System;
using System.Text.Json;
using Windows.UI;
using Microsoft.UI.Xaml;

using SolleRa;
using SolleRa.CommonSpace;
using PcControlCenter.Helper;

namespace MivoLia.WebView.Setting
{
    public class JsSetMoreFeatureHandler
    {
        /// <summary>
        /// Lazy&lt;T&gt; built with only a factory uses thread-safe creation, so concurrent first
        /// calls to GetInstance all get the same object.
        /// </summary>
        private static Lazy<JsSetMoreFeatureHandler> _instance =
            new Lazy<JsSetMoreFeatureHandler>(() =>
            {
                return new();
            });

        public static JsSetMoreFeatureHandler GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// Holds the id of the most recent register_auto_connect_to_car_networks_btn request. It is
        /// -1 until one arrives, and a later registration overwrites an earlier one.
        /// </summary>
        private long _registeAutoConnectToCarNetworksBtnQueryId = -1;

        /// <summary>
        /// Returns true only when the method name is one of those listed and its handler finished
        /// without throwing. Unknown names and handler exceptions both give false, so the caller
        /// moves on to its next handler either way. For example, a set request whose payload lacks
        /// "btn_switch" throws inside the helper, returns false here and gets no reply.
        /// </summary>
        public bool HandlMoreFeatureSetBussiness(string method, JsonElement json_element, long query_id)
        {
            try
            {
                if (method == "set_application_relay_btn")
                {
                    SetApplicationRelayBtn(method, json_element, query_id);
                    return true;
                }
                else if (method == "get_application_relay_btn")
                {
                    GetApplicationRelayBtn(method, query_id);
                    return true;
                }
                else if (method == "set_cross_device_notification_btn")
                {
                    SetCrossDeviceNotificationBtn(method, json_element, query_id);
                    return true;
                }
                else if (method == "get_cross_device_notification_btn")
                {
                    GetCrossDeviceNotificationBtn(method, query_id);
                    return true;
                }
                else if (method == "set_cross_device_clipboard_btn")
                {
                    SetCrossDeviceClipboardBtn(method, json_element, query_id);
                    return true;
                }
                else if (method == "get_cross_device_clipboard_btn")
                {
                    GetCrossDeviceClipboardBtn(method, query_id);
                    return true;
                }
                else if (method == "set_earphone_connect_btn")
                {
                    SetEarphoneConnectBtn(method, json_element, query_id);
                    return true;
                }
                else if (method == "get_earphone_connect_btn")
                {
                    GetEarphoneConnectBtn(method, query_id);
                    return true;
                }
                else if (method == "set_auto_connect_to_car_networks_btn")
                {
                    SetAutoConnectToCarNetworksBtn(method, json_element, query_id);
                    return true;
                }
                else if (method == "get_auto_connect_to_car_networks_btn")
                {
                    GetAutoConnectToCarNetworksBtn(method, query_id);
                    return true;
                }
                else if (method == "register_auto_connect_to_car_networks_btn")
                {
                    // Only records the id and posts no response. The value is read back through
                    // GetRegisteAutoConnectToCarNetworksBtnQueryId.
                    _registeAutoConnectToCarNetworksBtnQueryId = query_id;
                    return true;
                }
                else if (method == "set_cross_device_clipboard_default_value")
                {
                    // Despite the set_ prefix, this request takes nothing from the payload; it
                    // resets the clipboard shortcuts through the desktop manager wrapper.
                    SetClipboardDefaultValue(method, query_id);
                    return true;
                }
                else if (method == "get_show_clipboard_tray_btn")
                {
                    GetShowClipboardTrayBtn(method, query_id);
                    return true;
                }
                else if (method == "set_show_clipboard_tray_btn")
                {
                    SetShowClipboardTrayBtn(method, json_element, query_id);
                    return true;
                }
                else if (method == "get_remote_file_manager_state")
                {
                    // The remote file manager pair uses the "mode" key and the int-based helpers
                    // instead of the btn_switch boolean helpers used by the other toggles.
                    GetRemoteFileManagerState(method, json_element, query_id);
                    return true;
                }
                else if (method == "set_remote_file_manager_state")
                {
                    SetRemoteFileManagerState(method, json_element, query_id);
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Returns -1 if no registration request has been handled yet.
        /// </summary>
        public long GetRegisteAutoConnectToCarNetworksBtnQueryId()
        {
            return _registeAutoConnectToCarNetworksBtnQueryId;
        }

        private void GetAutoConnectToCarNetworksBtn(string method, long query_id)
        {
            // Like every get_ handler here, this reads the current switch and posts it back as
            // ButtonStatus.Open or ButtonStatus.Close under "btn_switch", tagged with this
            // request's query_id.
            bool cms_switch = NetCollabBusinessCLRWrapper.GetInstance().HandleGetAutoConnectCar();
            JsSetPageManage.PostButtonStatusResponse(method, cms_switch, query_id);
        }

        private void SetAutoConnectToCarNetworksBtn(string method, JsonElement json_element, long query_id)
        {
            // Any btn_switch value other than ButtonStatus.Close becomes true, so an unexpected
            // number turns the feature on.
            bool avalue = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            NetCollabBusinessCLRWrapper.GetInstance().HandleSetAutoConnectCar(avalue);
        }

        private void SetApplicationRelayBtn(string method, JsonElement json_element, long query_id)
        {
            bool value = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            CLRHandoffWrapper.GetInstance().HandoffSwitchStatus(value);
        }

        private void GetApplicationRelayBtn(string method, long query_id)
        {
            bool cms_switch = CLRHandoffWrapper.GetInstance().HandoffSwitchStatus();
            JsSetPageManage.PostButtonStatusResponse(method, cms_switch, query_id);
        }

        private void SetCrossDeviceNotificationBtn(string method, JsonElement json_element, long query_id)
        {
            bool value = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            AppSettingWrapper.GetInstance().HandleSetShowNotification(value);
        }

        private void GetCrossDeviceNotificationBtn(string method, long query_id)
        {
            bool cms_switch = AppSettingWrapper.GetInstance().HandleGetShowNotification();
            JsSetPageManage.PostButtonStatusResponse(method, cms_switch, query_id);
        }

        private void SetCrossDeviceClipboardBtn(string method, JsonElement json_element, long query_id)
        {
            bool value = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            ClrClipboardSyncWrapper.GetInstance().HandleSetClipBoardSyncSwitch(value);
        }

        private void GetCrossDeviceClipboardBtn(string method, long query_id)
        {
            bool cms_switch = ClrClipboardSyncWrapper.GetInstance().HandleGetClipBoardSyncSwitch();
            JsSetPageManage.PostButtonStatusResponse(method, cms_switch, query_id);
        }

        private void SetEarphoneConnectBtn(string method, JsonElement json_element, long query_id)
        {
            bool value = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            SolleRa.EarphoneBusinessWrapper.GetInstance().HandleEnableTWS(value);
        }

        private void GetEarphoneConnectBtn(string method, long query_id)
        {
            bool cms_switch = SolleRa.EarphoneBusinessWrapper.GetInstance().GetTWSSwitch();
            JsSetPageManage.PostButtonStatusResponse(method, cms_switch, query_id);
        }

        /// <summary>
        /// The taskbar screen-share switch follows the same convert-and-write pattern as the other
        /// set handlers.
        /// </summary>
        private void SetShareDesktopBtn(string method, JsonElement json_element, long query_id)
        {
            bool value = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            CLRDesktopManagerWrapper.GetInstance().SetScreenShareOnTaskbarSwitch(value);
        }

        private void GetShareDesktopBtn(string method, long query_id)
        {
            // Reads the taskbar screen-share switch and reports it as Open or Close.
            bool cms_switch = CLRDesktopManagerWrapper.GetInstance().GetScreenShareOnTaskbarSwitch();

            JsSetPageManage.PostButtonStatusResponse(method, cms_switch, query_id);
        }

        private void SetClipboardDefaultValue(string method, long query_id)
        {
            // Posts nothing back, so the page gets no confirmation that the reset ran.
            CLRDesktopManagerWrapper.GetInstance().ResetClipboardShortcuts();
        }

        private void GetShowClipboardTrayBtn(string method, long query_id)
        {
            // Reads the tray button flag straight from local settings instead of from a native
            // wrapper.
            JsSetPageManage.PostButtonStatusResponse(method, LocalSettingsHelper.PcClipboardTrayBtn, query_id);
        }

        private void SetShowClipboardTrayBtn(string method, JsonElement json_element, long query_id)
        {
            // The setting is written directly, and nothing else is notified here.
            LocalSettingsHelper.PcClipboardTrayBtn = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
        }

        private void GetRemoteFileManagerState(string method, JsonElement json_element, long query_id)
        {
            // The stored int is reported as Open only when it equals 1. Any other value, including
            // 0, is reported as Close.
            JsSetPageManage.PostDistServerButtonStatusResponse(method, LocalSettingsHelper.EnableDistFileServer, query_id);
        }

        private void SetRemoteFileManagerState(string method, JsonElement json_element, long query_id)
        {
            // Despite its name, the helper returns an int: 0 for ButtonStatus.Close and 1 for
            // anything else.
            int msg = JsSetPageManage.GetDistServerButtonStatusParamToBool(method, json_element);
            // The setting is stored before the wrapper is called, so if HandleEnable throws, the
            // stored value has already changed while the dispatcher returns false. Example: mode
            // Open gives msg 1, which is stored as 1 and passed as HandleEnable(true); a later get
            // then reports Open.
            LocalSettingsHelper.EnableDistFileServer = msg;
            SolleRa.DistFileServerCLRWrapper.GetInstance().HandleEnable(msg != 0);
        }
    }
}
