/*
 * Routes meeting-assistant replies by method name into GlobalHelper state, view models and wait
 * handles, and serves one awaitable settings request. RequestMettingSettingAsync resets a shared
 * Business result and arms a fresh semaphore. When "get_meeting_assistant_settings" arrives,
 * HandleGetMeetingAssistantSettings fills GlobalHelper flags and that result, then releases the
 * semaphore so the waiter returns. Several set replies turn error_code into a success flag before
 * setting a GlobalHelper event, so a thread waiting on that event reads a flag already written.
 * HandleMeetingServiceResponse returns false for unknown methods or any exception, and true
 * otherwise.
 */
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcManagerSharedLib;
using System.Text.Json;
using MivoLia.ViewModels;

namespace MivoLia.Services.PcControlService
{
    public class MeetingService
    {
        /// <summary>
        /// Replaced on each settings request. The reply handler releases whichever semaphore is
        /// current and does nothing before the first request. With a maximum count of 1, a second
        /// release on the same semaphore throws, and the dispatcher's catch turns that into false.
        /// </summary>
        private SemaphoreSlim? _getmettingSettingSem;
        /// <summary>
        /// Resolved once, when the singleton is constructed. Every later notification uses this
        /// same service.
        /// </summary>
        readonly IMeetingAssistantService _meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>();

        private static readonly Lazy<MeetingService> _instance = new(() =>
        {
            return new MeetingService();
        });

        /// <summary>
        /// One object shared by every request. A new request resets this same instance, so any
        /// caller still holding it sees the reset.
        /// </summary>
        private Business _mettingSetting = new Business();

        public static MeetingService GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// Resets the shared result and arms the wait at once (before the caller sends the request),
        /// then waits up to 2000 ms for the settings reply. If the wait times out, Success stays
        /// false and ProductModel stays empty.
        /// </summary>
        public async Task<Business> RequestMettingSettingAsync()
        {
            LogHelper.Debug(LogConsts.AppTag, $"RequestMettingSettingAsync");

            _mettingSetting.Success = false;
            _mettingSetting.ProductModel = string.Empty;
            // A settings reply handled before this line released the previous semaphore, not this
            // one. This call waits only for replies that arrive after it.
            var sem = _getmettingSettingSem = new SemaphoreSlim(0, 1);

            return await Task<Business>.Run(async () =>
            {
                // res is false on timeout and is only logged. Callers tell success by the Success
                // field of the returned object.
                var res = await sem.WaitAsync(2000);

                LogHelper.Debug(LogConsts.AppTag, $"RequestMettingSettingAsync, res: {res}");
                return _mettingSetting;
            });
        }

        public bool HandleMeetingServiceResponse(string method, string response, long query_id, int error_code)
        {
            try
            {
                if (method == "get_meeting_assistant_settings")
                {
                    HandleGetMeetingAssistantSettings(response);
                }
                else if (method == "get_subtitle_transcription")
                {

                }
                else if (method == "set_subtitle_transcription")
                {

                }
                else if (method == "get_ai_noise_canceling_mode")
                {

                }
                else if (method == "set_ai_noise_canceling_mode")
                {
                    // Only an error_code equal to MeetingAssistantErrorCode counts as failure. Any
                    // other value, including 0, counts as success.
                    if (error_code == ControlCenterMethodDefine.MeetingAssistantErrorCode)
                    {
                        GlobalHelper.IsSetMicrophoneNoiseSuccess = false;
                    }
                    else
                    {
                        GlobalHelper.IsSetMicrophoneNoiseSuccess = true;
                    }
                    // The flag is written before Set, so a thread released by the event reads the
                    // result of this reply.
                    GlobalHelper.WaitMicrophoneNoiseReduction.Set();

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: SetAINoiseCancelingMode, set result: {GlobalHelper.IsSetMicrophoneNoiseSuccess}");
                }
                else if (method == "get_spk_noise_canceling_mode")
                {

                }
                else if (method == "set_spk_noise_canceling_mode")
                {
                    if (error_code == ControlCenterMethodDefine.MeetingAssistantErrorCode)
                    {
                        GlobalHelper.IsSetSpeakerNoiseSuccess = false;
                    }
                    else
                    {
                        GlobalHelper.IsSetSpeakerNoiseSuccess = true;
                    }
                    // The same order applies here: the flag is written first, then the waiting
                    // thread is released.
                    GlobalHelper.WaitSpeakerNoiseReduction.Set();

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: SetSpkNoiseCancelingMode, set result: {GlobalHelper.IsSetSpeakerNoiseSuccess}");
                }
                else if (method == "get_center_portrait")
                {

                }
                else if (method == "set_center_portrait")
                {

                }
                else if (method == "register_ai_noise_canceling_mode_change")
                {
                    JsonElement jsonElem = WebViewService.GetDataFromResponse(response);

                    // The integer is cast to the enum without a range check. A value with no named
                    // member still becomes an enum value.
                    jsonElem = jsonElem.GetProperty("microphone_noise_canceling");
                    int mode = jsonElem.GetInt32();
                    // The update flag and the new mode are written before the view model is told
                    // to refresh, so it reads the new state.
                    GlobalHelper.UpdateMicrophoneNoiseStatus = true;
                    GlobalHelper.MicrophoneNoiseReductionType = (MicrophoneNoiseReductionType)mode;

                    _meetingAssistantService.GetNoiseSuppressionViewModel().UpdateMicrophoneNoiseStatus();

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: RegisterAINoiseCancelingModeChange, MicrophoneNoiseReductionType: {GlobalHelper.MicrophoneNoiseReductionType}");
                }
                else if (method == "register_spk_noise_canceling_mode_change")
                {
                    JsonElement jsonElem = WebViewService.GetDataFromResponse(response);

                    jsonElem = jsonElem.GetProperty("spk_noise_canceling_mode");
                    // A missing property or a non-boolean value throws here. The catch then
                    // returns false, and the view model is not refreshed.
                    GlobalHelper.IsSpeakerNoiseReduction = jsonElem.GetBoolean();
                    GlobalHelper.UpdateSpeakerNoiseStatus = true;

                    _meetingAssistantService.GetNoiseSuppressionViewModel().UpdateSpeakerNoiseStatus();

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: RegisterSpkNoiseCancelingModeChange, IsSpeakerNoiseReduction: {GlobalHelper.IsSpeakerNoiseReduction}");
                }
                else if (method == "register_center_portrait_change")
                {
                    JsonElement jsonElem = WebViewService.GetDataFromResponse(response);

                    jsonElem = jsonElem.GetProperty("center_portrait");
                    GlobalHelper.IsPortraitCenter = jsonElem.GetBoolean();
                    // Unlike the two noise-mode notifications, a portrait change sets a wait event
                    // and does not refresh a view model.
                    GlobalHelper.WaitPortraitCenter.Set();
                }
                else if (method == "get_enroll_train_data")
                {
                    // A failure code skips parsing completely. The web is told false and the event
                    // below is still set.
                    if (error_code == ControlCenterMethodDefine.MeetingAssistantErrorCode)
                    {
                        GlobalHelper.IsGetEnrollTrainDataSuccess = false;
                        VoiceprintRecordingViewModel.GetInstance().PostRegisterEnrollTrainDataToWeb(false);
                    }
                    else
                    {
                        JsonElement jsonElem = WebViewService.GetDataFromResponse(response);

                        jsonElem = jsonElem.GetProperty("result");
                        int result = jsonElem.GetInt32();
                        // Only a result of exactly 1 counts as success. Any other number is posted
                        // to the web as failure.
                        if (result == 1)
                        {
                            GlobalHelper.IsGetEnrollTrainDataSuccess = true;
                            VoiceprintRecordingViewModel.GetInstance().PostRegisterEnrollTrainDataToWeb(true);
                        }
                        else if (result != 1)
                        {
                            GlobalHelper.IsGetEnrollTrainDataSuccess = false;
                            VoiceprintRecordingViewModel.GetInstance().PostRegisterEnrollTrainDataToWeb(false);
                        }
                    }

                    // Set on both the error and the parsed paths, so a waiter is released
                    // whichever way the reply went.
                    GlobalHelper.WaitGetEnrollTrainDataReduction.Set();

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: kGetEnrollTrainData, set result: {GlobalHelper.IsGetEnrollTrainDataSuccess}");
                }
                else if (method == "set_start_enroll")
                {
                    // Each of the four values is read again from the response root. All four are
                    // forwarded together with error_code, so ShowProgress judges the outcome.
                    JsonElement jsonElem = WebViewService.GetDataFromResponse(response);

                    jsonElem = jsonElem.GetProperty("dw_progress");
                    int dw_progress = jsonElem.GetInt32();

                    jsonElem = WebViewService.GetDataFromResponse(response);
                    jsonElem = jsonElem.GetProperty("dw_result");
                    int dw_result = jsonElem.GetInt32();

                    jsonElem = WebViewService.GetDataFromResponse(response);
                    jsonElem = jsonElem.GetProperty("dw_noise");
                    int dw_noise = jsonElem.GetInt32();

                    jsonElem = WebViewService.GetDataFromResponse(response);
                    jsonElem = jsonElem.GetProperty("mic_result");
                    int mic_result = jsonElem.GetInt32();

                    VoiceprintRecordingViewModel.GetInstance().ShowProgress(dw_progress, dw_result, dw_noise, mic_result, error_code);
                }
                else if (method == "set_cancel_enroll")
                {
                    // Same pattern as the noise-mode setters: the flag comes from error_code, then
                    // the event releases the waiter.
                    if (error_code == ControlCenterMethodDefine.MeetingAssistantErrorCode)
                    {
                        GlobalHelper.IsSetCancelEnrollSuccess = false;
                    }
                    else
                    {
                        GlobalHelper.IsSetCancelEnrollSuccess = true;
                    }
                    GlobalHelper.WaitSetCancelEnrollReduction.Set();

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: kSetCancelEnroll, set result: {GlobalHelper.IsSetCancelEnrollSuccess}");
                }
                else if (method == "set_clear_enroll_train_data")
                {
                    if (error_code == ControlCenterMethodDefine.MeetingAssistantErrorCode)
                    {
                        GlobalHelper.IsSetClearEnrollTrainDataSuccess = false;
                    }
                    else
                    {
                        GlobalHelper.IsSetClearEnrollTrainDataSuccess = true;
                    }
                    GlobalHelper.WaitSetClearEnrollTrainDataReduction.Set();

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: kSetClearEnrollTrainData, set result: {GlobalHelper.IsSetClearEnrollTrainDataSuccess}");
                }
                else if (method == "get_microphone_status")
                {
                    JsonElement jsonElem = WebViewService.GetDataFromResponse(response);

                    jsonElem = jsonElem.GetProperty("mic_status");
                    int microphoneStatus = jsonElem.GetInt32();

                    jsonElem = WebViewService.GetDataFromResponse(response);
                    jsonElem = jsonElem.GetProperty("delay_time");
                    int delaytime = jsonElem.GetInt32();

                    // The status and delay time are passed straight to the view model, which
                    // decides how to react.
                    VoiceprintRecordingViewModel.GetInstance().CheckMicrophoneStatus(microphoneStatus, delaytime);

                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: kGetMicrophoneStatus, get microphoneStatus: {microphoneStatus}");
                }
                else
                {
                    // False tells the caller this service does not handle the method, so it can be
                    // routed elsewhere.
                    return false;
                }

                return true;
            }
            catch
            {
                // Parsing errors, such as a missing property or the wrong JSON kind, also return
                // false. On those paths any event a branch would have set stays unset.
                return false;
            }
        }

        /// <summary>
        /// Reads five properties from the settings reply into GlobalHelper and the shared result.
        /// If any of the first four is missing, the method throws before the result is filled or
        /// the semaphore is released, so the waiter times out with Success false.
        /// </summary>
        private void HandleGetMeetingAssistantSettings(string response)
        {
            JsonElement jsonElem = WebViewService.GetDataFromResponse(response);

            jsonElem = jsonElem.GetProperty("ai_noise_canceling_mode");
            GlobalHelper.MicrophoneNoiseReductionType = (MicrophoneNoiseReductionType)jsonElem.GetInt32();

            jsonElem = WebViewService.GetDataFromResponse(response);
            jsonElem = jsonElem.GetProperty("spk_noise_canceling_mode");
            GlobalHelper.IsSpeakerNoiseReduction = jsonElem.GetBoolean();

            jsonElem = WebViewService.GetDataFromResponse(response);
            jsonElem = jsonElem.GetProperty("center_portrait");
            GlobalHelper.IsPortraitCenter = jsonElem.GetBoolean();

            jsonElem = WebViewService.GetDataFromResponse(response);
            jsonElem = jsonElem.GetProperty("subtitle_transcription");
            GlobalHelper.IsSubtitleTranscription = jsonElem.GetBoolean();

            // IsNoiseReduction is derived, not read. Speaker reduction off with the microphone
            // mode Disable gives false. Any other microphone mode, or speaker reduction on, gives
            // true.
            if (GlobalHelper.IsSpeakerNoiseReduction || GlobalHelper.MicrophoneNoiseReductionType != MicrophoneNoiseReductionType.Disable)
            {
                GlobalHelper.IsNoiseReduction = true;
            }
            else
            {
                GlobalHelper.IsNoiseReduction = false;
            }

            // Success is set before the model is stored and before the semaphore is released.
            _mettingSetting.Success = true;
            jsonElem = WebViewService.GetDataFromResponse(response);
            jsonElem = jsonElem.GetProperty("model");
            _mettingSetting.ProductModel = jsonElem.ToString();
            // Releasing last lets the waiting request return with every GlobalHelper flag and both
            // result fields already filled.
            _getmettingSettingSem?.Release();

            LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: GetMeetingAssistantSettings, MicrophoneNoiseReductionType: {GlobalHelper.MicrophoneNoiseReductionType} , SpeakerNoiseReduction: {GlobalHelper.IsSpeakerNoiseReduction}, " +
                $"PortraitCenter: {GlobalHelper.IsPortraitCenter}, SubtitleTranscription: {GlobalHelper.IsSubtitleTranscription}, model: {_mettingSetting.ProductModel}");
        }
    }
}
