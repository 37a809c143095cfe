/*
 * Runs the voiceprint enrollment dialog. One lazily created instance holds the flags, progress,
 * failure text and height that the dialog binds to, and its commands send named requests through
 * the messenger to the meeting-assistant handler. Replies come back through CheckMicrophoneStatus
 * and ShowProgress, which switch the dialog between the recording, abnormal, failed and finished
 * layouts. The close commands shut the pop window, report a true or false result to the web page,
 * and set AI noise canceling to single or multi mode. RecordStart must set _isCheckMicStatus
 * before the status reply arrives, because only that flag lets the reply start enrollment.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.Windows.ApplicationModel.Resources;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using Windows.ApplicationModel.Activation;
using MivoLia.PopWindows;
using MivoLia.Services.Interfaces;
using MivoLia.WebView.Setting;
using MivoLia.WebView;
using System.Text.Json.Nodes;
using System.Text.Json;
using MivoLia.Services;

namespace MivoLia.ViewModels
{
    public partial class VoiceprintRecordingViewModel : ObservableObject
    {
        /// <summary>
        /// This is a plain delegate, not a property-change event. ShowType raises no
        /// PropertyChanged, so views that depend on the dialog type must listen here.
        /// </summary>
        public Action? OnShowTypeChanged;
        private RecordDialogType showType;

        /// <summary>
        /// A Lazy&lt;T&gt; built from a factory uses thread-safe creation by default, so concurrent
        /// first calls to GetInstance all get the same object.
        /// </summary>
        private static Lazy<VoiceprintRecordingViewModel> _instance = new(() => { return new(); });

        public static VoiceprintRecordingViewModel GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// The setter compares before it assigns. Setting the current type again does not invoke
        /// OnShowTypeChanged, so the callback fires only on a real transition, for example Record
        /// to Failed.
        /// </summary>
        public RecordDialogType ShowType
        {
            set
            {
                if (showType != value)
                {
                    showType = value;
                    OnShowTypeChanged?.Invoke();
                }
            }
            get
            {
                return showType;
            }
        }

        private IWebViewService? _webService = App.Current.Services.GetService<IWebViewService>();
        private bool _recordFailDialogShow = false;
        public bool RecordFailDialogShow
        {
            set
            {
                SetProperty(ref _recordFailDialogShow, value);
            }
            get
            {
                return _recordFailDialogShow;
            }
        }
        /// <summary>
        /// Starts as true to match the reset state that InitDialog restores. RecordStart hides it
        /// while recording is in progress.
        /// </summary>
        private bool _recordStartUpdateShow = true;
        public bool RecordStartUpdateShow
        {
            set
            {
                SetProperty(ref _recordStartUpdateShow, value);
            }
            get
            {
                return _recordStartUpdateShow;
            }
        }

        private bool _recordFinishShow = false;
        public bool RecordFinishShow
        {
            set
            {
                SetProperty(ref _recordFinishShow, value);
            }
            get
            {
                return _recordFinishShow;
            }
        }

        private bool _cancelShow = false;
        public bool CancelShow
        {
            set
            {
                SetProperty(ref _cancelShow, value);
            }
            get
            {
                return _cancelShow;
            }
        }

        private bool _recordCancelShow = false;

        public bool RecordCancelShow
        {
            set
            {
                SetProperty(ref _recordCancelShow, value);
            }
            get
            {
                return _recordCancelShow;
            }
        }

        private string _failInfo = "";

        public string FailInfo
        {
            set
            {
                SetProperty(ref _failInfo, value);
            }
            get
            {
                return _failInfo;
            }
        }

        private int _progressValue = 0;

        public int ProgressValue
        {
            set
            {
                SetProperty(ref _progressValue, value);
            }
            get
            {
                return _progressValue;
            }
        }

        /// <summary>
        /// 323 is the idle height and matches the 380x323 window resize in InitDialog. RecordStart
        /// raises it to 345 while recording.
        /// </summary>
        private int _recordHeight = 323;

        public int RecordHeight
        {
            set
            {
                SetProperty(ref _recordHeight, value);
            }
            get
            {
                return _recordHeight;
            }
        }

        [RelayCommand]
        public void RecordStart()
        {
            // The UI changes are queued to the dispatcher, but the flag and the request below run
            // at once on the calling thread. The status request can therefore go out before this
            // lambda runs.
            UIDispathHelper.TryEnqueue(() =>
            {
                ProgressValue = 0;
                RecordStartUpdateShow = false;
                RecordFinishShow = false;
                RecordCancelShow = true;
                RecordHeight = 345;
                PopWindow.GetInstance().ResizeVoiceprintRecordingWindows(380, 345);
            });
            // Must be set before the request. CheckMicrophoneStatus only starts enrollment while
            // this flag is true, and RecordCancel clears it to block a late reply.
            _isCheckMicStatus = true;
            SendRecordRequest("get_microphone_status");
        }

        private bool _isCheckMicStatus = false;

        /// <summary>
        /// Maps the raw status to MicrophoneStatus. ServiceError is the only status here that opens
        /// the failed layout; the other error statuses open the abnormal layout. A built-in
        /// microphone starts enrollment only when delayTime is exactly 20 and the check flag is
        /// set. For example, (InterMicrophone, 20) after RecordStart sends set_start_enroll, but
        /// the same reply after RecordCancel, or with delayTime 10, does nothing. Status values not
        /// listed are ignored.
        /// </summary>
        public void CheckMicrophoneStatus(int microphoneStatus, int delayTime)
        {
            MicrophoneStatus micResult = (MicrophoneStatus)(microphoneStatus);
            if (micResult == MicrophoneStatus.WindowsAudioException)
            {
                OpenAbnormalDialog(ResourcesHelper.MainResources("RecordServiceErrorInfo"));
            }
            else if (micResult == MicrophoneStatus.InterMicrophoneMute)
            {
                OpenAbnormalDialog(ResourcesHelper.MainResources("MicErrorInfo"));
            }
            else if (micResult == MicrophoneStatus.ServiceError)
            {
                OpenFailDialog(ResourcesHelper.MainResources("ServiceEnrollFailInfo"));
            }
            else if (micResult == MicrophoneStatus.NoMicrophone || micResult == MicrophoneStatus.ExternalMicrophoneMute)
            {
                OpenAbnormalDialog(ResourcesHelper.MainResources("ExternalMicrophoneInfo"));
            }
            else if (micResult == MicrophoneStatus.InterMicrophone)
            {
                if (delayTime == 20 && _isCheckMicStatus)
                {
                    SendRecordRequest("set_start_enroll");
                }
            }
        }

        [RelayCommand]
        public void Cancel()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                InitDialog();
                PopWindow.GetInstance().CloseVoiceprintRecordingWindows();
                ShowType = RecordDialogType.None;
                PostRegisterEnrollTrainDataToWeb(false);
                var meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>();
                var noiseSuppressionViewModel = meetingAssistantService.GetNoiseSuppressionViewModel();
                noiseSuppressionViewModel.SendSetAINoiseCancelingRequest(NsMicType.Multi);
            });
        }

        /// <summary>
        /// The only close path that reports true and switches noise canceling to single-voice; the other
        /// close paths restore multi-person.
        /// </summary>
        [RelayCommand]
        public void RecordFinish()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                PopWindow.GetInstance().CloseVoiceprintRecordingWindows();
                ShowType = RecordDialogType.None;
                PostRegisterEnrollTrainDataToWeb(true);
                var meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>();
                var noiseSuppressionViewModel = meetingAssistantService.GetNoiseSuppressionViewModel();
                noiseSuppressionViewModel.SendSetAINoiseCancelingRequest(NsMicType.Single);
            });
        }
        /// <summary>
        /// Runs on the thread pool because WaitOne blocks until the clear reply signals the handle;
        /// on the UI thread that wait would freeze the dialog. The success flag is only logged. The
        /// dialog returns to Record and reports false whether or not the clear succeeded.
        /// </summary>
        [RelayCommand]
        public void RecordClear()
        {
            Task.Run(() =>
            {
                SendRecordRequest("set_clear_enroll_train_data");
                // WaitOne is called without a timeout, so this task stays parked until the handle
                // is signalled.
                GlobalHelper.WaitSetClearEnrollTrainDataReduction.WaitOne();
                LogHelper.Debug(LogConsts.ControlCenter, $"IsSetClearEnrollTrainDataSuccess: { GlobalHelper.IsSetClearEnrollTrainDataSuccess}");
                UIDispathHelper.TryEnqueue(() =>
                {
                    InitDialog();
                    ShowType = RecordDialogType.Record;
                    PostRegisterEnrollTrainDataToWeb(false);
                    var meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>();
                    var noiseSuppressionViewModel = meetingAssistantService.GetNoiseSuppressionViewModel();
                    noiseSuppressionViewModel.SendSetAINoiseCancelingRequest(NsMicType.Multi);
                });
            });
        }

        [RelayCommand]
        public void RecordCancel()
        {
            // Cleared synchronously, before the background task starts, so a microphone-status
            // reply still in flight cannot send set_start_enroll.
            _isCheckMicStatus = false;
            // Uses the same blocking wait as RecordClear, but after the cancel reply it only
            // resets to Record and restores multi mode. It posts nothing to the web page.
            Task.Run(() =>
            {
                SendRecordRequest("set_cancel_enroll");
                GlobalHelper.WaitSetCancelEnrollReduction.WaitOne();
                UIDispathHelper.TryEnqueue(() =>
                {
                    InitDialog();
                    ShowType = RecordDialogType.Record;
                    var meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>();
                    var noiseSuppressionViewModel = meetingAssistantService.GetNoiseSuppressionViewModel();
                    noiseSuppressionViewModel.SendSetAINoiseCancelingRequest(NsMicType.Multi);
                });
            });
        }

        /// <summary>
        /// The empty dictionary serializes to "{}". The method name travels inside a
        /// JsPcControlMessage with the fixed query id, and that message is serialized into a
        /// HandleMeetingAssistantService business message on the default WeakReferenceMessenger.
        /// The call is fire-and-forget: replies arrive later through CheckMicrophoneStatus,
        /// ShowProgress or the GlobalHelper wait handles.
        /// </summary>
        public void SendRecordRequest(string methodName)
        {
            var paramsJson = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object>());

            var jsMsg = new JsPcControlMessage
            {
                Id = ControlCenterMethodDefine.PcControlQueryId,
                Method = methodName,
                Params = paramsJson
            };
            CommonBusinessMessage commonBusinessMessage = new CommonBusinessMessage()
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                Param = System.Text.Json.JsonSerializer.Serialize(jsMsg)
            };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(commonBusinessMessage, CommonBusinessMessage.MessageToke);
        }

        [RelayCommand]
        public void RecordAgain()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                InitDialog();
                ShowType = RecordDialogType.Record;
                var meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>();
                var noiseSuppressionViewModel = meetingAssistantService.GetNoiseSuppressionViewModel();
                noiseSuppressionViewModel.SendSetAINoiseCancelingRequest(NsMicType.Multi);
            });
        }

        [RelayCommand]
        public void RecordFailCancel()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                InitDialog();
                PopWindow.GetInstance().CloseVoiceprintRecordingWindows();
                ShowType = RecordDialogType.None;
                PostRegisterEnrollTrainDataToWeb(false);
                var meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>();
                var noiseSuppressionViewModel = meetingAssistantService.GetNoiseSuppressionViewModel();
                noiseSuppressionViewModel.SendSetAINoiseCancelingRequest(NsMicType.Multi);
            });
        }

        [RelayCommand]
        public void RecordUpDateCancel()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                PopWindow.GetInstance().CloseVoiceprintRecordingWindows();
                ShowType = RecordDialogType.None;
                PostRegisterEnrollTrainDataToWeb(true);
            });
        }

        /// <summary>
        /// Sets bound properties and resizes the window directly, so callers run it inside a
        /// dispatcher lambda, as every caller here does. It leaves ProgressValue and ShowType
        /// untouched.
        /// </summary>
        public void InitDialog()
        {
            RecordStartUpdateShow = true;
            RecordFinishShow = false;
            RecordCancelShow = false;
            FailInfo = "";
            RecordHeight = 323;
            PopWindow.GetInstance().ResizeVoiceprintRecordingWindows(380, 323);
        }

        /// <summary>
        /// When ErrorCode equals MeetingAssistantErrorCode, the microphone status alone picks the
        /// dialog and the method returns early. Otherwise the checks below are independent and can
        /// each queue a dialog, so the last one queued decides what is shown. For example,
        /// DwProgress 100 with FAILURE and NOISE_TOO_LOUD queues two failed dialogs, and FailInfo
        /// ends up as the noise text.
        /// </summary>
        public void ShowProgress(int DwProgress, int DwResult, int DwNoise, int micResult, int ErrorCode)
        {
            LogHelper.Debug(LogConsts.AppTag, $"DwProgress: {DwProgress},DwResul: {DwResult},DwNoise: {DwNoise},micResult: {micResult},ErrorCode: {ErrorCode}");
            // Unlike the other updates, this is set on the caller's thread rather than through the
            // dispatcher.
            ProgressValue = DwProgress;
            MicrophoneStatus mic = (MicrophoneStatus)micResult;
            RecordingResult result = (RecordingResult)DwResult;
            RegistrationErrorCode noise = (RegistrationErrorCode)DwNoise;
            if (ErrorCode == ControlCenterMethodDefine.MeetingAssistantErrorCode)
            {
                if (mic == MicrophoneStatus.InterMicrophoneMute)
                {
                    OpenAbnormalDialog(ResourcesHelper.MainResources("MicErrorInfo"));
                    return;
                }
                else if (mic == MicrophoneStatus.WindowsAudioException)
                {
                    OpenAbnormalDialog(ResourcesHelper.MainResources("RecordServiceErrorInfo"));
                    return;
                }
                else if (mic == MicrophoneStatus.NoMicrophone || mic == MicrophoneStatus.ExternalMicrophoneMute)
                {
                    OpenAbnormalDialog(ResourcesHelper.MainResources("ExternalMicrophoneInfo"));
                    return;
                }
                else
                {
                    OpenFailDialog(ResourcesHelper.MainResources("ServiceEnrollFailInfo"));
                    return;
                }
            }
            // Only a result at exactly 100 counts as finished. The progress bar then resets to 0
            // and the window returns to the 323 idle height while the finish controls show.
            if (DwProgress == 100 && result == RecordingResult.SUCCESS)
            {
                UIDispathHelper.TryEnqueue(() =>
                {
                    RecordStartUpdateShow = false;
                    RecordFinishShow = true;
                    RecordCancelShow = false;
                    ProgressValue = 0;
                    RecordHeight = 323;
                    PopWindow.GetInstance().ResizeVoiceprintRecordingWindows(380, 323);
                });
            }
            if (DwProgress == 100 && result == RecordingResult.FAILURE)
            {
                OpenFailDialog(ResourcesHelper.MainResources("ServiceEnrollFailInfo"));
            }
            if (noise == RegistrationErrorCode.NOISE_TOO_LOUD)
            {
                OpenFailDialog(ResourcesHelper.MainResources("NoiseEnrollFailInfo"));
            }
            if (noise == RegistrationErrorCode.RECORDING_DURATION_TOO_LONG)
            {
                OpenFailDialog(ResourcesHelper.MainResources("DelayedEnrollFailInfo"));
            }
            if (noise == RegistrationErrorCode.RECORDING_MUTE || noise == RegistrationErrorCode.DEVICE_NOT_ACTIVE)
            {
                OpenAbnormalDialog(ResourcesHelper.MainResources("MicErrorInfo"));
            }
            if (noise == RegistrationErrorCode.UNKNOW_ERROR)
            {
                OpenFailDialog(ResourcesHelper.MainResources("ServiceEnrollFailInfo"));
            }
            // A disabled capture device leads to a dialog only when no microphone is present or
            // the external one is muted. Any other microphone state with this code shows nothing.
            if (noise == RegistrationErrorCode.NotOpenedVaemicro)
            {
                if (mic == MicrophoneStatus.NoMicrophone || mic == MicrophoneStatus.ExternalMicrophoneMute)
                {
                    OpenAbnormalDialog(ResourcesHelper.MainResources("ExternalMicrophoneInfo"));
                }
            }
        }

        /// <summary>
        /// Restores the idle flags and shrinks the window to 380x158. RecordHeight is not changed
        /// here, so it keeps its previous value, for example 345 during recording.
        /// </summary>
        private void OpenAbnormalDialog(string msg)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                RecordStartUpdateShow = true;
                RecordFinishShow = false;
                RecordCancelShow = false;
                ShowType = RecordDialogType.Abnormal;
                FailInfo = msg;
                PopWindow.GetInstance().ResizeVoiceprintRecordingWindows(380, 158);
                ProgressValue = 0;
            });
        }

        /// <summary>
        /// Leaves the visibility flags as they were and only switches the type, text and size. The
        /// window becomes 380x154, 4 pixels shorter than the abnormal layout.
        /// </summary>
        private void OpenFailDialog(string msg)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                ShowType = RecordDialogType.Failed;
                FailInfo = msg;
                PopWindow.GetInstance().ResizeVoiceprintRecordingWindows(380, 154);
                ProgressValue = 0;
            });
        }

        /// <summary>
        /// Wraps {"result": result} in a response with code 0 and an empty message. It posts this
        /// under register_enroll_train_data with the query id stored in JsSetVoiceprintRecording,
        /// so the response carries the id that object holds.
        /// </summary>
        public void PostRegisterEnrollTrainDataToWeb(bool result)
        {
            var body = new JsonObject
            {
                ["result"] = result
            };
            var respJson = JsonSerializer.Serialize(new JsResponseContext()
            {
                Code = 0,
                Data = body,
                Message = ""
            });
            WebViewService.PostResponse("register_enroll_train_data", respJson, JsSetVoiceprintRecording.GetInstance().GetRegisterEnrollTrainDataQueryId());
        }
    }
}
