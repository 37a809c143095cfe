/*
 * Entry point for requests from the settings web page. Execute turns the request parameters into a
 * JsonElement and offers the method name to each feature handler in a fixed order, stopping at the
 * first that claims it. The static helpers here are shared by those handlers. Two convert incoming
 * switch values to bool or int. Two wrap a switch state in a Code 0 response and post it back with
 * the request's method and id.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using PcManagerSharedLib;
using MivoLia.Services;
using System.Text.Json.Nodes;
using Windows.Storage.Pickers;
using Windows.Storage;

namespace MivoLia.WebView.Setting
{
    public class JsSetPageManage
    {
        private static Lazy<JsSetPageManage> _instance =
            new Lazy<JsSetPageManage>(() =>
            {
                return new();
            });

        public static JsSetPageManage GetInstance()
        {
            return _instance.Value;
        }

        public bool Execute(JsMessage msg)
        {
            try
            {
                var method = msg.Request.Method;
                // Params is serialized and parsed again so that every handler receives a
                // JsonElement, whatever object type the deserializer produced for Params.
                var data = JsonSerializer.Serialize(msg.Request.Params);
                var json_element = JsonDocument.Parse(data).RootElement;
                var query_id = msg.Id;

                // Order matters: if two handlers accepted the same method name, only the earlier
                // one would run. When every handler returns false, including one that failed with
                // an exception, Execute returns false.
                if (JsSetCommon.GetInstance().HandlCommonSetBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetSmartSharePadHandler.GetInstance().HandleSmartSharePadBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetSmartShareFileTransferHandler.GetInstance().HandlSmartShareFileTransferBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetMoreFeatureHandler.GetInstance().HandlMoreFeatureSetBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetSearchFileHandler.GetInstance().HandleSearchFileBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetShareDesktopHandler.GetInstance().HandlShareDesktopBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetPrivacy.GetInstance().HandlPrivacyBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsOTA.GetInstance().HandlOTABussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetVoiceprintRecording.GetInstance().HandlVoiceprintRecordingBussiness(method, json_element, query_id))
                {
                    return true;
                }

                if (JsSetInterConnectionMethodHandler.GetInstance().HandleInterConnectionMethodSetBussiness(method, json_element, query_id))
                {
                    return true;
                }

                return false;

            }
            catch (Exception)
            {
                // Any exception while reading the message, such as a null Request, is reported as
                // false instead of being thrown to the caller.
                return false;
            }
        }

        /// <summary>
        /// The response data is {"btn_switch": Open or Close}. It is wrapped in JsResponseContext
        /// with Code 0 and an empty Message, serialized to text, and passed to
        /// WebViewService.PostResponse together with method and query_id.
        /// </summary>
        public static void PostButtonStatusResponse(string method, bool status, long query_id)
        {
            var data = new JsonObject();
            if (status == true)
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", btn_switch: ButtonStatus.Open");
                data["btn_switch"] = ButtonStatus.Open;
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", btn_switch: ButtonStatus.Close");
                data["btn_switch"] = ButtonStatus.Close;
            }

            var response = new JsResponseContext()
            {
                Code = 0,
                Data = data,
                Message = "",
            };


            var responseStr = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, responseStr, query_id);
        }

        public static bool GetButtonStatusParamToBool(string method, JsonElement json_element)
        {
            // GetProperty throws KeyNotFoundException if btn_switch is missing. GetInt32 throws
            // InvalidOperationException for a non-number and FormatException for a number that
            // does not fit an int32. The handlers' catch blocks turn these into a false return.
            // Only ButtonStatus.Close maps to false; every other number maps to true.
            var btn_switch = json_element.GetProperty("btn_switch").GetInt32();
            if (btn_switch == ButtonStatus.Close)
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method: {method}" + ", btn_switch: ButtonStatus.Close");
                return false;
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method: {method}" + ", btn_switch: ButtonStatus.Open");
            }
            return true;
        }

        public static void PostDistServerButtonStatusResponse(string method, int status, long query_id)
        {
            var data = new JsonObject();
            // Only 1 counts as open, which matches the 0 or 1 produced by
            // GetDistServerButtonStatusParamToBool. The reply uses the key "mode" instead of
            // "btn_switch".
            if(status == 1)
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", mode: ButtonStatus.Open");
                data["mode"] = ButtonStatus.Open;
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}" + ", mode: ButtonStatus.Close");
                data["mode"] = ButtonStatus.Close;
            }

            var response = new JsResponseContext()
            {
                Code = 0,
                Data = data,
                Message = "",
            };


            var responseStr = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, responseStr, query_id);
        }

        public static int GetDistServerButtonStatusParamToBool(string method, JsonElement json_element)
        {
            // Reads "mode" and throws on the same conditions as GetButtonStatusParamToBool. It
            // returns 0 for ButtonStatus.Close and 1 for any other number.
            var btn_switch = json_element.GetProperty("mode").GetInt32();
            if (btn_switch == ButtonStatus.Close)
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method: {method}" + ", mode: ButtonStatus.Close");
                return 0;
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method: {method}" + ", mode: ButtonStatus.Open");
                return 1;
            }
        }
    }
}
