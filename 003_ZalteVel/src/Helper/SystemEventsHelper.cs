/*
 * Sends Windows session lock and unlock events to the web page. Init subscribes the handler to
 * SystemEvents.SessionSwitch. The handler passes each lock or unlock to a thread-pool task.
 * OnSessionNotifyChange then logs the change and posts a JSON reply with lock_flag through
 * IWebViewService, using the page's registered session-notify id.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System.Text.Json.Nodes;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Services.UI.Interface;
using ZalteVelSharedLib;

namespace ZalteVel.Helper
{
    public class SystemEventsHelper
    {
        public static void Init()
        {
            SystemEvents.SessionSwitch += SystemEventsSessionSwitch;
        }

        /// <summary>
        /// Only SessionLock and SessionUnlock are acted on; every other switch reason is ignored.
        /// </summary>
        public static void SystemEventsSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (e.Reason == SessionSwitchReason.SessionUnlock)
            {
                // Task.Run lets the system-event callback return at once, while the message is
                // built and posted on another thread.
                Task.Run(() =>
                {
                    OnSessionNotifyChange(false);
                });
            }
            else if (e.Reason == SessionSwitchReason.SessionLock)
            {
                Task.Run(() =>
                {
                    OnSessionNotifyChange(true);
                });
            }
        }

        public static void OnSessionNotifyChange(bool bLockFlag)
        {
            LogHelper.Info(LogConsts.AppTag, $"OnSessionNotifyChange(),bLockFlag:{bLockFlag},RegisterSessionNotifyId:{RegisterID.RegisterSessionNotifyId}");
            JsonObject jsonObject = new JsonObject();
            jsonObject.Add("lock_flag", bLockFlag);
            // An id of zero or less means no page has registered for session notifications, so
            // nothing is posted.
            if (RegisterID.RegisterSessionNotifyId > 0)
            {
                var allocator = IocHelper.Services;
                // Without a built service provider, the method returns quietly and sends nothing.
                if (allocator == null)
                    return;
                var webViewService = allocator.GetService<IWebViewService>();
                webViewService?.PostWebMessageAsJson(JsonHelper.GenerateJsResponseJsonText(RegisterID.RegisterSessionNotifyId, jsonObject));
            }
        }
    }
}
