/*
 * The contract for handling messages sent from JavaScript, and the categories those messages fall
 * into.
 */
using ZalteVel.JSNativeInterop.Defines;

namespace ZalteVel.JSNativeInterop.Handlers
{
    // Js调用原生
    public interface WebMsgHandler
    {
        void OnMessageReceived(JsMessage msg);
    }

    public enum WebMsgType : int
    {
        WindowsStatus = 0,
        /// <summary>
        /// These members take 1, 2 and 3 by auto-increment after WindowsStatus = 0.
        /// </summary>
        Search,
        FileOperation,
        AppSetting,
    }
}
