/*
 * Handles the voiceprint recording requests from the web page. A popup request opens the recording
 * window at a size chosen from the view model's current dialog state or the requested type, and
 * records that the page is shown. A register request stores the page's query id, which other code
 * can read back through the getter.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using Microsoft.UI.Dispatching;
using PcManagerSharedLib;
using System;
using System.Text.Json;
using System.Text.Json.Nodes;
using MivoLia.PopWindows;
using MivoLia.Services;
using MivoLia.ViewModels;


namespace MivoLia.WebView.Setting
{
    public class JsSetVoiceprintRecording
    {
        /// <summary>
        /// Stays -1 until the page sends register_enroll_train_data; after that it holds the most
        /// recent id.
        /// </summary>
        private long _registerEnrollTrainDataQueryId = -1;

        public long GetRegisterEnrollTrainDataQueryId()
        {
            return _registerEnrollTrainDataQueryId;
        }
        private static readonly Lazy<JsSetVoiceprintRecording> _instance = new Lazy<JsSetVoiceprintRecording>(() => new JsSetVoiceprintRecording());

        public static JsSetVoiceprintRecording GetInstance()
        {
            return _instance.Value;
        }


        /// <summary>
        /// An Abnormal or Failed dialog state takes priority over the requested type: the window is
        /// reopened at that state's fixed size and false is returned, even though the request was
        /// acted on. Any exception, such as a missing or non-integer "type", also returns false.
        /// </summary>
        public bool HandlVoiceprintRecordingBussiness(string method, JsonElement json_element, long query_id)
        {
            try
            {


                if (method == "voiceprint_recording_popup")
                {
                    if (VoiceprintRecordingViewModel.GetInstance().ShowType == RecordDialogType.Abnormal)
                    {
                        PopWindow.GetInstance().ShowVoiceprintRecordingWindows(380, 158);
                        return false;
                    }
                    if (VoiceprintRecordingViewModel.GetInstance().ShowType == RecordDialogType.Failed)
                    {
                        PopWindow.GetInstance().ShowVoiceprintRecordingWindows(380, 154);
                        return false;
                    }

                    // Type 1 sets Record and type 2 sets Update. Any other number opens no window,
                    // yet still sets the page flag and returns true.
                    var type = json_element.GetProperty("type").GetInt32();
                    if (type == 1)
                    {
                        PopWindow.GetInstance().ShowVoiceprintRecordingWindows(380, 323);
                        VoiceprintRecordingViewModel.GetInstance().ShowType = RecordDialogType.Record;
                        LogHelper.Debug("JsSetVoiceprintRecording", $"HandlVoiceprintRecordingBussiness-->type:{type}");
                    }
                    else if (type == 2)
                    {
                        PopWindow.GetInstance().ShowVoiceprintRecordingWindows(380, 173);
                        VoiceprintRecordingViewModel.GetInstance().ShowType = RecordDialogType.Update;
                        LogHelper.Debug("JsSetVoiceprintRecording", $"HandlVoiceprintRecordingBussiness-->type:{type}");
                    }

                    GlobalHelper.IsVoiceprintRecordingPageShow = true;
                }
                else if (method == "register_enroll_train_data")
                {
                    _registerEnrollTrainDataQueryId = query_id;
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

    }


}
