/*
 * Bridges a native transfer engine's callbacks to the WinUI views. It keeps two device-list view
 * models (the menu window's and the control center's) and a send-list view model in step with
 * device and task events, and shows one notification toast at a time. Every callback hands its
 * work to the dispatcher queue taken when the object is built, so view-model changes happen on
 * that thread in arrival order. Task callbacks share state through fields: the current device
 * `item`, a model for undiscovered senders, and the file count, file type and icon path. The toast
 * builders read those fields later, so the order of assignments inside each callback matters.
 * `Init` must run before callbacks arrive, because it fetches the toast service and registers this
 * object with `LanviRaBusinessCLRWrapper`.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection; // 确保包含System.Reflection以获取Assembly类
using Windows.UI.Popups;
using Windows.Foundation.Metadata;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Composition;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using NativeApiWrapper; // WindowHelper
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.LanviRaViewModel;
using PcControlCenter.window;
using PcControlCenter.window.LanviRaWindow;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.ontrack;
using PcManagerSharedLib;
using PInvoke;
using SolleRa;
using static System.Net.WebRequestMethods;
using File = System.IO.File;
using Image = System.Drawing.Image;
using WinRT;
using PcControlCenter.Models.DeviceModels;
using WinRT.Interop;
using Microsoft.UI.Xaml.Data;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    public class LanviRaUIService : ILanviRaUIService, LanviRaUICLRWrapper, IBaseUIService
    {
        /// <summary>
        /// Captured during field initialisation, so it is the dispatcher of the thread that
        /// constructs this service. The object must therefore be built on the UI thread. On a
        /// thread without a dispatcher queue this would be null, and every later `TryEnqueue` call
        /// would fail.
        /// </summary>
        private DispatcherQueue curUIDiapatcherQueue = DispatcherQueue.GetForCurrentThread();

        // 用于管理系统hover的toast的API
        private INotifyToastUIService _uiService;
        /// <summary>
        /// Holds the most recently shown toast. It is passed to `ReplaceToast` as the toast to
        /// replace and to `CloseToast`. `OnUpdateProgress` also writes progress values into it
        /// while a receiving toast is current.
        /// </summary>
        private IToastModel _toastModel;

        /// <summary>
        /// The send-list page's view model, created eagerly. Many callbacks null-check it because
        /// the `dropTaskListPageVM` setter can replace it with null.
        /// </summary>
        public LanviRaSendListPageViewModel lanviRaSendListPageVm =
            new LanviRaSendListPageViewModel();
        /// <summary>
        /// Starts as null and is only set through the `dropTaskPopPageVM` property.
        /// </summary>
        public LanviRaTaskPopPageViewModel lanviraTaskPopPageVm = null;
        // 处理文件后缀的帮助类
        private FileSuffixHelper fileSuffixhelper = new FileSuffixHelper();

        /// <summary>
        /// The menu window's device list. `AddDevice` appends the same `DropDeviceModels` instance
        /// here as in the control-center list, so a change to one device object shows in both
        /// lists.
        /// </summary>
        public LanviRaFromMenuPageViewModel lanviRaFromMenuPageVm =
            new LanviRaFromMenuPageViewModel();
        /// <summary>
        /// Null while no menu window is open. The window's `Closed` handler and
        /// `CloseLanviraFromMenuWindow` reset it, so the next request creates a new window.
        /// </summary>
        private LanviRaFromMenuWindow _curDropFromMenuWindow = null;
        /// <summary>
        /// The control-center device list. Task and progress callbacks look devices up mainly here,
        /// and fall back to `unDropTabItem` when the lookup misses.
        /// </summary>
        public LanviRaFromControlCenterViewModel lanviRaFromControlCenterPageVm =
            new LanviRaFromControlCenterViewModel();
        public window.LanviRaWindow.LanviRaFromControlCenterWindow _curDropFromControlCenterWindow = null;
        /// <summary>
        /// The current top-most dialog window. Its `Closed` handler sets this back to null, and
        /// `OnHideAllTips`, `OnShowPopDialog` and `CloseTopMostWindow` close it when it is set.
        /// </summary>
        private LanviRaTopMostPopWindow _curDropTopMPWindow = null;

        /// <summary>
        /// Stored and returned through `LanviRaTaskListWindowHandle`; nothing here reads it for its
        /// own use.
        /// </summary>
        private nint _lanviraTaskListWindowHandle = 0;

        /// <summary>
        /// Hardware radio state. It starts true and is updated only by `OnHWRadioStateChanged`.
        /// When false, `ShowDropPage` leaves both pages on `WifiClosed` and
        /// `OnRefreshDeviceDiscoveryPage` does nothing.
        /// </summary>
        private bool _isRadioOn = true;
        /// <summary>
        /// The last page state chosen for the menu window. `ShowDropPage` and
        /// `SetCurFromMenuDropPage` compute it before pushing it to the view model.
        /// </summary>
        private LanviRaFromMenuPageStatus _curDropFromMenuPageStatus = LanviRaFromMenuPageStatus.DeviceList;
        private LanviRaFromControlCenterPageStatus _curDropFromControlCenterPageStatus = LanviRaFromControlCenterPageStatus.DeviceList;


        /// <summary>
        /// Returned as-is by `GetAllTaskList`; the collection itself is handed out, not a copy.
        /// </summary>
        Collection<DropTaskModel> allTasksList = new Collection<DropTaskModel>();

        //弹窗
        static bool           lanviraWindowShow = false;
        /// <summary>
        /// Content type of the toast shown last. It serves three purposes: the duplicate guard in
        /// `ShowPopUpTaskTipWindow` compares against it, `OnUpdateProgress` writes progress only
        /// while it is `RECEIVING_R`, and the toast's close action branches on it.
        /// </summary>
        NotifyContentType     curPopWndContent;
        /// <summary>
        /// Device and task ids of the last toast. The button actions read these fields when clicked
        /// rather than capturing them, so a click acts on whatever toast was shown most recently.
        /// </summary>
        uint                  curPopWndDeviceID;
        ushort                curPopWndTaskID;
        /// <summary>
        /// Device model built by `OnTaskArrived` for a sender that is not in the discovered list.
        /// Later task callbacks fall back to it when the control-center lookup finds nothing.
        /// </summary>
        DropDeviceModels      unDropTabItem;
        //备用
        string              files_type = "";
        /// <summary>
        /// The device the task callbacks are currently working on. `OnTaskArrived`,
        /// `OnTaskCreated`, `ProcessDropDevices` and most state callbacks overwrite it, and
        /// `IsFoundByLyra` and the toast builders read it.
        /// </summary>
        DropDeviceModels    item = null;
        DispatcherTimer      _clickTimer;
        string              source;
        /// <summary>
        /// Icon of the current transfer. `GetFileIcon` recomputes it in `OnTaskArrived` and
        /// `OnTaskCreated`; task models, the toast icon and state updates copy it.
        /// </summary>
        string              iconPath = "ms-appx:///PcControlCenter/Assets/lanvira/drop_unknown.svg";

        /// <summary>
        /// Mirrors the latest receiving flag from `OnChangeTaskReceivingStatus`. `OnDeviceUpdated`
        /// reads it when deciding `BusyWithNoMe` for every listed device.
        /// </summary>
        bool flag = false;
        /// <summary>
        /// File count of the current transfer, set by task callbacks. The toast title and text
        /// builders read it; for example, `SENDED_FILE_S` switches to a fixed phrase when it
        /// exceeds `kMaxDisplayCounts`.
        /// </summary>
        uint fileCount = 0;
        Uri iconUri;
        /// <summary>
        /// Threshold for the sent-files text: with 250 files the text uses the fixed over-200
        /// phrase, while with 200 it shows the count.
        /// </summary>
        private int kMaxDisplayCounts = 200;
        public bool isSameAccount = true;
        public OnTrackLanviRaChild _onTrack;
        private int _lastLanviRaStatus;

        /// <summary>
        /// Sets up a one-shot exposure timer and takes the shared tracking singleton.
        /// `OnShowFromMenuWindow` starts the timer; it fires once after 1000 ms and then stops
        /// itself.
        /// </summary>
        public LanviRaUIService() 
        {
            _clickTimer = new DispatcherTimer();
            _clickTimer.Interval = TimeSpan.FromMilliseconds(1000);
            _clickTimer.Tick += OnClickTimerTick;
            _onTrack = OnTrackLanviRaChild.Instance;
        }

        /// <summary>
        /// Stopping on the first tick makes the timer one-shot, so each start reports exactly one
        /// page exposure with the `source` value current at tick time.
        /// </summary>
        private void OnClickTimerTick(object sender, object e)
        {
            // Stop the timer after a single tick
            _clickTimer.Stop();
            // 开始曝光
            _onTrack.OnExposeLanviRaFuncPage(source);
        }
        /// <summary>
        /// `_uiService` stays null until this runs, and `ShowPopUpTaskTipWindow` and the progress
        /// updates use it without a check. Registering `this` with the business wrapper is what
        /// makes the native side start delivering the callbacks below.
        /// </summary>
        void IBaseUIService.Init()
        {
            _uiService = IocHelper.Services.GetService<INotifyToastUIService>();

            //注册MiSmartShare的回调
            LanviRaBusinessCLRWrapper.GetInstance()
                .SetLanviRaUICLRWrapperPtr(this);
        }

        /// <summary>
        /// Setting this replaces the tracker that every toast action, exposure report and
        /// transfer-end report uses.
        /// </summary>
        public OnTrackLanviRaChild OneTrack { get => _onTrack; set => _onTrack = value; }

        /// <summary>
        /// Setting one of these view models to null makes the callbacks skip that list, since they
        /// null-check before use.
        /// </summary>
        public LanviRaFromMenuPageViewModel dropFromMenuPageVM { get => lanviRaFromMenuPageVm; set => lanviRaFromMenuPageVm = value; }
        public LanviRaFromControlCenterViewModel dropContorlCenterPageVM { get => lanviRaFromControlCenterPageVm; set => lanviRaFromControlCenterPageVm = value; }
        public LanviRaSendListPageViewModel dropTaskListPageVM { get => lanviRaSendListPageVm; set => lanviRaSendListPageVm = value; }
        public LanviRaTaskPopPageViewModel dropTaskPopPageVM { get => lanviraTaskPopPageVm; set => lanviraTaskPopPageVm = value; }
        public nint LanviRaTaskListWindowHandle { get => _lanviraTaskListWindowHandle; set => _lanviraTaskListWindowHandle = value; }
        public window.LanviRaWindow.LanviRaFromControlCenterWindow DropFromControlCenterWindow { get => _curDropFromControlCenterWindow; set => _curDropFromControlCenterWindow = value; }

        #region Slots
        /// <summary>
        /// The device is added on the UI thread through `AddDevice`, which skips ids already
        /// listed, so a repeated add for the same id leaves the lists unchanged.
        /// </summary>
        void LanviRaUICLRWrapper.OnDeviceAdded(BleDeviceInfoWrapper info)
        {
            //需要把UI相关的操作，放入到主线程执行
            curUIDiapatcherQueue.TryEnqueue(()=>
            {
                LogDebug($"-->LanviRaUICLRWrapper.OnDeviceAdded  deviceid:{info.id}");
                AddDevice(info);
                LogDebug("-->LanviRaUICLRWrapper.OnDeviceAdded  end");
            });
        }
        /// <summary>
        /// Removes the device from both lists. When the control-center list becomes empty,
        /// `ShowDropPage` switches the pages to the searching state.
        /// </summary>
        void LanviRaUICLRWrapper.OnDeviceRemoved(uint device_id)
        {
            curUIDiapatcherQueue.TryEnqueue(()=>
            {
                LogDebug($"-->LanviRaUICLRWrapper.OnDeviceRemoved  deviceid:{device_id}");
                // update device item
                lanviRaFromMenuPageVm?.RemoveDataByID(device_id);
                if (lanviRaFromControlCenterPageVm != null)
                {
                    lanviRaFromControlCenterPageVm.RemoveDataByID(device_id);
                    if (lanviRaFromControlCenterPageVm.DropDevices.Count == 0)
                        this.ShowDropPage();
                }
                // If the removed device is the one open in the send list and that task-list page
                // is showing, all its tasks are cleared from the device and the send list, and the
                // window returns to its main page.
                if (lanviRaSendListPageVm?.CurDevice.ID == device_id)
                {
                    if (_curDropFromControlCenterWindow?.DropSendListPageVM?.BackButtonVisibility == Visibility.Visible)
                    {
                        if (_curDropFromControlCenterWindow?.CurPage == CurPageType.TaskListPage)
                        {
                            RemoveUITask(device_id, 0, true);
                            RemoveLsitUITask(device_id, 0, true);
                            _curDropFromControlCenterWindow.BackToMainPage();
                            lanviRaSendListPageVm.BackButtonVisibility = Visibility.Collapsed;
                        }
                    }
                }
                LogDebug("LanviRaUICLRWrapper.OnDeviceRemoved end");
            });
           
        }
        /// <summary>
        /// Updates the matching device in each list in place, and adds it as new only when neither
        /// list contains its id.
        /// </summary>
        void LanviRaUICLRWrapper.OnDeviceUpdated(BleDeviceInfoWrapper info)
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                LogDebug($"-->LanviRaUICLRWrapper.OnDeviceUpdated:begin");
                // True when the control-center list holds the id; `isExit1` does the same for the
                // menu list. Only when both stay false is the device added.
                bool isExit = false;
                if (lanviRaFromControlCenterPageVm != null)
                {
                    var devices = lanviRaFromControlCenterPageVm.DropDevices;
                    foreach (var item in devices)
                    {
                        if (item.ID != info.id)
                            continue;

                        // The flag's value before the update. It decides below whether a device
                        // that lost the service flag must move out of the front group.
                        var curStatus = item.FoundByLyraService;
                        isExit = true;
                        item.Name = info.name;
                        item.Icon = GetDeviceIcon(info);
                        item.Busy = info.busy_with_me;
                        item.ReceiveState = info.receive_state;
                        item.SendState = info.send_state;
                        item.FoundBylyraBroadcast = info.found_by_lyra_broadcast;
                        item.FoundByLyraService = info.found_by_lyra_service;
                        // A device busy with a peer other than this PC gets `BusyWithNoMe` false.
                        // Otherwise it gets true, and then every device in the list is set to
                        // false while a receive is in progress (`IsReceiving` and `flag`), or to
                        // true when it is not.
                        if (!info.busy_with_me && (info.receive_state == DeviceReceivingStateWrapper.kReceiving || info.send_state == DeviceSendingStateWrapper.kSending))
                            item.BusyWithNoMe = false;
                        else
                        {
                            item.BusyWithNoMe = true;
                            if (lanviRaFromControlCenterPageVm.IsReceiving && flag)
                            {
                                foreach (var item1 in devices)
                                {
                                    item1.BusyWithNoMe = false;
                                }
                            }
                            else
                            {
                                foreach (var item1 in devices)
                                {
                                    item1.BusyWithNoMe = true;
                                }
                            }
                        }
                        // Devices found by the service are kept at the front of the list. For
                        // example, with [A*, B*, C*, D] where * means found by service, A losing
                        // the flag gives `lyraNum` 2, so A moves from index 0 to 2: [B*, C*, A,
                        // D].
                        if (item.FoundByLyraService)
                        {
                            devices.Remove(item);
                            devices.Insert(0, item);
                        }
                        else if (curStatus)
                        {
                            var lyraNum = devices.Count(c => c.FoundByLyraService);
                            devices.Move(devices.IndexOf(item), lyraNum);
                        }
                        UpdateDropListButtonState(info.id, info.busy_with_me, info.receive_state == DeviceReceivingStateWrapper.kReceiving, info.send_state == DeviceSendingStateWrapper.kSending);
                        LogDebug($"-->LanviRaUICLRWrapper.OnDeviceUpdated:lanviRaFromControlCenterPageVm.DropDevices device.id{info.id} " +
                    $",device.Name:{info.name} ,device.Icon:{GetDeviceIcon(info)} " +
                    $",device.FoundBylyraBroadcast{info.found_by_lyra_broadcast} ,device.FoundByLyraService{info.found_by_lyra_service} " +
                     $"Busy:{item.Busy} ReceiveState:{item.ReceiveState} SendState:{item.SendState} ");

                        // The collection may have been reordered above. Leaving the loop at once
                        // keeps the enumerator from stepping over a modified collection, which
                        // would throw.
                        break;
                    }
                }
                bool isExit1 = false;
                if (lanviRaFromMenuPageVm != null)
                {
                    var devices = lanviRaFromMenuPageVm.DropDevices;
                    foreach (var item in devices)
                    {
                        // Same update as the control-center branch, except that the busy flags and
                        // the send-list button state are not touched here.
                        if (item.ID != info.id) continue;

                        var curStatus = item.FoundByLyraService;
                        isExit1 = true;
                        item.Name = info.name;
                        item.Icon = GetDeviceIcon(info);
                        item.Busy = info.busy_with_me;
                        item.ReceiveState = info.receive_state;
                        item.SendState = info.send_state;
                        item.FoundBylyraBroadcast = info.found_by_lyra_broadcast;
                        item.FoundByLyraService = info.found_by_lyra_service;
                        
                        if (item.FoundByLyraService)
                        {
                            devices.Remove(item);
                            devices.Insert(0, item);
                        }
                        else if (curStatus)
                        {
                            var lyraNum = devices.Count(c => c.FoundByLyraService);
                            devices.Move(devices.IndexOf(item), lyraNum);
                        }
                        LogDebug($"-->LanviRaUICLRWrapper.OnDeviceUpdated:lanviRaFromMenuPageVm.DropDevices device.id{info.id} " +
                    $",device.Name:{info.name} ,device.Icon:{GetDeviceIcon(info)} " +
                    $",device.FoundBylyraBroadcast{info.found_by_lyra_broadcast} ,device.FoundByLyraService{info.found_by_lyra_service} " +
                     $"Busy:{item.Busy} ReceiveState:{item.ReceiveState} SendState:{item.SendState} ");
                        break;
                    }
                }
                if (!isExit && !isExit1)
                    AddDevice(info);
                LogDebug($"-->LanviRaUICLRWrapper.OnDeviceUpdated:end");
            });
        }
        //不关心RSSI
        void LanviRaUICLRWrapper.OnDeviceRssiChanged(ushort device_id, int rssi)
        {
        }
        /// <summary>
        /// Switches both pages between the device list and the searching state based only on the
        /// device count. Unlike `ShowDropPage`, it ignores device visibility and the `WifiClosed`
        /// state.
        /// </summary>
        void LanviRaUICLRWrapper.OnRefreshDeviceDiscoveryPage()
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                if (!_isRadioOn){
                    return;
                }
                if (lanviRaFromControlCenterPageVm.DropDevices.Count > 0)
                {
                    lanviRaFromControlCenterPageVm.DropPageStatus =
                        LanviRaFromControlCenterPageStatus.DeviceList;
                    lanviRaFromMenuPageVm.DropPageStatus =
                        LanviRaFromMenuPageStatus.DeviceList;
                }
                else
                {
                    lanviRaFromControlCenterPageVm.DropPageStatus =
                        LanviRaFromControlCenterPageStatus.DeviceSearching;
                    lanviRaFromMenuPageVm.DropPageStatus =
                        LanviRaFromMenuPageStatus.DeviceSearching;
                }
                LogDebug("LanviRaUICLRWrapper.OnRefreshDeviceDiscoveryPage end");
            });
          
        }

        /// <summary>
        /// The radio flag is stored before the null check, so it is kept even when no
        /// control-center view model exists and no page is refreshed.
        /// </summary>
        void LanviRaUICLRWrapper.OnHWRadioStateChanged(bool on)
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {

                _isRadioOn = on;
                if (lanviRaFromControlCenterPageVm == null)
                    return;
                LogDebug("LanviRaUICLRWrapper.OnHWRadioStateChanged begin");
                LogDebug($"LanviRaUICLRWrapper.OnHWRadioStateChanged ShowDropPage,is_radio_on{_isRadioOn}");
                this.ShowDropPage();
                LogDebug("LanviRaUICLRWrapper.OnHWRadioStateChanged end");
            });
        }
        
        /// <summary>
        /// Either fills the existing menu window with the new file and brings it forward, or
        /// creates the window with the file data.
        /// </summary>
        void LanviRaUICLRWrapper.OnShowFromMenuWindow(string filename, uint filecount, bool folder)
        {
            curUIDiapatcherQueue.TryEnqueue(() => {
                LogInfo("LanviRaUICLRWrapper.OnShowFromMenuWindow begin");
                // Starts the delayed exposure report; `source` is set right after and is read when
                // the timer ticks.
                _clickTimer.Start();
                source = ResourcesHelper.Resources("RightButtonFromMenu/Text");
                // A reused window gets its file data through the view model. A folder always shows
                // the folder icon, and otherwise the icon comes from the file name.
                if (_curDropFromMenuWindow != null)
                {
                    var files_count_text = filecount.ToString() + ResourcesHelper.Resources("FileCount/Text");
                    var image = "ms-appx:///PcControlCenter/Assets/lanvira/drop_unknown.svg";
                    if (folder)
                    {
                        image = "ms-appx:///PcControlCenter/Assets/lanvira/drop_folder.svg";
                    }
                    else
                    {
                        image = fileSuffixhelper.GetDropFileFromatFromFile(filename);
                    }
                    if (lanviRaFromMenuPageVm == null)
                        return;
                    LogDebug($"LanviRaUICLRWrapper.OnShowFromMenuWindow create window{filename},count{fileCount},is_folder{folder}");
                    DropTaskModel task1 = new DropTaskModel("", image, 0, filecount);
                    lanviRaFromMenuPageVm.CurFileItem = task1;
                    lanviRaFromMenuPageVm.FileCountText = files_count_text;
                    lanviRaFromMenuPageVm.FileName = filename;
                    _curDropFromMenuWindow.Activate();
                    NativeApiWrapper.WindowHelper.ForceActivateWindow(WinRT.Interop.WindowNative.GetWindowHandle(_curDropFromMenuWindow));
                }
                else
                {
                    LogDebug($"LanviRaUICLRWrapper.OnShowFromMenuWindow create window{filename},count{fileCount},is_folder{folder}");
                    _curDropFromMenuWindow = new LanviRaFromMenuWindow(filename, filecount, folder);
                    _curDropFromMenuWindow.Activate();
                    NativeApiWrapper.WindowHelper.ForceActivateWindow(WinRT.Interop.WindowNative.GetWindowHandle(_curDropFromMenuWindow));
                    // When the window closes, the counts of transferable PCs, phones and pads are
                    // reported, and the field is cleared so the next request creates a new window.
                    _curDropFromMenuWindow.Closed += (s, e) =>
                    {
                        OneTrack.OnLeaveLanviRaFuncPage(lanviRaFromMenuPageVm.TransporttablePcQuantity, lanviRaFromMenuPageVm.TransporttablePhoneQuantity, lanviRaFromMenuPageVm.TransporttablePadQuantity, dropFromMenuPageVM.Source);
                        _curDropFromMenuWindow = null;
                    };
                    
                    
                }
                LogInfo("LanviRaUICLRWrapper.OnShowFromMenuWindow end");
            });
        }

        /// <summary>
        /// An incoming transfer request. It picks the device model, fills the shared file fields,
        /// and shows a request toast with receive and ignore buttons.
        /// </summary>
        void LanviRaUICLRWrapper.OnTaskArrived(TaskInfoWrapper info,
                                              BleDeviceInfoWrapper deviceinfo)
        {
            curUIDiapatcherQueue.TryEnqueue(() => {
                LogInfo("[lanvira] OnTaskArrived begin");

                // A fresh model built from the callback's device info is used when the
                // control-center list is missing, the sender was not discovered, or the lookup
                // misses. Otherwise the listed instance is used, so status changes show in the
                // list.
                item = lanviRaFromControlCenterPageVm == null || 
                    !deviceinfo.discovered || 
                    lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(info.device_id) == null ?
                    BleDeviceToUIDevice(deviceinfo) : lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(info.device_id);
                // Keeping the undiscovered sender's model lets later callbacks for this task find
                // a device even though the list lookup will miss.
                if (!deviceinfo.discovered)
                {
                    unDropTabItem = item;
                }

                // These fields must be set before the toast is shown, because its title, text and
                // icon read `files_type`, `fileCount` and `iconUri`. `GetFileIcon` also reads
                // `item` through `IsFoundByLyra`.
                files_type = fileSuffixhelper.GetFilesType(info);
                // 接收的内容ICON
                iconPath = GetFileIcon(info, item);
                iconUri = new Uri(iconPath);  // 将string类型的URI转换为Uri对象
                fileCount = info.file_count;

                // 传输进度弹窗
                ShowPopUpTaskTipWindow(item, info,
                    LanviRaPopWndType.Height,
                    NotifyContentType.SEND_REQUIRE_R);
                LogDebug($"[lanvira] OnTaskArrived task_id: {info.task_id}, device_id: {info.device_id}, icon_Path: {iconPath}, files_type: {files_type}, file_Count: {fileCount}");
                LogInfo("[lanvira] OnTaskArrived end");
            });
        }

        /// <summary>
        /// Builds one task model and attaches that same instance to the matching device in each
        /// list and to the send list, then refreshes the shared file fields.
        /// </summary>
        void LanviRaUICLRWrapper.OnTaskCreated(TaskInfoWrapper info)
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                LogInfo("[lanvira] OnTaskCreated begin");

                // 创建任务
                var task = CreateDropTask(info);

                // `CreateDropTask` read `iconPath` as the previous callback left it; the field is
                // recomputed only below. State updates later write `iconPath` back into the task's
                // `FileIcon`.
                if (lanviRaFromMenuPageVm != null)
                {
                    ProcessDropDevices(lanviRaFromMenuPageVm.DropDevices, info, task);
                }

                if (lanviRaFromControlCenterPageVm != null)
                {
                    ProcessDropDevices(lanviRaFromControlCenterPageVm.DropDevices, info, task);
                }

                // The send list gets the task only when it is showing the task's device;
                // `ProcessSendListTask` holds those rules.
                ProcessSendListTask(info, task);

                // 找到第一个传输对象
                if (item == null)
                {
                    // `ProcessDropDevices` sets `item` when it attaches the task, so this lookup
                    // runs only if no list holds the device and `item` was null beforehand.
                    item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(info.device_id);
                }

                files_type = fileSuffixhelper.GetFilesType(info);
                iconPath = GetFileIcon(info, item);
                iconUri = new Uri(iconPath);  // 将string类型的URI转换为Uri对象
                fileCount = info.file_count;
                LogDebug($"[lanvira] OnTaskCreated task_id: {info.task_id}, device_id: {info.device_id}, icon_Path: {iconPath}, files_type: {files_type}, file_Count: {fileCount}");
                LogInfo("[lanvira] OnTaskCreated end");
            });
        }

        /// <summary>
        /// 任务成功传输了最后一个文件
        /// </summary>
        /// <param name="info"></param>
        void LanviRaUICLRWrapper.OnTaskSucceeded(TaskInfoWrapper info)
        {
            // Reports send duration and speed, shows a completion toast for receives, and removes
            // the task from the send list.
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                LogInfo("[lanvira] OnTaskSucceeded begin");
                fileCount = info.file_count;
                // Without a control-center list, the undiscovered-sender model stands in as the
                // device.
                if (lanviRaFromControlCenterPageVm == null)
                {
                    item = unDropTabItem;
                }
                else
                {
                    item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(info.device_id);
                    if (!string.IsNullOrEmpty(item?.SendWay) && info.task_type == TaskTypeWrapper.kSend)
                    {
                        var task = item.GetTaskByID(info.task_id);
                        if (task != null)
                        {
                            // `FileSize` was stored in KB by `ProcessDropDevices`, so the speed is
                            // KB per second. For example, 10240 KB sent in 4 s gives 2560.
                            double timeInSeconds = (DateTime.Now - task.StartTime).TotalSeconds;
                            double speed = (double)task.FileSize / timeInSeconds;
                            if (item.SendWay == ResourcesHelper.Resources("FileRightButton/Text"))
                            {
                                OneTrack.OnDropEnd(item.SendWay, timeInSeconds, speed, ResourcesHelper.Resources("RightButtonFromMenu/Text"));
                            }
                            else
                            {
                                OneTrack.OnDropEnd(item.SendWay, timeInSeconds, speed, lanviRaFromControlCenterPageVm.Source);
                            }
                        }
                    }
                }

                // `ShowPopUpTaskTipWindow` returns without showing anything for send-type task
                // info, so only the receive branch can produce a toast here. After a receive, the
                // send list's add-file button is enabled again.
                if (info.task_type == TaskTypeWrapper.kReceive)
                {
                    // 更新传输进度弹窗 - 显示文件已接收
                    ShowPopUpTaskTipWindow(item, info,
                        LanviRaPopWndType.Medium,
                        NotifyContentType.RECEIVE_FILE_R);
                    if (lanviRaSendListPageVm != null)
                    {
                        lanviRaSendListPageVm.AddFileButtonEnable = true;
                    }
                }
                else
                {
                    // 更新传输进度弹窗 - 显示文件已发送
                    ShowPopUpTaskTipWindow(item, info,
                        LanviRaPopWndType.Short,
                        NotifyContentType.SENDED_FILE_S);
                }
                // Done for both directions, so a finished task leaves the send list whether it was
                // sent or received.
                if (lanviRaSendListPageVm != null)
                {
                    lanviRaSendListPageVm.RemoveTaskByID(info.task_id);
                }
                LogDebug($"[lanvira] OnTaskSucceeded task_id: {info.task_id}, device_id: {info.device_id}, file_Count: {fileCount}");
                LogInfo("[lanvira] OnTaskSucceeded end");
            });
        }

        void LanviRaUICLRWrapper.OnChangeTaskReceivingStatus(bool recv)
        {
            // `flag` follows the control-center `IsReceiving` value, and is only updated when that
            // view model exists.
            curUIDiapatcherQueue.TryEnqueue(() =>{
                LogInfo("[lanvira] OnChangeTaskReceivingStatus begin");
                if (lanviRaFromControlCenterPageVm != null)
                {
                    lanviRaFromControlCenterPageVm.IsReceiving = recv;
                    flag = recv;
                }
                if (lanviRaSendListPageVm != null)
                {
                    lanviRaSendListPageVm.IsReceiving = recv;
                }
                LogInfo("[lanvira] OnChangeTaskReceivingStatus end");
            });

        }

        /// <summary>
        /// Maps an engine task state onto the device status, the task status and title, the task
        /// lists and the toast. Besides native callbacks, it is also called from the toast actions,
        /// `CancelPopUpTaskTipWindow`, `OnNotStartedTaskRemoved` and
        /// `OnUpdateCurTaskToBoundDevice`. It only enqueues, so those callers see its effects after
        /// their own queued work finishes.
        /// </summary>
        public void OnTaskStateChanged(TaskStateWrapper state, TaskTypeWrapper type, ushort task_id, uint device_id)
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                LogInfo($"[lanvira] OnTaskStateChanged Begin state: {state}, type: {type}, task_id: {task_id}, device_id: {device_id}, icon_Path: {iconPath}");
                // Only the id and type are filled in. Toasts shown from here therefore take their
                // count and file type from the `fileCount` and `files_type` fields, not from this
                // object.
                TaskInfoWrapper info = new TaskInfoWrapper();
                info.task_id = task_id;
                info.task_type = type;
                DropTaskModel drop_task = null;
                // The task is looked up in the send list first, and in the device's own task list
                // only when the send list lacks it.
                if (lanviRaSendListPageVm != null)
                    drop_task = lanviRaSendListPageVm.GetTaskByID(task_id);

                // 找到对应的列表项
                // 找文件传输栏里面的设备
                if (lanviRaFromControlCenterPageVm?.GetDropDeviceItemByID(device_id) != null)
                {
                    // A device found in the control-center list becomes the shared `item`.
                    // Otherwise the undiscovered-sender model is used, which may itself be null,
                    // in which case nothing below runs.
                    item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(device_id);
                    if (drop_task == null)
                    {
                        drop_task = item.GetTaskByID(task_id);
                    }
                }
                //直接点击页面传输提示，正常情况不是
                else
                {
                    item = unDropTabItem;
                }
                if (null != item)
                {
                    // Transferring marks the device as connected and shows the receiving toast
                    // with the cancel button and progress bar. The duplicate guard keeps repeated
                    // transferring reports from re-showing it.
                    if (state == TaskStateWrapper.kTransferring)
                    {
                        // 更新设备状态
                        item.CurDeviceStatus = DropDeviceStatus.Connected;
                        if (drop_task != null)
                            drop_task.CurTaskStatus = TaskStatus.FileReceiving;

                        SetTaskListTaskTitle(TaskStatus.FileReceiving, drop_task);
                        // 更新传输进度弹窗 - 显示正在接收文件
                        ShowPopUpTaskTipWindow(item, info,
                            LanviRaPopWndType.Height,
                            NotifyContentType.RECEIVING_R);
                    }
                    else if (state == TaskStateWrapper.kNotStarted || state == TaskStateWrapper.kPending)
                    {
                        // 更新设备状态
                        if (item.CurDeviceStatus == DropDeviceStatus.Normal)
                            item.CurDeviceStatus = DropDeviceStatus.Prepare;

                        // A device is only moved to `Prepare` from `Normal`, so a pending report
                        // does not undo a status already past that point.
                        if (drop_task != null)
                            drop_task.CurTaskStatus = TaskStatus.Prepare;

                        SetTaskListTaskTitle(TaskStatus.Prepare, drop_task);
                    }
                    else if (state == TaskStateWrapper.kConnecting)
                    {
                        // Connecting closes the current toast, for example the accepted request
                        // toast, before transferring starts.
                        item.CurDeviceStatus = DropDeviceStatus.Connected;
                        if (drop_task != null)
                            drop_task.CurTaskStatus = TaskStatus.Connected;

                        SetTaskListTaskTitle(TaskStatus.Connected, drop_task);

                        // 关闭传输进度弹窗
                        ClosePopUpTaskTipWindow();
                    }
                    else if (state == TaskStateWrapper.kWaiting)
                    {
                        // 更新设备状态
                        item.CurDeviceStatus = DropDeviceStatus.Waiting;
                        // Waiting keeps the task and device but refreshes the task icon from the
                        // current `iconPath`.
                        if (drop_task != null)
                        {
                            drop_task.CurTaskStatus = TaskStatus.Waiting;
                            drop_task.FileIcon = iconPath;
                        }

                        SetTaskListTaskTitle(TaskStatus.Waiting, drop_task);
                    }
                    else if (state == TaskStateWrapper.kCompleted)
                    {
                        // 更新设备状态
                        if (type == TaskTypeWrapper.kSend)
                            item.CurDeviceStatus = DropDeviceStatus.SendSuccess;
                        else if (type == TaskTypeWrapper.kReceive)
                            item.CurDeviceStatus = DropDeviceStatus.ReceivedSuccess;
                        // A completed task gets its done title on the model first, and is then
                        // removed from the device and the send list. The device's progress text
                        // and value are reset.
                        if (drop_task != null)
                        {
                            drop_task.CurTaskStatus = TaskStatus.Done;
                            drop_task.FileIcon = iconPath;
                            SetTaskListTaskTitle(TaskStatus.Done, drop_task);
                        }
                        item.RemoveTask(task_id);
                        item.ProcessTipText = null;
                        item.ProcessValue = 0;
                        RemoveTaskFromTaskList(task_id);
                    }
                    else if (state == TaskStateWrapper.kRejected)
                    {
                        // 更新设备状态
                        if (type == TaskTypeWrapper.kSend)
                            item.CurDeviceStatus = DropDeviceStatus.Rejected;
                        // Only send-type rejections change the device status to `Rejected`; a
                        // rejected receive keeps its device status while its task is still
                        // removed.
                        if (drop_task != null)
                        {
                            drop_task.CurTaskStatus = TaskStatus.Rejected;
                            drop_task.FileIcon = iconPath;
                            SetTaskListTaskTitle(TaskStatus.Rejected, drop_task);
                        }
                        item.RemoveTask(task_id);
                        item.ProcessTipText = null;
                        item.ProcessValue = 0;
                        RemoveTaskFromTaskList(task_id);
                    }
                    else if (state == TaskStateWrapper.kCancelled)
                    {
                        // When the task is unknown, the device status follows the direction. When
                        // it is known and already past `Prepare`, the device shows
                        // receive-cancelled for either direction; a task still in `Prepare` leaves
                        // the device status unchanged.
                        LogInfo($"[lanvira] task state change to kCancelled,task id{task_id},device_hash_id{device_id}");
                        // 更新设备状态
                        if (drop_task == null)
                        {
                            if (type == TaskTypeWrapper.kSend)
                                item.CurDeviceStatus = DropDeviceStatus.SendCanceled;
                            else if (type == TaskTypeWrapper.kReceive)
                                item.CurDeviceStatus = DropDeviceStatus.ReceiveCanceled;
                        }
                        else
                        {
                            if (drop_task.CurTaskStatus != TaskStatus.Prepare)
                                item.CurDeviceStatus = DropDeviceStatus.ReceiveCanceled;
                            drop_task.CurTaskStatus = TaskStatus.Canceled;
                        }

                        SetTaskListTaskTitle(TaskStatus.Canceled, drop_task);
                        // Task id 0 is treated as cancelling every task on the device.
                        if (task_id == 0)
                            item.ClearAllTask();
                        else
                            item.RemoveTask(task_id);
                        item.ProcessTipText = null;
                        item.ProcessValue = 0;
                        RemoveTaskFromTaskList(task_id);
                        // Cancel receiver tasks
                        if (type == TaskTypeWrapper.kReceive)
                        {
                            // A cancelled receive shows the short cancelled toast and re-enables
                            // the send list's add-file button.
                            info.task_type = TaskTypeWrapper.kReceive;
                            ShowPopUpTaskTipWindow(item, info,
                                    LanviRaPopWndType.Short,
                                    NotifyContentType.CANCELED_RECEIVE_R);
                            if (lanviRaSendListPageVm != null)
                            {
                                lanviRaSendListPageVm.AddFileButtonEnable = true;
                            }
                        }

                    }
                    else if (state == TaskStateWrapper.kConnectDeviceCancelled)
                    {
                        LogInfo($"[lanvira] task state change to kConnectDeviceCancelled,task id{task_id},device_hash_id{device_id}");
                        // 更新设备状态
                        if (drop_task == null)
                        {
                            item.CurDeviceStatus = DropDeviceStatus.ReceiveCanceled;
                        }
                        else
                        {
                            // A known task still in `Prepare` keeps its status and the device's
                            // status. It is still removed from the lists below.
                            if (drop_task.CurTaskStatus != TaskStatus.Prepare)
                            {
                                drop_task.CurTaskStatus = TaskStatus.Canceled;
                                item.CurDeviceStatus = DropDeviceStatus.ReceiveCanceled;
                            }
                        }

                        SetTaskListTaskTitle(TaskStatus.Canceled, drop_task);
                        item.RemoveTask(task_id);
                        item.ProcessTipText = null;
                        item.ProcessValue = 0;
                        RemoveTaskFromTaskList(task_id);
                        // A send-type call shows nothing, because `ShowPopUpTaskTipWindow` drops
                        // send-type task info; a receive shows the cancelled-send toast.
                        if (type == TaskTypeWrapper.kSend)
                        {
                            ShowPopUpTaskTipWindow(item, info, LanviRaPopWndType.Short, NotifyContentType.REJECT_FILE_S);
                        }
                        else if (type == TaskTypeWrapper.kReceive)
                        {
                            ShowPopUpTaskTipWindow(item, info, LanviRaPopWndType.Short, NotifyContentType.CANCELED_SEND_R);
                            if (lanviRaSendListPageVm != null)
                            {
                                lanviRaSendListPageVm.AddFileButtonEnable = true;
                            }
                        }
                    }
                    else if (state == TaskStateWrapper.kTimeout)
                    {
                        // 更新设备状态
                        item.CurDeviceStatus = DropDeviceStatus.Normal;
                        // Timeout returns the device to `Normal` and drops the task, then shows
                        // the timeout toast.
                        item.RemoveTask(task_id);
                        item.ProcessTipText = null;
                        item.ProcessValue = 0;
                        RemoveTaskFromTaskList(task_id);

                        // 显示传输超时弹窗
                        ShowPopUpTaskTipWindow(item, info,
                            LanviRaPopWndType.Short,
                            NotifyContentType.TIME_OUT);
                    }
                    else if (state == TaskStateWrapper.kFailed)
                    {
                        // Unlike completion or cancellation, a failure keeps the task in both
                        // lists; only its status, icon and title change.
                        if (type == TaskTypeWrapper.kSend)
                            item.CurDeviceStatus = DropDeviceStatus.SendFailed;
                        else if (type == TaskTypeWrapper.kReceive)
                            item.CurDeviceStatus = DropDeviceStatus.ReceivedFailed;
                        if (drop_task != null)
                        {
                            drop_task.CurTaskStatus = TaskStatus.Failed;
                            drop_task.FileIcon = iconPath;
                        }
                        SetTaskListTaskTitle(TaskStatus.Failed, drop_task);
                    }
                    else if (state == TaskStateWrapper.kDeviceBusy)
                    {
                        // `SetTaskListTaskTitle` has no case for `Normal`, so the task title
                        // becomes an empty string before the task is removed.
                        item.CurDeviceStatus = DropDeviceStatus.Normal;
                        SetTaskListTaskTitle(TaskStatus.Normal, drop_task);
                        item.RemoveTask(task_id);
                        item.ProcessTipText = null;
                        item.ProcessValue = 0;
                        RemoveTaskFromTaskList(task_id);
                    }
                    else if (state == TaskStateWrapper.kSending)
                    {
                        // A task still in `Prepare` keeps that status while sending is reported,
                        // though its title switches to the sending text.
                        if (drop_task != null && drop_task.CurTaskStatus != TaskStatus.Prepare)
                        {
                            drop_task.CurTaskStatus = TaskStatus.FileSending;
                        }

                        if (drop_task != null)
                            drop_task.FileIcon = iconPath;
                        SetTaskListTaskTitle(TaskStatus.FileSending, drop_task);
                    }

                }
                    
                LogInfo($"[lanvira] OnTaskStateChanged End state: {state}, type: {type}, taskCurTaskStatus:{drop_task?.CurTaskStatus},itemCurDeviceStatus:{item?.CurDeviceStatus}");
            });
        }

        /// <summary>
        /// 传输任务取消
        /// </summary>
        /// <param name="device_info"></param>
        void LanviRaUICLRWrapper.OnNotStartedTaskRemoved(BleDeviceInfoWrapper device_info){
            // Every queued task of the device is passed through the `kDeviceBusy` path, then the
            // BLE error toast is shown. The local `item` shadows the shared field, so the field is
            // not changed here.
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                if (lanviRaFromControlCenterPageVm == null)
                    return;
                LogInfo("[lanvira] OnNotStartedTaskRemoved begin");
                DropDeviceModels item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(device_info.id);

                if (null != item)
                {
                    // `OnTaskStateChanged` only enqueues, so the task removals run after this loop
                    // has finished and the `DropTasks` enumeration is not modified while it runs.
                    foreach (var drop_task in item.DropTasks)
                    {
                        OnTaskStateChanged(TaskStateWrapper.kDeviceBusy, drop_task.CurrentTaskType == CurrentTaskType.kSend ? TaskTypeWrapper.kSend : TaskTypeWrapper.kReceive,(ushort) drop_task.TaskId,device_info.id);
                    }
                }
                else
                {
                    LogInfo($"[lanvira] OnNotStartedTaskRemoved add not exist device,id is {device_info.id}");
                    item = BleDeviceToUIDevice(device_info);
                }
                // A device missing from the list gets a temporary model so the toast has a name
                // and type to show.
                ShowPopUpTaskTipWindow(item, new TaskInfoWrapper(), LanviRaPopWndType.Height, NotifyContentType.BLE_ERROR);
                LogInfo("[lanvira] OnNotStartedTaskRemoved end");
            });
           
        }

        /// <summary>
        /// Maps the error code to a toast content type, marks the device and task as failed, shows
        /// the toast, and removes the task from the send list.
        /// </summary>
        void LanviRaUICLRWrapper.OnTaskFailed(uint device_id, ushort task_id, bool receive, LanviRaErrorWrapper error)
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                var type = NotifyContentType.LYRA_WIFI_TRANS_BREAK;
                var popType = LanviRaPopWndType.Short;
                // Errors not listed fall back to `LYRA_WIFI_TRANS_BREAK`. For example,
                // `kSocketError` maps to `NETWORK_ERROR`, and a rejected receive maps to
                // `REJECT_FILE_S`.
                switch (error)
                {
                    case LanviRaErrorWrapper.kUserRejected:
                        type = (receive ? NotifyContentType.REJECT_FILE_S : NotifyContentType.SENDED_FILE_S);
                        break;
                    case LanviRaErrorWrapper.kOpenFile:
                        type = NotifyContentType.OPEN_FILE_ERROR;
                        break;
                    case LanviRaErrorWrapper.kTranferFailed:
                        type = (receive ? NotifyContentType.CANCELED_RECEIVE_R : NotifyContentType.CANCELED_SEND_S);
                        break;
                    case LanviRaErrorWrapper.kExchangeKeys:
                    case LanviRaErrorWrapper.kLoadOrCreateRequest:
                    case LanviRaErrorWrapper.kSocketError:
                        type = NotifyContentType.NETWORK_ERROR;
                        break;
                    case LanviRaErrorWrapper.kTakingShortcut:
                    case LanviRaErrorWrapper.kStartClient:
                        type = NotifyContentType.CHANNEL_OCCUPIED;
                        break;
                    case LanviRaErrorWrapper.kCreateWifiHostSpot:
                        type = NotifyContentType.CONNECT_DEVICE_WLAN_ERROR;
                        break;
                    case LanviRaErrorWrapper.kFileNameTooLong:
                        type = NotifyContentType.FILE_NAME_TOO_LONG;
                        break;
                    case LanviRaErrorWrapper.kBusinessBusy:
                        type = NotifyContentType.OTHER_BUSINESS_BUSY;
                        break;
                    case LanviRaErrorWrapper.kCreateWifiHostSpotBusy:
                        type = NotifyContentType.CONNECTDEVICE_BUSY;
                        break;
                    default:
                        type = NotifyContentType.LYRA_WIFI_TRANS_BREAK;
                        break;
                }
                LogDebug($"[lanvira] OnTaskFailed task_id:{task_id},deviceid:{device_id},receive:{receive} error{error}");
                LogInfo("[lanvira] OnTaskFailed begin");
                DropTaskModel drop_task = null;

                drop_task = lanviRaSendListPageVm?.GetTaskByID(task_id);
                // Falls back to the undiscovered-sender model when the control-center list lacks
                // the device or does not exist.
                item = lanviRaFromControlCenterPageVm?.GetDropDeviceItemByID(device_id) ??  unDropTabItem;
                if (drop_task == null && item != null)
                {
                    drop_task = item.GetTaskByID(task_id);
                }
                // 找到该任务所那个设备中
                TaskInfoWrapper info = new TaskInfoWrapper();
                // The direction built here decides both the device's failed status and whether a
                // toast can appear, since send-type task info shows no toast.
                info.task_id = task_id;
                info.task_type = receive ? TaskTypeWrapper.kReceive : TaskTypeWrapper.kSend;
                if (null != item)
                {

                    // 更新设备状态
                    if (info.task_type == TaskTypeWrapper.kSend)
                        item.CurDeviceStatus = DropDeviceStatus.SendFailed;
                    else if (info.task_type == TaskTypeWrapper.kReceive)
                        item.CurDeviceStatus = DropDeviceStatus.ReceivedFailed;
                    // The two busy errors override the failed status with `DeviceBussy`.
                    if (type == NotifyContentType.OTHER_BUSINESS_BUSY || type == NotifyContentType.CONNECTDEVICE_BUSY)
                    {
                        item.CurDeviceStatus = DropDeviceStatus.DeviceBussy;
                    }
                    if (drop_task != null)
                    {
                        if (type == NotifyContentType.OTHER_BUSINESS_BUSY)
                        {
                            SetTaskListTaskTitle(TaskStatus.OtherDeviceBussy, drop_task);
                        }
                        else if (type == NotifyContentType.CONNECTDEVICE_BUSY)
                        {
                            SetTaskListTaskTitle(TaskStatus.ConnectDeviceBusy, drop_task);
                        }
                        else
                        {
                            SetTaskListTaskTitle(TaskStatus.Failed, drop_task);
                        }
                        
                        // The task is marked failed after its title is set, and keeps its failure
                        // text while being removed from the device; the send-list removal follows
                        // below.
                        drop_task.CurTaskStatus = TaskStatus.Failed;
                        drop_task.TaskFailDescription =
                            NotifyContentTypeConvertText(type, item, info);
                        item.RemoveTask(task_id);
                    }
                }

                // The channel-occupied error uses the tall layout so that its close and settings
                // buttons are shown.
                if (type == NotifyContentType.CHANNEL_OCCUPIED)
                {
                    popType = LanviRaPopWndType.Height;
                }
                ShowPopUpTaskTipWindow(item, info, popType, type);
                RemoveTaskFromTaskList(task_id);
                LogInfo("[lanvira] OnTaskFailed end");
            });
        }

        void LanviRaUICLRWrapper.OnUpdateProgress(uint device_id, ushort task_id, ulong current_progress, ulong total_progress, uint remained_seconds)
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                // Progress is shown three ways: as a percentage in the list items, as a size text,
                // and in the toast's unit-scaled fields. A total of 0 gives 0 rather than a
                // division by zero.
                string pTipText = fileSuffixhelper.BuildProgressSize(current_progress, total_progress);
                int pValue = 0;
                // For example, 512 MB of 2 GB gives 0.25, and so `pValue` 25.
                double progressValue = total_progress == 0 ? 0 : (double)current_progress / (double)total_progress;
                pValue = (int)(100 * progressValue);
                if (lanviRaFromControlCenterPageVm != null)
                {
                    var list = lanviRaFromControlCenterPageVm.DropDevices;
                    foreach (var item in list)
                    {
                        if (item.ID == device_id)
                        {
                            var drop_task = item.GetTaskByID(task_id);
                            if (drop_task != null)
                            {
                                drop_task.ProgressTipText = pTipText;
                                drop_task.ProgressValue = pValue;
                            }
                            else
                            {
                                LogError($"[lanvira] OnUpdateProgress can not find task taskid:{task_id},device_id:{device_id}");
                            }
                            item.ProcessTipText = pTipText;
                            item.ProcessValue = pValue;
                        }
                    }
                }
                // 修改传输进度弹窗的进度条
                if (_toastModel != null && curPopWndContent == NotifyContentType.RECEIVING_R)
                {
                    // 根据total_progress的大小，确定单位进行呈现
                    string unit = "MB";
                    // The unit follows the total size: B below 1024, KB below 1024², MB below
                    // 1024³, otherwise GB. For example, a 2147483648-byte total with 536870912
                    // done shows 0.5 of 2 GB.
                    double current = 0;
                    double total = 0;
                    if (total_progress < 1024)  // 不足1KB，显示B
                    {
                        unit = "B";
                        current = (double)current_progress;
                        total = (double)total_progress;
                    }
                    else if (total_progress < 1024 * 1024)  // 不足1MB，按KB显示
                    {
                        unit = "KB";
                        current = (double)current_progress / 1024;
                        total = (double)total_progress / 1024;
                    }
                    else if (total_progress < 1024 * 1024 * 1024)   // 不足1GB，按MB显示
                    {
                        unit = "MB";
                        current = (double)current_progress / 1024 / 1024;
                        total = (double)total_progress / 1024 / 1024;
                    }
                    else // 其他按照GB显示
                    {
                        unit = "GB";
                        current = (double)current_progress / 1024 / 1024 / 1024;
                        total = (double)total_progress / 1024 / 1024 / 1024;
                    }

                    // These property names are the toast model's progress fields; values are
                    // rounded to two decimals before being written.
                    this._uiService.UpdatePropertyValue(_toastModel, "ProgressContentPrefix", "");
                    this._uiService.UpdatePropertyValue(_toastModel, "ProgressCurValue", Math.Round(current, 2));
                    this._uiService.UpdatePropertyValue(_toastModel, "ProgressTotalValue", Math.Round(total, 2));
                    this._uiService.UpdatePropertyValue(_toastModel, "ProgressUnit", unit);

                    // Integer percentage for the bar, for example 536870912 × 100 / 2147483648 =
                    // 25, and 0 when the total is 0.
                    ulong percent = total_progress == 0 ? 0 : current_progress * 100 / total_progress;
                    this._uiService.UpdatePropertyValue(_toastModel, "ProgressBarValue", percent);
                }
            });
        }

        /// <summary>
        /// Writes the new file count and current icon into every task with this id on the device,
        /// and rebuilds its title so the count in the text updates.
        /// </summary>
        void LanviRaUICLRWrapper.OnUpdateTaskInfo(uint device_id, ushort task_id, uint file_count, string file_path)
        {
            curUIDiapatcherQueue.TryEnqueue(() => {
                LogInfo("[lanvira] OnUpdateTaskInfo begin");
                // Without a control-center list, only the undiscovered-sender model can match. A
                // missing device only logs a warning and stops.
                if (lanviRaFromControlCenterPageVm == null)
                {
                    item = unDropTabItem;
                }
                else
                {
                    item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(device_id);
                }
                if (item == null)
                {
                    LogWaring($"[lanvira] OnUpdateTaskInfo can not find device device_id:{device_id},task_id:{task_id},filecount:{fileCount}");
                    return;
                }
                LogInfo(
                    $"[lanvira] OnUpdateTaskInfo device_id:{device_id},task_id:{task_id},filecount:{fileCount}");
                var list = item.DropTasks;
                foreach (var drop_task in list)
                {
                    if (drop_task.TaskId == task_id)
                    {
                        drop_task.FileCount = file_count;
                        
                        drop_task.FileIcon = iconPath;
                        SetTaskListTaskTitle(drop_task.CurTaskStatus, drop_task);
                    }
                }
                
                LogInfo("[lanvira] OnUpdateTaskInfo end");
            });
            return;
        }

        void LanviRaUICLRWrapper.OnUpdateCurTaskToBoundDevice( TaskInfoWrapper info, TaskStateWrapper state) {
            curUIDiapatcherQueue.TryEnqueue(() => {
                // Adds a task to a device in the menu list when it is not yet there, then replays
                // the given state through `OnTaskStateChanged` so statuses and titles match. An
                // existing task or an unknown device stops it.
                LogInfo($"[lanvira] OnUpdateCurTaskToBoundDevice device_id:{info.device_id},task_id:{info.task_id},state:{state}");
                if (lanviRaFromMenuPageVm != null)
                {
                    var item = lanviRaFromMenuPageVm.GetDropDeviceItemByID(info.device_id);
                    if (item == null)
                        return;
                    var task = item.GetTaskByID(info.task_id);
                    if (task != null)
                        return;
                    else
                    {
                        String receive_file_image = "ms-appx:///PcControlCenter/Assets/lanvira/drop_unknow.svg";
                        // 接收的内容ICON
                        if (string.IsNullOrEmpty(info.file_path))
                        {
                            // 传输中的是文件夹
                            receive_file_image = "ms-appx:///PcControlCenter/Assets/lanvira/drop_folder.svg";
                        }
                        else
                        {
                            receive_file_image = fileSuffixhelper.GetDropFileFromatFromFile(info.file_path);
                        }
                        // An empty file path is taken to mean a folder transfer and gets the
                        // folder icon; otherwise the icon comes from the file path.
                        DropTaskModel task2 = new DropTaskModel(info.device_name, receive_file_image, (ushort)info.task_id, (uint)info.file_count, info.device_id, info.file_path);
                        task2.CurrentTaskType = info.task_type == TaskTypeWrapper.kSend ? CurrentTaskType.kSend : CurrentTaskType.kReceive;
                       
                        item.AppendTask(task2);
                        // `OnTaskStateChanged` looks the device up in the control-center list, not
                        // the menu list, so the state is applied to that list's instance or to the
                        // undiscovered-sender model.
                        OnTaskStateChanged(state, info.task_type, info.task_id, info.device_id);
                    }
                }
                LogInfo(
                    $"[lanvira] OnUpdateCurTaskToBoundDevice end");
            });
        }

        void LanviRaUICLRWrapper.OnHideAllTips()
        {
            // The window is closed on the UI thread through the dispatcher queue.
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                if (_curDropTopMPWindow != null)
                    _curDropTopMPWindow.Close();
            });
        }
        #endregion

        /// <summary>
        /// Any open top-most dialog is closed first. Two dialog types are shown as toasts instead,
        /// and every other type opens a new top-most window.
        /// </summary>
        void LanviRaUICLRWrapper.OnShowPopDialog(DialogTypeWrapper type, uint device_id)
        {
            curUIDiapatcherQueue.TryEnqueue(() =>{
                if(_curDropTopMPWindow != null)
                {
                    _curDropTopMPWindow.Close();
                }
                // Every dialog type other than the Miracast setting opens the cancel-task dialog.
                LanviRaPopDialogType _type = LanviRaPopDialogType.CancelTask;
                switch (type)
                {
                    case DialogTypeWrapper.kMiracastSetting:
                        _type = LanviRaPopDialogType.MiracastSet;
                        break;
                    case DialogTypeWrapper.kFileNotExist:
                        // A missing source file resets the device to `Normal` and shows the short
                        // file-not-exist toast, with no dialog window.
                        if (lanviRaFromControlCenterPageVm == null)
                        {
                            item = unDropTabItem;
                        }
                        else
                        {
                            item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(device_id);
                        }
                        // item may be the undiscovered-sender model or a lookup result, and is
                        // null when neither holds the device.
                        if (item != null)
                            item.CurDeviceStatus = DropDeviceStatus.Normal;
                        TaskInfoWrapper info = new TaskInfoWrapper();
                        info.task_id = 0;
                        ShowPopUpTaskTipWindow(item, info, LanviRaPopWndType.Short, NotifyContentType.FILE_NOT_EXIST);
                        return;
                    case DialogTypeWrapper.kBusinessBusy:
                        // Same as the missing-file case, with the other-business-busy toast.
                        if (lanviRaFromControlCenterPageVm == null)
                        {
                            item = unDropTabItem;
                        }
                        else
                        {
                            item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(device_id);
                        }
                        if (item != null)
                            item.CurDeviceStatus = DropDeviceStatus.Normal;
                        TaskInfoWrapper task = new TaskInfoWrapper();
                        task.task_id = 0;
                        ShowPopUpTaskTipWindow(item, task, LanviRaPopWndType.Short, NotifyContentType.OTHER_BUSINESS_BUSY);
                        return;
                    default:
                        break;
                }
                _curDropTopMPWindow = new LanviRaTopMostPopWindow(_type, device_id);
                if (_curDropTopMPWindow == null)
                {
                    return;
                }
                _curDropTopMPWindow.Activate();
                // Clearing the field on close lets `OnShowPopDialog` and `CloseTopMostWindow` tell
                // whether a dialog is still open.
                _curDropTopMPWindow.Closed += (object s, WindowEventArgs e) =>
                {
                    //注意此处必须置为空，防止弹窗销毁后热键无法弹窗而产生野指针bug
                    _curDropTopMPWindow = null;
                };
            });
        }
        #region Mothods
        /// <summary>
        /// Stores the state even when the view model is null, so a later `ShowDropPage` run
        /// overwrites it.
        /// </summary>
        public void SetCurFromMenuDropPage(LanviRaFromMenuPageStatus state)
        {
            _curDropFromMenuPageStatus = state;
            if (lanviRaFromMenuPageVm != null)
            {
                lanviRaFromMenuPageVm.DropPageStatus = _curDropFromMenuPageStatus;
            }
        }

        public void SetCurFromControlCenterDropPage(LanviRaFromControlCenterPageStatus state)
        {
            _curDropFromControlCenterPageStatus = state;
            if (lanviRaFromControlCenterPageVm != null)
            {
                lanviRaFromControlCenterPageVm.DropPageStatus = _curDropFromControlCenterPageStatus;
            }
        }
        /// <summary>
        /// Recomputes both pages' states from the radio flag and the control-center list.
        /// `WifiClosed` is the default and is kept when the radio is off.
        /// </summary>
        public void ShowDropPage() {
            PcManagerSharedLib.LogHelper.Debug("LanviRaUIService", $"ShowDropPage->_isRadioOn:{_isRadioOn}");
            _curDropFromMenuPageStatus = LanviRaFromMenuPageStatus.WifiClosed;
            _curDropFromControlCenterPageStatus = LanviRaFromControlCenterPageStatus.WifiClosed;
                if (_isRadioOn)
                {
                    // With the radio on, the pages show searching when the list is empty or every
                    // device is hidden, and the device list otherwise.
                    if (lanviRaFromControlCenterPageVm.DropDevices.Count == 0 || lanviRaFromControlCenterPageVm.DropDevices.All(device => device.IsShowDeviceVisibility == Visibility.Collapsed))
                    {
                        _curDropFromControlCenterPageStatus = LanviRaFromControlCenterPageStatus.DeviceSearching;
                        _curDropFromMenuPageStatus = LanviRaFromMenuPageStatus.DeviceSearching;
                    }
                    else
                    {
                        _curDropFromControlCenterPageStatus = LanviRaFromControlCenterPageStatus.DeviceList;
                        _curDropFromMenuPageStatus = LanviRaFromMenuPageStatus.DeviceList;
                    }

                }
                if (lanviRaFromControlCenterPageVm != null)
                {
                    lanviRaFromControlCenterPageVm.DropPageStatus = _curDropFromControlCenterPageStatus;
                }
                if (lanviRaFromMenuPageVm != null)
                {
                    lanviRaFromMenuPageVm.DropPageStatus = _curDropFromMenuPageStatus;
                }
            
            
        }
        
        /// <summary>
        /// Enables the send list's add-file button unless the device it shows is busy with another
        /// peer. It does nothing while a receive is in progress or when another device is shown.
        /// </summary>
        public void UpdateDropListButtonState(uint deviceid, bool busy_with_me, bool recv_state, bool send_stae)
        {
            if (lanviRaSendListPageVm == null)
                return;
            if (lanviRaFromControlCenterPageVm.IsReceiving) return;
            if (lanviRaSendListPageVm?.CurDevice?.ID != deviceid) return;
            // For example, `busy_with_me` false with `recv_state` true disables the button, while
            // `busy_with_me` true enables it whatever the other flags are.
            if (!busy_with_me && ( recv_state || send_stae))
            {
                lanviRaSendListPageVm.AddFileButtonEnable = false; 
            }
            else 
            {
                lanviRaSendListPageVm.AddFileButtonEnable = true;
            }

        }

        /// <summary>
        /// One model instance is built and appended to every list that lacks the id, so both lists
        /// share the object. Only an addition to the control-center list refreshes the page state.
        /// </summary>
        public void AddDevice(BleDeviceInfoWrapper info)
        {
            var item = DeviceTypeToUIType(info);
            if (lanviRaFromControlCenterPageVm != null && 
                !lanviRaFromControlCenterPageVm.DropDevices.Any(d => d.ID == info.id))
            {
                LogDebug($"-->LanviRaUICLRWrapper lanviRaFromControlCenterPageVm.AddDevice  deviceid:{info.id}, devicename:{info.name}, devicetype:{info.device_type} FoundBylyraBroadcast:{info.found_by_lyra_broadcast}, FoundByLyraService:{info.found_by_lyra_service}");
                lanviRaFromControlCenterPageVm.Append(item);
                this.ShowDropPage();
            }
            if (lanviRaFromMenuPageVm != null && 
                !lanviRaFromMenuPageVm.DropDevices.Any(d => d.ID == info.id))
            {
                LogDebug($"-->LanviRaUICLRWrapper lanviRaFromMenuPageVm.AddDevice  deviceid:{info.id}, devicename:{info.name}, devicetype:{info.device_type} FoundBylyraBroadcast:{info.found_by_lyra_broadcast}, FoundByLyraService:{info.found_by_lyra_service}");
                lanviRaFromMenuPageVm.Append(item);
            }
        }

        /// <summary>
        /// notify toast content text converter
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string NotifyContentTypeConvertText(
            NotifyContentType type,
            DropDeviceModels device,
            TaskInfoWrapper taskInfo)
        {
            // Builds the toast body for a content type from localised resources, device names, the
            // `fileCount`/`files_type` fields and the task's size. Types with no case return an
            // empty string, and `RECEIVING_R` returns null.
            string strRet = "";
            switch (type)
            {
                case NotifyContentType.TASK_CREATED_S:
                    strRet = ResourcesHelper.Resources("TaskCreate/Text");
                    break;
                case NotifyContentType.SENDED_FILE_S:
                    // 投送200个以上文件特殊处理
                    if (fileCount > kMaxDisplayCounts)
                    {
                        // The `fileCount` field rather than the task's own count supplies the
                        // number, so it reflects the last task callback that set it.
                        strRet = ResourcesHelper.Resources("AleadyDirectedTo/Text") + device.Name +
                                 ResourcesHelper.Resources("Send200File/Text");
                    }
                    else
                    {
                        strRet = ResourcesHelper.Resources("AleadyDirectedTo/Text") + device.Name +
                             ResourcesHelper.Resources("Send/Text") + fileCount +
                             ResourcesHelper.Resources("FileCount/Text");
                    }
                    break;
                case NotifyContentType.REJECT_FILE_S:
                    strRet = ResourcesHelper.Resources("RejectFile/Text");
                    break;
                case NotifyContentType.FILE_CHANGED_S:
                    strRet = ResourcesHelper.Resources("FileChanged/Text");
                    break;
                case NotifyContentType.CANCELED_SEND_S:
                    strRet = ResourcesHelper.Resources("CanceledSend/Text");
                    break;
                case NotifyContentType.DISK_FULL_S:
                    strRet = ResourcesHelper.Resources("PeerDiskFull/Text");
                    break;
                case NotifyContentType.RECEIVE_FILE_R:
                    // Photo and live-photo types use one counting word and other types another, so
                    // 3 photos and 3 documents read differently.
                    if (files_type == "照片" || files_type == "动态照片")
                    {
                        strRet = fileCount + ResourcesHelper.Resources("zhang/Text") + files_type + " | 来自" + device.Name;
                    }
                    else
                    {
                        strRet = fileCount + ResourcesHelper.Resources("ge/Text") + files_type + " | 来自" + device.Name;
                    }
                    break;
                case NotifyContentType.CANCELED_RECEIVE_R:
                    strRet = ResourcesHelper.Resources("CanceledReceive/Text");
                    break;
                case NotifyContentType.CANCELED_SEND_R:
                    strRet = ResourcesHelper.Resources("CanceleDrop/Text");
                    break;
                case NotifyContentType.DISI_FULL_R:
                    strRet = ResourcesHelper.Resources("DiskFull/Text");
                    break;
                case NotifyContentType.SEND_REQUIRE_R:
                    // Only a device found by broadcast gets a second line with the total size from
                    // `GetFileSize`, for example "1.5 MB".
                    if (device.FoundBylyraBroadcast)
                    {
                        strRet = "来自" + device.Name + "\n" + GetFileSize(taskInfo);
                    }
                    else
                    {
                        strRet = "来自" + device.Name;
                    }
                    break;
                case NotifyContentType.RECEIVING_R:
                    strRet = null;
                    break;
                case NotifyContentType.CONNECTION_CREATING:
                    strRet = ResourcesHelper.Resources("ConnectionCreating/Text");
                    break;
                case NotifyContentType.TRANSFER_ERROR:
                     strRet = ResourcesHelper.Resources("TransferError/Text");
                    break;
                case NotifyContentType.NETWORK_ERROR:
                    strRet = ResourcesHelper.Resources("NetworkError/Text");
                    break;
                case NotifyContentType.TIME_OUT:
                    strRet = ResourcesHelper.Resources("TimeOut/Text");
                    break;
                case NotifyContentType.OPEN_FILE_ERROR:
                    strRet = ResourcesHelper.Resources("OpenFileError/Text");
                    break;
                case NotifyContentType.BLE_ERROR:
                    strRet = ResourcesHelper.Resources("BleError/Text");
                    break;
                case NotifyContentType.CHANNEL_OCCUPIED:
                    strRet = ResourcesHelper.Resources("ChannelOccupied/Text");
                    break;
                case NotifyContentType.FILE_NAME_TOO_LONG:
                    strRet = ResourcesHelper.Resources("FileNameTooLong/Text");
                    break;
                case NotifyContentType.FILE_NOT_EXIST:
                    strRet = ResourcesHelper.Resources("FileNotExit/Text");
                    break;
                case NotifyContentType.OTHER_BUSINESS_BUSY:
                case NotifyContentType.CONNECTDEVICE_BUSY:
                    strRet = ResourcesHelper.Resources("OtherBusinessBusyDescription/Text");
                    break;
                case NotifyContentType.DEVICE_OFFLINE:
                    strRet = ResourcesHelper.Resources("DeviceOffline/Text");
                    break;
                case NotifyContentType.FILE_PATH_NOT_EXIT:
                    strRet = ResourcesHelper.Resources("FilePathNotExist/Text");
                    break;
                case NotifyContentType.CONNECT_DEVICE_WLAN_ERROR:
                    // The device name fills the resource's format placeholder.
                    strRet = string.Format(ResourcesHelper.Resources("ConnectDeviceWlanError/Text"), device.Name);
                    break;
                case NotifyContentType.LYRA_WIFI_TRANS_BREAK:
                    strRet = string.Format(ResourcesHelper.Resources("NetworkError/Text"), device.Name);
                    break;
                default:
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// InfoWrapper convert to mode
        /// </summary>
        
        /// <returns></returns>
        private DropDeviceModels BleDeviceToUIDevice(BleDeviceInfoWrapper info)
        {
            // Builds a device model from the callback data without computing `BusyWithNoMe`;
            // compare `DeviceTypeToUIType`.
            DropDeviceType devType = DeviceTypeToUITypeForDroptask(info.device_type);
            DropDeviceModels model = new DropDeviceModels(
                info.id, devType, info.name, info.rssi, info.found_by_lyra_service, info.found_by_lyra_broadcast,info.busy_with_me,info.receive_state,info.send_state);

            return model;
        }

    
        /// <summary>
        /// infoWrapper convert to DropDeviceType
        /// </summary>
        /// <param name="devicetype"></param>
        /// <returns></returns>
        private DropDeviceType DeviceTypeToUITypeForDroptask(DeviceTypeWrapper devicetype)
        {
            // Device types with no case fall back to `kPhone`.
            DropDeviceType type = DropDeviceType.kPhone;
            switch (devicetype)
            {
                case DeviceTypeWrapper.kPC:
                    type = DropDeviceType.kPC;
                    break;
                case DeviceTypeWrapper.kPad:
                    type = DropDeviceType.kPad;
                    break;
                case DeviceTypeWrapper.kPhone:
                    type = DropDeviceType.kPhone;
                    break;
                case DeviceTypeWrapper.kIOSPhone:
                    type = DropDeviceType.kApplePhone;
                    break;
                case DeviceTypeWrapper.kIOSPad:
                    type = DropDeviceType.kApplePad;
                    break;
                case DeviceTypeWrapper.kIOSPC:
                    type = DropDeviceType.kApplePC;
                    break;
            }
            return type;
        }
        /// <summary>
        /// infoWrapper convert to model,for limitations only device can be convert
        /// the other props must be set by hand 
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private DropDeviceModels DeviceTypeToUIType(BleDeviceInfoWrapper info)
        {
            // Same type mapping as `DeviceTypeToUITypeForDroptask`, but it also sets
            // `BusyWithNoMe` with the rule used in `OnDeviceUpdated`: false only when the device
            // is not busy with this PC but is receiving or sending.
            DropDeviceType type = DropDeviceType.kPhone;
            switch (info.device_type)
            {
                case DeviceTypeWrapper.kPC:
                    type = DropDeviceType.kPC;
                    break;
                case DeviceTypeWrapper.kPad:
                    type = DropDeviceType.kPad;
                    break;
                case DeviceTypeWrapper.kPhone:
                    type = DropDeviceType.kPhone;
                    break;
                case DeviceTypeWrapper.kIOSPhone:
                    type = DropDeviceType.kApplePhone;
                    break;
                case DeviceTypeWrapper.kIOSPad:
                    type = DropDeviceType.kApplePad;
                    break;
                case DeviceTypeWrapper.kIOSPC:
                    type = DropDeviceType.kApplePC;
                    break;
            }
            DropDeviceModels model = new DropDeviceModels(
                info.id, type, info.name, info.rssi, info.found_by_lyra_service, info.found_by_lyra_broadcast, info.busy_with_me, info.receive_state, info.send_state);
            if (!info.busy_with_me && (info.receive_state == DeviceReceivingStateWrapper.kReceiving || info.send_state == DeviceSendingStateWrapper.kSending))
                model.BusyWithNoMe = false;
            else               
                model.BusyWithNoMe = true;

            return model;
        }

        /// <summary>
        /// Maps several engine states to one task status: transferring and sending both become
        /// `Connected`, and every end state and unknown value becomes `Normal`.
        /// </summary>
        private TaskStatus TaskStateToTaskStatusConverter(TaskStateWrapper type)
        {
            switch (type)
            {
                case TaskStateWrapper.kTransferring:
                case TaskStateWrapper.kSending:
                    return TaskStatus.Connected;
                case TaskStateWrapper.kNotStarted:
                case TaskStateWrapper.kPending:
                    return TaskStatus.Prepare;
                case TaskStateWrapper.kConnecting:
                    return TaskStatus.Connecting;
                case TaskStateWrapper.kWaiting:
                    return TaskStatus.Waiting;
                case TaskStateWrapper.kCancelled:
                case TaskStateWrapper.kRejected:
                case TaskStateWrapper.kTimeout:
                case TaskStateWrapper.kConnectDeviceCancelled:
                case TaskStateWrapper.kDeviceBusy:
                case TaskStateWrapper.kCompleted:
                default:
                    return TaskStatus.Normal;
            }
        }

        /// <summary>
        /// notify toast content text converter
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string NotifyContentTypeConvertTitle(
            NotifyContentType type,
            DropDeviceModels device,
            uint filecount,
            string files_type)
        {
            // Builds the toast title from the content type, the given file count and file type.
            // Types with no case produce an empty title.
            string strRet = "";
            string count = "";
            // Devices found by broadcast or the service always show the exact count. Any other
            // device shows a resource phrase in place of the number once the count reaches 255, so
            // 300 files show the phrase and 254 show "254".
            if (device.FoundBylyraBroadcast || device.FoundByLyraService)
            {
                count = $"{filecount}";
            }
            else
            {
                count = filecount >= 255 ? $"{ResourcesHelper.Resources("OverTwoHundredFifty/Text")}" : $"{filecount}";
            }

            switch (type)
            {
                case NotifyContentType.SEND_REQUIRE_R:
                    if (files_type == "照片" || files_type == "动态照片")
                    {
                        strRet = "接收" + count + ResourcesHelper.Resources("zhang/Text") + files_type;
                    }
                    else
                    {
                        strRet = "接收" + count + ResourcesHelper.Resources("ge/Text") + files_type;
                    }
                    break;
                case NotifyContentType.RECEIVING_R:
                    if (files_type == "照片" || files_type == "动态照片")
                    {
                        strRet = "正在接收" + count + ResourcesHelper.Resources("zhang/Text") + files_type;
                    }
                    else
                    {
                        strRet = "正在接收" + count + ResourcesHelper.Resources("ge/Text") + files_type;
                    }
                    break;
                case NotifyContentType.RECEIVE_FILE_R:
                    // Completion, failure and cancellation titles are fixed strings and do not use
                    // the count.
                    strRet = "传输完成";
                    break;
                case NotifyContentType.FILE_CHANGED_S:
                case NotifyContentType.DISK_FULL_S:
                case NotifyContentType.FILE_CHANGED_R:

                case NotifyContentType.DISI_FULL_R:
                case NotifyContentType.TRANSFER_ERROR:
                case NotifyContentType.NETWORK_ERROR:
                case NotifyContentType.TIME_OUT:
                case NotifyContentType.OPEN_FILE_ERROR:
                case NotifyContentType.CHANNEL_OCCUPIED:
                case NotifyContentType.FILE_NAME_TOO_LONG:
                case NotifyContentType.OTHER_BUSINESS_BUSY:
                case NotifyContentType.CONNECTDEVICE_BUSY:
                case NotifyContentType.LYRA_WIFI_TRANS_BREAK:
                    strRet = "传输失败";
                    break;
                case NotifyContentType.CANCELED_RECEIVE_R:
                    strRet = "传输已取消";
                    break;

                default:
                    break;
            }
            return strRet;
        }

        /// <summary>
        /// Sets the title shown in the task list from the status and direction; a null task is
        /// ignored.
        /// </summary>
        private void SetTaskListTaskTitle(TaskStatus state, DropTaskModel task)
        {
            if (task == null)
                return;
            // The count in the title comes from the task's own `FileCount`, which
            // `OnUpdateTaskInfo` can change.
            string strTip = task.FileCount.ToString();
            string strRet = "";
            // Sends have texts for the two busy statuses and for rejection. Receives have none of
            // these, so for a receive those statuses leave an empty title, as does `Normal` in
            // either direction.
            if (task.CurrentTaskType == CurrentTaskType.kSend)
            {
                switch (state)
                {
                    case TaskStatus.Prepare:
                        strRet = ResourcesHelper.Resources("PrepareSend/Text") + strTip + ResourcesHelper.Resources("FileCount/Text");
                        break;
                    case TaskStatus.Waiting:
                        strRet = ResourcesHelper.Resources("PrepareSend/Text") + strTip + ResourcesHelper.Resources("FileCount/Text");
                        break;
                    case TaskStatus.Connecting:
                        strRet = ResourcesHelper.Resources("Connecting/Text");
                        break;
                    case TaskStatus.Connected:
                    case TaskStatus.FileSending:
                        strRet = ResourcesHelper.Resources("Transferring/Text") + strTip + ResourcesHelper.Resources("FileCount/Text");
                        break;
                    case TaskStatus.Done:
                        strRet = ResourcesHelper.Resources("SendSuccess/Text");
                        break;
                    case TaskStatus.Failed:
                        strRet = ResourcesHelper.Resources("TransferFailed/Text");
                        break;
                    case TaskStatus.Canceled:
                        strRet = ResourcesHelper.Resources("TransferCanceled/Text");
                        break;
                    case TaskStatus.Rejected:
                        strRet = ResourcesHelper.Resources("TransferReject/Text");
                        break;
                    case TaskStatus.OtherDeviceBussy:
                        strRet = ResourcesHelper.Resources("DeviceBussy/Text");
                        break;
                    case TaskStatus.ConnectDeviceBusy:
                        strRet = ResourcesHelper.Resources("ConnectDeviceBusy/Text");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (state)
                {
                    case TaskStatus.Prepare:
                        strRet = ResourcesHelper.Resources("PrepareReceive/Text") + strTip + ResourcesHelper.Resources("FileCount/Text");
                        break;
                    case TaskStatus.Waiting:
                        strRet = ResourcesHelper.Resources("PrepareReceive/Text") + strTip + ResourcesHelper.Resources("FileCount/Text");
                        break;
                    case TaskStatus.Connecting:
                        strRet = ResourcesHelper.Resources("Connecting/Text");
                        break;
                    case TaskStatus.Connected:
                    case TaskStatus.FileReceiving:
                        strRet = ResourcesHelper.Resources("Receiving/Text") + strTip + ResourcesHelper.Resources("FileCount/Text"); ;
                        break;
                    case TaskStatus.Done:
                        strRet = ResourcesHelper.Resources("ReceivedSuccess/Text");;
                        break;
                    case TaskStatus.Failed:
                        strRet = ResourcesHelper.Resources("TransferFailed/Text");;
                        break;
                    case TaskStatus.Canceled:
                        strRet = ResourcesHelper.Resources("TransferCanceled/Text");;
                        break;
                    default:
                        break;
                }
            }
            // The title is always overwritten, with an empty string when no case matched.
            task.TaskTitle = strRet;
        }

        /// <summary>
        /// Removes by id from the send list only; device task lists are handled by the callers.
        /// </summary>
        private void RemoveTaskFromTaskList(ushort taskid)
        {
            if (lanviRaSendListPageVm == null)
                return;
            lanviRaSendListPageVm.RemoveTaskByID(taskid);
        }

        #region ShowPopUpTaskTipWindow
        /// <summary>
        /// Shows, or replaces, the single receiver-side toast for a device. The title, text,
        /// buttons, timeout and progress are all chosen from the content type. On success it stores
        /// the new toast and sets the shared shown flag.
        /// </summary>
        private void ShowPopUpTaskTipWindow(
            DropDeviceModels item, 
            TaskInfoWrapper taskInfo,
            LanviRaPopWndType type, 
            NotifyContentType content)
        {
            // The exposure is reported on every call, including the calls that return below
            // without showing a toast.
            OneTrack.OnExposeLanviRaReceivePage();
            LogDebug($"-->onTrack:OnExposeLanviRaReceivePage,item:{item}");
            // A missing device or a send-type task ends here, so only receive-side or untyped task
            // info, such as the `kNone` used for offline devices, produces a toast.
            if (item == null || taskInfo.task_type == TaskTypeWrapper.kSend)
            {
                LogDebug($"-->ShowPopUpTaskTipWindow device is not find :{item?.ID}");
                return;
            }

            // A second request with the same content type is dropped while a toast is showing, so
            // repeated progress or state callbacks do not stack toasts. The guard depends on
            // lanviraWindowShow being cleared by each button action that ends the toast.
            if (lanviraWindowShow && this.curPopWndContent == content)
            {
                LogDebug($"-->ShowPopUpTaskTipWindow already show content type:{content}");
                return;
            }

            LogInfo("[lanvira] ShowPopUpTaskTipWindow begin");
            // The ids and content type are stored before the toast exists. The button actions and
            // `OnUpdateProgress` later rely on these fields matching the toast on screen.
            var toastModel = _uiService.GenerateToastModel(NotifyToastType.CommonNotifyType);
            curPopWndDeviceID = item.ID;
            curPopWndTaskID = taskInfo.task_id;
            curPopWndContent = content;
            // The title and text read the shared `fileCount` and `files_type` fields, so callers
            // must set those first.
            var Title = NotifyContentTypeConvertTitle(content, item, fileCount, files_type);
            var Text  = NotifyContentTypeConvertText(content, item, taskInfo);
            // Ignore and receive are the defaults. The completed, request, receiving and
            // channel-occupied types swap in their own labels; the receiving type changes only the
            // first one.
            var firstButtonContent = ResourcesHelper.Resources("Ignore/Text");
            var secondButtonContent = ResourcesHelper.Resources("Receive/Text");
            if (content == NotifyContentType.RECEIVE_FILE_R)
            {
                firstButtonContent = ResourcesHelper.Resources("ViewOnStorageLocation/Text");
                secondButtonContent = ResourcesHelper.Resources("OpenBrowse");
            }
            else if (content == NotifyContentType.SEND_REQUIRE_R)
            {
                firstButtonContent = ResourcesHelper.Resources("Ignore/Text");
                secondButtonContent = ResourcesHelper.Resources("Receive/Text");
            }
            else if (content == NotifyContentType.RECEIVING_R)
            {
                firstButtonContent = ResourcesHelper.Resources("CancelReceiving/Text");
            }
            else if (content == NotifyContentType.CHANNEL_OCCUPIED)
            {
                firstButtonContent = ResourcesHelper.Resources("FirstCloseButton/Text");
                secondButtonContent = ResourcesHelper.Resources("ToSetting/Text");
            }
            // The default timeout value applies to error and status toasts. Receiving and
            // connection-creating toasts get a very large value, so they stay until replaced or
            // closed. Request, completion and channel-occupied toasts get 30.
            int timeout = 5;
            // DEBUG: Log timeout setting decision
            LogInfo($"[UI_DEBUG] timeout setting: content={content}, content.GetType()={content.GetType().FullName}");
            
            if (content == NotifyContentType.RECEIVING_R || content == NotifyContentType.CONNECTION_CREATING)
            {
                timeout = 2147483;
                LogInfo($"[UI_DEBUG] timeout set to MAX (RECEIVING_R or CONNECTION_CREATING)");
            }
            else if (content == NotifyContentType.SEND_REQUIRE_R || content == NotifyContentType.RECEIVE_FILE_R || content == NotifyContentType.CHANNEL_OCCUPIED)
            {
                timeout = 30;
                LogInfo($"[UI_DEBUG] timeout set to 30");
            }
            LogInfo($"[UI_DEBUG] final timeout={timeout}");

            // The first button's effect depends on the captured content type: cancel an active
            // receive, reject a pending request, open the download folder, or open the Miracast
            // settings. Each of these clears the shown flag.
            Action firstAction = () =>
            {
                OneTrack.OnClickLanviRaReceivePage(ResourcesHelper.Resources("Ignore/Text"));
                if (content == NotifyContentType.RECEIVING_R)
                {
                    lanviraWindowShow = false;
                    // 取消传输
                    LanviRaBusinessCLRWrapper.GetInstance().HandleCancelTask(curPopWndDeviceID, curPopWndTaskID,
                        false);
                }
                else if (content == NotifyContentType.SEND_REQUIRE_R)
                {
                    lanviraWindowShow = false;
                    // The UI side is marked rejected before the engine is told, using the ids
                    // stored in the fields when the button is clicked.
                    OnTaskStateChanged(TaskStateWrapper.kRejected, TaskTypeWrapper.kReceive, curPopWndTaskID, curPopWndDeviceID);
                    // 拒绝传输
                    LanviRaBusinessCLRWrapper.GetInstance().HandleRejectTask(curPopWndTaskID,
                        curPopWndDeviceID);
                }
                else if (content == NotifyContentType.RECEIVE_FILE_R)
                {
                    lanviraWindowShow = false;
                    // 在文件浏览器中查看
                    LanviRaBusinessCLRWrapper.GetInstance().HandleDownloadFileExplorer();

                }
                else if (content == NotifyContentType.CHANNEL_OCCUPIED)
                {
                    lanviraWindowShow = false;
                    LanviRaBusinessCLRWrapper.GetInstance().HandleOpenMiracastExplorer();
                }
            };

            // The second button accepts a pending request, opens the received file, or just clears
            // the flag for the channel-occupied toast. The accept call passes the file count,
            // nonce and channel from the task info captured when the toast was built.
            Action secondAction = () =>
            {
                OneTrack.OnClickLanviRaReceivePage(ResourcesHelper.Resources("Receive/Text"));
                if (content == NotifyContentType.SEND_REQUIRE_R)
                {
                    lanviraWindowShow = false;
                    // 接受传输
                    LanviRaBusinessCLRWrapper.GetInstance().HandleReceiveTask(
                        curPopWndTaskID,
                        curPopWndDeviceID,
                        (uint)taskInfo.file_count,
                        taskInfo.nounce,
                        taskInfo.channel);
                }
                else if (content == NotifyContentType.RECEIVE_FILE_R)
                {
                    lanviraWindowShow = false;
                    // 打开传输文件
                    LanviRaBusinessCLRWrapper.GetInstance().HandleExecuteFile();
                }
                else if (content == NotifyContentType.CHANNEL_OCCUPIED)
                {
                    lanviraWindowShow = false;
                }
            };

            // The close action branches on the `curPopWndContent` field at click time rather than
            // on the captured content type.
            Action lastAction = () =>
            {
                OneTrack.OnClickLanviRaReceivePage(ResourcesHelper.Resources("Close/Text"));
                // Closing a receiving toast does not cancel the transfer and leaves
                // lanviraWindowShow set. Closing a pending request rejects it, the same as pressing
                // the first button.
                if (this.curPopWndContent != NotifyContentType.RECEIVING_R)
                {
                    lanviraWindowShow = false;
                    if (this.curPopWndContent == NotifyContentType.SEND_REQUIRE_R)
                    {
                        // 拒绝传输
                        LanviRaBusinessCLRWrapper.GetInstance().HandleRejectTask(curPopWndTaskID,
                        curPopWndDeviceID);
                    }
                }
            };
            // `iconUri` is the field set by the last task callback, not a value derived from this
            // call's arguments.
            toastModel.SetToastMain(Title, Text, iconUri, VerticalAlignment.Center);
            toastModel.SetToastTimeout(timeout, false);

            // Tall and medium layouts get the same two buttons. The short layout gets only the
            // close action, so error toasts cannot accept or cancel anything.
            if (type == LanviRaPopWndType.Height)
            {
                toastModel.SetToastButton(
                    firstButtonContent,
                    secondButtonContent,
                    firstAction,
                    secondAction,
                    lastAction, 
                    true,true);
            }
            else if (type == LanviRaPopWndType.Medium)
            {
                toastModel.SetToastButton(
                    firstButtonContent,
                    secondButtonContent,
                    firstAction,
                    secondAction,
                    lastAction, 
                    true,true);
            }
            else if (type == LanviRaPopWndType.Short)
            {
                toastModel.SetToastButton(
                    null,
                    null,
                    null,
                    null,
                    lastAction, 
                    true,true);
            }
            // These two content types call `SetToastButton` again after the layout-based call,
            // with only the first button and the close action. The receiving toast also gets an
            // empty progress area that `OnUpdateProgress` fills.
            if (content == NotifyContentType.RECEIVE_FILE_R && fileCount > 1)
            {
                // 如果传输了多个文件，则只CTA
                toastModel.SetToastButton(
                    firstButtonContent,
                    null,
                    firstAction,
                    null,
                    lastAction, 
                    true,true);
            }
            else if (content == NotifyContentType.RECEIVING_R)
            {
                toastModel.SetToastButton(
                    firstButtonContent,
                    null,
                    firstAction,
                    null,
                    lastAction, 
                    true,
                    true);
                toastModel.SetToastProgress("", "");
            }
            // The previous toast is handed over with the new one so the toast service can replace
            // it, then the new one becomes `_toastModel` for later replacement, progress updates
            // and closing.
            _uiService.ReplaceToast(toastModel, _toastModel);
            _toastModel = toastModel;
            lanviraWindowShow = true;

            LogInfo("[lanvira] ShowPopUpTaskTipWindow end;");
        }

        #endregion
        /// <summary>
        /// Clears either every task or one task of a device in the control-center list only; the
        /// send list is untouched.
        /// </summary>
        public void RemoveUITask(uint _deviceid, uint _taskid, bool all)
        {
            if (lanviRaFromControlCenterPageVm != null)
            {
                var item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(_deviceid);
                if (item == null)
                    return;
                if (all)
                {
                    item.ClearAllTask();
                }
                else
                {
                    item.RemoveTask(_taskid);
                }
            }
        }

        /// <summary>
        /// Like `RemoveUITask`, but with `all` it also resets the device to `Normal`, and it
        /// updates the send list too. With `all`, the send list is emptied and its drag area shown
        /// again; otherwise only that task id is removed.
        /// </summary>
        public void RemoveLsitUITask(uint _deviceid, int _taskid, bool all)
        {
            if (lanviRaFromControlCenterPageVm != null)
            {
                var item = lanviRaFromControlCenterPageVm.GetDropDeviceItemByID(_deviceid);
                if (item != null)
                {
                    if (all)
                    {
                        item.CurDeviceStatus = DropDeviceStatus.Normal;
                        item.ClearAllTask();
                    }
                    else
                    {
                        item.RemoveTask((uint)_taskid);
                    }
                }
                // The send-list step runs only inside the control-center null check, so it is
                // skipped when that view model is null.
                if (lanviRaSendListPageVm == null)
                    return;
                if (all)
                {
                    lanviRaSendListPageVm.Clear();
                    lanviRaSendListPageVm.DragAreaVisibility = true;
                }
                else
                {
                    RemoveTaskFromTaskList((ushort)_taskid);
                }
            }
        }

        /// <summary>
        /// Closing fires the window's `Closed` handler, which reports the leave event. The field is
        /// cleared here as well.
        /// </summary>
        public void CloseLanviraFromMenuWindow()
        {
            if (_curDropFromMenuWindow != null)
            {
                this._curDropFromMenuWindow.Close();
                _curDropFromMenuWindow = null;
                LogDebug($"-->CloseLanviraFromMenuWindow _curDropFromMenuWindow :{_curDropFromMenuWindow}");
            }
        }
        /// <summary>
        /// Closes the stored toast but does not reset the shown flag, so the duplicate guard still
        /// applies to the same content type afterwards.
        /// </summary>
        public void ClosePopUpTaskTipWindow()
        {
            this._uiService.CloseToast(this._toastModel);
        }

        /// <summary>
        /// Acts only while a pending request toast is showing. The request is marked cancelled on
        /// the UI side, then rejected on the engine side.
        /// </summary>
        public void CancelPopUpTaskTipWindow()
        {
            if (lanviraWindowShow && this.curPopWndContent == NotifyContentType.SEND_REQUIRE_R)
            {
                lanviraWindowShow = false;
                OnTaskStateChanged(TaskStateWrapper.kCancelled, TaskTypeWrapper.kReceive, curPopWndTaskID, curPopWndDeviceID);
                // 拒绝传输
                LanviRaBusinessCLRWrapper.GetInstance().HandleRejectTask(curPopWndTaskID,
                curPopWndDeviceID);
            }
        }

        /// <summary>
        /// Closing triggers the window's `Closed` handler, which clears `_curDropTopMPWindow`.
        /// </summary>
        public void CloseTopMostWindow()
        {
            if (_curDropTopMPWindow == null)
                return;
            _curDropTopMPWindow.Close();
        }

        public Collection<DropTaskModel> GetAllTaskList() 
        { 
            return allTasksList;
        }

        /// <summary>
        /// The page state is recomputed only when the control-center removal reports success and
        /// leaves the list empty.
        /// </summary>
        public void RemoveInvalidDevice(uint _deviceid)
        {
            lanviRaFromMenuPageVm?.RemoveDataByID(_deviceid);
            if (lanviRaFromControlCenterPageVm?.RemoveDataByID(_deviceid) == true)
            {
                if (lanviRaFromControlCenterPageVm.DropDevices.Count == 0)
                    this.ShowDropPage();
            }
        }

        /// <summary>
        /// Uses `kNone` as the task type so the send-task guard in `ShowPopUpTaskTipWindow` does
        /// not drop the offline toast.
        /// </summary>
        public void ShowInvalidDevicePopWindow(DropDeviceModels item)
        {
            TaskInfoWrapper info = new TaskInfoWrapper();
            info.task_type = TaskTypeWrapper.kNone;
            ShowPopUpTaskTipWindow(item, info, LanviRaPopWndType.Short, NotifyContentType.DEVICE_OFFLINE);
        }

        #endregion

        /// <summary>
        /// Picks the list icon for a device type. Devices found by the service get the `my_`
        /// variant, so a PC found that way maps to `my_lanviraPc.svg`. Unknown types return an
        /// empty string.
        /// </summary>
        private string GetDeviceIcon(BleDeviceInfoWrapper info)
        {
            string GetIconPath(string deviceTypeIcon)
            {
                return info.found_by_lyra_service 
                    ? $"ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/my_{deviceTypeIcon}.svg"
                    : $"ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/{deviceTypeIcon}.svg";
            }

            return info.device_type switch
            {
                DeviceTypeWrapper.kPad => GetIconPath("lanviraPad"),
                DeviceTypeWrapper.kPC => GetIconPath("lanviraPc"),
                DeviceTypeWrapper.kPhone => GetIconPath("midropphone"),
                DeviceTypeWrapper.kIOSPad => GetIconPath("ApplePad"),
                DeviceTypeWrapper.kIOSPC => GetIconPath("ApplePC"),
                DeviceTypeWrapper.kIOSPhone => GetIconPath("ApplePhone"),
                _ => string.Empty
            };
        }

        /// <summary>
        /// Divides the total size by 1024 until it is under 1024 or reaches GB, then rounds to two
        /// places. For example, 1572864 bytes becomes 1536 KB, then 1.5 MB, giving "1.5 MB".
        /// </summary>
        private string GetFileSize(TaskInfoWrapper taskinfo)
        {
            string[] sizes = { "B", "KB", "MB", "GB" };
            double len = (double)taskinfo.files_total_size;
           int order = 0;
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len /= 1024;
            }
            return $"{Math.Round(len, 2)} {sizes[order]}";
        }

        // 文件收取完成，设备状态改成Normal(不显示），但不删除
        public T ReSetDeviceStatus<T>(T viewModel)
        {
            // Devices still in `Prepare`, `Connected` or `Waiting` keep their status; every other
            // status is reset to `Normal`. The same view model is returned so calls can be
            // chained.
            HashSet<DropDeviceStatus> statusList = new HashSet<DropDeviceStatus>
            {
                DropDeviceStatus.Prepare,
                DropDeviceStatus.Connected,
                DropDeviceStatus.Waiting
            };
            foreach (var item in GetDropDevices(viewModel))
            {
                if (!statusList.Contains(item.CurDeviceStatus))
                {
                    item.CurDeviceStatus = DropDeviceStatus.Normal;
                }
            }

            return viewModel;
        }

        /// <summary>
        /// Only the two device-list view models are accepted; any other type throws
        /// `ArgumentException`, which `ReSetDeviceStatus` passes on to its caller.
        /// </summary>
        private IEnumerable<DropDeviceModels> GetDropDevices(object viewModel)
        {
            if (viewModel is LanviRaFromControlCenterViewModel controlCenterViewModel)
            {
                return controlCenterViewModel.DropDevices;
            }
            if (viewModel is LanviRaFromMenuPageViewModel dropMenuViewModel)
            {
                return dropMenuViewModel.DropDevices;
            }

            throw new ArgumentException("Unsupported view model type.");
        }

        /// <summary>
        /// Chooses the icon for a task. Sends prefer an existing thumbnail, then an extension-based
        /// image, then the unknown icon. Receives differ depending on whether the peer was found by
        /// broadcast or the service.
        /// </summary>
        private string GetFileIcon(TaskInfoWrapper info, DropDeviceModels item)
        {
            string fileIcon;
            switch (info.task_type)
            {
                case TaskTypeWrapper.kSend:
                    string thumbnail_path = info.thumbnail_path;
                    // The thumbnail is used only when its path is non-empty and the file exists on
                    // disk; otherwise a non-zero file count selects the extension-based image.
                    if (thumbnail_path.Length > 0 && new FileInfo(thumbnail_path).Exists)
                    {
                        fileIcon = thumbnail_path;
                    }
                    else if (info.file_count != 0)
                    {
                        fileIcon = fileSuffixhelper.GetSendDropFileImageFromExtName(info);
                    }
                    else
                    {
                        fileIcon = "ms-appx:///PcControlCenter/Assets/lanvira/drop_unknown.svg";
                    }
                    break;
                case TaskTypeWrapper.kReceive:
                    FileInfo image_file = null;
                    string thumbnail_image_path = info.thumbnail_path;
                    if (thumbnail_image_path.Length > 0)
                    {
                        image_file = new FileInfo(thumbnail_image_path);
                    }
                    // `IsFoundByLyra` reads the shared `item`, so callers must set `item` to the
                    // task's device before calling this.
                    if (IsFoundByLyra())
                    {   
                        if (image_file != null && image_file.Exists)
                        {
                            // 接收的内容ICON
                            try
                            {
                                // Composes a 56×56 image: the thumbnail scaled into 54×54 at the
                                // top left, an optional video or live-photo badge aligned to the
                                // bottom of that area, and the app logo in the bottom-right corner
                                // of the full 56×56 canvas.
                                Image icon2 = Image.FromFile(thumbnail_image_path);
                                Image stampImage2 = Image.FromFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PcControlCenter/Assets/lanvira/lanvira_logo.png"));
                                Bitmap bitmap = new Bitmap(56, 56); // Create a new bitmap with desired size
                                using (Graphics g = Graphics.FromImage(bitmap))
                                {
                                    // Set the graphics quality for resizing
                                    g.CompositingQuality = CompositingQuality.HighQuality;
                                    g.SmoothingMode = SmoothingMode.HighQuality;
                                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                    // Resize the first image and place it
                                    g.DrawImage(icon2, 0, 0, 54, 54);
                                    // The badge sits at y = 54 minus its height, so a 16-pixel
                                    // badge is drawn from y 38 down to the bottom edge of the
                                    // thumbnail area.
                                    if (files_type == "视频")
                                    {
                                        Image stampImage_file = Image.FromFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PcControlCenter/Assets/lanvira/video_file_logo.png"));
                                        g.DrawImage(stampImage_file, 0, 54 - stampImage_file.Height, stampImage_file.Width, stampImage_file.Height);
                                        // Dispose video file logo image after use
                                        stampImage_file.Dispose(); 
                                    }
                                    else if (files_type == "动态照片")
                                    {
                                        Image stampImage_file = Image.FromFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PcControlCenter/Assets/lanvira/live_photo_logo.png"));
                                        g.DrawImage(stampImage_file, 0, 54 - stampImage_file.Height, stampImage_file.Width, stampImage_file.Height);
                                        // Dispose live photo logo image after use
                                        stampImage_file.Dispose(); 
                                    }
                                    g.DrawImage(stampImage2, (56 - stampImage2.Width), (56 - stampImage2.Height), stampImage2.Width, stampImage2.Height);

                                }
                                // 保存图片
                                string thumbnail_image_path_copy = thumbnail_image_path.Substring(0, thumbnail_image_path.LastIndexOf('.')) + "_temp" + thumbnail_image_path.Substring(thumbnail_image_path.LastIndexOf('.'));
                                // The composite is saved as PNG next to the original with `_temp`
                                // before the extension, for example `a.jpg` becomes `a_temp.jpg`.
                                // The original is then deleted and the copy renamed to the
                                // original path, so the icon path does not change.
                                bitmap.Save(thumbnail_image_path_copy, ImageFormat.Png); // Save the resized image
                                bitmap.Dispose(); // 释放Bitmap对象，销毁占用的资源
                                stampImage2.Dispose(); // 释放获取到的资源stampImage
                                icon2.Dispose(); // 释放获取到的资源icon2

                                File.Delete(thumbnail_image_path);
                                File.Move(thumbnail_image_path_copy, thumbnail_image_path);
                            }
                            catch (Exception e)
                            {
                                // Any failure while drawing, saving or swapping files is only
                                // logged, and the thumbnail path is still returned as the icon.
                                LogDebug("-->Exception: " + e.GetType().Name + ", " + e.Message);
                            }
                            fileIcon = thumbnail_image_path;
                        }
                        else if (info.file_count == 1)
                        {
                            // Without a usable thumbnail, a single file gets the icon for its
                            // name's extension and several files get the folder icon. A zero count
                            // falls back to the sender's device-type icon.
                            fileIcon = fileSuffixhelper.GetDropFileFromatFromFile(info.files_list.First().file_name);
                        }
                        else if (info.file_count > 1)
                        {
                            fileIcon = "ms-appx:///PcControlCenter/Assets/lanvira/drop_folder.svg"; //传输中的是文件夹
                        }
                        else
                        {
                            fileIcon = EnumImageByDeviceType(item.Type);
                        }
                    }
                    else // 同账号或附近设备
                    {
                        // Peers not found by broadcast or the service always show their
                        // device-type icon, whatever was sent.
                        fileIcon = EnumImageByDeviceType(item.Type);
                    }
                    break;
                default:
                    fileIcon = "ms-appx:///PcControlCenter/Assets/lanvira/drop_unknown.svg";
                    break;
            }
            return fileIcon;
        }

        /// <summary>
        /// Maps a device type to its default icon. Types with no case keep the phone icon.
        /// </summary>
        private string EnumImageByDeviceType(DropDeviceType type)
        {
            //icon path
            String image = "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanviraPhone.svg";
            switch (type)
            {
                case DropDeviceType.kPC:
                    image = "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanviraPc.svg";
                    break;
                case DropDeviceType.kPad:
                    image = "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanviraPad.svg";
                    break;
                case DropDeviceType.kPhone:
                    image = "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanviraPhone.svg";
                    break;
                case DropDeviceType.kApplePC:
                    image = "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanvira_ApplPpc.svg";
                    break;
                case DropDeviceType.kApplePad:
                    image = "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanvira_ApplePad.svg";
                    break;
                case DropDeviceType.kApplePhone:
                    image = "ms-appx:///PcControlCenter/Assets/lanvira/deviceIcons/lanvira_ApplePhone.svg";
                    break;
            }

            return image;
        }

        #region OnTaskCreated
        /// <summary>
        /// The task takes `iconPath` as it is when called. Send tasks get the prepare title at
        /// once, while receive tasks keep the model's own title until a state update sets one.
        /// </summary>
        private DropTaskModel CreateDropTask(TaskInfoWrapper info)
        {
            var task = new DropTaskModel(
                info.device_name,
                iconPath,
                info.task_id,
                info.file_count,
                info.device_id,
                info.file_path)
            {
                CurrentTaskType = info.task_type == TaskTypeWrapper.kSend ? CurrentTaskType.kSend : CurrentTaskType.kReceive
            };
            if (task.CurrentTaskType == CurrentTaskType.kSend)
            {
                SetTaskListTaskTitle(TaskStatus.Prepare, task);
            }
            return task;
        }

        /// <summary>
        /// Appends the task to the first device with a matching id that does not already hold this
        /// task id, and makes that device the shared `item`. Devices that already hold the id are
        /// skipped, so duplicate creation callbacks do not double the task.
        /// </summary>
        private void ProcessDropDevices(IEnumerable<DropDeviceModels> devices, TaskInfoWrapper info, DropTaskModel task)
        {
            foreach (var item in devices)
            {
                if (item.ID == info.device_id)
                {
                    if (item.DropTasks.All(d => d.TaskId != info.task_id))
                    {
                        // 设置发送方式
                        if (!string.IsNullOrEmpty(item.SendWay) && !string.IsNullOrEmpty(item.Source) && info.task_type == TaskTypeWrapper.kSend)
                        {
                            // `FileSize` is stored in KB, and the start time is recorded only for
                            // tracked sends, that is sends with a send way and a source.
                            // `OnTaskSucceeded` uses both to compute duration and speed.
                            task.FileSize = info.files_total_size / 1024;
                            task.StartTime = DateTime.Now;
                            OneTrack.OnDropFile(item.SendWay, item.Source);
                            LogDebug($"-->OneTrack.FileSize: {task.FileSize}, StartTime: {task.StartTime}, SendWay: {item.SendWay}, Source: {item.Source}");
                        }
                        item.AppendTask(task);
                        if (item.CurDeviceStatus == DropDeviceStatus.Normal && info.task_type == TaskTypeWrapper.kSend)
                            item.CurDeviceStatus = DropDeviceStatus.Prepare;
                        // Setting the shared field here gives `OnTaskCreated` the device that
                        // received the task before it computes the file icon.
                        this.item = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the task to the send list once per task id, and only when the list is showing the
        /// task's device.
        /// </summary>
        private void ProcessSendListTask(TaskInfoWrapper info, DropTaskModel task)
        {
            if (lanviRaSendListPageVm == null || lanviRaSendListPageVm.DropTaskItems.Any(d => d.TaskId == info.task_id))
                return;

            // Any new receive task disables the add-file button, even one for a device the list is
            // not showing.
            if (task.CurrentTaskType == CurrentTaskType.kReceive)
            {
                lanviRaSendListPageVm.AddFileButtonEnable = false;
            }
            if (lanviRaSendListPageVm.CurDevice.ID != info.device_id)
                return;
            // The drag area is hidden here in every case, so the task list stays in view.
            if (task.CurrentTaskType != CurrentTaskType.kReceive || lanviRaSendListPageVm.DragAreaVisibility)
            {
                lanviRaSendListPageVm.DragAreaVisibility = false;
            }
            lanviRaSendListPageVm.Append(task);
        }
        #endregion

        /// <summary>
        /// True when the send list's current device was found by broadcast, or when the shared
        /// `item` was found by broadcast or by the service.
        /// </summary>
        private bool IsFoundByLyra() 
        {
            return lanviRaSendListPageVm?.CurDevice?.FoundBylyraBroadcast == true || item?.FoundByLyraService == true || item?.FoundBylyraBroadcast == true;
        }

        /// <summary>
        /// Refreshes device visibility in both lists, then recomputes the page states, since
        /// `ShowDropPage` treats a list of only hidden devices like an empty one.
        /// </summary>
        public void UpdateDeviceShowVisibilityProperty()
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                lanviRaFromControlCenterPageVm?.UpdateDeviceShowVisibility();
                lanviRaFromMenuPageVm?.UpdateDeviceShowVisibility();
                this.ShowDropPage();
            });
        }

        public void ResetDeviceShowVisibilityProperty()
        {
            curUIDiapatcherQueue.TryEnqueue(() =>
            {
                lanviRaFromControlCenterPageVm?.ResetDeviceShowVisibility();
                lanviRaFromMenuPageVm?.ResetDeviceShowVisibility();
                this.ShowDropPage();
            });
        }

        /// <summary>
        /// All four log helpers prefix the message with the control-center log tag and an arrow
        /// before passing it to the shared logger at their level.
        /// </summary>
        private void LogDebug(string message)
        {
            PcManagerSharedLib.LogHelper.LoggerInstance.Debug(LogConsts.ControlCenter + "-->" + message);
        }
        private void LogInfo(string message)
        {
            PcManagerSharedLib.LogHelper.LoggerInstance.Info(LogConsts.ControlCenter + "-->" + message);
        }

        private void LogError(string message)
        {
            PcManagerSharedLib.LogHelper.LoggerInstance.Error(LogConsts.ControlCenter + "-->" + message);
        }

        private void LogWaring(string message)
        {
            PcManagerSharedLib.LogHelper.LoggerInstance.Warn(LogConsts.ControlCenter + "-->" + message);
        }
    }    
}
