/*
 * Backs one noise-suppression microphone option. OpenItemFunc runs on the thread pool; for any
 * type other than SmartTrack, it just passes the type to the SendSetAINoiseCancelingRequest
 * callback. For SmartTrack, it first asks the meeting assistant service for voice enrollment data
 * over the messenger. It then blocks on a global wait handle until a reply sets the success flag.
 * On success it forwards the request; otherwise it sends a message asking the WebView to open the
 * voiceprint recording popup.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Reflection.Metadata;
using System.Text.Json;
using System.Threading.Tasks;

namespace PcControlCenter.ViewModels
{
    public partial class NsMicItemModel : ObservableObject
    {
        /// <summary>
        /// Decides which path OpenItemFunc takes, and is the value passed to the callback.
        /// </summary>
        public NsMicType MicType { get; set; }
        public NsItemType ItemType { get; set; }

        public string Title { get; set; }
        public string SubTitle { get; set; }

        bool _enabled = false;
        public bool Enabled
        {
            set { SetProperty(ref _enabled, value); }
            get { return _enabled; }
        }

        /// <summary>
        /// Starts true, so the item cannot be used until something clears the flag.
        /// </summary>
        bool _isDisabled = true;   // 屏蔽启用操作
        public bool IsDisabled { set { SetProperty(ref _isDisabled, value); } get { return _isDisabled; } }

        /// <summary>
        /// Supplied by the owner; when it is null, the request is silently skipped.
        /// </summary>
        public Action<NsMicType> SendSetAINoiseCancelingRequest;   // 发启设置的请求消息的通知

        /// <summary>
        /// The toolkit generates OpenItemFuncCommand from this method for binding.
        /// </summary>
        [RelayCommand]
        public void OpenItemFunc(object param)
        {
            // Runs off the caller's thread, because SetSmartTrack blocks on WaitOne.
            Task.Run(() =>
            {
                LogHelper.Debug(LogConsts.ControlCenter, $"NsMicItemModel, OpenItemFunc, type: {this.MicType}");
                if (this.MicType == NsMicType.SmartTrack)
                {
                    SetSmartTrack();
                }
                else
                {
                    this.SendSetAINoiseCancelingRequest?.Invoke(this.MicType);
                }
            });

        }

        /// <summary>
        /// Must not run on the UI thread, since it waits on a handle that is set only after the
        /// service replies.
        /// </summary>
        void SetSmartTrack()
        {
            /**
             * 智能跟踪提示：
             * 未读取录入数据时，显示提示文案，前端显示灰色不可点击事件
             * 如有录入数据，则可以后续操作
             **/

            var requestMicroVoice = new JsPcControlMessage()
            {
                Id = ControlCenterMethodDefine.PcControlQueryId,
                Method = "get_enroll_train_data"
            };
            // The request is serialized to JSON and carried as the message parameter.
            var eventMessageForMicroVoice = new CommonBusinessMessage()
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                Param = JsonSerializer.Serialize(requestMicroVoice)
            };
            // Sent on the CommonBusinessMessage token channel that the meeting assistant handler
            // listens on.
            WeakReferenceMessenger.Default.Send(eventMessageForMicroVoice, CommonBusinessMessage.MessageToke);

            // 从后台反馈的数据中读取录入状态并处理（属于异步操作）
            // 阻塞操作
            GlobalHelper.WaitGetEnrollTrainDataReduction.WaitOne();

            // The success flag is read only after the wait handle is signaled.
            LogHelper.Debug(LogConsts.ControlCenter, $"GlobalHelper.IsGetEnrollTrainDataSuccess,: {GlobalHelper.IsGetEnrollTrainDataSuccess}");

            if (GlobalHelper.IsGetEnrollTrainDataSuccess)
            {
                // IsDisabled is bound to the UI, so it is set through the dispatcher; the request
                // itself is sent from this worker thread.
                UIDispathHelper.TryEnqueue(() => { this.IsDisabled = true; });
                this.SendSetAINoiseCancelingRequest?.Invoke(this.MicType);
            }
            else
            {
                // 通知WebView打开面弹框
                var paramDic = new Dictionary<string, object>
                {
                    ["type"] = 1
                };
                // The popup parameters become a JSON string that is nested inside the outer JSON
                // message.
                var paramJson = JsonSerializer.Serialize(paramDic);

                var requestOpenPop = new JsPcControlMessage()
                {
                    Id = ControlCenterMethodDefine.PcControlQueryId,
                    Method = "voiceprint_recording_popup",
                    Params = paramJson,
                };
                var openPopCommonBusinessMessage = new CommonBusinessMessage()
                {
                    CurBusinessType = CommonBusinessMessage.BusinessType.HandleMeetingAssistantService,
                    Param = JsonSerializer.Serialize(requestOpenPop)
                };
                // No set request is sent on this path; the user is sent to recording instead.
                WeakReferenceMessenger.Default.Send(openPopCommonBusinessMessage, CommonBusinessMessage.MessageToke);
            }
        }
    }
}
