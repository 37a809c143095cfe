/*
 * Connects earphone callbacks from EarphoneBusinessWrapper to a view model of DeviceEarphoneModel
 * entries and to toast and popup UI. Init must run first: it resolves the device service, creates
 * the view model and the lazily built popup list, and only then registers this object for the
 * devices, info and popup callback sets. Entries are keyed by the local id as a string. Most info
 * callbacks change one property through UpdateModelProperty. Connect-state, removal and popup work
 * is queued through UIDispathHelper.TryEnqueue. A single shared toastModel field carries the
 * auto-flow toast across OnAutoFlowAskWhetherConnect, OnFlowStatusChanged and CreateToast.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SolleRa;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// Implements all three SolleRa earphone UI callback interfaces. Members that share a signature
    /// across them are implemented explicitly, so each interface can get its own body.
    /// </summary>
    public class EarphoneUIService : SolleRa.IEarphoneDevicesWrapperUI, SolleRa.IEarphoneInfoWrapperUI, SolleRa.IEarphonePopupWrapperUI, IEarphoneUIService
    {
        private EarphoneDeviceViewModel _viewModel;
        /// <summary>
        /// Popups currently shown, one per device IdHash at most. The collection is only built on
        /// the first Value access, in ShowPopupWindow or TryGetPopModel.
        /// </summary>
        private Lazy<ObservableCollection<EarphonePopModel>> _lazyPopModels;
        private IDeviceService _deviceService;
        /// <summary>
        /// Auto-flow toast being shown, or null when none is. CreateToast only builds a new toast
        /// while this is null, so later flow callbacks update the same toast instead of stacking
        /// new ones.
        /// </summary>
        private IToastModel toastModel;

        #region IUIService
        /// <summary>
        /// All fields stay null until this runs. Callbacks arriving earlier would fail on
        /// _viewModel or _deviceService.
        /// </summary>
        public void Init()
        {
            _deviceService = IocHelper.Services.GetService<IDeviceService>();
            _viewModel = new();
            _lazyPopModels = new();

            // Registration comes after the fields are set, so a callback fired right away finds
            // the view model ready.
            EarphoneBusinessWrapper.GetInstance().AddDevicesUI(this);
            EarphoneBusinessWrapper.GetInstance().AddInfoUI(this);
            EarphoneBusinessWrapper.GetInstance().AddPopupUI(this);
        }

        #endregion
        public EarphoneDeviceViewModel GetViewModel()
        {
            return _viewModel;
        }
        #region IEarphoneDevicesWrapperUI 耳机devices的回调
        /// <summary>
        /// Unknown ids are only logged. For known devices, the state, the picture and the
        /// device-service registration are updated on the UI queue.
        /// </summary>
        void SolleRa.IEarphoneDevicesWrapperUI.OnConnectState(int local_id, ConnectStateWrapper connect_state)
        {
            DeviceEarphoneModel device = _viewModel.GetEarphoneModel(local_id.ToString());
            if (device != null)
            {
                LogDebug($"OnConnectState-->{connect_state},GetEarphoneModel:{device.IdHash}");
                UIDispathHelper.TryEnqueue(() =>
                {
                    // Reads the previous state before the assignment below overwrites it. A move
                    // from kSwitchingSuccess to kConnected clears the popup's timeout flag.
                    // Swapping the two steps would make this test always false.
                    if (connect_state == ConnectStateWrapper.kConnected && device.ConnectState == ConnectStateWrapper.kSwitchingSuccess)
                    {
                        //if Exist popmodel and ConnectState is Connected,Reset Property I sTimeOut
                        if (TryGetPopModel(local_id, out var popmodel)) { popmodel.IsTimeout = false; }
                    }
                    device.ConnectState = connect_state;
                    // Parses IdHash back to an int for the animation lookup. This relies on IdHash
                    // being the numeric id string set in OnDeviceAdded; a non-numeric IdHash would
                    // make int.Parse throw.
                    device.DevicePicture = GetPicture(int.Parse(device.IdHash), device.ConnectState);


                    // kSwitchingTo still registers the device with the device service, but only
                    // kConnected opens the popup. It does so only when DeviceAdded reports the
                    // device as newly stored.
                    if (connect_state == ConnectStateWrapper.kConnected || connect_state == ConnectStateWrapper.kSwitchingTo)
                    {
                        //只有设备之前未入库时，控制中心显示连接界面
                        if (_deviceService.DeviceAdded(device))
                        {
                            if (connect_state == ConnectStateWrapper.kConnected)
                            {
                                this.ShowPopupWindow(device);
                            }
                        }
                    }
                    else if (connect_state == ConnectStateWrapper.kDisconnected)
                    {
                        // OnPopupClose queues its own work, so the popup closes in a later
                        // dispatcher pass, after DeviceRemoved below has run.
                        this.OnPopupClose(local_id);
                        _deviceService.DeviceRemoved(device.IdHash, out _);
                    }
                });
            }
            LogDebug($"OnConnectState->{local_id},state:{connect_state}");
        }

        /// <summary>
        /// Dereferencing the pointer copies the native struct. This method runs on the callback
        /// thread, with no UI queue.
        /// </summary>
        unsafe void SolleRa.IEarphoneDevicesWrapperUI.OnDeviceAdded(EarphoneDeviceInfoWrapper* device_info)
        {
            EarphoneDeviceInfoWrapper device = *device_info;
            // Each level is clamped to at most 100, for example a raw 120 shows as 100.
            // BatteryPercent is the lower of the two earbuds: left 80 and right 65 gives 65.
            DeviceEarphoneModel deviceModel = new DeviceEarphoneModel(device.device_id.ToString(), device.pod_name, string.Empty, device.box_battery, true)
            {
                ConnectState = ConnectStateWrapper.kUnknowable,
                CurDeviceBatteryState = DeviceBatteryState.CommonPower,
                CurDeviceConnectState = DeviceConnectState.None,
                CurDeviceSortPriority = DeviceSortPriority.High,
                CurDeviceState = DeviceState.EarphoneBattery,
                SameAccountDevice = device.same_account_device,
                LeftBatteryPercent = Math.Min(device.left_battery, 100u),
                RightBatteryPercent = Math.Min(device.right_battery, 100u),
                BoxBatteryPercent = Math.Min(device.box_battery, 100u),
                BatteryPercent = Math.Min(device.left_battery, device.right_battery),
                DevicePicture = device.discovery_anim,
                ShowBatteryPercent = true,
                SupportMode = GetSupportMode(device.device_type)
            };
            // Formats the address as uppercase hex with no separators or padding, for example
            // 0xA1B2 becomes "A1B2".
            deviceModel.Mac = device.remote_address.ToString("X");
            SetOperationPageCommand(deviceModel);
            // TryAdd keeps an existing entry with the same IdHash and drops the new model.
            _viewModel.Devices.TryAdd(deviceModel.IdHash, deviceModel);
            LogDebug("viewModel.Devices.TryAdd->" + deviceModel.IdHash);
        }

        /// <summary>
        /// Removal from the device service and from the view model happens together on the UI
        /// queue, in that order.
        /// </summary>
        void SolleRa.IEarphoneDevicesWrapperUI.OnDeviceRemove(int local_id)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                _deviceService.DeviceRemoved(local_id.ToString(), out _);
                _viewModel.Devices.TryRemove(local_id.ToString(), out _);
            });
            LogDebug($"OnDeviceRemove->id:{local_id}");
        }

        public void OnEarphoneControlChanged()
        {
            LogDebug("OnEarphoneControlChanged");
        }

        void SolleRa.IEarphoneDevicesWrapperUI.OnEarphoneName(int local_id, string name)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.Name = name;
            });
            LogDebug($"OnEarphoneName->id:{local_id},name:{name}");
        }

        void SolleRa.IEarphoneDevicesWrapperUI.OnMmaStatusChanged(int local_id, EarphoneMmaStateWrapper state)
        {

        }

        /// <summary>
        /// Clears the field first, so CreateToast always builds a fresh toast for a new prompt,
        /// replacing any earlier reference.
        /// </summary>
        void SolleRa.IEarphoneDevicesWrapperUI.OnAutoFlowAskWhetherConnect(int local_id, string pod_name, FlowReusltDetailsInfoWrapper info)
        {
            LogDebug($"OnAutoFlowAskWhetherConnect-->{pod_name}:{info}");
            toastModel = null;
            CreateToast(local_id, pod_name, info);
            if (toastModel is EarphoneModel earphoneModel)
            {
                // Waits 3 seconds. If the toast's earphone still reports kUnConnect, nothing has
                // been started from it, and the toast is closed and the field cleared.
                Task.Run(async () =>
                {
                    await Task.Delay(3000);
                    if (earphoneModel.EarphoneStatus != EarphoneStatus.kUnConnect)
                    {
                        return;
                    }
                    IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(toastModel);
                    toastModel = null;
                });
            }
            Singleton<OneTrackEarphoneChild>.Instance.OnToastExpose(info);
        }
        /// <summary>
        /// On kSuccess, registers the device with the device service. It then creates or reuses the
        /// toast, pushes the mapped status to it, and closes it 3 seconds after any terminal
        /// status.
        /// </summary>
        void SolleRa.IEarphoneDevicesWrapperUI.OnFlowStatusChanged(int local_id, string pod_name, SolleRa.FlowStatusWrapper flow_status, FlowReusltDetailsInfoWrapper info)
        {
            LogDebug($"OnFlowStatusChanged-->{pod_name}:{flow_status}");
            if (flow_status == SolleRa.FlowStatusWrapper.kSuccess)
            {
                var device = _viewModel.GetEarphoneModel(local_id.ToString());
                // An unknown id returns here, which also skips the toast update below.
                if (device == null) { return; }
                UIDispathHelper.TryEnqueue(() =>
                {
                    _deviceService.DeviceAdded(device);
                });
            }
            CreateToast(local_id, pod_name, info);
            if (toastModel is EarphoneModel)
            {
                IocHelper.Services.GetService<INotifyToastUIService>().UpdateEarphoneStatus(toastModel, ConvertStatus(flow_status), null);
                // kSuccess, kSwitchSuccess and kFailure count as final. kConnecting and other
                // statuses only update the toast text and leave it open.
                if (flow_status == SolleRa.FlowStatusWrapper.kSuccess
                    || flow_status == SolleRa.FlowStatusWrapper.kSwitchSuccess
                    || flow_status == SolleRa.FlowStatusWrapper.kFailure)
                {
                    Task.Run(async () =>
                    {
                        await Task.Delay(3000);
                        IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(toastModel);
                        toastModel = null;
                    });
                    // Switch success records a fixed tracking event. Success and failure report
                    // the flow details instead.
                    if (flow_status == SolleRa.FlowStatusWrapper.kSwitchSuccess)
                    {
                        Singleton<OneTrackEarphoneChild>.Instance.OnlyTipTrackEvent("expose", "1262.16.0.1.29788");
                    }
                    else
                    {
                        Singleton<OneTrackEarphoneChild>.Instance.OnAutoFlow(info);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a fixed informational toast with one acknowledge button, on the UI queue. No
        /// per-device state changes.
        /// </summary>
        void SolleRa.IEarphoneDevicesWrapperUI.OnFlowPodDoubleConnectSwitchOff()
        {
            LogDebug("OnFlowPodDoubleConnectSwitchOff");
            UIDispathHelper.TryEnqueue(() =>
            {
                var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
                uiService.ShowCommonToast("本设备正在使用耳机自动连接",
                    "您可在多个同账号的小米设备间跟随音频焦点自动切换，若需使用双设备连接，可先在控制中心-耳机-耳机设置卡片中关闭自动连接开关，再需要连接的手机或平板中打开双设备连接",
                    null, null, "知道了", null, null, null, null, null);
            });
        }

        public void OnSameAccountDevice(int local_id, bool same_account_device)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.SameAccountDevice = same_account_device;
            });
            LogDebug($"OnSameAccountDevice->{local_id},same_account_device:{same_account_device}");
        }

        #endregion

        #region IEarphoneInfooWrapperUI 耳机信息的回调        

        public void OnDevicePageClose(int local_id)
        {
            LogDebug($"OnDevicePageClose->{local_id}");
        }

        public void OnEarphoneBoxBattery(int local_id, uint battery_level)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.BoxBatteryPercent = battery_level;
            });
            LogDebug($"OnEarphoneBoxBattery->id:{local_id},battery:{battery_level}");
        }

        public void OnEarphoneBoxCharging(int local_id, bool charging)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.BoxBatteryCharging = charging;
            });
            LogDebug($"OnEarphoneBoxCharging->id:{local_id},charging:{charging}");
        }

        public void OnEarphoneLeftBattery(int local_id, uint battery_level)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.LeftBatteryPercent = battery_level;
            });
            // A second update recomputes the combined level from the stored right value. For
            // example, a new left of 40 with a stored right of 70 gives 40.
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.BatteryPercent = Math.Min(d.LeftBatteryPercent, d.RightBatteryPercent);
            });
            LogDebug($"OnEarphoneLeftBattery->id:{local_id},battery:{battery_level}");
        }

        public void OnEarphoneLeftCharging(int local_id, bool charging)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.LeftBatteryCharging = charging;
            });
            LogDebug($"OnEarphoneLeftCharging->id:{local_id},charging:{charging}");
        }

        public void OnEarphoneMode(int local_id, EarphoneModeWrapper mod)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.SoundMode = mod;
            });
            LogDebug($"OnEarphoneMode->id:{local_id},mode:{mod}");
        }

        public void OnEarphoneRightBattery(int local_id, uint battery_level)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.RightBatteryPercent = battery_level;
            });
            // Same recomputation as the left callback. A new right of 30 with a stored left of 55
            // gives 30.
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.BatteryPercent = Math.Min(d.LeftBatteryPercent, d.RightBatteryPercent);
            });
            LogDebug($"OnEarphoneRightBattery->id:{local_id},battery_level:{battery_level}");
        }

        public void OnEarphoneRightCharging(int local_id, bool charging)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.RightBatteryCharging = charging;
            });
            LogDebug($"OnEarphoneRightCharging->id:{local_id},charging:{charging}");
        }

        public void OnEarphoneWearError(int local_id, SolleRa.EarphoneError error_code)
        {
            _viewModel.UpdateModelProperty(local_id.ToString(), (DeviceEarphoneModel d) =>
            {
                d.ErrorCode = error_code;
            });
            LogDebug($"OnEarphoneWearError->id:{local_id},Error:{error_code}");
        }

        #endregion

        #region IIEarphonePopupWrapperUI 连接的Popup的回调

        /// <summary>
        /// 关闭Popup
        /// </summary>
        /// <param name="local_id"></param>
        public void OnPopupClose(int local_id)
        {
            // Closing is queued. An id with no open popup is a no-op.
            LogDebug($"OnPopupClose");
            UIDispathHelper.TryEnqueue(() =>
            {
                LogDebug($"OnPopupClose-->id:{local_id}");
                if (TryGetPopModel(local_id, out var popModel))
                {
                    popModel.CloseBtnAction?.Invoke();
                    LogDebug($"On Popup Closed");
                }
            });
        }

        /// <summary>
        /// 收到Popup,需要控制中心显示Popup界面
        /// </summary>
        /// <param name="local_id"></param>
        /// <param name="name"></param>
        /// <param name="same_account_device"></param>
        /// <param name="pic_path"></param>
        public void OnPopupReceived(int local_id, string name, bool same_account_device, string pic_path)
        {

            // The registry value is only used in the log line below. It does not affect whether
            // the popup is shown.
            string mipods = GetMiPodsTwsoffValue();
            LogDebug($"OnPopupReceived-->id:{local_id},name:{name},sameAccount:{same_account_device},twsoff:{mipods}");
            // Updates the same-account flag before showing, so the popup sees the value from this
            // callback. Unknown ids are ignored.
            DeviceEarphoneModel device = _viewModel.GetEarphoneModel(local_id.ToString());
            if (device != null)
            {
                UIDispathHelper.TryEnqueue(() =>
                {
                    device.SameAccountDevice = same_account_device;
                    ShowPopupWindow(device);
                });
            }
        }
        #region 收到popup需要处理filter功能代码
        //收到popup后读取mipods下twsoff的值
        private string GetMiPodsTwsoffValue()
        {
            try
            {
                // Any missing key, missing value or exception yields "N/A". Exceptions are
                // swallowed, so a registry failure never blocks the popup.
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\MI\AIOT\MiPods"))
                {
                    if (key != null)
                    {
                        return key.GetValue("twsoff")?.ToString() ?? "N/A";
                    }
                }
            }
            catch { }

            return "N/A";
        }
        #endregion
        /// <summary>
        /// Empty because the devices interface's OnConnectState handles connect-state changes.
        /// </summary>
        void SolleRa.IEarphonePopupWrapperUI.OnConnectState(int local_id, ConnectStateWrapper connect_state)
        {

        }

        /// <summary>
        /// Empty; names are applied by the devices interface's OnEarphoneName.
        /// </summary>
        void SolleRa.IEarphoneInfoWrapperUI.OnEarphoneName(int local_id, string name)
        {

        }

        void SolleRa.IEarphonePopupWrapperUI.OnEarphoneName(int local_id, string name)
        {

        }

        #endregion

        #region private tools        
        /// <summary>
        /// Combines the pod's capabilities into flags. Both enabled gives Anti | Transparent;
        /// neither gives None.
        /// </summary>
        private EarphoneSupport GetSupportMode(int device_type)
        {
            EarphoneSupportWrapper support = EarphoneBusinessWrapper.GetInstance().GetPodSupport(device_type);
            EarphoneSupport result = EarphoneSupport.None;
            if (support.enable_anti)
            {
                result |= EarphoneSupport.Anti;
            }
            if (support.enable_transparent)
            {
                result |= EarphoneSupport.Transparent;
            }
            return result;
        }

        /// <summary>
        /// Guard order: a null device, a device that already has a popup, a connected device while
        /// the sub window is visible, and a disconnected device all return without showing
        /// anything.
        /// </summary>
        private void ShowPopupWindow(DeviceEarphoneModel device)
        {
            if (device == null)
            {
                return;
            }
            // Serializes the whole model into the log on every call.
            LogDebug("ShowPopupWindow,model:" + JsonSerializer.Serialize(device));
            if (TryGetPopModel(device.IdHash, out var _))
            {
                return;
            }
            ConnectStateWrapper state = device.ConnectState;
            LogDebug($"ShowPopupWindow-->SubWindowVisible:{IocHelper.Services.GetService<IMainControlService>().SubWindowVisible},state:{state}");
            if (IocHelper.Services.GetService<IMainControlService>().SubWindowVisible && state == ConnectStateWrapper.kConnected)
            {
                return;
            }
            if (state == ConnectStateWrapper.kDisconnected)
            {
                return;
            }
            ObservableCollection<EarphonePopModel> popModels = _lazyPopModels.Value;
            LogDebug($"ShowPopupWindow,popModels is null:{popModels == null}");
            if (popModels == null) { return; }
            LogDebug($"popModelsCount:{popModels.Count}");
            EarphonePopModel popmodel = new EarphonePopModel();
            popmodel.CurrentDevice = device;
            // The close handler removes and disposes this popup model, which lets TryGetPopModel
            // find no popup for the device again.
            popmodel.OnPopClosed += PopModel_OnPopClosed;
            popModels.Add(popmodel);
            IocHelper.Services.GetService<INotifyToastUIService>().ShowEarphonePopToast(popmodel);
            LogDebug($"after ShowEarphonePopToast,popmodel.CurrentDevice is null : {popmodel?.CurrentDevice == null}");
        }

        /// <summary>
        /// The Contains check keeps a second close event for the same model from removing or
        /// disposing it twice.
        /// </summary>
        private void PopModel_OnPopClosed(EarphonePopModel model)
        {
            LogDebug("ShowPopupWindow PopModel_OnPopClosed");
            ObservableCollection<EarphonePopModel> popModels = _lazyPopModels?.Value;
            if (popModels != null && popModels.Contains(model))
            {
                popModels.Remove(model);
                LogDebug($"popModels remove model");
                model.Dispose();
            }
        }

        /// <summary>
        /// Matches a popup to a device by IdHash, treating a null model or a null CurrentDevice as
        /// no match.
        /// </summary>
        private Func<EarphonePopModel, string, bool> FuncPopModel = (model, id) => { return model != null && model.CurrentDevice != null && model.CurrentDevice.IdHash == id; };
        private bool TryGetPopModel(int local_id, out EarphonePopModel popModel)
        {
            return TryGetPopModel(local_id.ToString(), out popModel);
        }

        /// <summary>
        /// Returns the first popup whose device IdHash equals the id. Touching Value here also
        /// builds the collection if it does not exist yet.
        /// </summary>
        private bool TryGetPopModel(string idhash, out EarphonePopModel popModel)
        {
            popModel = null;
            // Null before Init, in which case this reports no popup.
            if (_lazyPopModels != null)
            {
                if (_lazyPopModels.Value != null)
                {
                    ObservableCollection<EarphonePopModel> popModels = _lazyPopModels.Value;
                    if (popModels.Any(p => FuncPopModel(p, idhash)))
                    {
                        popModel = popModels.FirstOrDefault(p => FuncPopModel(p, idhash));
                    }
                }
            }
            return popModel != null;
        }

        private string GetPicture(int idhash, ConnectStateWrapper state)
        {
            return EarphoneBusinessWrapper.GetInstance().GetCurAnim(idhash, state);
        }

        /// <summary>
        /// Does nothing while a toast exists. Clicking the new toast records a tracking event and
        /// starts the auto-flow connection for the captured local_id.
        /// </summary>
        private void CreateToast(int local_id, string pod_name, FlowReusltDetailsInfoWrapper info)
        {
            if (toastModel == null)
            {
                LogHelper.Debug("IEarphoneDevicesWrapperUI", $"CreateToast-->{pod_name}:{info}");
                toastModel = IocHelper.Services.GetService<INotifyToastUIService>().ShowEarphoneToast(pod_name, () =>
                {
                    Singleton<OneTrackEarphoneChild>.Instance.OnToastClick(info, "提示本体");
                    EarphoneBusinessWrapper.GetInstance().ConnectAutoFlow(local_id);
                });
            }
        }

        /// <summary>
        /// Statuses not listed here, such as any other flow stage, show as kUnConnect.
        /// </summary>
        private EarphoneStatus ConvertStatus(SolleRa.FlowStatusWrapper flow_status)
        {
            switch (flow_status)
            {
                case SolleRa.FlowStatusWrapper.kConnecting:
                    return EarphoneStatus.kConnecting;
                case SolleRa.FlowStatusWrapper.kSuccess:
                    return EarphoneStatus.kConnected;
                case SolleRa.FlowStatusWrapper.kFailure:
                    return EarphoneStatus.kConnectFailure;
                case SolleRa.FlowStatusWrapper.kSwitchSuccess:
                    return EarphoneStatus.kSwitchSuccess;
                default:
                    return EarphoneStatus.kUnConnect;
            }
        }

        /// <summary>
        /// The command opens the device operation sub panel for this specific model, captured in
        /// the closure.
        /// </summary>
        private void SetOperationPageCommand(DeviceEarphoneModel deviceModel)
        {
            deviceModel.OperationPageCommand = new RelayCommand(
                () =>
                {
                    IocHelper.Services.GetService<IMainControlService>().ShowSubPanel(SubViewType.DeviceOperationView, deviceModel);
                });
        }

        private void LogDebug(string msg)
        {
            LogHelper.Debug(nameof(EarphoneUIService), msg);
        }
        #endregion

    }
}
