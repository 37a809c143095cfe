/*
 * Handles the meeting-assistant functions: noise reduction, portrait centering, subtitle
 * transcription and power notifications. Noise reduction shows its sub-panel, then fills one
 * shared NoiseSuppressionViewModel from global settings on the UI thread.
 * GetNoiseSuppressionViewModel returns that same instance. Portrait centering publishes a request
 * to the host through the weak-reference messenger and waits on a shared signal before updating
 * the function button. Subtitle start and stop run on the thread pool, and power events pass
 * straight to the subtitle module.
 */
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using SubtitleTranscription;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class MeetingAssistantService : IMeetingAssistantService
    {
        /// <summary>
        /// Resolved once, when the service is constructed, from the IoC container.
        /// </summary>
        private IMainControlService _mainControlService = IocHelper.Services.GetService<IMainControlService>() as IMainControlService;
        private NoiseSuppressionViewModel _noiseSuppressionViewModel = new NoiseSuppressionViewModel();

        void IMeetingAssistantService.OpenNoiseReduction(bool open)
        {
            // The open flag is only logged; the panel is shown and initialized either way.
            LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}, open: {open}");
            _mainControlService.ShowSubPanel(EnumDefinition.SubViewType.NoiseSuppression, null);
            string _curdevmodelname = PcManagerSharedLib.GlobalHelper.GetInstance().PcModel;
            // SmartTrack is enabled only for PC models listed in GlobalConsts.SmartTrack_Support.
            if (GlobalConsts.SmartTrack_Support.Contains(_curdevmodelname))
            {
                _noiseSuppressionViewModel.SetSmartTrack();
            }
            InitNoiseSuppressionView();
        }

        void IMeetingAssistantService.OpenPortraitCenter(bool open)
        {
            // Runs on the thread pool because WaitOne blocks until GlobalHelper.WaitPortraitCenter
            // is signaled elsewhere. There is no timeout, so an opening request leaves the button
            // in its opening state until that signal arrives. The request is posted before the
            // wait starts.
            Task.Run(() =>
            {
                PostToPcManager(open, "set_center_portrait");
                if (open)
                {
                    _mainControlService.SetFunctionButtonOpening(EnumDefinition.FunctionType.PortraitCenter);
                    GlobalHelper.WaitPortraitCenter.WaitOne();
                    _mainControlService.SetFunctionButtonOpened(EnumDefinition.FunctionType.PortraitCenter);
                }
                else
                {
                    GlobalHelper.WaitPortraitCenter.WaitOne();
                    _mainControlService.SetFunctionButtonClosed(EnumDefinition.FunctionType.PortraitCenter);
                }
            });
        }

        void IMeetingAssistantService.OpenSubtitleTranscription(bool open)
        {
            Task.Run(() =>
            {
                if (open)
                {
                    SubtitleTransMain.StartSubtitle();
                }
                else
                {
                    SubtitleTransMain.StopSubtitle();
                }
            });
        }

        void IMeetingAssistantService.NotifyPowerEvent(bool suspendOrResume)
        {
            // true means suspend and false means resume, matching the values CommonWrapperService
            // passes from its power callbacks.
            SubtitleTransMain.NotifyPowerSuspend(suspendOrResume);
        }

        private void PostToPcManager(bool open, string method)
        {
            // Params is {"on": open}, for example {"on":true} when opening.
            string json = JsonSerializer.Serialize(new Dictionary<string, object>()
            {
                { "on", open },
            });

            // 构造消息体
            var msg = new JsPcControlMessage
            {
                Id = ControlCenterMethodDefine.PcControlQueryId,
                Method = method,
                Params = json
            };

            // 序列化msg
            var comamssage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                Param = JsonSerializer.Serialize(msg)
            };

            // 发送消息
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(comamssage, CommonBusinessMessage.MessageToke);
        }

        private void InitNoiseSuppressionView()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                // Speaker state and mic subtitle are refreshed first. The switch then sets the mic
                // toggle and item list from MicrophoneNoiseReductionType, and any value not listed
                // leaves them as they were.
                _noiseSuppressionViewModel.NsSpeakerIsOn = GlobalHelper.IsSpeakerNoiseReduction;
                _noiseSuppressionViewModel.SetMicSubtitle();
                LogHelper.Debug(LogConsts.ControlCenter, $"InitNoiseSuppressionView, MicrophoneNoiseReductionType: {GlobalHelper.MicrophoneNoiseReductionType}");
                switch (GlobalHelper.MicrophoneNoiseReductionType)
                {
                    //关闭
                    case MicrophoneNoiseReductionType.Disable:
                        _noiseSuppressionViewModel.MicNsIsOn = false;
                        _noiseSuppressionViewModel.MicItemListVisibility = false;
                        break;
                    case MicrophoneNoiseReductionType.SingleVoiceNoiseReduction:
                        // The Single, Multi and AI cases set IsNotUiSetMicrophoneNoise before
                        // selecting their item; the Disable and External cases don't set it.
                        GlobalHelper.IsNotUiSetMicrophoneNoise = true;
                        _noiseSuppressionViewModel.UpdateMicItemList(NsMicType.Single, true);
                        _noiseSuppressionViewModel.MicNsIsOn = true;
                        _noiseSuppressionViewModel.MicItemListVisibility = true;
                        break;
                    case MicrophoneNoiseReductionType.MultiPersonNoiseReduction:
                        GlobalHelper.IsNotUiSetMicrophoneNoise = true;
                        _noiseSuppressionViewModel.UpdateMicItemList(NsMicType.Multi, true);
                        _noiseSuppressionViewModel.MicNsIsOn = true;
                        _noiseSuppressionViewModel.MicItemListVisibility = true;
                        break;
                    //智能跟踪麦克风降噪
                    case MicrophoneNoiseReductionType.AiNoiseReduction:
                        GlobalHelper.IsNotUiSetMicrophoneNoise = true;
                        _noiseSuppressionViewModel.UpdateMicItemList(NsMicType.SmartTrack, true);
                        _noiseSuppressionViewModel.MicNsIsOn = true;
                        _noiseSuppressionViewModel.MicItemListVisibility = true;
                        break;
                    case MicrophoneNoiseReductionType.ExternalMicrophoneNoiseReduction:
                        // An external microphone keeps noise reduction on but hides the item list
                        // and selects no item.
                        _noiseSuppressionViewModel.MicNsIsOn = true;
                        _noiseSuppressionViewModel.MicItemListVisibility = false;
                        break;
                }
            });
        }

        public NoiseSuppressionViewModel GetNoiseSuppressionViewModel()
        {
            return _noiseSuppressionViewModel;
        }
    }
}
