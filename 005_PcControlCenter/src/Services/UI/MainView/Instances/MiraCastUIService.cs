/*
 * Bridges the SolleRa Miracast wrapper and the WinUI front end. Init registers this instance
 * through MiracastWrapper.SetUI. From then on, wrapper callbacks for discovery, connection,
 * verification, failure, mode switch and window thumbnails become changes on the DeviceTVModel
 * entries held by IDeviceService, function-button states on IMainControlService, toasts and popup
 * windows. In the other direction, SetTVModelCommands attaches relay commands to each discovered
 * device, so user actions end in HandleStartMiracast, HandleSwitchMode, HandleStopMiracast or
 * HandleCancelMiracast on the wrapper singleton. Most model and window work is posted through
 * UIDispathHelper.TryEnqueue to run on the UI dispatcher. Shared fields link both directions:
 * _currentSynergyState remembers the last requested mode, the view-model fields track which popup
 * is open for which device, and one reused window hosts either the mode page or the window-picking
 * page.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media.Imaging;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.MiracastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcControlCenter.Views.Pages;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using static PcControlCenter.Helper.EnumDefinition;
using SolleRa.event_track_wrapper;
using Windows.Foundation;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Views.SubViews;
using PcControlCenter.Views.Dialogs;
using PcManagerSharedLib;



#nullable enable
namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// IMiracastWrapperUI接口的实现
    /// </summary>
    public class MiraCastUIService : SolleRa.IMiracastWrapperUI, IBaseUIService
    {
        #region 成员变量
        /// <summary>
        /// Services are resolved while the instance is constructed, so IocHelper.Services must
        /// already be built and these interfaces registered; the null-forgiving operator only
        /// silences the nullable warning.
        /// </summary>
        private IMainControlService _mainControlService = IocHelper.Services.GetService<IMainControlService>()!;

        //投屏和扫描
        private IDeviceService _deviceService = IocHelper.Services.GetService<IDeviceService>()!;
        /// <summary>
        /// Not used by the shown code; the device-related work goes through _deviceService and the
        /// window thumbnails through _miracastWindowService.
        /// </summary>
        private IMiracastService _miracastService = IocHelper.Services.GetService<IMiracastService>()!;
        /// <summary>
        /// Supplies the current window models and the set of excluded positions that
        /// OnUpdateWindowThumbnails uses to pair incoming thumbnails with models.
        /// </summary>
        private IMiracastWindowService _miracastWindowService = IocHelper.Services.GetService<IMiracastWindowService>()!;

        /// <summary>
        /// Set while a verification-code window is open and cleared by that window's Closed
        /// handler. OnVerifyResult, OnDeviceConnected, OnFailed and OnVerifyCodeTimeout all act
        /// through it, so it must point at the window for the device being verified.
        /// </summary>
        private VerifyViewModel? _verifyViewModel;
        /// <summary>
        /// View model of the mode-selection page shown in _miracastModeWindow; OnHideSelectWindow
        /// and HandleMiracast close it through its CloseWindowCommand.
        /// </summary>
        private MiracastModeViewModel? _miracastModeViewModel = null;
        /// <summary>
        /// View model of the window-picking page, shown in the same _miracastModeWindow; only one
        /// of the two pages is ever the window's content.
        /// </summary>
        private MiracastWindowModeViewModel? _miracastWindowModeViewModel = null;

        /// <summary>
        /// Single popup window shared by the mode page and the window-picking page. It is null when
        /// no popup is open, and each close command sets it back to null so the next request builds
        /// a fresh window.
        /// </summary>
        private WindowBase? _miracastModeWindow;

        /// <summary>
        /// Holds the toast model returned by the last ShowTVCastPopToast or ShowCommonToast call
        /// made here.
        /// </summary>
        private IToastModel? _model;
        /// <summary>
        /// Assigned in Init, not in the field initializer, so it stays null until Init has run.
        /// </summary>
        private INotifyToastUIService _uiService = null!;

        /// <summary>
        /// Telemetry collector taken from the singleton in Init. Its fields (CastType, Source,
        /// ProtocolType, FailResult and others) are filled in as a cast starts, and a result is
        /// reported when a callback arrives.
        /// </summary>
        private OneTrackMiracastChild _oneTrack = null!;
        /// <summary>
        /// Bit mask tested against lyra_dscv_type to set IsWlan. For example, a type of 5 (binary
        /// 101) gives 5 &amp; 4 = 4, so IsWlan is true; a type of 3 gives 0, so IsWlan is false.
        /// </summary>
        private const uint kDiscoveryMediaTypeMdns = 4u; // YY_LYRA_DSCV_TYPE_MDNS
        /// <summary>
        /// Mode requested by the most recent HandleMiracast call, or None when the requested mode
        /// has no mapping. OnDeviceConnected and OnSwitchModeResult use it to decide which sub work
        /// state to mark as opened or normal.
        /// </summary>
        private DeviceSynergyState _currentSynergyState = DeviceSynergyState.None;
        #endregion

        #region IBaseUIService 服务接口实现

        /// <summary>
        /// Registers this object as the wrapper's UI sink, then resolves the toast service and the
        /// telemetry singleton that the callbacks below dereference.
        /// </summary>
        void IBaseUIService.Init()
        {
            SolleRa.MiracastWrapper.GetInstance().SetUI(this);
            _uiService = IocHelper.Services.GetService<INotifyToastUIService>()!;
            _oneTrack = Singleton<OneTrackMiracastChild>.Instance;
        }

        #endregion

        #region 信息记录
        private void LogDebug(string message)
        {
            // Prefixes every entry with the class name so these messages can be filtered in the
            // shared log.
            LogHelper.LoggerInstance.Debug($"{nameof(MiraCastUIService)}-->{message}");
        }
        #endregion

        #region IMiracastWrapperUI 接口实现
        void SolleRa.IMiracastWrapperUI.OnCanceled(string idhash)
        {
            this.LogDebug($"-->OnCanceled-idhash:{idhash}");
            // The cancel result is recorded before ResetStates, which only posts its work to the
            // dispatcher.
            _oneTrack.OnMiracastResult(OneTrackMiracastResult.kCancle);
            // ResetStates returns the device to Disconnected (or leaves Error) and closes the
            // Miracast function button.
            this.ResetStates(idhash);
        }

        void SolleRa.IMiracastWrapperUI.OnConnecting(string idhash)
        {
            this.LogDebug($"-->OnConnecting-idhash:{idhash}");
        }

        unsafe void SolleRa.IMiracastWrapperUI.OnDeviceAdded(SolleRa.TVDeviceInfoWrapper* device_info)
        {
            // The device_info pointer is dereferenced directly inside the callback, so all fields
            // are copied into the managed model before returning.
            this.LogDebug($"-->OnDeviceAdded-device_info:{device_info->name}, id {device_info->id_hash}");
            // The device's current cast mode becomes its synergy state; kNone or any unmapped mode
            // gives None.
            DeviceSynergyState synergyState = this.ConvertState(device_info->current_mode);
            // New entries always start with connect state None and no image; the recent-device
            // flag is taken as delivered.
            DeviceTVModel model = new DeviceTVModel(device_info->id_hash, device_info->name, null, DeviceConnectState.None, device_info->recent_device_flag, synergyState);
            model.IP = device_info->ip;
            model.Mac = device_info->wifi_mac;
            // Nonzero when the discovery-type bits include the mDNS bit, as worked in the example
            // on the constant.
            model.IsWlan = (device_info->lyra_dscv_type & kDiscoveryMediaTypeMdns) != 0;

            model.DeviceModelName = device_info->device_model_name;
            // Commands are attached before the model reaches the device service, so the device is
            // handed over with its mirror, extend, window and operation commands already set.
            SetTVModelCommands(model);
            // The device service decides how the new entry is merged into its list.
            _deviceService.DeviceAdded(model);
        }

        void SolleRa.IMiracastWrapperUI.OnDeviceCleared()
        {
            // Keeps only the TV devices whose connect state shares a bit with None, Error,
            // Disconnected or RequestDisconnect. Devices that are connected or connecting are not
            // in this set and stay in the list.
            var removeDevices =
                _deviceService.GetSubClass<DeviceTVModel>().Where(d => (d.CurDeviceConnectState &
                                                                       (DeviceConnectState.None | DeviceConnectState.Error | DeviceConnectState.Disconnected |
                                                                        DeviceConnectState.RequestDisconnect)) != 0)
                    .Select(d => d.IdHash).ToList();
            // Ids are first collected into a list, so removing devices does not change the
            // sequence while it is being enumerated.
            foreach (var idHash in removeDevices)
            {
                // Each removal may also close the function button when the removed device was in
                // RequestDisconnect.
                this.RemoveDeviceById(idHash);
            }
            this.LogDebug($"-->OnDeviceCleared");
        }

        unsafe void SolleRa.IMiracastWrapperUI.OnDeviceChange(string old_idhash, SolleRa.TVDeviceInfoWrapper* device_info)
        {
            this.LogDebug($"-->OnDeviceChange-device_info:{device_info->name}, id {device_info->id_hash}");
            // The replacement model carries the new id, name and recent flag with connect state
            // None and synergy state None.
            DeviceTVModel model = new DeviceTVModel(device_info->id_hash, device_info->name, null, DeviceConnectState.None, device_info->recent_device_flag, DeviceSynergyState.None);
            model.IP = device_info->ip;
            model.Mac = device_info->wifi_mac;
            model.IsWlan = (device_info->lyra_dscv_type & kDiscoveryMediaTypeMdns) != 0;
            // The old id lets the device service find the existing entry under its previous key
            // and apply the new information to it.
            _deviceService.UpdateDeviceInfoByIdHash(old_idhash, model);
        }

        unsafe void SolleRa.IMiracastWrapperUI.OnDeviceConnected(SolleRa.TVDeviceInfoWrapper* device_info, SolleRa.MiracastModeWrapper mode)
        {
            // Only the id hash and mode are logged; the mode itself is not used here, because the
            // displayed state comes from _currentSynergyState.
            this.LogDebug($"-->OnDeviceConnected-device_info:{device_info->id_hash},mode:{mode}");
            // Executing with a null sender closes the verify window without calling
            // HandleCancelMiracast, because only the "button" sender triggers a cancel.
            _verifyViewModel?.CloseWindowCommand?.Execute(null);
            // The function button is marked opened whether or not the device is found in the list.
            _mainControlService.SetFunctionButtonOpened(FunctionType.Miracast);
            if (_deviceService.GetDevice(device_info->id_hash, out var subModel))
            {
                // The model is marked on the UI thread: Connected, plus the requested mode's sub
                // work state set to Openned.
                UIDispathHelper.TryEnqueue(() =>
                {
                    subModel.CurDeviceConnectState = DeviceConnectState.Connected;
                    subModel.CurDeviceSynergyStage.SetSubWorkState(_currentSynergyState, DeviceSubWorkState.Openned);
                });
            }

            // Any open sub window is closed once the connection is established.
            this._mainControlService.CloseSubWindow();
        }

        void SolleRa.IMiracastWrapperUI.OnDeviceDisconnected(string idhash, bool normally)
        {
            this.LogDebug($"-->OnDeviceDisconnected-idhash:{idhash}");
            // The device returns to the idle state and the function button is closed.
            this.ResetStates(idhash);
            // Reports the end of the cast to telemetry; the normally flag is not consulted.
            this._oneTrack.OnStopMiracast();
        }

        void SolleRa.IMiracastWrapperUI.OnDeviceNameUpdate(string idhash, string device_name)
        {
            this.LogDebug($"-->OnDeviceNameUpdate-idhash: {idhash},name:{device_name}");
            // The null-conditional operator skips the update if the service field is null.
            _deviceService?.SetDeviceName(idhash, device_name);
        }

        void SolleRa.IMiracastWrapperUI.OnDeviceRemoved(string idhash)
        {
            this.LogDebug($"-->OnDeviceRemoved-idhash:{idhash}");
            // Goes through the same removal path as OnDeviceCleared, so the function button closes
            // if the device was in RequestDisconnect.
            RemoveDeviceById(idhash);
        }

        void SolleRa.IMiracastWrapperUI.OnDevicesGetResult(IEnumerable<SolleRa.TVDeviceInfoWrapper> device_list)
        {
            // Count() walks the enumerable once only for this log entry; the list itself is not
            // used.
            this.LogDebug($"-->OnDevicesGetResult-device_list:{device_list.Count()}");
        }

        void SolleRa.IMiracastWrapperUI.OnFailed(string idhash, SolleRa.MiracastFailedReasonWrapper reason)
        {
            // Cleared first so ShowErrorWindow's switch sets the failure label for this failure
            // alone; when no branch sets it, the telemetry report is skipped.
            _oneTrack.FailResult = string.Empty;
            this.LogDebug($"-->OnFailed-idhash: {idhash},reson:{reason}");
            // Failures for unknown ids or non-TV devices produce no UI change.
            if (_deviceService.GetDevice(idhash, out var deviceModel))
            {
                if (deviceModel is DeviceTVModel tvModel)
                {
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        // A driver-update request becomes a two-button toast instead of an error
                        // state.
                        if (reason == SolleRa.MiracastFailedReasonWrapper.kUpdateDriver)
                        {
                            // The wrapper receives the user's answer through HandleUpdateDriver:
                            // the first callback passes true and the second passes false.
                            _model = _uiService.ShowTVCastPopToast(ResourcesHelper.Resources("kNeedUpdateDriver/Text"), ResourcesHelper.Resources("kNeedUpdateDriverContent"), new Uri("ms-appx:///PcControlCenter/Assets/toast/warning_orange.svg"), ResourcesHelper.Resources("kNeedUpdateDriverLeftButton"), ResourcesHelper.Resources("kNeedUpdateDriverRightButton"), () =>
                            {
                                SolleRa.MiracastWrapper.GetInstance().HandleUpdateDriver(idhash, true);
                            }, () =>
                            {
                                SolleRa.MiracastWrapper.GetInstance().HandleUpdateDriver(idhash, false);
                            });
                        }
                        //这里直接取消
                        else if (reason == SolleRa.MiracastFailedReasonWrapper.kWindowModeFgChgFail)
                        {
                            // This reason removes the device from the list instead of showing an
                            // error.
                            RemoveDeviceById(idhash);
                        }
                        else
                        {
                            // Error is set before ResetStates runs, and ResetStates keeps Error
                            // instead of overwriting it with Disconnected.
                            tvModel.CurDeviceConnectState = DeviceConnectState.Error;
                            // ShowErrorWindow picks the toast text and the telemetry label from
                            // FailedType, so it must be set before that call.
                            tvModel.FailedType = reason;
                            //错误页面会需要提示信息，不设置会卡顿显示不出来
                            UIDispathHelper.TryEnqueue(() =>
                            {
                                // kRejected gets the reject text; every other reason in this
                                // branch gets the generic connecting-error text.
                                if (reason == SolleRa.MiracastFailedReasonWrapper.kRejected)
                                {
                                    tvModel.ErrorMessage = ResourcesHelper.Resources("DeviceReject/Text");

                                }
                                else
                                {
                                    tvModel.ErrorMessage = ResourcesHelper.Resources("ConnectingError/Text");

                                }

                            });
                            // ShowErrorWindow posts its own dispatcher work, so it reads
                            // FailedType after this handler finishes.
                            ShowErrorWindow(tvModel);
                            // Posted after the error toast, so the device is reset while its Error
                            // state is kept.
                            this.ResetStates(idhash);
                        }
                        // Runs after all three branches, closing any open verify window with a
                        // null sender so no cancel is sent.
                        _verifyViewModel?.CloseWindowCommand?.Execute(null);
                    });
                }

            }
        }

        void SolleRa.IMiracastWrapperUI.OnMafSvrError(bool is_maf_running)
        {
            // The flag is only logged; no UI state changes.
            this.LogDebug($"-->OnMafSvrError-is_maf_running:{is_maf_running}");
        }

        void SolleRa.IMiracastWrapperUI.OnLanviRaProcessing(SolleRa.ProcessingCallback operation)
        {
            this.LogDebug($"-->OnLanviRaProcessing");
            // The toast is posted to the UI thread because it is built from a wrapper callback.
            UIDispathHelper.TryEnqueue(() =>
            {
                _model = _uiService.ShowCommonToast(ResourcesHelper.Resources("StopLanviRa"), ResourcesHelper.Resources("MiracastOnLanviRaProcessing"), new Uri("ms-appx:///PcControlCenter/Assets/toast/warning_orange.svg"),
                    ResourcesHelper.Resources("OKButton/Text"), ResourcesHelper.Resources("CancelButton/Text"), () =>
                    {
                        // The user's choice goes back through the callback the wrapper supplied:
                        // true for the first button action, false for the second.
                        operation(true);
                    }, () =>
                    {
                        operation(false);
                    });
            });
        }

        void SolleRa.IMiracastWrapperUI.OnRejected(string idhash)
        {
            this.LogDebug($"-->OnRejected-idhash:{idhash}");
            // A rejection only marks the device as Error; no toast appears and nothing is reset
            // here.
            if (_deviceService.GetDevice(idhash, out var deviceModel))
            {
                if (deviceModel is DeviceTVModel tvModel)
                {
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        tvModel.CurDeviceConnectState = DeviceConnectState.Error;
                    });
                }

            }
        }

        void SolleRa.IMiracastWrapperUI.OnSwitchModeResult(string idhash, SolleRa.MiracastModeWrapper mode)
        {
            this.LogDebug($"-->OnSwitchModeResult-idhash:{idhash}");
            // Unknown ids are ignored, including the telemetry cast-type update.
            if (_deviceService.GetDevice(idhash, out var deviceModel))
            {
                // The mode reported by the wrapper becomes the synergy state the device should
                // show.
                var synergyState = this.ConvertState(mode);
                if (deviceModel is DeviceTVModel tvModel)
                {
                    // LastDeviceSynergyState is updated immediately, not on the dispatcher, so the
                    // operation command restarts in this reported mode next time.
                    tvModel.LastDeviceSynergyState = synergyState;
                }

                UIDispathHelper.TryEnqueue(() =>
                {
                    // Sets the default label first, so a kNone mode keeps it.
                    this._oneTrack.CastType = "屏幕镜像";
                    if (mode == MiracastModeWrapper.kClone)
                    {
                        this._oneTrack.CastType = "屏幕镜像";
                    }
                    else if (mode == MiracastModeWrapper.kExtend)
                    {
                        this._oneTrack.CastType = "屏幕扩展";
                    }
                    else if (mode == MiracastModeWrapper.kWindow)
                    {
                        this._oneTrack.CastType = "窗口镜像";
                    }

                    // The switch is applied when the device is still waiting for it, or when a
                    // mode was requested and the wrapper reports a different one. For example, if
                    // Extend was requested and kClone is reported, the Extend sub state goes back
                    // to Normal, State becomes Clone and Clone is marked Openned.
                    if (deviceModel.CurDeviceConnectState == DeviceConnectState.RequestSwitchMode || (this._currentSynergyState != DeviceSynergyState.None && this._currentSynergyState != synergyState))
                    {
                        // The requested mode's sub work state is cleared before State moves to the
                        // reported mode.
                        deviceModel.CurDeviceSynergyStage.SetSubWorkState(this._currentSynergyState, DeviceSubWorkState.Normal);
                        deviceModel.CurDeviceSynergyStage.State = synergyState;
                        deviceModel.CurDeviceConnectState = DeviceConnectState.Connected;
                        // 这里会偶现投屏成功但投屏界面显示投屏结束情况
                        _mainControlService.SetFunctionButtonOpened(FunctionType.Miracast);
                        // Marks the new State, which was just set to the reported mode, as opened.
                        deviceModel.CurDeviceSynergyStage.SetSubWorkState(deviceModel.CurDeviceSynergyStage.State, DeviceSubWorkState.Openned);
                    }
                });
            }

        }

        void SolleRa.IMiracastWrapperUI.OnVerify(string idhash)
        {
            this.LogDebug($"-->OnVerify-idhash:{idhash}");
            // ShowVerifyWindow checks that the device exists and is a TV device before opening
            // anything.
            ShowVerifyWindow(idhash);
        }

        void SolleRa.IMiracastWrapperUI.OnVerifyResult(string idhash, SolleRa.MiracastVerifyResultWrapper res)
        {
            this.LogDebug($"-->OnVerifyResult-idhash:{idhash},res:{res}");

            UIDispathHelper.TryEnqueue(() =>
            {
                // Results for a device other than the one in the open verify window are ignored.
                if (_verifyViewModel != null && _verifyViewModel.Device.IdHash == idhash)
                {
                    // Success and already-verified both move the device to RequestConnect; the
                    // wrapper's later callbacks move it on from there.
                    if (res is MiracastVerifyResultWrapper.kSuccess or MiracastVerifyResultWrapper.kAlreadyDone)
                    {
                        _verifyViewModel.Device.CurDeviceConnectState = DeviceConnectState.RequestConnect;
                    }
                    else if (res == MiracastVerifyResultWrapper.kFail)
                    {
                        // On a wrong code the loading state stops and the error flag is raised;
                        // the window stays open so the user can retry.
                        _verifyViewModel.IsLoading = false;
                        _verifyViewModel.IsVerificationCodeError = true;
                        _oneTrack.FailResult = "验证码错误";
                        // A wrong code is reported to telemetry as a failed cast with its own
                        // label.
                        _oneTrack.OnMiracastResult(OneTrackMiracastResult.kFail);
                    }
                }
            });
        }

        void SolleRa.IMiracastWrapperUI.OnWifiBtNotOpen(bool is_open)
        {
            // The flag is only logged.
            this.LogDebug($"-->OnWifiBtNotOpen-is_open:{is_open}");
        }

        void SolleRa.IMiracastWrapperUI.OnMonitorPositionChanage(SolleRa.MonitorPositionWrapper pos)
        {
            this.LogDebug($"-->OnMonitorPositionChanage:{pos}");
            // Takes the first TV device in the Connected state; if there is none, the
            // null-conditional check below makes this a no-op.
            var device = _deviceService.GetSubClass<DeviceTVModel>().FirstOrDefault(d => d.CurDeviceConnectState == DeviceConnectState.Connected);
            // The monitor position only matters in extend mode, so other modes ignore the event.
            if (device?.CurDeviceSynergyStage.State == DeviceSynergyState.TVCastExtend)
            {
                UIDispathHelper.TryEnqueue(() =>
                {
                    device.MonitorPos = pos;
                });
            }
        }

        void SolleRa.IMiracastWrapperUI.OnUpdateWindowThumbnails(IEnumerable<SolleRa.WindowCaptureInfoWrapper> window_infos)
        {
            // Count() here and below enumerates window_infos again each time.
            LogDebug($"-->OnUpdateWindowThumbnails-window_infos:{window_infos.Count()}");
            // The existing window models are matched to thumbnails by position, not by any id.
            IEnumerable<MiracastWindowModel> originWindowes = _miracastWindowService.GetAllWindow();
            // Drops each entry whose index in the incoming list is in ExcludeWindowPositionSet.
            // For example, with five infos and the set {1}, the originals 0, 2, 3 and 4 become
            // positions 0 to 3. The query is deferred, so every Count and ElementAt below
            // evaluates the filter again.
            window_infos = window_infos.Where((winInfo, index) => !_miracastWindowService.ExcludeWindowPositionSet.Contains(index));
            for (var i = 0; i < window_infos.Count(); i++)
            {
                // ElementAt on the filtered query walks it from the start to reach position i.
                var framebuffer = window_infos.ElementAt(i);
                int width = framebuffer.width;
                int height = framebuffer.height;
                byte[]? pixels = null;
                // Limiting each side to 10000 keeps width*height*4 within int range: 10000*10000*4
                // = 400,000,000, below 2,147,483,647. Outside the range, pixels stays null and the
                // model's capture is cleared.
                if (width >= 0 && width <= 10000 && height >= 0 && height <= 10000)
                {
                    // The bytes are copied on the callback thread, while the native thumbnail
                    // pointer is in hand, before any UI work is queued.
                    pixels = CopyThumbnailBytes(framebuffer);
                }
                // Thumbnails beyond the number of window models are dropped.
                if (i < originWindowes.Count())
                {
                    // The model is captured in a local declared inside the loop, so each queued
                    // lambda updates its own window.
                    var windowModel = originWindowes.ElementAt(i);
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        // A null bitmap is assigned when no pixels were copied, which clears the
                        // previous capture.
                        WriteableBitmap? writeableBitmap = null;
                        if (pixels != null)
                        {
                            // WriteableBitmap uses four bytes per pixel, the same width*height*4
                            // size CopyThumbnailBytes produced, so the whole array fills the pixel
                            // buffer.
                            writeableBitmap = new WriteableBitmap(width, height);
                            using (var stream = writeableBitmap.PixelBuffer.AsStream())
                            {
                                stream.Write(pixels, 0, pixels.Length);
                            }
                        }
                        // Assigned on the UI thread because the model is bound to the view.
                        windowModel.WindowCapture = writeableBitmap;
                    });
                }
            }
        }

        void SolleRa.IMiracastWrapperUI.OnHideSelectWindow(string idhash)
        {
            this.LogDebug($"-->OnHideSelectWindow-idhash:{idhash}");
            // Both popups are checked by id; each one closes only when it belongs to the device
            // the wrapper named.
            if (_miracastModeViewModel != null && string.Equals(_miracastModeViewModel.Device.IdHash, idhash))
            {
                _miracastModeViewModel?.CloseWindowCommand?.Execute(null);
            }
            if (_miracastWindowModeViewModel != null && string.Equals(_miracastWindowModeViewModel.Device.IdHash, idhash))
            {
                // Closing goes through the view model's command, which disposes it and clears the
                // shared window.
                _miracastWindowModeViewModel?.CloseWindowCommand?.Execute(null);
            }
        }

        void SolleRa.IMiracastWrapperUI.OnShowMiracastList()
        {
            this.LogDebug($"-->OnShowMiracastList");
            // Trigger mode marks the list as opened on the wrapper's request rather than from a
            // user click.
            _mainControlService.ShowSubPanel(SubViewType.MiracastDeviceList, new DeviceListPageNavArgs() { Mode = SynergeyActionMode.Trigger });
        }

        void SolleRa.IMiracastWrapperUI.OnFirstPictureEvent(bool is_switchmode)
        {
            this.LogDebug($"-->OnFirstPictureEvent:{is_switchmode}");
            // The first frame confirms success: a mode switch is reported as a switch result, a
            // new cast as a cast result.
            if (is_switchmode)
            {
                _oneTrack.OnSwitchModeResult(OneTrackMiracastResult.kSuccess);
            }
            else
            {
                _oneTrack.OnMiracastResult(OneTrackMiracastResult.kSuccess);
            }
        }

        void SolleRa.IMiracastWrapperUI.OnUpdateDeviceDscvType(string idhash, uint dscv_type)
        {
            this.LogDebug($"-->OnUpdateDeviceDscvType:idhash{idhash}, dscv_type:{dscv_type}");
            // The device service stores the new discovery type; IsWlan on existing models is not
            // recomputed here.
            _deviceService.UpdateDeviceDscvType(idhash, dscv_type);
        }

        void SolleRa.IMiracastWrapperUI.OnUpdateDeviceModelName(string idhash, string model_name)
        {
            this.LogDebug($"-->OnUpdateDeviceDscvType:idhash{idhash}, model_name:{model_name}");
            // The telemetry peer model is overwritten even if the id is not the device currently
            // casting.
            _oneTrack.PeerDeviceModel = model_name;
            _deviceService.OnUpdateDeviceModelName(idhash, model_name);
        }
        #endregion

        #region 投屏窗口处理快速投屏窗口截图优化用

        private unsafe byte[] CopyThumbnailBytes(SolleRa.WindowCaptureInfoWrapper window)
        {
            // window_thumbnail is read as raw pixel memory owned by the wrapper.
            IntPtr ptr = (IntPtr)window.window_thumbnail;
            int width = window.width;
            int height = window.height;
            // Four bytes per pixel; for example, a 200 by 100 thumbnail gives 80,000 bytes. A
            // width or height of zero gives an empty array and copies nothing.
            int imageByteSize = width * height * 4;
            // 创建一个与图像数据大小相同的字节数组
            byte[] array = new byte[imageByteSize];

            // 将非托管内存中的图像数据复制到托管字节数组中
            Marshal.Copy(ptr, array, 0, imageByteSize);
            // The managed copy stays valid after the callback returns, so the UI thread can build
            // the bitmap later.
            return array;
        }
        #endregion

        private DeviceSynergyState ConvertState(SolleRa.MiracastModeWrapper mode)
        {
            // Maps the wrapper's mode enum to the UI synergy state; HandleMiracast's second switch
            // performs the reverse mapping.
            switch (mode)
            {
                case SolleRa.MiracastModeWrapper.kClone:
                    {
                        return DeviceSynergyState.TVCastClone;
                    }
                case SolleRa.MiracastModeWrapper.kExtend:
                    {
                        return DeviceSynergyState.TVCastExtend;
                    }
                case SolleRa.MiracastModeWrapper.kWindow:
                    {
                        return DeviceSynergyState.TVCastWindow;
                    }
                case SolleRa.MiracastModeWrapper.kNone:
                // kNone and any value not listed both give None, which callers treat as no mode.
                default:
                    {
                        return DeviceSynergyState.None;
                    }
            }
        }

        #region 验证码窗口
        /// <summary>
        /// 显示验证窗口
        /// </summary>
        private void ShowVerifyWindow(string idhash)
        {
            // Only TV devices get a verification window; unknown ids are ignored. A telemetry
            // expose event is sent before the window is built, and the rest runs on the UI thread.
            if (_deviceService.GetDevice(idhash, out var uiModel))
            {
                if (uiModel is DeviceTVModel device)
                {
                    // 埋点 - 投屏 - 验证发现、暴露
                    TrackEventPropertiesWrapper trackEventProperties = new();
                    // Fixed tip value for the expose event, passed as given.
                    trackEventProperties.AddProperty("tip", "1262.4.1.1.29717");
                    OneTrackWrapper.GetInstance().TrackEvent("expose", trackEventProperties);
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        // The 400 by 600 size given here is replaced below by ModifyWindowSize.
                        WindowBase window = new WindowBase(nWidth: 400, nHeight: 600, rounded: false, rightTitleBar: null, isSizeable: false, isMoveable: true, setMiniSetting: null, isOffsizePosition: true);
                        // A new view model is created for each verification, replacing the field's
                        // previous value.
                        _verifyViewModel = new VerifyViewModel();
                        _verifyViewModel.Device = device;
                        // When the countdown ends without a result, OnVerifyCodeTimeout cancels
                        // the verification with the wrapper.
                        _verifyViewModel.CountdownFinished += OnVerifyCodeTimeout;
                        // The sender tells the two kinds of close apart: only the string "button"
                        // also cancels the cast, while callbacks pass null and just close the
                        // window.
                        _verifyViewModel.CloseWindowCommand = new RelayCommand<object>((sender) =>
                        {
                            UIDispathHelper.TryEnqueue(() =>
                            {
                                if (sender != null && sender.ToString() == "button")
                                {
                                    LogDebug($"{nameof(ShowVerifyWindow)}->HandleCancelMiracast:点击按钮关闭验证码窗口，触发取消投屏");
                                    SolleRa.MiracastWrapper.GetInstance().HandleCancelMiracast();
                                }
                                // The window closes in both cases; cleanup happens in the Closed
                                // handler below.
                                window.Close();
                            });
                        });
                        // A local copy is captured so the Closed handler cleans up the view model
                        // of this window, even if the field has been replaced in the meantime.
                        var verifyViewModel = _verifyViewModel;
                        window.Closed += (s, e) =>
                        {
                            // The countdown is stopped only if it is still running, so a timed-out
                            // countdown is not stopped twice.
                            if (verifyViewModel.CountdownSeconds > 0)
                            {
                                verifyViewModel.StopCountdown();
                            }
                            // Unsubscribing prevents a stale countdown from calling
                            // OnVerifyCodeTimeout after the window is gone.
                            verifyViewModel.CountdownFinished -= OnVerifyCodeTimeout;
                            verifyViewModel.CloseWindowCommand = null;
                            // The field is cleared only if it still points at this window's view
                            // model, so closing an older window does not clear a newer one.
                            if (_verifyViewModel == verifyViewModel)
                            {
                                _verifyViewModel = null;
                            }
                        };
                        VerifyCodePage viewContent = new VerifyCodePage(_verifyViewModel);
                        window.Content = viewContent;
                        // Final size of the verification window.
                        window.ModifyWindowSize(540, 310, 0, 0, true, false);
                        // Activate shows the window once its content and size are set.
                        window.Activate();
                    });
                }
            }

        }

        private void OnVerifyCodeTimeout()
        {
            // Runs when the verification countdown ends.
            LogDebug($"{nameof(OnVerifyCodeTimeout)}");
            // The wrapper is told first, then the device is reset locally.
            SolleRa.MiracastWrapper.GetInstance().HandleVerifyCodeTimeOut();
            // The id is read while _verifyViewModel is still set, because closing the window leads
            // to the Closed handler clearing the field.
            ResetStates(_verifyViewModel!.Device.IdHash);
            // A null sender closes the window without sending a separate cancel.
            _verifyViewModel.CloseWindowCommand?.Execute(null);
            // Timeout toast with no buttons and no actions.
            _uiService.ShowTVCastPopToast(ResourcesHelper.Resources("kMultiMonitorTitle"), ResourcesHelper.Resources("VerifyCodeTimeout/Text"),
                new Uri("ms-appx:///PcControlCenter/Assets/toast/warning_orange.svg"), null, null, null, null);
        }
        #endregion

        #region 投屏提示错误窗口
        private void ShowErrorWindow(DeviceTVModel device)
        {
            // Null devices are skipped; the rest runs on the UI thread.
            if (device != null)
            {
                UIDispathHelper.TryEnqueue(() =>
                {
                    Uri iconUri = new Uri("ms-appx:///PcControlCenter/Assets/toast/warning_orange.svg");
                    //标题
                    string title = ResourcesHelper.Resources("kMultiMonitorTitle");
                    //内容
                    string content = string.Empty;
                    //按钮
                    string? leftButtonText = null;
                    // Buttons stay null unless a case sets them, so most failure toasts show no
                    // right button.
                    string? rightButtonText = null;
                    Action? leftButtonAction = null;
                    Action? rightButtonAction = null;

                    // Chooses the toast text, an optional Device Manager button and the telemetry
                    // failure label for each failure reason.
                    switch (device.FailedType)
                    {
                        case SolleRa.MiracastFailedReasonWrapper.kVirtualDriverAbnormal:
                            {
                                // Resource keys are built from the enum name; for example,
                                // kPipeOccupied looks up "kPipeOccupiedTitle" and
                                // "kPipeOccupiedContent".
                                content = ResourcesHelper.Resources($"{device.FailedType}Content");
                                rightButtonText = ResourcesHelper.Resources("OpenDeviceManger");
                                // The property returns a new delegate each time it is read; the
                                // button starts Device Manager.
                                rightButtonAction = OpenDeviceManager;
                                _oneTrack.FailResult = "虚拟驱动异常";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kVirtualDriverEnovoAbnormal:
                            {
                                content = ResourcesHelper.Resources($"{device.FailedType}Content");
                                _oneTrack.FailResult = "有外接显示器设备";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kDriverIntelAbnormal:
                            {
                                // The graphics-driver cases override the default title with their
                                // own.
                                title = ResourcesHelper.Resources($"{device.FailedType}Title");
                                content = ResourcesHelper.Resources($"{device.FailedType}Content");
                                rightButtonText = ResourcesHelper.Resources("OpenDeviceManger");
                                rightButtonAction = OpenDeviceManager;
                                _oneTrack.FailResult = "Intel显卡驱动异常";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kDriverAMDAbnormal:
                            {
                                title = ResourcesHelper.Resources($"{device.FailedType}Title");
                                content = ResourcesHelper.Resources($"{device.FailedType}Content");
                                rightButtonText = ResourcesHelper.Resources("OpenDeviceManger");
                                rightButtonAction = OpenDeviceManager;
                                _oneTrack.FailResult = "AMD显卡驱动异常";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kDriverNvidiaAbnormal:
                            {
                                title = ResourcesHelper.Resources($"{device.FailedType}Title");
                                content = ResourcesHelper.Resources($"{device.FailedType}Content");
                                _oneTrack.FailResult = "英伟达显卡设置异常";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kPipeOccupied:
                            {
                                title = ResourcesHelper.Resources($"{device.FailedType}Title");
                                content = ResourcesHelper.Resources($"{device.FailedType}Content");
                                _oneTrack.FailResult = "管道被占用";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kVirtualDriverUnknown:
                            {
                                title = ResourcesHelper.Resources($"{device.FailedType}Title");
                                content = ResourcesHelper.Resources($"{device.FailedType}Content");
                                _oneTrack.FailResult = "虚拟驱动异常";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kOtherFailed:
                            {
                                // Other failures reuse the generic connecting-error text.
                                content = ResourcesHelper.Resources("ConnectingError/Text");
                                _oneTrack.FailResult = "连接被拒绝";
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kRejected:
                            {
                                content = ResourcesHelper.Resources("DeviceReject/Text");
                                // No failure label is set, so FailResult stays empty after
                                // OnFailed cleared it and no telemetry result is reported below.
                                break;
                            }
                        case SolleRa.MiracastFailedReasonWrapper.kTimeOut:
                        // These four reasons share the generic text and the same telemetry label.
                        case SolleRa.MiracastFailedReasonWrapper.kFail:
                        case SolleRa.MiracastFailedReasonWrapper.kWindowModeFgChgFail:
                        case SolleRa.MiracastFailedReasonWrapper.kSinkDiscountry:
                            {
                                content = ResourcesHelper.Resources("ConnectingError/Text");
                                _oneTrack.FailResult = "连接超时";
                                break;
                            }
                        default:
                            // Unlisted reasons leave content empty, so no toast is shown, but they
                            // are still reported to telemetry.
                            _oneTrack.FailResult = "连接超时";
                            break;
                    }
                    // A toast appears only when a case supplied content.
                    if (!string.IsNullOrEmpty(content))
                    {
                        _model = _uiService.ShowTVCastPopToast(title, content, iconUri, leftButtonText, rightButtonText, leftButtonAction, rightButtonAction, null, null);
                    }
                    // An empty label means no telemetry result for this failure.
                    if (string.IsNullOrEmpty(_oneTrack.FailResult))
                    {
                        return;
                    }
                    // A sink-side failure is reported as a failed mode switch; all others are
                    // reported as a failed cast.
                    if (device.FailedType == SolleRa.MiracastFailedReasonWrapper.kSinkDiscountry)
                    {
                        _oneTrack.OnSwitchModeResult(OneTrackMiracastResult.kFail);
                    }
                    else
                    {
                        this._oneTrack.OnMiracastResult(OneTrackMiracastResult.kFail);
                    }
                });
            }
        }

        /// <summary>
        /// Starts the Device Manager console through the shell on a thread-pool task, so process
        /// start-up does not block the UI thread.
        /// </summary>
        private Action OpenDeviceManager => () =>
        {
            Task.Run(() =>
            {
                Process.Start(new ProcessStartInfo() { FileName = @"devmgmt.msc", UseShellExecute = true });
            });
        };

        /// <summary>
        /// Opens the Windows display settings page through the ms-settings URI, again on a
        /// thread-pool task.
        /// </summary>
        private Action OpenDisplayAdvanced => () =>
        {
            Task.Run(() =>
            {
                Process.Start(new ProcessStartInfo() { FileName = @"ms-settings:display", UseShellExecute = true });
            });
        };

        #endregion

        /// <summary>
        /// 投屏模式设置命令设置
        /// </summary>
        /// <param name="tVModel"></param>
        private void SetTVModelCommands(DeviceTVModel tVModel)
        {
            //扩展投屏二级功能指令
            tVModel.SecondFunCommand = new RelayCommand<bool>((isControlCenter) =>
            {
                // The secondary action depends on the current mode: extend opens display settings,
                // window mode reopens the window picker, and other modes do nothing.
                if (tVModel.CurDeviceSynergyStage.State == DeviceSynergyState.TVCastExtend)
                {
                    this.OpenDisplayAdvanced?.Invoke();
                }else if (tVModel.CurDeviceSynergyStage.State == DeviceSynergyState.TVCastWindow)
                {
                    // Passing true as the second flag makes WindowCommand reopen the picker
                    // instead of stopping a window cast already in progress.
                    tVModel.WindowCommand?.Execute((isControlCenter,true));
                }
            });
            //显示投屏模式选择界面
            tVModel.ShowMiracastModeSelectCommand = new RelayCommand<(bool,bool)>((param) =>
            {
                // Builds the mode-selection page on the UI thread, reusing the shared window if it
                // is already open.
                UIDispathHelper.TryEnqueue(async () =>
                {
                    bool isWindowExist = true;
                    // A new window gets a Closed handler that tells the wrapper the selection UI
                    // is hidden for this device.
                    if (this._miracastModeWindow == null)
                    {
                        isWindowExist = false;
                        this._miracastModeWindow = new WindowBase(nWidth: 400, nHeight: 600, rounded: false, rightTitleBar: null, isSizeable: false, isMoveable: false, setMiniSetting: null, isOffsizePosition: true);
                        this._miracastModeWindow.Closed += (s, e) =>
                        {
                            SolleRa.MiracastWrapper.GetInstance().HandleWindowVisibilityChange(false, tVModel.IdHash);
                        };
                    }
                    // The old content is removed before the window is resized and given a new
                    // page.
                    this._miracastModeWindow.Content = null;
                    this._miracastModeWindow.ModifyWindowSize(580, 360, 0, 0, true, false);
                    // The first tuple item is passed to the view model; the second is not used by
                    // this command.
                    this._miracastModeViewModel = new MiracastModeViewModel(tVModel,param.Item1);
                    // Closing disposes the view model, closes the window and clears both fields,
                    // so the next request builds a new window.
                    this._miracastModeViewModel.CloseWindowCommand = new RelayCommand(() =>
                    {
                        UIDispathHelper.TryEnqueue(() =>
                        {
                            this._miracastModeViewModel?.Dispose();
                            this._miracastModeViewModel = null;
                            this._miracastModeWindow?.Close();
                            this._miracastModeWindow = null;
                            
                        });
                    });
                    MiracastModePage page = new MiracastModePage(this._miracastModeViewModel);
                    // Visibility is reported to the wrapper only once the page has loaded.
                    page.Loaded += (s, e) =>
                    {
                        SolleRa.MiracastWrapper.GetInstance().HandleWindowVisibilityChange(true, tVModel.IdHash);
                    };
                    // The await resumes on the UI thread's synchronization context before the
                    // content is assigned.
                    await Task.Delay(16);//这里这里锁机会卡30ms左右
                    this._miracastModeWindow.Content = page;
                    // A reused window just swaps content; only a new window needs Activate.
                    if (!isWindowExist)
                    {
                        this._miracastModeWindow.Activate();
                    }
                    LogDebug($"ShowMiracastModeWindow-->tvModel IdHash:{tVModel.IdHash} DeviceName:{tVModel.Name}");
                });
            });
            //显示设备操作界面
            tVModel.OperationPageCommand = new RelayCommand(() =>
            {
                // Opens the device's operation panel with the model as its argument.
                this._mainControlService.ShowSubPanel(SubViewType.DeviceOperationView, tVModel);
            });
            // The list button's action depends on the device state: stop when connected, cancel
            // while connecting, restart when idle; RequestSwitchMode and RequestDisconnect do
            // nothing.
            tVModel.TVMiracastOperationPageCommand = new RelayCommand<bool>((isControlCenter) =>
            {
                // A connected device is stopped directly, not through HandleMiracast.
                if (tVModel.CurDeviceConnectState == DeviceConnectState.Connected)
                {
                    //设置断开连接状态
                    tVModel.CurDeviceConnectState = DeviceConnectState.Disconnected;
                    //设置投屏状态
                    this.ResetStates(tVModel.IdHash);
                    //投屏停止
                    SolleRa.MiracastWrapper.GetInstance().HandleStopMiracast();
                    // Marks the stop as user-initiated for telemetry.
                    this._oneTrack.IsOperatedStop = true;
                    LogDebug($"HandleStopMiracast:{tVModel.Name},点击设备列表按钮取消投屏");

                }
                else if (tVModel.CurDeviceConnectState == DeviceConnectState.RequestConnect)
                {
                    //设置断开连接状态
                    tVModel.CurDeviceConnectState = DeviceConnectState.Disconnected;
                    //设置投屏状态
                    this.ResetStates(tVModel.IdHash);
                    // A pending connection is cancelled instead of stopped.
                    SolleRa.MiracastWrapper.GetInstance().HandleCancelMiracast();
                    // The cancel is also marked as user-initiated.
                    this._oneTrack.IsOperatedStop = true;
                    LogDebug($"HandleCancelMiracast:{tVModel.Name},点击设备列表按钮取消请求投屏");

                }
                else if ((tVModel.CurDeviceConnectState & (DeviceConnectState.None | DeviceConnectState.Disconnected | DeviceConnectState.Error)) != 0)
                {
                    //根据设备最后一次投屏类型启动投屏
                    RelayCommand<(bool,bool)>? deviceSelectCommand = tVModel.LastDeviceSynergyState switch
                    {
                        DeviceSynergyState.TVCastClone => tVModel.MirrorCommand,
                        DeviceSynergyState.TVCastExtend => tVModel.ExtendCommand,
                        DeviceSynergyState.TVCastWindow => tVModel.WindowCommand,
                        _ => tVModel.ShowMiracastModeSelectCommand
                    };
                    // Restarts in the last used mode, or shows the mode picker when there is none.
                    // For example, a LastDeviceSynergyState of TVCastExtend runs ExtendCommand
                    // with (isControlCenter, true).
                    deviceSelectCommand?.Execute((isControlCenter,true));
                }
            });
            //屏幕镜像命令
            tVModel.MirrorCommand = new RelayCommand<(bool,bool)>((param) =>
            {
                // Source is set after HandleMiracast; its first tuple item chooses the telemetry
                // source label.
                HandleMiracast(SolleRa.MiracastModeWrapper.kClone);
                _oneTrack.Source = param.Item1 ? "控制中心" : "融合设备中心";
            });
            //屏幕扩展命令
            tVModel.ExtendCommand = new RelayCommand<(bool,bool)>((param) =>
            {
                HandleMiracast(SolleRa.MiracastModeWrapper.kExtend);
                _oneTrack.Source = param.Item1 ? "控制中心" : "融合设备中心";
            });
            //窗口投屏命令
            tVModel.WindowCommand = new RelayCommand<(bool,bool)>((param) =>
            {
                // When the device is already casting in window mode, a false second flag turns the
                // cast off. Callers that pass true fall through and reopen the picker.
                if (tVModel.CurDeviceConnectState == DeviceConnectState.Connected && tVModel.CurDeviceSynergyStage.State == DeviceSynergyState.TVCastWindow)
                {
                    if (!param.Item2)
                    {
                        // The state is set to Disconnected before the stop call; the wrapper's
                        // disconnect callback completes the reset.
                        tVModel.CurDeviceConnectState = DeviceConnectState.Disconnected;
                        SolleRa.MiracastWrapper.GetInstance().HandleStopMiracast();
                        return;
                    }
                }
                // Builds the window-picking page in the same shared window used by the mode page.
                UIDispathHelper.TryEnqueue(async () =>
                {
                    bool isWindowExist = true;
                    if (this._miracastModeWindow == null)
                    {
                        isWindowExist = false;
                        this._miracastModeWindow = new WindowBase(nWidth: 400, nHeight: 600, rounded: false, rightTitleBar: null, isSizeable: false, isMoveable: false, setMiniSetting: null, isOffsizePosition: true);
                        this._miracastModeWindow.Closed += (s, e) =>
                        {
                            SolleRa.MiracastWrapper.GetInstance().HandleWindowVisibilityChange(false, tVModel.IdHash);
                        };
                    }

                    // A previous window-picking page releases its resources before it is replaced;
                    // a mode page is simply dropped.
                    if (this._miracastModeWindow.Content != null)
                    {
                        if (this._miracastModeWindow.Content is MiracastWindowOrAppPage page)
                        {
                            page.ClearResource();
                        }
                    }
                   
                    this._miracastModeWindow.Content = null;

                    // The window-picking page needs a larger 908 by 578 window.
                    this._miracastModeWindow.ModifyWindowSize(908, 578, 0, 0, true, false);
                    // Same close pattern as the mode page: dispose, close and clear both fields.
                    this._miracastWindowModeViewModel = new MiracastWindowModeViewModel(tVModel, param.Item1);
                    this._miracastWindowModeViewModel.CloseWindowCommand = new RelayCommand<object>((sender) =>
                    {
                        UIDispathHelper.TryEnqueue(() =>
                        {
                            this._miracastWindowModeViewModel?.Dispose();
                            this._miracastWindowModeViewModel = null;
                            this._miracastModeWindow?.Close();
                            this._miracastModeWindow = null;

                        });
                    });
                    MiracastWindowOrAppPage page1 = new MiracastWindowOrAppPage(this._miracastWindowModeViewModel);
                    // The wrapper is told the picker is visible once the page has loaded.
                    page1.Loaded += (s, e) =>
                    {
                        SolleRa.MiracastWrapper.GetInstance().HandleWindowVisibilityChange(true, tVModel.IdHash);
                    };
                    await Task.Delay(16);//这里这里锁机会卡30ms左右
                    // Assigned after the short delay, as in the mode page path.
                    this._miracastModeWindow.Content = page1;
                    if (!isWindowExist)
                    {
                        this._miracastModeWindow.Activate();
                    }
                    LogDebug($"ShowMiracastWindowOrAppWindow-->tvModel IdHash:{tVModel.IdHash} DeviceName:{tVModel.Name}");
                });
            });
            //窗口具体类型投屏命令
            tVModel.WindowCastCommand = new RelayCommand<(nint windowHwnd,string windowExePath,bool isControlCenter)>((model) =>
            {
                // The executable path goes to telemetry even if it is empty; the file name is set
                // only when a path is present.
                string exePath = model.windowExePath;
                this._oneTrack.FileExeName = exePath;
                if (!string.IsNullOrEmpty(exePath))
                {
                    this._oneTrack.FileName = Path.GetFileName(exePath);
                }
                // The chosen window handle is passed through to the wrapper; the other modes use
                // the default handle of zero.
                HandleMiracast(SolleRa.MiracastModeWrapper.kWindow, model.windowHwnd);
                // Source label chosen by the third tuple item.
                this._oneTrack.Source = model.isControlCenter ? "控制中心" : "融合设备中心";
            });

            // 处理投屏调用
            void HandleMiracast(SolleRa.MiracastModeWrapper miracastMode, nint hwnd = default)
            {
                //DRM和wifieasyshare不一样
                if (!string.IsNullOrEmpty(tVModel.IP) || tVModel.IsWlan)
                {
                    // A device with an IP address or an mDNS discovery bit is tagged with the
                    // Wi-Fi label; others get the BLE label.
                    this._oneTrack.ProtocolType = "WiFiP2P";
                }
                else
                {
                    this._oneTrack.ProtocolType = "BleP2P";
                }
                // Logs the cast type left over from the previous run, before it is reset below.
                LogDebug($"StartMiracast-->CastType:{this._oneTrack.CastType}");
                // The telemetry fields and _currentSynergyState are reset before this request is
                // evaluated.
                this._oneTrack.IsOperatedStop = false;
                this._currentSynergyState = DeviceSynergyState.None;
                this._oneTrack.CastType = "屏幕镜像";
                this._oneTrack.PeerDeviceModel = tVModel.DeviceModelName;
                // PreviousMode is updated only when the device is in a cast mode; otherwise it
                // keeps its earlier value.
                switch (tVModel.CurDeviceSynergyStage.State)
                {
                    case DeviceSynergyState.TVCastClone:
                    {
                        this._oneTrack.PreviousMode = SolleRa.MiracastModeWrapper.kClone;
                        break;
                    }
                    case DeviceSynergyState.TVCastExtend:
                    {
                        this._oneTrack.PreviousMode = SolleRa.MiracastModeWrapper.kExtend;
                        break;
                    }
                    case DeviceSynergyState.TVCastWindow:
                    {
                        this._oneTrack.PreviousMode = SolleRa.MiracastModeWrapper.kWindow;
                        break;
                    }
                    default:
                    {
                        break;
                    }
            }
                // CurrentMode records the requested mode for telemetry.
                this._oneTrack.CurrentMode = miracastMode;
                // Translates the requested mode into _currentSynergyState and the matching
                // telemetry cast type; kNone leaves None.
                switch (miracastMode)
                {
                    case SolleRa.MiracastModeWrapper.kClone:
                        {
                            this._currentSynergyState = DeviceSynergyState.TVCastClone;
                            this._oneTrack.CastType = "屏幕镜像";
                            break;
                        }
                    case SolleRa.MiracastModeWrapper.kExtend:
                        {
                            this._currentSynergyState = DeviceSynergyState.TVCastExtend;
                            this._oneTrack.CastType = "屏幕扩展";
                            break;
                        }
                    case SolleRa.MiracastModeWrapper.kWindow:
                        {
                            this._currentSynergyState = DeviceSynergyState.TVCastWindow;
                            this._oneTrack.CastType = "窗口镜像";
                            break;
                        }
                    default:
                        {
                            this._currentSynergyState = DeviceSynergyState.None;
                            break;
                        }
                }

                // The button and the requested sub work state are marked as opening before the
                // code picks start, switch, stop or cancel.
                _mainControlService.SetFunctionButtonOpening(FunctionType.Miracast);
                tVModel.CurDeviceSynergyStage.SetSubWorkState(this._currentSynergyState, DeviceSubWorkState.Openning);

                LogDebug($"StartMiracast-->CurDeviceConnectState:{tVModel.CurDeviceConnectState}");
                // Any open mode or window picker is closed before the wrapper is called.
                this._miracastModeViewModel?.CloseWindowCommand.Execute(null);
                this._miracastWindowModeViewModel?.CloseWindowCommand.Execute(null);
                // An idle device (any of the None, Disconnected or Error bits) starts a new cast.
                if ((tVModel.CurDeviceConnectState & (DeviceConnectState.None | DeviceConnectState.Disconnected | DeviceConnectState.Error)) != 0)
                {
                    //设置请求连接状态
                    tVModel.CurDeviceConnectState = DeviceConnectState.RequestConnect;
                    // State and LastDeviceSynergyState both move to the requested mode before the
                    // wrapper call.
                    tVModel.CurDeviceSynergyStage.State = this._currentSynergyState;
                    tVModel.LastDeviceSynergyState = this._currentSynergyState;
                    //启动投屏
                    SolleRa.MiracastWrapper.GetInstance().HandleStartMiracast(tVModel.IdHash, miracastMode, hwnd);
                    // StartTime is stamped when the request is sent, for telemetry.
                    _oneTrack.StartTime = DateTime.Now;
                    LogDebug($"HandleStartMiracast->id:{tVModel.IdHash} ->name:{tVModel.Name}");
                }
                else if (tVModel.CurDeviceConnectState == DeviceConnectState.Connected)
                {
                    //当前切换模式与之前不一致，或者之前的模式为窗口模式（避免一些应用程序因为窗口模式切换到新选择的窗口导致投屏失败），或者进行切换到锁机界面再返回投屏模式选择界面重新选择另一种投屏模式
                    if (tVModel.CurDeviceSynergyStage.State != this._currentSynergyState || tVModel.CurDeviceSynergyStage.State == DeviceSynergyState.TVCastWindow)
                    {
                        //设置请求切换状态
                        tVModel.CurDeviceConnectState = DeviceConnectState.RequestSwitchMode;

                        //当前切换状态与之前的不一致，将之前的状态置为为未投屏状态
                        DeviceSynergyState beforeDeviceSynergyState = tVModel.CurDeviceSynergyStage.State & ~this._currentSynergyState;
                        // Clearing the requested bit from the current State leaves the mode being
                        // left. For example, Extend to Clone leaves Extend, which is then set back
                        // to Normal; Window to Window gives None and nothing is reset.
                        LogDebug($"HandleSwitchMode->CurDeviceSynergyStage.State:{tVModel.CurDeviceSynergyStage.State} BeforeDeviceSynergyState:{beforeDeviceSynergyState} SetDeviceSynergyState:{this._currentSynergyState}");
                        if (beforeDeviceSynergyState != DeviceSynergyState.None)
                        {
                            LogDebug($"HandleSwitchMode->BeforeDeviceSynergyState:{beforeDeviceSynergyState} is None");
                            tVModel.CurDeviceSynergyStage.SetSubWorkState(beforeDeviceSynergyState, DeviceSubWorkState.Normal);
                        }
                        tVModel.CurDeviceSynergyStage.State = this._currentSynergyState;
                        tVModel.LastDeviceSynergyState = this._currentSynergyState;
                        // The switch call takes no device id; the wrapper applies it to the
                        // current session.
                        SolleRa.MiracastWrapper.GetInstance().HandleSwitchMode(miracastMode, hwnd);
                        _oneTrack.StartTime = DateTime.Now;
                        LogDebug($"HandleSwitchMode->MiracastMode:{miracastMode}");
                        // Fallback in case OnSwitchModeResult has not marked the device Connected
                        // within three seconds; the check itself runs off the UI thread.
                        Task.Run(async () =>
                        {
                            //切换投屏，接收端切换需要时间，等待三秒再进行显示，为了达到想要的效果，可以考虑投屏真正切换成功后进行显示
                            await Task.Delay(3000);
                            // If the state has already moved on, for example to Connected through
                            // OnSwitchModeResult, the delayed update is skipped.
                            if (tVModel.CurDeviceConnectState == DeviceConnectState.RequestSwitchMode)
                            {
                                UIDispathHelper.TryEnqueue(() =>
                                {
                                    //延迟设置为连接状态，而不是马上设置,投屏模式选择界面可以直接继续投屏，为了体现切换投屏中的状态
                                    tVModel.CurDeviceConnectState = DeviceConnectState.Connected;
                                    // 这里会偶现投屏成功但投屏界面显示投屏结束情况
                                    _mainControlService.SetFunctionButtonOpened(FunctionType.Miracast);
                                    // Reads _currentSynergyState when the delay ends, so a request
                                    // made in between changes which sub state is opened.
                                    tVModel.CurDeviceSynergyStage.SetSubWorkState(_currentSynergyState, DeviceSubWorkState.Openned);
                                    LogDebug($"Delay 3 Second Set CurrentSynergyState Openned By ID:{tVModel.IdHash}");
                                });
                            }
                        });
                        
                    }
                    else
                    {
                        //设置断开连接状态
                        tVModel.CurDeviceConnectState = DeviceConnectState.Disconnected;
                        //投屏停止
                        SolleRa.MiracastWrapper.GetInstance().HandleStopMiracast();
                        // Choosing the mode that is already running, outside window mode, acts as
                        // a stop.
                        this._oneTrack.IsOperatedStop = true;
                        LogDebug($"HandleStopMiracast:{tVModel.Name},点击功能按钮结束投屏");
                    }
                }
                else if (tVModel.CurDeviceConnectState == DeviceConnectState.RequestConnect)
                {
                    //设置取消连接状态
                    tVModel.CurDeviceConnectState = DeviceConnectState.RequestDisconnect;
                    //投屏取消
                    SolleRa.MiracastWrapper.GetInstance().HandleCancelMiracast();
                    // A second request while a connection is pending becomes a cancel; the state
                    // is RequestDisconnect until a callback resolves it.
                    this._oneTrack.IsOperatedStop = true;
                    LogDebug($"HandleCancelMiracast:{tVModel.Name},点击功能按钮取消投屏");
                }
            }
        }

        private void ResetStates(string idhash)
        {
            // All resets run on the UI thread. The function button is closed even when the id is
            // not found.
            UIDispathHelper.TryEnqueue(() =>
            {
                //共享框界面删除后设置设备模型的投屏状态为0
                if (_deviceService.GetDevice(idhash, out var deviceModel))
                {
                    if (deviceModel is DeviceTVModel tvModel)
                    {
                        // Returns the device to the common state with no cast mode.
                        tvModel.CurDeviceState = DeviceState.Common;
                        tvModel.CurDeviceSynergyStage.State = DeviceSynergyState.None;
                        // Error is kept so the list can still show the failure; every other state
                        // becomes Disconnected.
                        if (tvModel.CurDeviceConnectState != DeviceConnectState.Error)
                        {
                            tvModel.CurDeviceConnectState = DeviceConnectState.Disconnected;
                        }
                    }
                }
                _mainControlService.SetFunctionButtonClosed(FunctionType.Miracast);
            });
        }

        private void RemoveDeviceById(string idhash)
        {
            // Removal runs on the calling thread through the device service, which returns the
            // removed model.
            if (_deviceService.DeviceRemoved(idhash, out var model))
            {
                // The function button is closed only when the removed device was waiting for a
                // disconnect.
                if (model.CurDeviceConnectState == DeviceConnectState.RequestDisconnect)
                {
                    _mainControlService.SetFunctionButtonClosed(FunctionType.Miracast);
                }

                LogDebug($"{nameof(RemoveDeviceById)}:{idhash} 成功");
            }
            else
            {
                LogDebug($"{nameof(RemoveDeviceById)}:{idhash} 失败");
            }
        }
    }
}
#nullable restore
