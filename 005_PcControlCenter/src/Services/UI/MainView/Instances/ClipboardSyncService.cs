/*
 * Connects the native clipboard-sync wrapper to the desktop toast UI and to a separate PcClipboard
 * process over a named pipe. Init registers this object with ClrClipboardSyncWrapper so native
 * callbacks arrive through the ClrClipboardSyncWrapperUI methods. It then starts a pipe server
 * that exposes PcClipboardBusinessService to the clipboard process and, on connect, picks up that
 * process's IPcClipboardUIService, and finally launches the process hidden. Each paste popup
 * creates a toast that is queued in _models_queue and later closed first in, first out, while
 * progress updates always go to the newest toast held in _model. Thumbnails and request results
 * are converted to IPC types and forwarded to the clipboard process only while it is connected.
 */
using SolleRa;
using PcCSharpIPC.IPCDataProtocol;
using PcManagerSharedLib;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using PcCSharpIPC;
using PcControlCenter.Helper.ontrack;
using Microsoft.Extensions.DependencyInjection;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// 跨端剪贴板通知UI
    /// </summary>
    internal class ClipboardSyncService : IClipboardSyncService, ClrClipboardSyncWrapperUI, IBaseUIService
    {
        /// <summary>
        /// 剪贴板Toast队列
        /// </summary>
        private Queue<IToastModel> _models_queue = new Queue<IToastModel>();

        /// <summary>
        /// Latest conflict toast. It is replaced on each conflict popup and never put in the queue;
        /// nothing in this class closes it, so it goes away through the 5-second timeout set when
        /// it is shown.
        /// </summary>
        private IToastModel _confict_model;
        /// <summary>
        /// Toast most recently created for a paste popup. OnTransferProgress writes into this one
        /// even when older toasts are still waiting in the queue.
        /// </summary>
        private IToastModel _model;
        /// <summary>
        /// Resolved in Init. Every callback that shows, closes or updates a toast goes through it,
        /// so those callbacks depend on Init having set it.
        /// </summary>
        private INotifyToastUIService _uiService;
        /// <summary>
        /// The session id keeps pipes apart per Windows session, e.g. session 1 gives
        /// "clipboard-ipc-pipe-1". The clipboard process has to connect with the same name.
        /// </summary>
        private string pipeName = $"clipboard-ipc-pipe-{Process.GetCurrentProcess().SessionId}";
        /// <summary>
        /// Used with GetProcessesByName, which expects the process name without the ".exe"
        /// extension.
        /// </summary>
        private string clipboardExeName = "PcClipboard";
        /// <summary>
        /// The executable is looked up in a PcClipboard subfolder of the application's base
        /// directory, not on the search path.
        /// </summary>
        private string clipboardFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PcClipboard", "PcClipboard.exe");


        /// <summary>
        /// Order matters here: the object registers for native callbacks first, resolves the toast
        /// service, then awaits the pipe server, and only then starts PcClipboard with
        /// visible=false, so the server is up before the process launches. As an async void method
        /// it cannot report failure to its caller, so any exception is only logged below.
        /// </summary>
        async void IBaseUIService.Init()
        {
            try
            {
                // From this point the native wrapper calls the explicit ClrClipboardSyncWrapperUI
                // methods of this object.
                ClrClipboardSyncWrapper.GetInstance().AddUI(this);
                _uiService = IocHelper.Services.GetService<INotifyToastUIService>();
                await CreateIPCServer();
                OpenCrossDeviceClipboardWindow(false);
            }
            catch (Exception ex)
            {
                LogHelper.Error(GetType().Name, "Init failed: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 剪贴板UI的服务端，服务端是剪贴板UI，客户端是PcControlCenter主界面
        /// </summary>
        public IPcClipboardUIService? PcClipboardUIService { get; set; }

        /// <summary>
        /// 剪贴板业务的服务端，服务端是剪贴板业务（PcControlCenter主界面），客户端是剪贴板UI
        /// </summary>
        public IPCServer? PcClipboardServer { get; set; }

        /// <summary>
        /// 创建服务端，等待客户端连接
        /// </summary>
        /// <returns></returns>
        private async Task CreateIPCServer()
        {
            // A new server is created on every call. Its handlers are attached before StartAsync,
            // so they are in place when a client connects.
            PcClipboardServer = new IPCServer();
            PcClipboardServer.PipeConntected = () =>
            {
                LogHelper.Debug(GetType().Name, "PipeConntected");
                // Until a client connects, PcClipboardUIService stays null, and every "?." call on
                // it in this class does nothing.
                PcClipboardUIService = PcClipboardServer.GetService<IPcClipboardUIService>();
            };

            PcClipboardServer.PipeDisConntected = () =>
            {
                LogHelper.Debug(GetType().Name, "PipeDisConntected");
                // Cleared on disconnect, so later calls become no-ops instead of using a closed
                // connection.
                PcClipboardUIService = null;
            };

            PcClipboardServer.PipeException = (ex) =>
            {
                LogHelper.Error(GetType().Name, "PipeException: " + ex.Message);
            };

            // The clipboard process calls back into this object for delete, copy, paste, open-URL,
            // settings and telemetry actions.
            PcClipboardServer.RegisterService<IPcClipboardBusinessService>(new PcClipboardBusinessService());
            await PcClipboardServer.StartAsync(pipeName);
        }

        /// <summary>
        /// 打开剪贴板窗口
        /// </summary>
        /// <param name="visible"></param>
        public void OpenCrossDeviceClipboardWindow(bool visible = false)
        {
            // Either shows the window of a running PcClipboard in this session through the pipe,
            // or starts the executable if it exists, or only logs. Page-expose telemetry is sent
            // in all three cases unless an exception occurs first.
            try
            {
                var processes = Process.GetProcessesByName(clipboardExeName);
                bool exeRunning;
                try
                {
                    // Restricted to the current session, because other logged-on users may run
                    // their own copy of the same executable.
                    exeRunning = processes.Any(p => p.SessionId == Process.GetCurrentProcess().SessionId); //PcClipboard.exe是否正在运行
                }
                finally
                {
                    // Process objects hold OS handles. They are disposed in finally, so the
                    // handles are released even if the session check throws.
                    foreach (var process in processes)
                    {
                        process.Dispose();
                    }
                }
                
                // 考虑假设PC剪贴板进程异常退出，PcControlCenter重新Create服务端
                // 这里用Process判断进程运行状态更为可靠
                if (exeRunning)
                {
                    LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod().Name ?? "");
                    // If the process is running but has not connected yet, the proxy is null and
                    // no window is shown.
                    PcClipboardUIService?.OnShowClipboardWindow();
                }
                else if (File.Exists(clipboardFile))
                {
                    // The first argument is the visible flag as bool.ToString (for example
                    // "False"), followed by the PcClipboardTrayBtn setting after a space.
                    Process.Start(clipboardFile, $"{visible} {LocalSettingsHelper.PcClipboardTrayBtn}");
                    LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod().Name + ":start " + clipboardFile);
                }
                else
                {
                    LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod().Name + ":剪贴板文件不存在");
                }
                // tr上报
                Singleton<OneTrackClipboard>.Instance.OnPageExpose();
            }
            catch (Exception e)
            {
                LogHelper.Error(GetType().Name, MethodBase.GetCurrentMethod().Name + ":启动剪贴板失败,ex:" + e.Message);
            }
        }

        #region Event
        /// <summary>
        /// Closes the oldest queued paste toast and tells the clipboard process the dialog closed.
        /// With an empty queue it only logs, and the clipboard process is not notified.
        /// </summary>
        void ClrClipboardSyncWrapperUI.OnCloseClipboardSyncDialog(PopUpDialogTypeWrapper type)
        {
            if (_models_queue.Count() == 0)
            {
                LogHelper.Debug(GetType().Name,
                    $"{MethodBase.GetCurrentMethod().Name}, type: {type},models_queue is num");
                return;
            }

            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}, type: {type}");
            // First in, first out: if popups A and then B were queued, the first close removes A
            // even though B is the newest.
            var dequeue_model = _models_queue.Dequeue();
            _uiService.CloseToast(dequeue_model);
            PcClipboardUIService?.OnCloseSyncDialog();
        }

        /// <summary>
        /// Picks an icon by data source, then handles one of two kinds of popup: a conflict notice
        /// or a paste toast with progress.
        /// </summary>
        void ClrClipboardSyncWrapperUI.OnPopUpClipboardSyncDialog(PopUpDialogTypeWrapper type, string device_name,
            ClipboardSyncDataSourceWrapper source, bool text_show)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}, type: {type}, device_name: {device_name}, source: {source}, text_show:{text_show}");
            // Phone icon is the default for any source other than PC or PAD.
            Uri deviceIconUri = new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");
            switch (source)
            {
                case ClipboardSyncDataSourceWrapper.CLIPBOARD_SYNC_SOURCE_PC:
                    deviceIconUri = new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/pc_gray.svg");
                    break;
                case ClipboardSyncDataSourceWrapper.CLIPBOARD_SYNC_SOURCE_PAD:
                    deviceIconUri = new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/pad_gray.svg");
                    break;
                default:
                    break;
            }

            // On conflict, the oldest queued toast (if any) is closed and a timed conflict toast
            // is shown instead. The method returns before OnPasting, so the clipboard process is
            // not told a paste started.
            if (type == PopUpDialogTypeWrapper.POP_UP_DIALOG_TYPE_CONFLICT)
            {
                if (_models_queue.Count() != 0)
                {
                    var dequeue_model = _models_queue.Dequeue();
                    _uiService.CloseToast(dequeue_model);
                }

                var content = ResourcesHelper.Resources("ClipboardSyncConflictTip");
                _confict_model =
                    _uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                _confict_model.SetToastMain(content, null,
                    deviceIconUri, Microsoft.UI.Xaml.VerticalAlignment.Center);
                _confict_model.SetToastTimeout(5);
                _uiService.ShowCommonToast(_confict_model);
                return;
            }

            // Tells the clipboard process a paste is starting before the toast appears.
            PcClipboardUIService?.OnPasting();

            // The device name is appended directly to the resource text; no separator is added
            // here.
            var title = ResourcesHelper.Resources("ClipboardSyncTitle") + device_name;
            var lButton = ResourcesHelper.Resources("ClipboardSyncLButton");
            var rButton = ResourcesHelper.Resources("ClipboardSyncRButton");
            var unit = ResourcesHelper.Resources("DefaultUnit");

            // Handed to the toast buttons; running it asks the native wrapper to cancel the paste
            // in progress.
            Action rAction = () => { ClrClipboardSyncWrapper.GetInstance().HandleCancelPaste(); };

            _model = _uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
            // Queued before it is shown, so a close callback that arrives right away can still
            // find it.
            _models_queue.Enqueue(_model);
            _model.SetToastMain(title, null,
                deviceIconUri,
                Microsoft.UI.Xaml.VerticalAlignment.Center);

            // COPY_TO_LOCAL gets only the left button; every other type gets both buttons.
            if (type == PopUpDialogTypeWrapper.POP_UP_DIALOG_TYPE_COPY_TO_LOCAL)
                _model.SetToastButton(lButton, null, rAction);
            else
                _model.SetToastButton(lButton, rButton, rAction);

            // The second argument is an empty string when sizes will be shown as text and null
            // otherwise, matching the text_show branch in OnTransferProgress.
            _model.SetToastProgress("", text_show ? "" : null);
            _uiService.ShowCommonToast(_model);
        }

        void ClrClipboardSyncWrapperUI.OnTransferProgress(
            ulong total_len,
            ulong transferred_len,
            bool text_show)
        {
            LogHelper.Debug(GetType().Name,
                $"{MethodBase.GetCurrentMethod().Name}, total_len: {total_len}, transferred_len: {transferred_len}, text_show: {text_show}");
            ulong progress_pos = 0;
            // A zero total returns before the division below, so the toast shows no progress at
            // all.
            if (total_len == 0)
                return;

            if (text_show)
            {
                var cur_unit = "MB";
                double cur_size = 0;
                double total_size = 0;
                // The unit is chosen from total_len so both numbers share it. For example, total
                // 5,242,880 with 1,572,864 transferred falls in the MB branch and shows 1.5 of 5.
                if (total_len < 1024)
                {
                    cur_unit = "B";
                    cur_size = transferred_len;
                    total_size = total_len;
                }
                else if (total_len < 1024 * 1024)
                {
                    cur_unit = "KB";
                    cur_size = (double)transferred_len / 1024;
                    total_size = (double)total_len / 1024;
                }
                else if (total_len < 1024 * 1024 * 1024)
                {
                    cur_unit = "MB";
                    cur_size = (double)transferred_len / 1024 / 1024;
                    total_size = (double)total_len / 1024 / 1024;
                }
                else
                {
                    cur_unit = "GB";
                    cur_size = (double)transferred_len / 1024 / 1024 / 1024;
                    total_size = (double)total_len / 1024 / 1024 / 1024;
                }

                LogHelper.Debug(GetType().Name,
                    $"{MethodBase.GetCurrentMethod().Name}, total_size: {total_size}, cur_size: {cur_size}, cur_unit: {cur_unit}");
                _uiService.UpdatePropertyValue(_model, "ProgressContentPrefix", "");
                // Sizes are rounded to two decimals for display.
                _uiService.UpdatePropertyValue(_model, "ProgressCurValue", Math.Round(cur_size, 2));
                _uiService.UpdatePropertyValue(_model, "ProgressTotalValue", Math.Round(total_size, 2));
                _uiService.UpdatePropertyValue(_model, "ProgressUnit", cur_unit);
            }

            // Integer percentage, truncated. With the numbers above, 157,286,400 / 5,242,880 gives
            // 30.
            progress_pos = (transferred_len * 100) / total_len;
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}, progress pos : {progress_pos}");
            _uiService.UpdatePropertyValue(_model, "ProgressBarValue", progress_pos);
        }

        /// <summary>
        /// Each native thumbnail record is converted to the IPC type and the whole list is sent in
        /// one call. An empty list is still forwarded.
        /// </summary>
        void ClrClipboardSyncWrapperUI.OnThumbnailDataList(List<ThumbnailDataToUIWrapper> list)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}, list.count: {list.Count}");

            var lst = new List<ThumbnailData>();
            foreach (var wrapper in list)
            {
                lst.Add(GenerateThumbnailData(wrapper));
            }

            PcClipboardUIService?.OnThumbnailDataList(lst);
        }

        /// <summary>
        /// Shows a toast only for file-not-found and same-device errors; every result, including
        /// those two, is then forwarded to the clipboard process.
        /// </summary>
        void ClrClipboardSyncWrapperUI.OnClipboardSyncRequestResult(int seq_id, string device_id,
            ClipboradSyncErrorTypeWrapper err_type)
        {
            LogHelper.Debug(GetType().Name,
                $"{MethodBase.GetCurrentMethod().Name}, seq_id: {seq_id}, device_id: {device_id}, err_type: {(int)err_type}");

            switch (err_type)
            {
                case ClipboradSyncErrorTypeWrapper.CLIPBOARD_SYNC_ERR_FILE_NOT_FOUND:
                    var model_creator =
                        _uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    var errorUri = new Uri("ms-appx:///PcControlCenter/Assets/Images/exclamation_mark.svg");
                    model_creator.SetToastMain(ResourcesHelper.Resources("FileNoExist"),
                        ResourcesHelper.Resources("RetryReCopySource"),
                        errorUri,
                        Microsoft.UI.Xaml.VerticalAlignment.Center);
                    model_creator.SetToastTimeout(5);
                    _uiService.ShowCommonToast(model_creator);
                    break;
                case ClipboradSyncErrorTypeWrapper.CLIPBOARD_SYNC_ERR_COPY_PASTE_IN_SAME_DEVICE:
                    var model =
                        _uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    var failUri = new Uri("ms-appx:///PcControlCenter/Assets/Images/warning_blue.svg");
                    model.SetToastMain(ResourcesHelper.Resources("DevicePinUse"), null,
                        failUri,
                        Microsoft.UI.Xaml.VerticalAlignment.Center);
                    model.SetToastTimeout(5);
                    _uiService.ShowCommonToast(model);
                    break;
            }

            // Native and IPC enums are matched by member name. If the name is missing from the IPC
            // enum, Parse throws, the exception is swallowed, and CLIPBOARD_SYNC_ERR_SUCCESS is
            // sent instead.
            var errorType = ClipboradSyncErrorType.CLIPBOARD_SYNC_ERR_SUCCESS;
            try
            {
                errorType = (ClipboradSyncErrorType)Enum.Parse(typeof(ClipboradSyncErrorType), err_type.ToString());
            }
            catch
            {
            }
            
            PcClipboardUIService?.OnClipboardSyncRequestResult(seq_id,device_id,errorType);
        }

        /// <summary>
        /// Copies the header fields and converts each nested thumbnail entry one by one, preserving
        /// their order.
        /// </summary>
        private ThumbnailData GenerateThumbnailData(ThumbnailDataToUIWrapper data)
        {
            var thumbnail = new ThumbnailData();
            thumbnail.SeqId = data.seq_id;
            thumbnail.DeviceId = data.device_id;
            thumbnail.Type = data.type;
            thumbnail.DeviceName = data.device_name;
            thumbnail.Source = data.source;
            thumbnail.ThumbnailDataList = new List<ClipboardThumbnailData>();
            foreach (var dataWrapper in data.thumbnail_data)
            {
                thumbnail.ThumbnailDataList.Add(GenerateClipboardThumbnailData(dataWrapper));
            }

            return thumbnail;
        }

        /// <summary>
        /// Field-by-field copy from the native wrapper shape into the IPC data type.
        /// </summary>
        private ClipboardThumbnailData GenerateClipboardThumbnailData(ClipboardThumbnailDataWrapper data)
        {
            return new ClipboardThumbnailData
            {
                DataType = data.data_type,
                FileName = data.fileName,
                DataSize = data.dataSize,
                TransferData = data.transferData,
                IsCompleteData = data.isCompleteData
            };
        }

        /// <summary>
        /// Opens the window as visible only when the native sync switch is on; otherwise the
        /// request is logged and ignored.
        /// </summary>
        void ClrClipboardSyncWrapperUI.OnShowClipboardWindow()
        {
            var isShowClip = ClrClipboardSyncWrapper.GetInstance().HandleGetClipBoardSyncSwitch();
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}:Setting: {isShowClip}");

            if (isShowClip)
            {
                OpenCrossDeviceClipboardWindow(true);
            }
        }
        #endregion

        /// <summary>
        /// 电脑剪贴板2.0 GUI上线，顶部新增功能引导
        /// </summary>
        public void ShowPcClipboardGuid()
        {
            // One-time feature guide, gated by a stored flag.
            var showGuid = LocalSettingsHelper.PcClipboardGuidShowFlag;
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod().Name}:showGuid: {showGuid}");
            if (showGuid)
            {
                // Resolves its own service instance instead of using _uiService, so it does not
                // depend on Init having run.
                var notifyService = IocHelper.Services.GetService<INotifyToastUIService>();
                var fullModel = notifyService.GenerateToastModel(EnumDefinition.NotifyToastType.FullContentType);
                var title = ResourcesHelper.Resources("PcClipboardTitle");
                var description = ResourcesHelper.Resources("PcClipboardContent");
                var iconUri = new Uri("ms-appx:///Assets/NotifyIcon.ico");
                fullModel.SetToastMain(title, description, iconUri);
                fullModel.SetToastButton(null, ResourcesHelper.Resources("GotitText"));
                notifyService.ShowCommonToast(fullModel);
                // Cleared right after showing, whether or not the user presses the button, so the
                // guide appears at most once.
                LocalSettingsHelper.PcClipboardGuidShowFlag = false;
            }
        }
    }
}
