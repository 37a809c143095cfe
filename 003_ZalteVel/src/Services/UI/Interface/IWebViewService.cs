/*
 * Wraps a WebView2 core: Init binds a CoreWebView2, PostWebMessageAsJson sends JSON to the page
 * and returns a bool.
 */
using Microsoft.Web.WebView2.Core;

namespace ZalteVel.Services.UI.Interface
{
    public interface IWebViewService
    {
        void Init(CoreWebView2 core_web_view2);
        void Unint();
        bool PostWebMessageAsJson(string web_message_as_json);
        void Reload();
    }
}
