/*
 * Turns NFC file-share callbacks from the native business wrapper into toast notifications, doing
 * all the work on the UI dispatcher. Init resolves the toast service, registers this object with
 * the wrapper, and must run first. A share runs through three toasts. An arrival toast offers
 * accept or ignore. A progress toast is created on start and updated by progress callbacks. A 5
 * second result toast follows for success, failure or cancel, and each of these first closes the
 * progress toast. toast_model and progress_toast_model hold the latest models. file_count_ carries
 * the file count from arrival or start to the success text. current_window_ records the last toast
 * kind so the wrapper can withdraw the arrival prompt.
 */
using System;
using SolleRa;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    internal class NFCShareService : INFCShareService, NFCShareUICLRWrapper
    {
        /// <summary>
        /// Records which callback produced the most recent toast; only the arrival value is ever
        /// tested, in HandleCloseToReceiveWindow.
        /// </summary>
        private enum NfcShareWindowType
        {
            OnNFCShareArrivedWindow,
            OnNFCShareCanceledWindow,
            OnNFCShareFailedWindow,
            OnNFCShareStartedWindow,
            OnNFCShareSucceededWindow,
        }

        /// <summary>
        /// The most recent arrival, cancel, failure or success toast; each of those callbacks
        /// overwrites it.
        /// </summary>
        private IToastModel toast_model = null!;

        /// <summary>
        /// Assigned only in OnNFCShareStarted and null until then. The progress, failure, cancel
        /// and success callbacks all pass it to the toast service.
        /// </summary>
        private IToastModel progress_toast_model = null!;

        private INotifyToastUIService notify_toast_ui_service = null!;

        /// <summary>
        /// Set on arrival, and on start only when auto_start is true. For example, an arrival of 3
        /// files followed by a start with auto_start false still reports 3 on success.
        /// </summary>
        private int file_count_ = 0;

        private NfcShareWindowType current_window_;

        void IBaseUIService.Init()
        {
            // Resolved before registering, because the wrapper can call back as soon as it holds
            // this object.
            notify_toast_ui_service = IocHelper.Services.GetService<INotifyToastUIService>()!;

            NFCShareBusinessCLRWrapper.GetInstance().SetNFCShareUICLRWrapperPtr(this);
        }

        /// <summary>
        /// The prompt title runs together the device name, the SendToYou text, the count and the
        /// FileCount text.
        /// </summary>
        void NFCShareUICLRWrapper.OnNFCShareArrived(int count, UInt16 device_id, string device_name)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                current_window_ = NfcShareWindowType.OnNFCShareArrivedWindow;

                LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodBase.GetCurrentMethod()!.Name}, count: {count}, device_id: {device_id}, device_name: {device_name}");

                //保存文件传输数量
                file_count_ = count;

                //图标
                var logo_uri = new Uri($"ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");

                //主要内容
                var title = device_name + ResourcesHelper.Resources("SendToYou/Text") + count + ResourcesHelper.Resources("FileCount/Text");

                //按钮
                string vLeftText = ResourcesHelper.Resources("Ignore/Text");
                string vRightText = ResourcesHelper.Resources("Accept/Text");

                // Ignore rejects the transfer. The same action is also passed as the third action
                // to SetToastButton, so that path rejects too.
                Action mNoButtonAction = () =>
                {
                    NFCShareBusinessCLRWrapper.GetInstance().HandleRejectTouchFiles();
                };

                // Accept tells the wrapper to receive the files.
                Action mYesButtonAction = () =>
                {
                    NFCShareBusinessCLRWrapper.GetInstance().HandleReceiveTouchFiles();
                };

                toast_model = notify_toast_ui_service.GenerateToastModel(NotifyToastType.CommonNotifyType);
                toast_model.SetToastMain(title, null, logo_uri);
                toast_model.SetToastButton(vLeftText, vRightText, mNoButtonAction, mYesButtonAction, mNoButtonAction);
                toast_model.SetToastTimeout(30);
                notify_toast_ui_service.ShowCommonToast(toast_model);
            }));
        }

        void NFCShareUICLRWrapper.OnNFCShareCanceled(UInt16 device_id, string device_name)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                // Once this changes from the arrival value, HandleCloseToReceiveWindow no longer
                // closes toast_model.
                current_window_ = NfcShareWindowType.OnNFCShareCanceledWindow;

                // The progress toast is closed first so it does not stay behind the cancel toast.
                notify_toast_ui_service.CloseToast(progress_toast_model);

                LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodBase.GetCurrentMethod()!.Name}, device_id: {device_id}, device_name: {device_name}");

                var logo_uri = new Uri($"ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");

                //主要内容
                var title = ResourcesHelper.Resources("CanceledReceive/Text");

                toast_model = notify_toast_ui_service.GenerateToastModel(NotifyToastType.CommonNotifyType);
                toast_model.SetToastMain(title, null, logo_uri);

                // Informational only: the toast has no buttons and is closed by a 5 second
                // timeout.
                toast_model.SetToastTimeout(5);
                notify_toast_ui_service.ShowCommonToast(toast_model);
            }));
        }

        void NFCShareUICLRWrapper.OnNFCShareFailed(UInt16 device_id, string device_name)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                current_window_ = NfcShareWindowType.OnNFCShareFailedWindow;

                // Same order as the cancel path: the progress toast is closed before the failure
                // toast is shown.
                notify_toast_ui_service.CloseToast(progress_toast_model);

                LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodBase.GetCurrentMethod()!.Name}, device_id: {device_id}, device_name: {device_name}");

                var logo_uri = new Uri($"ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");

                //主要内容
                var title = ResourcesHelper.Resources("TransferError/Text");

                toast_model = notify_toast_ui_service.GenerateToastModel(NotifyToastType.CommonNotifyType);
                toast_model.SetToastMain(title, null, logo_uri);

                toast_model.SetToastTimeout(5);
                notify_toast_ui_service.ShowCommonToast(toast_model);
            }));
        }

        /// <summary>
        /// Only updates bound properties of progress_toast_model; it never creates a toast itself.
        /// </summary>
        void NFCShareUICLRWrapper.OnNFCShareProgressUpdated(UInt64 current_progress, UInt64 total_progress)
        {

            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodBase.GetCurrentMethod()!.Name}, current_progress: {current_progress}, total_progress: {total_progress}");

                // A zero total skips the update, which also keeps the bar calculation below from
                // dividing by zero.
                if (total_progress > 0)
                {
                    //传输进度、文件大小
                    string unit = "MB";
                    double curValueDouble = 0.0;
                    double totalValueDouble = 0.0;
                    // The unit is chosen from the total, and both values are divided by the same
                    // power of 1024 so they share it. A total of 5,242,880 bytes is at least
                    // 1024*1024 and below 1024*1024*1024, so the unit is MB: the total shows as 5
                    // and a current of 2,621,440 as 2.5.
                    if (total_progress < 1024)
                    {
                        unit = "B";
                        curValueDouble = current_progress;
                        totalValueDouble = total_progress;
                    }
                    else if (total_progress < 1024 * 1024)
                    {
                        unit = "KB";
                        curValueDouble = (double)current_progress / 1024;
                        totalValueDouble = (double)total_progress / 1024;
                    }
                    else if (total_progress < 1024 * 1024 * 1024)
                    {
                        unit = "MB";
                        curValueDouble = (double)current_progress / 1024 / 1024;
                        totalValueDouble = (double)total_progress / 1024 / 1024;
                    }
                    else
                    {
                        unit = "GB";
                        curValueDouble = (double)current_progress / 1024 / 1024 / 1024;
                        totalValueDouble = (double)total_progress / 1024 / 1024 / 1024;
                    }

                    // Both values are rounded to two decimal places before display.
                    notify_toast_ui_service.UpdatePropertyValue(progress_toast_model, "ProgressCurValue", Math.Round(curValueDouble, 2));
                    notify_toast_ui_service.UpdatePropertyValue(progress_toast_model, "ProgressTotalValue", Math.Round(totalValueDouble, 2));
                    notify_toast_ui_service.UpdatePropertyValue(progress_toast_model, "ProgressUnit", unit);
                    // An integer percentage computed in UInt64 and truncated; 2,621,440 * 100 /
                    // 5,242,880 gives 50.
                    notify_toast_ui_service.UpdatePropertyValue(progress_toast_model, "ProgressBarValue", current_progress * 100 / total_progress);
                }
            }));
        }

        void NFCShareUICLRWrapper.OnNFCShareStarted(int count, UInt16 device_id, string device_name, bool auto_start)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                current_window_ = NfcShareWindowType.OnNFCShareStartedWindow;

                LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodBase.GetCurrentMethod()!.Name},  count: {count}，device_id: {device_id}, device_name: {device_name}, auto_start: {auto_start}");

                // Without auto_start, the count saved from the earlier arrival callback is kept.
                if (auto_start)
                {
                    //保存文件传输数量
                    file_count_ = count;
                }

                //图标
                var logo_uri = new Uri($"ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");

                //主要内容
                var title = ResourcesHelper.Resources("ReceivingFrom/Text") + device_name;

                //按钮
                string middleText = ResourcesHelper.Resources("CancelReceiving/Text");
                string rightText = ResourcesHelper.Resources("Stealth/Text");

                // The first button cancels the transfer in the wrapper; the Stealth button gets no
                // action in this call.
                Action mMiddleButtonAction = () =>
                {
                    NFCShareBusinessCLRWrapper.GetInstance().HandleCancelTouchFiles();
                };

                // The new progress model replaces the previous one; the later result callbacks
                // close this one.
                progress_toast_model = notify_toast_ui_service.GenerateToastModel(NotifyToastType.CommonNotifyType);
                progress_toast_model.SetToastMain(title, null, logo_uri);
                progress_toast_model.SetToastButton(middleText, rightText, mMiddleButtonAction);

                // Progress starts with empty text; OnNFCShareProgressUpdated fills it in through
                // property updates.
                progress_toast_model.SetToastProgress("", "");
                notify_toast_ui_service.ShowCommonToast(progress_toast_model);
            }));
        }

        void NFCShareUICLRWrapper.OnNFCShareSucceeded(UInt16 device_id, string device_name)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                current_window_ = NfcShareWindowType.OnNFCShareSucceededWindow;

                // The progress toast is closed before the success summary is shown.
                notify_toast_ui_service.CloseToast(progress_toast_model);

                LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodBase.GetCurrentMethod()!.Name}, device_id: {device_id}, device_name: {device_name}");

                //图标
                var logo_uri = new Uri($"ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");

                //主要内容
                var title = ResourcesHelper.Resources("From/Text") + device_name + ResourcesHelper.Resources("Received/Text") + file_count_ + ResourcesHelper.Resources("FileCount/Text");

                //按钮
                string leftText = ResourcesHelper.Resources("Close/Text");
                string rightText = ResourcesHelper.Resources("View/Text");

                Action mRightButtonAction = () =>
                {
                    // "View" opens the download folder through the LanviRa wrapper.
                    LanviRaBusinessCLRWrapper.GetInstance().HandleDownloadFileExplorer();
                };

                // The title joins the From text, the device name, the Received text, file_count_
                // and the FileCount text; the Close button has no action.
                toast_model = notify_toast_ui_service.GenerateToastModel(NotifyToastType.CommonNotifyType);
                toast_model.SetToastMain(title, null, logo_uri);
                toast_model.SetToastButton(leftText, rightText, null, mRightButtonAction);

                toast_model.SetToastTimeout(5);
                notify_toast_ui_service.ShowCommonToast(toast_model);
            }));
        }

        /// <summary>
        /// Lets the wrapper withdraw the accept prompt. It closes toast_model only while
        /// current_window_ is still the arrival value, because after any later callback toast_model
        /// may be a different toast.
        /// </summary>
        void NFCShareUICLRWrapper.HandleCloseToReceiveWindow()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                if (current_window_ == NfcShareWindowType.OnNFCShareArrivedWindow)
                {
                    notify_toast_ui_service.CloseToast(toast_model);
                }
            }));
        }
    }
}
