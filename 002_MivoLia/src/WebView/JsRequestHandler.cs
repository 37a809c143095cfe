using MivoLia.WebView.Setting;

namespace MivoLia.WebView
{
    /// <summary>
    /// Requests the program answers itself: the settings page, the window and the smart-share
    /// handlers are asked in turn; what none takes goes on to the native module.
    /// </summary>
    public static class JsRequestHandler
    {
        public static bool HandleInternalRequest(JsMessage msg)
        {
            return JsSetPageManage.GetInstance().Execute(msg)
                || JsWindowRequest.GetInstance().Execute(msg)
                || JsSmartShareHandler.GetInstance().Execute(msg);
        }
    }
}
