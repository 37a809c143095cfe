/*
 * Handles the "prioritize LAN connection" switch on the settings page. The set request reads a
 * bool through JsSetPageManage.GetButtonStatusParamToBool and passes it to
 * CLRDesktopManagerWrapper.SetCanSupportWlan. The get request reads GetCanSupportWlan and replies
 * through PostButtonStatusResponse. The page must send the method names exactly as spelled,
 * including "prioritilize"; any other name, or an exception, returns false.
 */
using Microsoft.Extensions.DependencyInjection;
using SolleRa;
using SolleRa.CommonSpace;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using MivoLia.Services;
using MivoLia.Services.Interfaces;

namespace MivoLia.WebView.Setting
{
    public class JsSetInterConnectionMethodHandler
    {
        public static JsSetInterConnectionMethodHandler GetInstance()
        {
            return _instance.Value;
        }

        public bool HandleInterConnectionMethodSetBussiness(string method, JsonElement json_element, Int64 query_id)
        {
            try 
            {
                if (method == "set_prioritilize_lan_connectBtn")
                {
                    SetPrioritizeLanConnectionBtn(method, json_element, query_id);
                }
                else if (method == "get_prioritilize_lan_connectBtn")
                {
                    GetPrioritizeLanConnectionBtn(method, query_id);
                }
                else
                {
                    return false;
                }
                return true;
            }
                catch
            {
                return false;
            }
        }

        private void SetPrioritizeLanConnectionBtn(string method, JsonElement json_element, Int64 query_id)
        {
            // Nothing is sent back after a set; the page learns the stored value only through the
            // get request.
            bool btn_status = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            CLRDesktopManagerWrapper.GetInstance().SetCanSupportWlan(btn_status);
        }

        private void GetPrioritizeLanConnectionBtn(string method, Int64 query_id)
        {
            // Answers with the wrapper's current value, not a cached copy, so it reflects any
            // change made by SetCanSupportWlan.
            bool btn_status = CLRDesktopManagerWrapper.GetInstance().GetCanSupportWlan();
            JsSetPageManage.PostButtonStatusResponse(method, btn_status, query_id);
        }

        private static Lazy<JsSetInterConnectionMethodHandler> _instance = new Lazy<JsSetInterConnectionMethodHandler>(() => new JsSetInterConnectionMethodHandler());
    }
}
