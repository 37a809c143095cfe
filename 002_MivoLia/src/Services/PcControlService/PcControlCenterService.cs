/*
 * Relays messages between the PC control center and the embedded web page. Incoming
 * CommonBusinessMessage payloads are parsed as JsPcControlMessage and then either forwarded to the
 * web view as JsMessage requests or answered with a serialized JsResponseContext posted under a
 * registered method name. One lazily created instance holds the IWebViewService taken from the
 * app's service provider when that instance is built. Several posts go through
 * UIDispathHelper.TryEnqueue, while others call PostResponse directly on the calling thread;
 * answers coming back from the web side are handed to MeetingService.
 */
using Microsoft.UI.Dispatching;
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json;
using PcManagerSharedLib;
using PcControlCenter;
using System.Text.Json.Nodes;
using Microsoft.UI.Xaml;
using PcControlCenter.EventMessage;
using MivoLia.WebView;
using MivoLia.Services.Interfaces;
using PcControlCenter.Helper;
using Windows.UI.ViewManagement;
using PrivacyClrWrapper;
using CommunityToolkit.WinUI;
using CommunityToolkit.Mvvm.Messaging.Messages;
using System.Collections.Generic;
using Microsoft.UI.Xaml.Controls;
using System;
using MivoLia.WebView.Setting;
namespace MivoLia.Services.PcControlService
{
    public class PcControlCenterService
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default thread-safety mode runs the constructor once, even when
        /// the first GetInstance calls race each other.
        /// </summary>
        private static Lazy<PcControlCenterService> _instance = new Lazy<PcControlCenterService>(() => new PcControlCenterService());
        /// <summary>
        /// Resolved once, while the single instance is being built, so App.Current.Services must
        /// already be populated before the first GetInstance call.
        /// </summary>
        private IWebViewService _webService = App.Current.Services.GetService<IWebViewService>();
        public static PcControlCenterService GetInstance()
        {
            return _instance.Value;
        }
        public void HandleEyeProtectionSwith(CommonBusinessMessage message)
        {
            // A malformed Param makes Deserialize throw a JsonException; the JSON literal null
            // yields null, and the next line then dereferences it.
            var pcControlMessage = JsonSerializer.Deserialize<JsPcControlMessage>(message.Param);
            // The method name and the raw params text are passed on as a JS response with query id
            // -1 and error code 0.
            _webService.HandleJsResponse(pcControlMessage!.Method, pcControlMessage.Params.ToString()!, -1, 0);
        }

        public void HandleMeetingAssistantMessageFromPcControlCenter(CommonBusinessMessage message)
        {
            var pcControlMessage = JsonSerializer.Deserialize<JsPcControlMessage>(message.Param);
            var request = new JsRequest();
            if (pcControlMessage!.Params != null)
            {
                // Params is turned back into JSON text and parsed again into a dictionary; with
                // System.Text.Json, each object value comes out as a JsonElement. When Params is
                // null, request.Params keeps whatever JsRequest sets by default.
                request.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(pcControlMessage.Params.ToString()!);
            }
            request.Method = pcControlMessage.Method;

            // Keeps the caller's Id and marks the message persistent before it is sent to the web
            // view.
            var meetingMessage = new JsMessage
            {
                Id = pcControlMessage!.Id,
                Request = request,
                Persistent = true
            };
            // Only this method gets a reply on the incoming message. Its wait is armed before the
            // request goes out, so that a quick answer is not lost.
            if (request.Method == "get_meeting_assistant_settings")
            {
                var reply = MeetingService.GetInstance().RequestMettingSettingAsync();
                _webService.SendRequest(meetingMessage);
                message.Reply(reply);
                return;
            }
            // Every method other than the settings query is forwarded without a reply on the
            // incoming message.
            _webService.SendRequest(meetingMessage);
        }

        public void HandleResponseToPcControlCenter(string method, string response, long query_id, int error_code)
        {
            // Web-side answers, with their query id and error code, are passed to MeetingService
            // unchanged.
            MeetingService.GetInstance().HandleMeetingServiceResponse(method, response, query_id, error_code);
        }

        public void OpenClientSystemOptimization()
        {
            // The success envelope carries code 0, an empty message and an empty data object.
            JsonObject dataObj = new JsonObject();

            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = dataObj,
                Message = ""
            };
            string jsonString = JsonSerializer.Serialize(responseContext);
            var isAgree = PrivacyService.GetInstance().IsAgreePrivacy();
            // If StartupWindow is null, the window step is skipped but the response is still
            // posted.
            App.Current.StartupWindow?.ShowActivated(true, isAgree);
            WebViewService.PostResponse("register_open_system_optimization", jsonString, JsMethodDefine.RegisterOpenSystemOptimizatId);
        }

        public void OpenClientSetPage()
        {
            // The privacy-agreement flag is passed so the startup window can be shown according to
            // it.
            var isAgree = PrivacyService.GetInstance().IsAgreePrivacy();
            App.Current.StartupWindow?.ShowActivated(true, isAgree);
            JsonObject dataObj = new JsonObject();

            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = dataObj,
                Message = ""
            };
            string jsonString = JsonSerializer.Serialize(responseContext);
            WebViewService.PostResponse("register_open_set_page", jsonString, JsMethodDefine.RegisterOpenSetPageId);
        }

        public void OpenClipboardSetPage()
        {
            // Runs the full set-page flow first, so the window is shown and register_open_set_page
            // is posted before the intent below is built.
            OpenClientSetPage();
            JsonObject dataObj = new JsonObject();
            // The intent value 19 is fixed here; PostToWebIntent uses the same payload shape with
            // a caller-supplied number.
            dataObj["intent"] = 19;
            dataObj["msg"] = "";

            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = dataObj,
                Message = ""
            };
            string jsonString = JsonSerializer.Serialize(responseContext);
            // Queued rather than posted inline, so it runs after the set-page response that
            // OpenClientSetPage posted directly.
            UIDispathHelper.TryEnqueue(() =>
            {
                WebViewService.PostResponse("register_intent", jsonString, -1);
            });
        }

        public void PostToWebIntent(string intent)
        {
            // The privacy flag is read on the calling thread, and the captured value is used when
            // the queued show runs.
            var isAgree = PrivacyService.GetInstance().IsAgreePrivacy();
            UIDispathHelper.TryEnqueue(() =>
            {
                App.Current.StartupWindow?.ShowActivated(true, isAgree);
            });
            JsonObject dataObj = new JsonObject();
            // Convert.ToInt32 turns "5" into intent 5, returns 0 for a null string, and throws
            // FormatException for non-numeric text, before anything is posted.
            dataObj["intent"] = Convert.ToInt32(intent);
            dataObj["msg"] = "";

            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = dataObj,
                Message = ""
            };
            string jsonString = JsonSerializer.Serialize(responseContext);
            // Queued after the window show, so the dispatcher runs the show first and then the
            // post.
            UIDispathHelper.TryEnqueue(() =>
            {
                WebViewService.PostResponse("register_intent", jsonString, -1);
            });
        }

        public void NotifyScreenArrangementOption(CommonBusinessMessage message)
        {
            var option = message.Param;
            JsonObject dataObj = new JsonObject();
            // Param is stored verbatim as the "option" string, with no parsing.
            dataObj["option"] = option;

            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = dataObj,
                Message = ""
            };
            string jsonString = JsonSerializer.Serialize(responseContext);
            UIDispathHelper.TryEnqueue(() =>
            {
                // The query id is read when the queued work runs, not when this method is called.
                WebViewService.PostResponse("register_screen_arrangement_option", jsonString, JsSetSmartSharePadHandler.GetInstance().GetRegisterScreenArrangementOptionQueryId());
            });
        }

        public void CloseLanviRaWindow()
        {
            // Only hides the mask; unlike the open methods, nothing is posted to the web page.
            App.Current.StartupWindow.ShowMask(false);
        }

        public void HandleDriveDetectionService(CommonBusinessMessage message)
        {
            var pcControlMessage = JsonSerializer.Deserialize<JsPcControlMessage>(message.Param);
            var request = new JsRequest();
            if (pcControlMessage!.Params != null)
            {
                request.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(pcControlMessage.Params.ToString()!);
            }
            request.Method = pcControlMessage.Method;

            var scanDriverMessage = new JsMessage
            {
                Id = pcControlMessage!.Id,
                Request = request,
                Persistent = true
            };
            // Same forwarding pattern as the meeting-assistant handler, but with no reply on the
            // incoming message.
            _webService.SendRequest(scanDriverMessage);
        }

        public void HandlePostToWebScanDriverStateService(CommonBusinessMessage message)
        {
            var isScanDriver = message.Param;
            JsonObject dataObj = new JsonObject();
            // Only the exact lowercase text "true" gives true; "True", null or any other value
            // gives false.
            dataObj["result"] = isScanDriver == "true" ? true : false;

            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = dataObj,
                Message = ""
            };
            string jsonString = JsonSerializer.Serialize(responseContext);
            UIDispathHelper.TryEnqueue(() =>
            {
                WebViewService.PostResponse("register_is_scan_driver", jsonString, JsWindowRequest.GetInstance().GetRegisterIsScanDriverQueryId());
            });
        }

        public void NotifyWebBusiness(CommonBusinessMessage message)
        {
            var pcControlMessage = JsonSerializer.Deserialize<JsPcControlMessage>(message.Param);
            var method = pcControlMessage!.Method;
            var param = pcControlMessage!.Params;

            // Any other method name is ignored without a response.
            if (method == "register_auto_connect_to_car_networks_btn")
            {
                RegisteAutoConnectToCarNetworksButtonStatusChange(method, param);
            }
        }

        private void RegisteAutoConnectToCarNetworksButtonStatusChange(string method, object param)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                var jsonObj = new JsonObject();
                // Matches the capitalized text that bool.ToString produces; any other text leaves
                // btn_switch unset, so an envelope with an empty data object is posted.
                if (param.ToString() == "False")
                {
                    jsonObj["btn_switch"] = ButtonStatus.Close;
                }
                else if (param.ToString() == "True")
                {
                    jsonObj["btn_switch"] = ButtonStatus.Open;
                }
                var responseContext = new JsResponseContext
                {
                    Code = 0,
                    Data = jsonObj,
                    Message = ""
                };
                string jsonString = JsonSerializer.Serialize(responseContext);
                // The response goes out under the incoming method name, with the query id read
                // from JsSetMoreFeatureHandler when the queued work runs.
                WebViewService.PostResponse(method, jsonString, JsSetMoreFeatureHandler.GetInstance().GetRegisteAutoConnectToCarNetworksBtnQueryId());
            });
        }

        public void SyncLanviRaStatus(CommonBusinessMessage message)
        {
            var pcControlMessage = JsonSerializer.Deserialize<JsPcControlMessage>(message.Param);
            var request = new JsRequest();
            if (pcControlMessage!.Params != null)
            {
                // Params is parsed into a dictionary in the same way as the other forwarding
                // handlers.
                request.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(pcControlMessage.Params.ToString()!);
            }
            request.Method = pcControlMessage.Method;

            var syncLanviRaStatusMessage = new JsMessage
            {
                Id = pcControlMessage!.Id,
                Request = request,
                Persistent = true
            };
            // Forwarded as a persistent request under the caller's Id, with no reply on the
            // incoming message.
            _webService.SendRequest(syncLanviRaStatusMessage);
        }
    }
}
