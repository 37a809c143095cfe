using Microsoft.Web.WebView2.Core;
using MivoLia.WebView;

namespace MivoLia.Services.Interfaces
{
    /// <summary>
    /// The settings page's bridge: the page's calls in, the module's replies and the program's
    /// pushes out. error_code is 0 for a success reply.
    /// </summary>
    public interface IWebViewService
    {
        void Init(CoreWebView2 coreWebView2);
        void Unint();
        void HandleJsQuery(JsQuery query);
        bool HandleJsResponse(string method, string response, long query_id, int error_code = 0);
        void HandleCookiesEvent(string method, string response);
        void SendRequest(JsMessage msg);
        void Reload();
    }
}
