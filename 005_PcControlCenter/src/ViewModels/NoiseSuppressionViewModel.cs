/*
 * Backs the noise-suppression panel: it holds the microphone and speaker switch states and the
 * list of microphone mode items, and turns user toggles into "set_ai_noise_canceling_mode" or
 * "set_spk_noise_canceling_mode" requests sent over WeakReferenceMessenger. Toggle methods run on
 * a worker task, block on a GlobalHelper wait handle until a result is signalled, then read
 * GlobalHelper success flags and update bound properties through UIDispathHelper. GlobalHelper is
 * the shared state: the current microphone reduction type, the speaker flag and the combined
 * noise-reduction flag. After each change CheckIsCloseNoiseStatus recomputes the combined flag and
 * opens or closes the main noise-reduction function button.
 */
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Text.Json.Nodes;
using PcControlCenter.EventMessage;
using CommunityToolkit.Mvvm.Messaging;
using Windows.UI.Notifications;
using System.Text.Json.Serialization;
using Microsoft.UI.Dispatching;
using System.Runtime.Serialization.Json;


namespace PcControlCenter.ViewModels
{
    public class NoiseSuppressionViewModel: ObservableObject
    {
        /// <summary>
        /// Last toast shown for a failed setting, kept so a second failure does not stack another
        /// toast while this one is still visible.
        /// </summary>
        private IToastModel? _noise_setting_model;
        private INotifyToastUIService? _uiService;
        /// <summary>
        /// Holds Single and Multi from construction, plus SmartTrack once SetSmartTrack adds it;
        /// items are matched by MicType, not by position.
        /// </summary>
        private ObservableCollection<NsMicItemModel> _micItemList;
        public ObservableCollection<NsMicItemModel> MicItemList { get => _micItemList; private set => SetProperty(ref _micItemList, value); }

        private bool _micNsIsOn;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged, unlike the
        /// SetProperty-based properties.
        /// </summary>
        public bool MicNsIsOn {
            get
            { 
                return _micNsIsOn;
            }
            set
            {
                _micNsIsOn = value;
                OnPropertyChanged(nameof(MicNsIsOn));
            }
        }
        private bool _micItemListVisibility;
        public bool MicItemListVisibility { get => _micItemListVisibility; set => SetProperty(ref _micItemListVisibility, value); }

        private bool _nsSpeakerIsOn;
        /// <summary>
        /// Same unconditional change notification as MicNsIsOn.
        /// </summary>
        public bool NsSpeakerIsOn {
            get {
                return _nsSpeakerIsOn;
            }
            set
            {
                _nsSpeakerIsOn = value;
                OnPropertyChanged(nameof(NsSpeakerIsOn));
            }
        }

        private string _nsMicSubtitle = "";
        public string NsMicSubtitle { get => _nsMicSubtitle; set => SetProperty(ref _nsMicSubtitle, value); }
        /// <summary>
        /// 61 is the default height; SetMicSubtitle switches between 61 and 93.
        /// </summary>
        private int _nsMicSubtitleHeight = 61;
        public int NsMicSubtitleHeight { get => _nsMicSubtitleHeight; set => SetProperty(ref _nsMicSubtitleHeight, value); }

        public NoiseSuppressionViewModel() 
        {
            // Builds the item list before the toast service is resolved, so MicItemList is never
            // null once the view model exists.
            AssignList();
            _uiService = IocHelper.Services.GetService<INotifyToastUIService>();
        }

        /// <summary>
        /// Keeps at most one item enabled after an enable. An external microphone while mic
        /// suppression is on disables every item and hides the list. Otherwise only the matching
        /// item is set. For example, Multi with enable=true enables Multi and disables Single and
        /// any SmartTrack. Disabling one item leaves the others as they are. A type with no
        /// matching item changes nothing.
        /// </summary>
        public void UpdateMicItemList(NsMicType type, bool enable)
        {
            LogHelper.Debug(LogConsts.ControlCenter, $"---UpdateMicItemList, type: {type}, enable: {enable}");
            if (type == NsMicType.External && _micNsIsOn == true)
            {
                foreach (var Item in MicItemList)
                {
                    Item.Enabled = false;
                }
                MicItemListVisibility = false;
            }
            else
            {
                    var micItem = MicItemList.Where(d => d.MicType == type).FirstOrDefault();
                    if (micItem != null)
                    {
                        micItem.Enabled = enable;
                        if (enable == true)
                        {
                            // ToList takes a snapshot before the items are changed inside the
                            // loop.
                            foreach (var item in MicItemList.Where(d => d.MicType != type).ToList())
                            {
                                item.Enabled = !enable;
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Returns at once; the request, the blocking wait and the result handling all run on a
        /// pool thread.
        /// </summary>
        public void MicrophoneNoiseToggle(bool is_on)
        {
            Task.Run(() =>
            {
                // 设置麦克风降噪
                LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: MicrophoneNoiseToggle, GlobalHelper.MicrophoneNoiseReductionType: {GlobalHelper.MicrophoneNoiseReductionType}");
                var set_ai_noise_canceling_mode_params = new Dictionary<string, object>();
                // On sends mode 2 and off sends mode 0; the per-item mode is sent separately by
                // SendSetAINoiseCancelingRequest.
                if (is_on == true)
                {
                    set_ai_noise_canceling_mode_params["mode"] = 2;
                }
                else
                {
                    set_ai_noise_canceling_mode_params["mode"] = 0;
                }
                LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: MicrophoneNoiseToggle, setting param: {set_ai_noise_canceling_mode_params["mode"]}");
                string set_ai_noise_canceling_mode_paramsString = System.Text.Json.JsonSerializer.Serialize(set_ai_noise_canceling_mode_params);

                // Params holds the already-serialized parameter JSON, so the outer message carries
                // it as a string nested inside the outer JSON.
                var pcControlMessage = new JsPcControlMessage
                {
                    Id = ControlCenterMethodDefine.PcControlQueryId,
                    Method = "set_ai_noise_canceling_mode",
                    Params = set_ai_noise_canceling_mode_paramsString
                };
                var pcControlMessageString = System.Text.Json.JsonSerializer.Serialize(pcControlMessage);
                var businessMessage = new CommonBusinessMessage
                {
                    CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                    Param = pcControlMessageString,
                };
                WeakReferenceMessenger.Default.Send(businessMessage, CommonBusinessMessage.MessageToke);

                // Blocks this worker thread until the shared handle is signalled; if no result
                // ever arrives, the task waits forever and the UI is not updated.
                GlobalHelper.WaitMicrophoneNoiseReduction.WaitOne();
                HandleSetMicrophoneNoiseResult();
            });
        }

        /// <summary>
        /// Works out the outcome from the stored type, not from the requested is_on. On failure the
        /// type is unchanged, so the UI is rolled back to it. On success the type is flipped:
        /// Disable becomes SingleVoiceNoiseReduction with Single enabled, and any other type
        /// becomes Disable.
        /// </summary>
        private void HandleSetMicrophoneNoiseResult()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                if (GlobalHelper.IsSetMicrophoneNoiseSuccess == false)
                {
                    if (GlobalHelper.MicrophoneNoiseReductionType != MicrophoneNoiseReductionType.Disable)
                    {
                        MicNsIsOn = true;
                        MicItemListVisibility = true;
                        // The cast keeps the numeric value, so MicrophoneNoiseReductionType and
                        // NsMicType values must line up one-to-one.
                        UpdateMicItemList((NsMicType)GlobalHelper.MicrophoneNoiseReductionType, true);
                    }
                    else
                    {
                        MicNsIsOn = false;
                        MicItemListVisibility = false;
                    }
                    ShowNoiseReductionSettingFailDialog();
                }
                else
                {
                    if (GlobalHelper.MicrophoneNoiseReductionType == MicrophoneNoiseReductionType.Disable)
                    {
                        MicItemListVisibility = true;
                        UpdateMicItemList(NsMicType.Single, true);
                        GlobalHelper.MicrophoneNoiseReductionType = MicrophoneNoiseReductionType.SingleVoiceNoiseReduction;
                    }
                    else
                    {
                        MicItemListVisibility = false;
                        GlobalHelper.MicrophoneNoiseReductionType = MicrophoneNoiseReductionType.Disable;

                    }
                }
                // Runs after the stored type has been updated, so the function button reflects the
                // final state.
                CheckIsCloseNoiseStatus();
                LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: MicrophoneNoiseToggle, finnally param: {GlobalHelper.MicrophoneNoiseReductionType}");
            });
        }

        /// <summary>
        /// Uses the same request, wait and result pattern as MicrophoneNoiseToggle, with an "on"
        /// boolean parameter in place of a mode.
        /// </summary>
        public void SpeakerNoiseToggle(bool is_on) {
            Task.Run(() =>
            {
                // 设置扬声器降噪
                var set_ai_noise_canceling_mode_params = new Dictionary<string, object>();
                set_ai_noise_canceling_mode_params["on"] = is_on;

                string set_ai_noise_canceling_mode_paramsString = System.Text.Json.JsonSerializer.Serialize(set_ai_noise_canceling_mode_params);

                var pcControlMessage = new JsPcControlMessage
                {
                    Id = ControlCenterMethodDefine.PcControlQueryId,
                    Method = "set_spk_noise_canceling_mode",
                    Params = set_ai_noise_canceling_mode_paramsString
                };
                var pcControlMessageString = System.Text.Json.JsonSerializer.Serialize(pcControlMessage);

                var businessMessage = new CommonBusinessMessage
                {
                    CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                    Param = pcControlMessageString,
                };
                WeakReferenceMessenger.Default.Send(businessMessage, CommonBusinessMessage.MessageToke);
                // Blocks until the speaker result handle is signalled.
                GlobalHelper.WaitSpeakerNoiseReduction.WaitOne();
                if (GlobalHelper.IsSetSpeakerNoiseSuccess == false)
                {
                    // On failure the switch is reset from the stored flag, which still holds the
                    // previous state because only success writes it.
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        NsSpeakerIsOn = GlobalHelper.IsSpeakerNoiseReduction;
                    });
                    ShowNoiseReductionSettingFailDialog();
                }
                else
                {
                    // Written from the worker thread, so the stored flag is set before
                    // CheckIsCloseNoiseStatus reads it on the next line.
                    GlobalHelper.IsSpeakerNoiseReduction = is_on;
                }    
                CheckIsCloseNoiseStatus();
            });
        }

        /// <summary>
        /// Refreshes the microphone section from GlobalHelper without sending any request,
        /// marshalled to the UI thread.
        /// </summary>
        public void UpdateMicrophoneNoiseStatus()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                SetMicSubtitle();
                CheckIsCloseNoiseStatus();
                if (GlobalHelper.MicrophoneNoiseReductionType != MicrophoneNoiseReductionType.Disable)
                {
                    MicNsIsOn = true;
                    MicItemListVisibility = true;
                    // Enabling the item for the stored type disables the others, so exactly that
                    // mode appears selected.
                    UpdateMicItemList((NsMicType)GlobalHelper.MicrophoneNoiseReductionType, true);
                }
                else
                {
                    MicNsIsOn = false;
                    MicItemListVisibility = false;
                }
            });
        }

        /// <summary>
        /// Copies the stored speaker flag to the switch on the UI thread; sends no request.
        /// </summary>
        public void UpdateSpeakerNoiseStatus()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                NsSpeakerIsOn = GlobalHelper.IsSpeakerNoiseReduction;
            });
        }

        private void AssignList()
        {
            MicItemList = new();
            var itemList = new List<NsMicType>();
            itemList.Add(NsMicType.Single);
            itemList.Add(NsMicType.Multi);
            // The counter is bumped before each add, so Single gets index 1 and Multi index 2,
            // choosing the resource keys NsMicItem1Title and NsMicItem2Title.
            var i = 0;
            itemList.ForEach((NsMicType itemType) =>
            {
                i += 1;
                MicItemListAdd(itemType, i);
            });
        }


        /// <summary>
        /// Index i selects the item's localized title and subtitle. The item also gets
        /// SendSetAINoiseCancelingRequest as its callback, so selecting it sends that item's mode
        /// directly.
        /// </summary>
        private void MicItemListAdd(NsMicType itemType, int i)
        {
            var tmp = new NsMicItemModel();
            tmp.MicType = itemType;
            tmp.Title = ResourcesHelper.Resources($"NsMicItem{i}Title");
            tmp.SubTitle = ResourcesHelper.Resources($"NsMicItem{i}SubTitle");
            tmp.SendSetAINoiseCancelingRequest = SendSetAINoiseCancelingRequest;
            // Single and SmartTrack use the single-line layout; every other type, Multi here, uses
            // the double-line layout.
            if (tmp.MicType == NsMicType.Single || tmp.MicType == NsMicType.SmartTrack)
            {
                tmp.ItemType = NsItemType.SingleLine;

            }
            else
            {
                tmp.ItemType = NsItemType.DoubleLine;
            }
            MicItemList.Add(tmp);
        }

        public void SetSmartTrack()
        {
            // The count check makes repeated calls harmless: SmartTrack is added once, with index
            // 3, only while the list still holds just the two base items.
            if(MicItemList.Count == 2)
            {
                MicItemListAdd(NsMicType.SmartTrack, 3);
            }
        }
        private void ShowNoiseReductionSettingFailDialog()
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                // Skips the toast if the previous failure toast is still on screen, so repeated
                // failures show one toast.
                if(_uiService.IsToastVisible(_noise_setting_model) == false)
                {
                    var icon = new Uri("ms-appx:///PcControlCenter/Assets/toast/warning_orange.svg");
                    var title = ResourcesHelper.Resources("NoiseReductionSettingTitle");
                    var message = ResourcesHelper.Resources("NoiseReductionSettingContent");
                    _noise_setting_model = _uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    _noise_setting_model.SetToastMain(title, message, icon, Microsoft.UI.Xaml.VerticalAlignment.Center);
                    // Sets a timeout of 5 on the toast.
                    _noise_setting_model.SetToastTimeout(5);
                    _uiService.ShowCommonToast(_noise_setting_model);
                }       
            });
        }

        public void SetMicSubtitle()
        {
            // The external-microphone subtitle gets the taller 93 height; every other type uses
            // the default text at 61.
            if (GlobalHelper.MicrophoneNoiseReductionType == MicrophoneNoiseReductionType.ExternalMicrophoneNoiseReduction)
            {
                NsMicSubtitleHeight = 93;
                NsMicSubtitle = ResourcesHelper.Resources("ExternalMicSubtitle");
            }
            else
            {
                NsMicSubtitleHeight = 61;
                NsMicSubtitle = ResourcesHelper.Resources("NsMicSubtitle");
            }
        }

        /// <summary>
        /// The combined flag is off only when both parts are off. For example, mic Disable with
        /// speaker on still leaves the flag true and the button opened. It can be called from a
        /// worker thread, so only the button update is queued to the UI thread.
        /// </summary>
        private void CheckIsCloseNoiseStatus()
        {
            if (GlobalHelper.MicrophoneNoiseReductionType == MicrophoneNoiseReductionType.Disable && GlobalHelper.IsSpeakerNoiseReduction == false)
            {
                GlobalHelper.IsNoiseReduction = false;
                UIDispathHelper.TryEnqueue(() =>
                {
                    IocHelper.Services.GetService<IMainControlService>()!.SetFunctionButtonClosed(EnumDefinition.FunctionType.NoiseReduction);
                });
            }
            else
            {
                GlobalHelper.IsNoiseReduction = true;
                UIDispathHelper.TryEnqueue(() =>
                {
                    IocHelper.Services.GetService<IMainControlService>()!.SetFunctionButtonOpened(EnumDefinition.FunctionType.NoiseReduction);
                });
            }
        }


        /// <summary>
        /// Called by a list item when it is selected. Unlike the toggles, it does not wait for a
        /// result and shows no failure toast.
        /// </summary>
        public void SendSetAINoiseCancelingRequest(NsMicType MicType)
        {
            var set_ai_noise_canceling_mode_params = new Dictionary<string, object>();
            // The enum is stored as an object; System.Text.Json writes enums as their numeric
            // value by default, so "mode" carries the number.
            set_ai_noise_canceling_mode_params["mode"] = MicType;

            string set_ai_noise_canceling_mode_paramsString = System.Text.Json.JsonSerializer.Serialize(set_ai_noise_canceling_mode_params);

            var pcControlMessage = new JsPcControlMessage
            {
                Id = ControlCenterMethodDefine.PcControlQueryId,
                Method = "set_ai_noise_canceling_mode",
                Params = set_ai_noise_canceling_mode_paramsString
            };
            var pcControlMessageString = System.Text.Json.JsonSerializer.Serialize(pcControlMessage);
            var businessMessage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                Param = pcControlMessageString,
            };
            WeakReferenceMessenger.Default.Send(businessMessage, CommonBusinessMessage.MessageToke);
            // Records the chosen type right away, before any reply, through the same numeric
            // correspondence between the two enums.
            GlobalHelper.MicrophoneNoiseReductionType = (MicrophoneNoiseReductionType)(int)MicType;
        }
    }
}
