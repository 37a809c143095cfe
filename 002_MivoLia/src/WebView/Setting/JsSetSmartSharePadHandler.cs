/*
 * Connects the web settings page's pad screen-sharing requests to the native wrappers and sends
 * the replies back through WebViewService.PostResponse. HandleSmartSharePadBussiness picks a
 * handler by method name. Set handlers turn the page's string into a wrapper value through the
 * static maps and post no reply. Get handlers read the wrapper value, look up the matching map key
 * and post it inside a JsResponseContext with Code 0. Register methods store the page's query id,
 * and OnAudioSourceChanged later uses that id to push unrequested audio updates.
 */
using Google.Protobuf.WellKnownTypes;
using Microsoft.UI.Dispatching;
using SolleRa;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Windows.System;
using MivoLia.Services;

namespace MivoLia.WebView.Setting
{
    /// <summary>
    /// Receives PadCoopWrapperUI callbacks and handles page requests. Of the callbacks, only
    /// OnAudioSourceChanged does more than log; the others only write a debug line.
    /// </summary>
    public class JsSetSmartSharePadHandler : PadCoopWrapperUI
    {
        /// <summary>
        /// Maps the docker strings the page uses to docker wrapper values. Set handlers index it by
        /// key, and a key that is not present throws, which the dispatcher turns into false. Get
        /// handlers search by value with FirstOrDefault, so a wrapper value missing from the map
        /// gives a null key, and "position" is sent as null.
        /// </summary>
        public static readonly Dictionary<string, PadDockerStatusWrapper> _dockerStatusMap = new()
        {
            {PadDockerStatus.Conceal, PadDockerStatusWrapper.kPadDockerHide },
            {PadDockerStatus.Left, PadDockerStatusWrapper.kPadDockerLeft },
            {PadDockerStatus.Right, PadDockerStatusWrapper.kPadDockerRight },
        };

        /// <summary>
        /// Maps the page's audio strings to the bool that HandleSetAudioSource takes. Both bool
        /// values are present, so the reverse lookup in the get handlers always finds one of the
        /// two keys.
        /// </summary>
        public static readonly Dictionary<string, bool> _AudioSourceMap = new()     //使用PC音频：true 使用Pad音频：false
        {
            {"pc_audio", true },
            {"pad_audio", false }
        };

        /// <summary>
        /// Uses the same bool scheme as the audio map. GetScreenRatio turns the bool from
        /// HandleGetPadResolution back into "pc_screen_ratio" or "pad_screen_ratio".
        /// </summary>
        public static readonly Dictionary<string, bool> _ScreenRatioMap = new()  //和PC分辨率一致：true 和Pad分辨率一致：false
        {
            {"pc_screen_ratio", true },
            {"pad_screen_ratio", false }
        };

        /// <summary>
        /// Maps the four arrangement strings to PadShareWrapper positions, not PadCoopWrapper ones.
        /// For example, "Above" in PadPosition becomes kUp on set, and kUp is reported back as that
        /// same key on get.
        /// </summary>
        public static readonly Dictionary<string, PadPositionWrapper> _MonitorPositionMap = new()
        {
            {PadPosition.Left, PadPositionWrapper.kLeft },
            {PadPosition.Above, PadPositionWrapper.kUp },
            {PadPosition.Right, PadPositionWrapper.kRight },
            {PadPosition.Below, PadPositionWrapper.kDown }
        };

        /// <summary>
        /// Creates the shared instance on first GetInstance call. The constructor is public,
        /// though, and every instance it builds registers itself with PadCoopWrapper.
        /// </summary>
        private static readonly Lazy<JsSetSmartSharePadHandler> _instance =
            new Lazy<JsSetSmartSharePadHandler>(() => new JsSetSmartSharePadHandler());

        /// <summary>
        /// Holds the query id from the page's screen_mirroring_register_screen_audio call; it stays
        /// -1 until the page registers.
        /// </summary>
        private long _screenMirroringRegisterAudioQueryId = -1;
        /// <summary>
        /// Holds the extension-mode counterpart of the mirroring id; OnAudioSourceChanged reads it
        /// for kExtend.
        /// </summary>
        private long _screenExtensionRegisterAudioQueryId = -1;
        /// <summary>
        /// Set by register_screen_arrangement_option. Within this class it is only read through the
        /// getter below, and it starts at 1 rather than -1.
        /// </summary>
        private long _registerScreenArrangementOptionQueryId = 1;

        public static JsSetSmartSharePadHandler GetInstance()
        {
            return _instance.Value;
        }

        public long GetRegisterScreenArrangementOptionQueryId()
        {
            return _registerScreenArrangementOptionQueryId;
        }

        /// <summary>
        /// Adds this object as a listener so PadCoopWrapper can deliver the On... callbacks to it.
        /// </summary>
        public JsSetSmartSharePadHandler()
        {
            PadCoopWrapper.GetInstance().AddUI(this);
        }

        public void OnStartDrop(string device_id, PadCoopStatusWrapper status)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnStartDrop");
        }

        public void OnCloneModeOn(string device_id)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnCloneModeOn");
        }

        public void OnExtendModeOn(string device_id)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnExtendModeOn");
        }

        public void OnDropModeChanged(string device_id, PadCoopStatusWrapper status)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnDropModeChanged");
        }

        public void OnPadRatioChanged(string device_id, bool follow_pc)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnPadRatioChanged");
        }


        /// <summary>
        /// Pushes an audio-source change to the page without a request, using the query id the page
        /// registered for the current mode. For example, with kClone and use_pc_audio false, it
        /// posts {"audio":"pad_audio"} under "screen_mirroring_register_screen_audio" with the
        /// mirroring query id.
        /// </summary>
        public void OnAudioSourceChanged(string device_id, bool use_pc_audio, PadCoopStatusWrapper status)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnAudioSourceChanged");

            string method = "";
            long query_id = -1;
            if (status == PadCoopStatusWrapper.kExtend)
            {
                method = "screen_extension_register_screen_audio";
                query_id = _screenExtensionRegisterAudioQueryId;
            }
            else if (status == PadCoopStatusWrapper.kClone)
            {
                method = "screen_mirroring_register_screen_audio";
                query_id = _screenMirroringRegisterAudioQueryId;
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnAudioSourceChanged is not Clone and Extend, so Not notify Web ");
                return;
            }
            JsonObject data = new JsonObject();
            // Writes the same literal strings as the _AudioSourceMap keys, so the page reads
            // pushes and get replies in one format.
            data["audio"] = use_pc_audio ? "pc_audio" : "pad_audio";

            JsResponseContext responseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };

            string response = JsonSerializer.Serialize(responseContext);
            // The post is queued on the UI dispatcher instead of sent inline, which the get
            // handlers do. The lambda captures the local query_id, so a later registration does
            // not change a post that is already queued.
            UIDispathHelper.TryEnqueue(() =>
            {
                WebViewService.PostResponse(method, response, query_id);
            });

            LogHelper.Debug(LogConsts.AppTag, $"JsSetSmartSharePadHandler OnAudioSourceChanged Notify Web ，method ：{method} use_pc_audio：{use_pc_audio} response: {response}");
        }

        public void OnCastExit(string device_id)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnCastExit");
        }

        public void OnDropFuncStatus(string device_id, bool is_enable)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnDropFuncStatus");
        }

        public void OnExceptionToast(string device_id, PadCoopStatusWrapper status, PadCoopExceptionWrapper exception)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnExceptionToast");
        }


        public void OnMonitorPositionChanage(string device_id, ExtendPositionWrapper pos)
        {
            LogHelper.Debug(LogConsts.AppTag, "JsSetSmartSharePadHandler OnMonitorPositionChanage");
        }

        /// <summary>
        /// Returns true when the method is recognised and its handler finishes. It returns false
        /// for an unknown method, and also for any exception, such as a missing JSON property, a
        /// null or unknown map key, or a wrapper failure. A handled set request therefore produces
        /// no reply, while a failed one produces only the false result.
        /// </summary>
        public bool HandleSmartSharePadBussiness(string method, JsonElement json_element, long query_id)
        {
            try
            {
                if (method == "screen_mirroring_set_pad_sidebar_position")
                {
                    ScreenMirroringSetPadSidebarPosition(method, json_element, query_id);

                }
                else if (method == "screen_mirroring_get_pad_sidebar_position")
                {
                    ScreenMirroringGetPadSidebarPosition(method, query_id);
                }

                else if (method == "set_screen_ratio")
                {
                    SetScreenRatio(method, json_element, query_id);
                }
                else if (method == "get_screen_ratio")
                {
                    GetScreenRatio(method, query_id);

                }

                else if (method == "screen_mirroring_set_screen_audio")
                {
                    ScreenMirroringSetAudio(method, json_element, query_id);

                }
                else if (method == "screen_mirroring_get_screen_audio")
                {
                    ScreenMirroringGetAudio(method, query_id);
                }


                else if (method == "screen_extension_set_pad_sidebar_position")
                {
                    ScreenExtensionSetPadSidebarPosition(method, json_element, query_id);
                }
                else if (method == "screen_extension_get_pad_sidebar_position")
                {
                    ScreenExtensionGetPadSidebarPosition(method, query_id);
                }

                else if (method == "set_screen_arrangement_btn")
                {
                    ScreenArrangementBtn(method, json_element, query_id);
                }

                else if (method == "screen_extension_set_screen_audio")
                {
                    ScreenExtensionSetAudio(method, json_element, query_id);

                }
                else if (method == "screen_extension_get_screen_audio")
                {
                    ScreenExtensionGetAudio(method, query_id);
                }

                else if (method == "set_screen_edge_shortcut_connection_btn")
                {
                    SetScreenEdgeShortcutConnectionBtn(method, json_element, query_id);
                }
                else if (method == "get_screen_edge_shortcut_connection_btn")
                {
                    GetScreenEdgeShortcutConnectionBtn(method, query_id);
                }


                else if (method == "set_screen_arrangement_option")
                {
                    SetScreenArrangementOption(method, json_element, query_id);
                }
                else if (method == "get_screen_arrangement_option")
                {
                    GetScreenArrangementOption(method, query_id);
                }


                else if (method == "register_screen_arrangement_option")
                {
                    // Register methods store the query id only, and a later registration
                    // overwrites the earlier one. No reply is posted for them here.
                    _registerScreenArrangementOptionQueryId = query_id;
                }


                else if (method == "screen_mirroring_register_screen_audio")
                {
                    _screenMirroringRegisterAudioQueryId = query_id;
                }


                else if (method == "screen_extension_register_screen_audio")
                {
                    _screenExtensionRegisterAudioQueryId = query_id;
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


        private void ScreenMirroringSetPadSidebarPosition(string method, JsonElement json_element, long query_id)
        {
            // GetProperty throws when "position" is absent. A JSON null makes GetString return
            // null, and indexing the dictionary with null throws. The dispatcher's catch absorbs
            // both cases.
            var position = json_element.GetProperty("position").GetString();
            PadCoopWrapper.GetInstance().HandleSetPadDockerStatus(PadCoopStatusWrapper.kClone, _dockerStatusMap[position]);
        }

        private void ScreenMirroringGetPadSidebarPosition(string method, long query_id)
        {
            PadDockerStatusWrapper position = PadCoopWrapper.GetInstance().HandleGetPadDockerStatus(PadCoopStatusWrapper.kClone);

            var data = new JsonObject();


            // Finds the key by value, the reverse of the set path, so the page gets back the same
            // string it would send.
            data["position"] = _dockerStatusMap.FirstOrDefault(keyValuePair => keyValuePair.Value == position).Key;
            LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, position: {_dockerStatusMap.FirstOrDefault(keyValuePair => keyValuePair.Value == position).Key}");


            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };

            var response = JsonSerializer.Serialize(responseContext);
            WebViewService.PostResponse(method, response, query_id);
        }

        private void SetScreenRatio(string method, JsonElement json_element, long query_id)
        {
            var ratio = json_element.GetProperty("ratio").GetString();
            bool handleRatio = PadCoopWrapper.GetInstance().HandleSetPadResolution(_ScreenRatioMap[ratio]);
        }

        /// <summary>
        /// Reads the current bool from the wrapper and reports it as its map key; the map covers
        /// both bool values.
        /// </summary>
        private void GetScreenRatio(string method, long query_id)
        {
            bool ratio = PadCoopWrapper.GetInstance().HandleGetPadResolution();

            var data = new JsonObject();
            data["ratio"] = _ScreenRatioMap.FirstOrDefault(keyValuePair => keyValuePair.Value == ratio).Key;
            LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, position: {_ScreenRatioMap.FirstOrDefault(keyValuePair => keyValuePair.Value == ratio).Key}");


            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };

            var response = JsonSerializer.Serialize(responseContext);
            WebViewService.PostResponse(method, response, query_id);
        }


        /// <summary>
        /// Sets the audio source for mirroring mode only; ScreenExtensionSetAudio does the same for
        /// kExtend.
        /// </summary>
        private void ScreenMirroringSetAudio(string method, JsonElement json_element, long query_id)
        {
            var audio = json_element.GetProperty("audio").GetString();
            PadCoopWrapper.GetInstance().HandleSetAudioSource(PadCoopStatusWrapper.kClone, _AudioSourceMap[audio]);
        }

        private void ScreenMirroringGetAudio(string method, long query_id)
        {
            bool audio = PadCoopWrapper.GetInstance().HandleGetAudioSource(PadCoopStatusWrapper.kClone);
            var data = new JsonObject();
            data["audio"] = _AudioSourceMap.FirstOrDefault(keyValuePair => keyValuePair.Value == audio).Key;
            LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, position: {_AudioSourceMap.FirstOrDefault(keyValuePair => keyValuePair.Value == audio).Key}");


            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };

            var response = JsonSerializer.Serialize(responseContext);
            WebViewService.PostResponse(method, response, query_id);
        }


        private void ScreenExtensionSetPadSidebarPosition(string method, JsonElement json_element, long query_id)
        {
            var position = json_element.GetProperty("position").GetString();
            PadCoopWrapper.GetInstance().HandleSetPadDockerStatus(PadCoopStatusWrapper.kExtend, _dockerStatusMap[position]);
        }

        private void ScreenExtensionGetPadSidebarPosition(string method, long query_id)
        {
            PadDockerStatusWrapper position = PadCoopWrapper.GetInstance().HandleGetPadDockerStatus(PadCoopStatusWrapper.kExtend);

            var data = new JsonObject();
            data["position"] = _dockerStatusMap.FirstOrDefault(keyValuePair => keyValuePair.Value == position).Key;
            LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, position: {_dockerStatusMap.FirstOrDefault(keyValuePair => keyValuePair.Value == position).Key}");


            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };

            var response = JsonSerializer.Serialize(responseContext);
            WebViewService.PostResponse(method, response, query_id);
        }

        /// <summary>
        /// Opens the Windows display settings page through the ms-settings URI. The returned task
        /// is discarded, so a launch failure is not reported to the page.
        /// </summary>
        private void ScreenArrangementBtn(string method, JsonElement json_element, long query_id)
        {
            _ = Launcher.LaunchUriAsync(new Uri("ms-settings:display"));
        }


        private void ScreenExtensionSetAudio(string method, JsonElement json_element, long query_id)
        {
            var audio = json_element.GetProperty("audio").GetString();
            PadCoopWrapper.GetInstance().HandleSetAudioSource(PadCoopStatusWrapper.kExtend, _AudioSourceMap[audio]);
        }

        private void ScreenExtensionGetAudio(string method, long query_id)
        {
            bool audio = PadCoopWrapper.GetInstance().HandleGetAudioSource(PadCoopStatusWrapper.kExtend);
            var data = new JsonObject();
            data["audio"] = _AudioSourceMap.FirstOrDefault(keyValuePair => keyValuePair.Value == audio).Key;
            LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, position: {_AudioSourceMap.FirstOrDefault(keyValuePair => keyValuePair.Value == audio).Key}");


            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };

            var response = JsonSerializer.Serialize(responseContext);
            WebViewService.PostResponse(method, response, query_id);
        }


        /// <summary>
        /// Uses JsSetPageManage's shared helpers, so this toggle reads and answers in the same
        /// button-status format as other setting switches.
        /// </summary>
        private void SetScreenEdgeShortcutConnectionBtn(string method, JsonElement json_element, long query_id)
        {
            bool value = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
            MouseTriggerPadShareWrapper.GetInstance().HandleSettingsMouseTrigger(value);
        }

        private void GetScreenEdgeShortcutConnectionBtn(string method, long query_id)
        {
            bool value = MouseTriggerPadShareWrapper.GetInstance().HandleGetSettingsMouseTrigger();
            JsSetPageManage.PostButtonStatusResponse(method, value, query_id);
        }


        /// <summary>
        /// Throws for any option that is not one of the four map keys, and the dispatcher then
        /// returns false.
        /// </summary>
        private void SetScreenArrangementOption(string method, JsonElement json_element, long query_id)
        {
            var option = json_element.GetProperty("option").GetString();
            PadShareWrapper.GetInstance().HandleSetPadShareMonitorPosition(_MonitorPositionMap[option]);
        }

        /// <summary>
        /// Reports the PadShareWrapper position as its map key, or null when the position is not in
        /// the map.
        /// </summary>
        private void GetScreenArrangementOption(string method, long query_id)
        {
            PadPositionWrapper option = PadShareWrapper.GetInstance().HandleGetPadShareMonitorPosition();

            var data = new JsonObject();
            data["option"] = _MonitorPositionMap.FirstOrDefault(keyValuePair => keyValuePair.Value == option).Key;
            LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, position: {_MonitorPositionMap.FirstOrDefault(keyValuePair => keyValuePair.Value == option).Key}");


            var responseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };

            var response = JsonSerializer.Serialize(responseContext);
            WebViewService.PostResponse(method, response, query_id);
        }

    }

}
