/*
 * Receives calls from the separate clipboard process over the pipe and turns them into native
 * wrapper calls, toasts, telemetry or app messages. Item actions pass a seq id and device id pair
 * to the ClrClipboardSyncWrapper singleton. Paste first checks the Wi-Fi radio unless the data is
 * local, showing the clipboard list runs on a thread-pool task, and opening settings posts a
 * message on the UI thread. The telemetry methods pass their string codes to OneTrackClipboard
 * unchanged.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using SolleRa;
using PcCSharpIPC.IPCDataProtocol;
using PcManagerSharedLib;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Services.UI.MainView.Interfaces;
using CommunityToolkit.Mvvm.Messaging;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Helper;
using SolleRa.CommonSpace;
using Microsoft.Extensions.DependencyInjection;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// 提供给剪贴板UI的服务端，包括删除条目、复制到外部存储、拉起历史窗口等接口方法
    /// </summary>
    internal class PcClipboardBusinessService : IPcClipboardBusinessService
    {
        #region 以下方法是剪贴板UI点击对应按钮之后发起的调用，主要用于驱动业务实现
        /// <summary>
        /// 剪贴板UI滑动条目之后点删除，调用Bussiness完成剪贴板本地及跨设备的条目删除
        /// </summary>
        /// <param name="seqId"></param>
        /// <param name="deviceId"></param>
        public void HandleDeleteItem(int seqId, string deviceId)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()?.Name ?? "");
            // The native wrapper takes a batch, so a single item is wrapped in a one-element list.
            List<ClipboardDeletePairWrapper> deleteList = new List<ClipboardDeletePairWrapper>();
            deleteList.Add(new ClipboardDeletePairWrapper(){seq_id = seqId,device_id = deviceId});
            ClrClipboardSyncWrapper.GetInstance().HandleDeleteList(deleteList);
        }

        /// <summary>
        /// 剪贴板UI点击跨端图标的异步方法，需要通过Task.run异步调用，防止卡顿
        /// </summary>
        /// <param name="open"></param>
        public void HandleShowClipboardList(bool open)
        {
            // The task is discarded, so the pipe caller gets control back without waiting for the
            // native call to finish.
            _ = Task.Run(() =>
            {
                LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}, open: {open}");
                ClrClipboardSyncWrapper.GetInstance().HandleShowClipboardList(open);
            });
        }

        /// <summary>
        /// 剪贴板UI点击条目复制图标，把本地剪贴板条目复制到跨端存储区
        /// </summary>
        /// <param name="seq_id"></param>
        /// <param name="device_id"></param>
        public void HandleStartCopy(int seq_id, string device_id)
        {
            LogHelper.Debug(GetType().Name,
                $"{MethodBase.GetCurrentMethod().Name}, seq_id: {seq_id}, device_id: {device_id}");
            ClrClipboardSyncWrapper.GetInstance().HandleStartCopy(seq_id, device_id);
        }

        /// <summary>
        /// 剪贴板UI点击跨端条目，启动粘贴拷贝到本地剪贴板
        /// </summary>
        /// <param name="seq_id"></param>
        /// <param name="device_id"></param>
        public void HandleStartPaste(int seq_id, string device_id,bool is_local_data)
        {
            // Radio state is read on every paste request, not cached.
            var isOpenWifi = HwRadioWrapper.GetInstance().GetRadioState(HWRadioTypeWrapper.RADIO_TYPE_WIFI);
            LogHelper.Debug(GetType().Name,
                $"{MethodBase.GetCurrentMethod().Name}, seq_id: {seq_id}, device_id: {device_id}, is_local_data:{is_local_data}, wifi_opened: {isOpenWifi}");

            // 内部存储允许粘贴，跨端粘贴时检查WiFi开关状态
            if (isOpenWifi | is_local_data)
            {
                // Reached when Wi-Fi is on or the item is stored locally. For example, a remote
                // item with Wi-Fi off goes to the else branch instead.
                ClrClipboardSyncWrapper.GetInstance().HandleStartPaste(seq_id, device_id);
            }
            else
            {
                // The paste is not started here; the toast only offers to turn WLAN on.
                var notifyService = IocHelper.Services.GetService<INotifyToastUIService>();
                var toastModel = notifyService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                string title = ResourcesHelper.Resources("OpenWlan");
                string description = ResourcesHelper.Resources("EnsureOpenWlan");
                string leftBtnContent = ResourcesHelper.Resources("Common_Cancel");
                string rightBtnContent = ResourcesHelper.Resources("EnsureTxt");

                toastModel.SetToastMain(title, description, null, Microsoft.UI.Xaml.VerticalAlignment.Center);
                // No action is attached to the cancel button; confirming calls HandleRepairHWRadio
                // on the radio wrapper.
                toastModel.SetToastButton(leftBtnContent, rightBtnContent, null, () =>
                {
                    HwRadioWrapper.GetInstance().HandleRepairHWRadio();
                });
                notifyService.ShowCommonToast(toastModel);
            }
        }
        #endregion

        #region 以下方法用于上报埋点信息
        /// <summary>
        /// （埋点接口）用户点击GUI条目
        /// </summary>
        /// <param name="peerDeviceType">设备类型：0：电脑，1：平板，2：手机</param>
        /// <param name="dataContentType">内容类型：0：文字，1：图片，2：文件，3：富文本，4：网址，5：代码片段，6：文件集合</param>
        /// <param name="clickContent">点击内容：0：导引中的置顶文字，1：导引中的答题标题</param>
        public void HandleItemClick(string peerDeviceType, string dataContentType, string clickContent = null)
        {
            // The codes are forwarded as given, with no checking of their values.
            Singleton<OneTrackClipboard>.Instance.OnPageClick(peerDeviceType, dataContentType, clickContent);
        }
        
        /// <summary>
        /// 上报用户直接粘贴率和跨端粘贴率
        /// </summary>
        /// <param name="pasteList">粘贴方式 1：跨设备粘贴，2：平板直接粘贴，3：手机直接粘贴，4：电脑直接粘贴</param>
        public void HandlePageLeave(string pasteList)
        {
            Singleton<OneTrackClipboard>.Instance.OnPageLeave(pasteList);
        }
        
        #endregion

        public void HandleOpenRemoteUrl(int seq_id, string device_id)
        {
            ClrClipboardSyncWrapper.GetInstance().HandleOpenRemoteUrl(seq_id, device_id);
        }

        public void HandleOpenClientSettings()
        {
            // Posted to the UI dispatcher because the message drives page navigation. Only
            // recipients registered on MessageToke receive it.
            UIDispathHelper.TryEnqueue(() =>
            {
                var settingMsg = new CommonBusinessMessage()
                {
                    CurBusinessType = CommonBusinessMessage.BusinessType.OpenClipboardSettingPage
                };
                WeakReferenceMessenger.Default.Send(settingMsg, CommonBusinessMessage.MessageToke);
            });
        }
    }
}
