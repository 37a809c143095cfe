/*
 * Connects the camera and telephone cooperation wrappers to the UI. Init registers this object
 * with both wrapper singletons, and from then on each callback becomes a toast notification, a
 * change to the device list, or a synergy state flag on a device model. Call toasts are stored per
 * device id in a concurrent dictionary, so that later callbacks (active, time, contact name,
 * close) update the same toast. Camera and telephone exception toasts each keep a single current
 * model, which is closed before a new one is shown. Most device and state changes are queued to
 * the UI thread, while several toast calls run directly on the thread that raised the callback.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.Views.SubViews;
using PcControlCenter.Win;
using PcManagerSharedLib;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SolleRa.event_track_wrapper;
using static SolleRa.TelephoneCooperationWrapper;
using System.Diagnostics;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// The two wrapper UI interfaces are implemented explicitly, so their callbacks can only be
    /// reached through those interface types.
    /// </summary>
    class SynergyUIService : ISynergyUIService, ICameraCooperationWrapperUI, ITelephoneCooperationWrapperUI
    {
        /// <summary>
        /// Toast service, null until Init resolves it; every toast path dereferences it, so Init
        /// has to run before any callback arrives.
        /// </summary>
        private INotifyToastUIService _uiServce;

        /// <summary>
        /// The call toast most recently shown by OnPhoneToastShow; the same model is also stored in
        /// _teleDict under its device id.
        /// </summary>
        private TeleSynergyModel _telephoneToastModel;
        /// <summary>
        /// The current telephone exception toast; ShowTelephoneToast closes the previous one before
        /// replacing it, so only one is tracked at a time.
        /// </summary>
        private IToastModel _telephoneExceptionToastModel;
        /// <summary>
        /// The current camera exception toast, closed and replaced on each new camera exception or
        /// by CloseCameraToast.
        /// </summary>
        private IToastModel _cameraExceptionToastModel;
        /// <summary>
        /// The local camera model created by OnAddLocalCamera; it stays null until then, and each
        /// method that uses it checks for null first.
        /// </summary>
        private DeviceCameraModel? cameraBall;
        /// <summary>
        /// Resolved by field initializers, so the service container must already be built when this
        /// class is constructed.
        /// </summary>
        private IDeviceService _deviceService = IocHelper.Services.GetService<IDeviceService>()!;
        private IMainControlService _mainControlService = IocHelper.Services.GetService<IMainControlService>()!;
        /// <summary>
        /// Call toasts keyed by device id. It is read directly in callbacks and also inside lambdas
        /// queued to the UI thread.
        /// </summary>
        private readonly ConcurrentDictionary<string, TeleSynergyModel> _teleDict = new ConcurrentDictionary<string, TeleSynergyModel>();

        public DeviceCameraModel? CameraBall { get => cameraBall; set => cameraBall = value; }

        /// <summary>
        /// A second call toast for the same device overwrites the first entry; the method always
        /// returns true.
        /// </summary>
        public bool AddItem(string key, TeleSynergyModel model)
        {
            _teleDict.AddOrUpdate(key, model, (k, oldValue) => model);
            return true; // 成功
        }

        /// <summary>
        /// Returns false when no toast is stored for the key.
        /// </summary>
        public bool RemoveItem(string key)
        {
            return _teleDict.TryRemove(key, out _);
        }

        /// <summary>
        /// Leaves value null when the key is absent; most callers ignore the return value and use
        /// value directly.
        /// </summary>
        public bool GetItem(string key, out TeleSynergyModel? value)
        {
            return _teleDict.TryGetValue(key, out value!);
        }

        /// <summary>
        /// _uiServce is filled before registration, so callbacks that arrive right after AddUI
        /// already find a toast service.
        /// </summary>
        void IBaseUIService.Init()
        {
            _uiServce = IocHelper.Services.GetService<INotifyToastUIService>()!;
            CameraCooperationWrapper.GetInstance().AddUI(this);
            TelephoneCooperationWrapper.GetInstance().AddUI(this);
        }

        /// <summary>
        /// Starts with the connect-failure title and content and an OK button, then the switch
        /// overrides only the parts each id needs. For example, CameraExceptionPermissionCheck with
        /// device_name "Cam" puts "Cam" into the CameraPermissionPrompt text. Ids not listed keep
        /// the connect-failure defaults.
        /// </summary>
        void ICameraCooperationWrapperUI.ExceptionCallback(CameraExceptionId exception_id, string device_name)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()!.Name}, ExceptionCallback: {exception_id}", "ExceptionCallback", 82);
            // The same icon is used for every camera exception toast.
            var cameraIconPath = new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/phone_gray.svg");
            var title = ResourcesHelper.Resources("CameraConnectFailTitle");
            var content = ResourcesHelper.Resources("CameraConnectFailContent");
            string rightbutton = ResourcesHelper.Resources("OKButton/Text");

            switch (exception_id)
            {
                case CameraExceptionId.CameraExceptionConnectFail:
                    content = ResourcesHelper.Resources("CameraConnectFailContent");
                    break;
                case CameraExceptionId.CameraExceptionCameraFcsPreemptFailed:  // 本地相机抢占失败
                    content = ResourcesHelper.Resources("CameraLocalPreemptFailed");
                    break;
                case CameraExceptionId.CameraExceptionCameraFcsNoHardwareAccessPermission:
                    title = ResourcesHelper.Resources("CameraLocalCannotUseTitle");
                    content = ResourcesHelper.Resources("CameraCheckLocalIsUsed");
                    break;
                case CameraExceptionId.CameraExceptionCameraDriverError:      // 驱动器异常
                    title = ResourcesHelper.Resources("CameraCheckStateTitle");
                    content = ResourcesHelper.Resources("CameraDriverError");
                    break;

                case CameraExceptionId.CameraExceptionPermissionCheck:      // 申请权限
                    // string.Format puts device_name into the {0} placeholder of the resource
                    // text.
                    content = string.Format(ResourcesHelper.Resources("CameraPermissionPrompt"), device_name);
                    break;
                case CameraExceptionId.CameraExceptionBleDisabled:          // 6 : 缺少蓝牙
                case CameraExceptionId.CameraExceptionWifiApDisabled:       // 9 : 缺少wifiAp
                case CameraExceptionId.CameraExceptionRemoveWifiApAcquireError:  // 12 : 无法获取wifi ap名称
                    content = ResourcesHelper.Resources("CheckBleAndWifiOpen");
                    break;
                case CameraExceptionId.CameraExceptionAccessUnauthorized:      // 7: 拒绝连接
                case CameraExceptionId.CameraExceptionConnectedByOtherDevice:  // 8 : 被第三方占用
                    content = string.Format(ResourcesHelper.Resources("CameraPermissionRejectPrompt"), device_name);
                    break;
                case CameraExceptionId.CameraExceptionWifiApUsedByOtherApp:     // 10 : wifi ap被占用
                    content = ResourcesHelper.Resources("CameraRemoteWifiApUsed");
                    break;
                case CameraExceptionId.CameraExceptionAttachFailed:            // 13
                    content = ResourcesHelper.Resources("CameraConnectFailContent");
                    break;
                case CameraExceptionId.CameraExceptionConnectDisconnected:     //  14 连接断开
                    title = ResourcesHelper.Resources("CameraDisconnectedTitle");
                    content = ResourcesHelper.Resources("CheckBleAndWifiOpen");
                    break;
                case CameraExceptionId.CameraExceptionBackendCloudWithoutWhiteName:     //  15 云端无白名单配置(serverQuota -3)
                    content = ResourcesHelper.Resources("WithoutWhiteName");
                    break;
                case CameraExceptionId.CameraExceptionBackendCloudOffline:            //  设备离线
                    content = ResourcesHelper.Resources("TaldaLixDeviceOffline");
                    break;
                case CameraExceptionId.CameraExceptionBackendCloudServerNotAvailable: // 服务器异常
                    content = ResourcesHelper.Resources("TaldaLixServerNotAvailable");
                    break;
                case CameraExceptionId.CameraExceptionBackendCloudDeviceSleep:        // 设备休眠
                    content = String.Format(ResourcesHelper.Resources("TaldaLixDeviceSleep"), device_name);
                    break;
                case CameraExceptionId.CameraExceptionBackendCloudOtaUpdating:        // 设备升级中
                    content = ResourcesHelper.Resources("TaldaLixDeviceUpdate");
                    break;
                case CameraExceptionId.CameraExceptionDeviceIsCalling:            // 设备接打电话
                    title = ResourcesHelper.Resources("TaldaLixDeviceCallingTitle");
                    content = ResourcesHelper.Resources("TaldaLixDeviceCalling");
                    break;
                case CameraExceptionId.CameraExceptionCloseByRemoteCamera:     // 对端关闭相机
                    title = ResourcesHelper.Resources("RemoteCameraCloseTitle");
                    content = ResourcesHelper.Resources("RemoteCameraClose");
                    // This is the only case that changes the button text.
                    rightbutton = ResourcesHelper.Resources("GotitText");
                    break;
                default:
                    break;
            }
            // Only a driver error gets a button action: it opens devmgmt.msc through the shell.
            // Every other case goes through ShowCameraToast, whose buttons have no actions.
            if (CameraExceptionId.CameraExceptionCameraDriverError == exception_id)
            {
                Action bntAction = () =>
                {
                    // The process starts on a thread-pool task, so the button handler does not
                    // wait for the launch to finish.
                    Task.Run(() =>
                    {
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = "devmgmt.msc",
                            UseShellExecute = true
                        });
                    });
                };

                // Uses the same close-before-replace step as ShowCameraToast. It is repeated here
                // because ShowCameraToast has no parameter for a button action.
                if (null != _cameraExceptionToastModel)
                {
                    _uiServce.CloseToast(_cameraExceptionToastModel);
                }
                _cameraExceptionToastModel = _uiServce.GenerateToastModel(NotifyToastType.CommonNotifyType);
                _cameraExceptionToastModel.SetToastMain(title, content, cameraIconPath);
                // The left button is null; only the right button has text and the action.
                _cameraExceptionToastModel.SetToastButton(null, rightbutton, null, bntAction);
                _uiServce.ShowCommonToast(_cameraExceptionToastModel);
            }
            else
            {
                ShowCameraToast(title, content, cameraIconPath, null, rightbutton);
            }
            
        }

        /// <summary>
        /// Opens the camera windows through the WindowManager singleton on the calling thread,
        /// without queueing to the UI thread.
        /// </summary>
        void ICameraCooperationWrapperUI.FirstUsedCallback()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod().Name + ", FirstUsedCallback", "FirstUsedCallback", 188);
            global::PcControlCenter.Win.WindowManager.Instance.ShowCameraWindows();
        }

        /// <summary>
        /// Forwards to the private method of the same name, which closes the camera exception toast
        /// only if one exists.
        /// </summary>
        void ICameraCooperationWrapperUI.CloseCameraToast()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod().Name + ", CloseCameraToast", "CloseCameraToast", 194);
            CloseCameraToast();
        }

        /// <summary>
        /// Sets or clears the PhoneCamera synergy state on the phone device with this id.
        /// </summary>
        void ICameraCooperationWrapperUI.OnOpenCloseCamera(string device_id, bool open)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod().Name + ", OnOpenCloseCamera", "OnOpenCloseCamera", 200);
            UpdateCameraStatus(device_id, open);
        }

        /// <summary>
        /// Order matters. First the stored toast is closed, then the entry is dropped, the
        /// PhoneCall state is cleared, and the saved contact name is reset so the next call toast
        /// does not show this caller's name.
        /// </summary>
        void ITelephoneCooperationWrapperUI.OnPhoneToastClose(string device_id)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod().Name + ", OnPhoneToastClose", "OnPhoneToastClose", 206);
            GetItem(device_id, out var toastModel);
            _uiServce.CloseToast(toastModel!);
            RemoveItem(device_id);
            UpdatePhoneCallStatus(device_id, false);
            _savedContactName = string.Empty;
        }

        /// <summary>
        /// Handles only the Ringing to Answered step. A missing toast is treated as Hangup, so
        /// nothing happens for a device without a call toast.
        /// </summary>
        void ITelephoneCooperationWrapperUI.OnTeleActive(string device_id)
        {
            GetItem(device_id, out var toastModel);
            string stage = GetType().Name;
            LogHelper.Debug(stage, $"{MethodBase.GetCurrentMethod()!.Name}, OnPhoneToastClose,cur-status:{toastModel?.CurStatus}", "OnTeleActive", 218);
            if ((toastModel?.CurStatus ?? TelephoneStatus.Hangup) == TelephoneStatus.Ringing)
            {
                // Marks the device as in a call before the toast status changes.
                UpdatePhoneCallStatus(device_id, true);
                // 更新状态为已接听
                _uiServce.UpdatePropertyValue(toastModel!, nameof(toastModel.CurStatus), TelephoneStatus.Answered);
            }
        }
        /// <summary>
        /// Formats with a leading space and two-digit padding: minutes 3 and seconds 7 give "
        /// 03:07". Minutes above 99 print with more digits.
        /// </summary>
        void ITelephoneCooperationWrapperUI.OnTeleTimeUpdate(string device_id, uint minutes, uint seconds)
        {
            GetItem(device_id, out var toastModel);
            string teleTime = string.Format(" {0:D2}:{1:D2}", minutes, seconds);
            // 更新通话界面的时间
            _uiServce.UpdatePropertyValue(toastModel!, nameof(toastModel.PhoneTime), teleTime);
        }
        /// <summary>
        /// The whole body is queued to the UI thread, so the call toast is looked up when the
        /// lambda runs, not when the callback arrives.
        /// </summary>
        void ITelephoneCooperationWrapperUI.OnTeleToast(string device_id, TeleExceptionId exception_id)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                GetItem(device_id, out var toastModel);
                string stage = GetType().Name;
                LogHelper.Debug(stage, $"{MethodBase.GetCurrentMethod()!.Name}, OnTeleToast,cur-status:{toastModel?.CurStatus}", "OnTeleToast", 238);
                switch (exception_id)
                {
                    // The transfer notice appears only while a call toast exists and is Answered;
                    // during ringing it is ignored.
                    case TeleExceptionId.TeleExceptionTransferCallsFromLocal:     //  1 相互转接
                        if ((toastModel != null) && (toastModel!.CurStatus == TelephoneStatus.Answered))
                        {
                            ShowTelephoneToast(ResourcesHelper.Resources("TeleCoopInfo"), ResourcesHelper.Resources("TeleCoopTransfer"));
                            // The toast just created by ShowTelephoneToast gets a timeout of 3.
                            _telephoneExceptionToastModel!.SetToastTimeout(3);
                        }
                        break;
                    case TeleExceptionId.TeleExceptionMicrophoneCapacityIsDown:   // 2 麦克风不可用
                        // The microphone and speaker notices have a GotitText right button and no
                        // timeout, so they stay until dismissed.
                        ShowTelephoneToast(ResourcesHelper.Resources("DeviceException"), ResourcesHelper.Resources("MicrophoneTerminate"), null, null, ResourcesHelper.Resources("GotitText"));
                        break;
                    case TeleExceptionId.TeleExceptionSpeakerCapacityIsDown:      // 3 扬声器不可用
                        ShowTelephoneToast(ResourcesHelper.Resources("DeviceException"), ResourcesHelper.Resources("SpeakerTerminate"), null, null, ResourcesHelper.Resources("GotitText"));
                        break;
                    case TeleExceptionId.TeleExceptionConnectDisconnected:        // 4 网络断开
                        // Like the transfer case, the disconnect notice is shown only for an
                        // answered call.
                        if ((toastModel != null) && (toastModel!.CurStatus == TelephoneStatus.Answered))
                        {
                            ShowTelephoneToast(ResourcesHelper.Resources("TeleCoopInfo"), ResourcesHelper.Resources("NetWorkDisconnect"));
                        _telephoneExceptionToastModel!.SetToastTimeout(3);
                        }
                        break;
                    // Device occupation is shown whatever the call state, and it times out like
                    // the other transient notices.
                    case TeleExceptionId.TeleExceptionDeviceOccupation:           // 5 设备被抢占
                        ShowTelephoneToast(ResourcesHelper.Resources("DeviceException"), ResourcesHelper.Resources("TeleDeviceBusy"));
                        _telephoneExceptionToastModel!.SetToastTimeout(3);
                        break;
                    // None and any unlisted id produce no toast.
                    case TeleExceptionId.TeleExceptionNone:
                    default:
                        break;
                }
            });
        }

        /// <summary>
        /// Sends a "click" event with a fixed tip property, plus the resource text of the pressed
        /// button as click_content, then logs the same values.
        /// </summary>
        private void TelephoneCallOneTrackForClick(string eventEvent)
        {
            TrackEventPropertiesWrapper properties = new TrackEventPropertiesWrapper();
            properties.AddProperty("tip", "1262.23.0.1.29948");
            properties.AddProperty("click_content", eventEvent);
            OneTrackWrapper.GetInstance().TrackEvent("click", properties);
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", TelephoneCallOneTrackForClick,click_event:" + eventEvent + ",tip:1262.23.0.1.29948", "TelephoneCallOneTrackForClick", 280);
        }

        /// <summary>
        /// Sends one "expose" event with a fixed tip property. OnPhoneToastShow calls it once per
        /// call toast shown.
        /// </summary>
        private void TelephoneCallOneTrackForExpose()
        {
            TrackEventPropertiesWrapper properties = new TrackEventPropertiesWrapper();
            properties.AddProperty("tip", "1262.23.0.1.29947");
            OneTrackWrapper.GetInstance().TrackEvent("expose", properties);
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", TelephoneCallOneTrackForExpose,tip:1262.23.0.1.29947", "TelephoneCallOneTrackForExpose", 288);
        }

        /// <summary>
        /// Shows the call toast on the calling thread, records the PhoneCall state, and stores the
        /// toast by device id. Button commands are attached later in a UI-thread lambda.
        /// </summary>
        void ITelephoneCooperationWrapperUI.OnPhoneToastShow(string device_id, string address, string device_name, bool is_answered)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()!.Name}, OnPhoneToastShow,address:{address},device_name:{device_name},is_answered:{is_answered}", "OnPhoneToastShow", 293);
            // The returned model is cast to TeleSynergyModel so it can be stored in _teleDict and
            // updated by later callbacks.
            _telephoneToastModel = (TeleSynergyModel)_uiServce.ShowTelephoneToast(address, device_name, is_answered);
            UpdatePhoneCallStatus(device_id, is_answered);
            AddItem(device_id, _telephoneToastModel);
            UIDispathHelper.TryEnqueue(() =>
            {
                // The toast is fetched again by device id. If OnPhoneToastClose removed it before
                // this lambda ran, no commands are attached.
                if (!GetItem(device_id, out var cur_model))
                {
                    return;
                }
                // 接听的command
                Action answerAction = () =>
                {
                    // Forwards the answer to the wrapper for this device, then records the click.
                    TelephoneCooperationWrapper.GetInstance().HandleAnswer(device_id);
                    TelephoneCallOneTrackForClick(ResourcesHelper.Resources("TeleCoopAnswerBtn/Content"));
                };
                // 挂断的command
                Action rejectAction = () =>
                {
                    // Reject and hangup record the same button text, so tracking data cannot tell
                    // them apart.
                    TelephoneCooperationWrapper.GetInstance().HandleReject(device_id);
                    TelephoneCallOneTrackForClick(ResourcesHelper.Resources("TeleCoopHangupBtn/Content"));
                };
                // 通话中的挂断command
                Action hangupAction = () =>
                {
                    TelephoneCooperationWrapper.GetInstance().HandleHangup(device_id);
                    TelephoneCallOneTrackForClick(ResourcesHelper.Resources("TeleCoopHangupBtn/Content"));
                };
                // Reads cur_model.Silence before either update, so both lines see the old value.
                // When Silence is false, the wrapper is asked for true and the model is set to
                // true.
                var silenceAction = () =>
                {
                    TelephoneCooperationWrapper.GetInstance().HandleSilence(device_id, !cur_model.Silence);
                    _uiServce.UpdatePropertyValue(cur_model, nameof(cur_model.Silence), !cur_model.Silence);
                };
                // The four actions are passed in the order answer, reject, hangup, silence.
                cur_model.SetRingCommand(answerAction, rejectAction, hangupAction, silenceAction);
            });
            // A contact name saved by an earlier OnContactNameUpdate is applied to the new toast.
            // This runs on the callback thread, possibly before the queued lambda above.
            if (!string.IsNullOrEmpty(_savedContactName))
            {
                _uiServce.UpdatePropertyValue(_telephoneToastModel, nameof(_telephoneToastModel.PhoneName), _savedContactName);
            }
            // The expose event fires whether or not the commands end up attached.
            TelephoneCallOneTrackForExpose();
        }

        /// <summary>
        /// Updates the name on the device's stored toast and also remembers it, so a toast shown
        /// afterward by OnPhoneToastShow picks it up.
        /// </summary>
        void ITelephoneCooperationWrapperUI.OnContactNameUpdate(string device_id, string address, string contactName)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()!.Name}, OnContactNameUpdate,address:{address},contactName:{contactName}", "OnContactNameUpdate", 336);
            TeleSynergyModel? toastModel;
            GetItem(device_id, out toastModel);
            _uiServce.UpdatePropertyValue(toastModel!, nameof(toastModel.PhoneName), contactName);
            _savedContactName = contactName;
        }

        /// <summary>
        /// Keeps at most one camera exception toast. Any existing one is closed, then a new common
        /// toast is built with the given text and icon and with button labels that have no actions.
        /// </summary>
        void ShowCameraToast(string title, string content, Uri? contentIconPath = null, string? leftButtonContent = null, string? rightButtonContent = null)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", ShowCameraToast", "ShowCameraToast", 344);
            if (null != _cameraExceptionToastModel)
            {
                _uiServce.CloseToast(_cameraExceptionToastModel);
            }
            _cameraExceptionToastModel = _uiServce.GenerateToastModel(NotifyToastType.CommonNotifyType);
            _cameraExceptionToastModel.SetToastMain(title, content, contentIconPath);
            _cameraExceptionToastModel.SetToastButton(leftButtonContent, rightButtonContent);
            _uiServce.ShowCommonToast(_cameraExceptionToastModel);
        }

        /// <summary>
        /// Only closes the toast; the reference stays in _cameraExceptionToastModel until the next
        /// camera toast replaces it.
        /// </summary>
        void CloseCameraToast()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", CloseCameraToast", "CloseCameraToast", 357);
            if (null != _cameraExceptionToastModel)
            {
                _uiServce.CloseToast(_cameraExceptionToastModel);
            }
        }

        /// <summary>
        /// Uses the ShowCommonToast overload that builds and shows the toast in one call. The
        /// returned model is the one OnTeleToast later gives a timeout.
        /// </summary>
        void ShowTelephoneToast(string title, string content, Uri? contentIconPath = null, string? leftButtonContent = null, string? rightButtonContent = null)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", ShowTelephoneToast", "ShowTelephoneToast", 366);
            if (null != _telephoneExceptionToastModel)
            {
                _uiServce.CloseToast(_telephoneExceptionToastModel);
            }
            _telephoneExceptionToastModel = _uiServce.ShowCommonToast(title, content, contentIconPath, leftButtonContent, rightButtonContent, null, null);
        }

        /// <summary>
        /// Queued to the UI thread, and the device service is resolved on each call. Only a
        /// DevicePhoneModel is changed; other device types and unknown ids are ignored. When opened
        /// is true, PhoneCall is set to Openned; otherwise the state is cleared.
        /// </summary>
        void UpdatePhoneCallStatus(string device_id, bool opened)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()!.Name}, UpdatePhoneCallStatus:device:{device_id},opened?{opened}", "UpdatePhoneCallStatus", 380);
            UIDispathHelper.TryEnqueue(() =>
            {
                var service = IocHelper.Services.GetService<IDeviceService>()!;
                service.GetDevice(device_id, out var deviceModel);
                if (deviceModel is DevicePhoneModel it)
                {
                    if (opened)
                    {
                        it.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PhoneCall, DeviceSubWorkState.Openned);
                    }
                    else
                    {
                        it.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PhoneCall);
                    }
                }
            });
        }

        /// <summary>
        /// Follows the same pattern as UpdatePhoneCallStatus, but for the PhoneCamera state.
        /// </summary>
        void UpdateCameraStatus(string device_id, bool open)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()!.Name}, UpdateCameraStatus:device:{device_id},open?{open}", "UpdateCameraStatus", 401);
            UIDispathHelper.TryEnqueue(() =>
            {
                var service = IocHelper.Services.GetService<IDeviceService>()!;
                service.GetDevice(device_id, out var deviceModel);
                if (deviceModel is DevicePhoneModel it)
                {
                    if (open)
                    {
                        it.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PhoneCamera, DeviceSubWorkState.Openned);
                    }
                    else
                    {
                        it.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PhoneCamera);
                    }
                }
            });
        }
        /// <summary>
        /// The app name is stored on the tracking singleton immediately. The list refresh and panel
        /// opening wait for the UI thread.
        /// </summary>
        void ICameraCooperationWrapperUI.OnShowCombinedPrompt(string appname)
        {
            Singleton<OneTrackDevicePage>.Instance.ThirdAppName = appname;
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", OnShowCombinedPrompt", "OnShowCombinedPrompt", 423);
            UIDispathHelper.TryEnqueue(() =>
            {
                // The device list is filled from the wrapper before the sub panel opens, so the
                // panel shows the current cameras.
                AddCameraDevice();
                // 将打开缩略框的操作放到最后执行
                _mainControlService.ShowSubPanel(SubViewType.CameraDeviceList, new DeviceListPageNavArgs { Mode = SynergeyActionMode.Open });
            });
        }

        /// <summary>
        /// Removes every camera-type device from the device service on the UI thread.
        /// </summary>
        void ICameraCooperationWrapperUI.OnCloseCombinedPrompt()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", OnCloseCombinedPrompt", "OnCloseCombinedPrompt", 433);
            UIDispathHelper.TryEnqueue(() =>
            {
                ClearDeviceList();
            });
        }

        /// <summary>
        /// Replaces cameraBall with a new model whose id and name are both device_name, with camera
        /// type 0 and a Connected state.
        /// </summary>
        void ICameraCooperationWrapperUI.OnAddLocalCamera(string device_name)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", OnAddLocalCamera:devicename:" + device_name, "OnAddLocalCamera", 442);
            UIDispathHelper.TryEnqueue(() =>
            {
                cameraBall = new DeviceCameraModel(device_name, device_name, 0, null, DeviceConnectState.Connected, true);
                // The operation command is attached before the model is handed to the device
                // service.
                SetOperationPageCommand(cameraBall);
                _deviceService.CameraDeviceAdded(cameraBall);
            });
        }

        /// <summary>
        /// Removes both the "_back" and the "_front" entry for this device id.
        /// </summary>
        void ICameraCooperationWrapperUI.OnRemoveDistributedCamera(string device_id)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", OnRemoveDistributedCamera:deviceid:" + device_id, "OnRemoveDistributedCamera", 459);
            UIDispathHelper.TryEnqueue(() =>
            {
                RemoveDeviceById(device_id);
            });
        }

        void ICameraCooperationWrapperUI.OnClearDistributedCamera()
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", OnClearDistributedCamera", "OnClearDistributedCamera", 468);
            UIDispathHelper.TryEnqueue(() =>
            {
                ClearDeviceList();
            });
        }

        /// <summary>
        /// Does nothing until OnAddLocalCamera has created the local camera. When open is true, the
        /// model is added again. When false, its CameraSynthesis state is dropped and it is removed
        /// by IdHash.
        /// </summary>
        void ICameraCooperationWrapperUI.OnShowCameraBall(bool open)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()!.Name}, OnShowCameraBall:open?{open}", "OnShowCameraBall", 477);
            UIDispathHelper.TryEnqueue(() =>
            {
                if (null != cameraBall)
                {
                    if (open)
                    {
                        cameraBall.IsShowCameraBall = true;
                        _deviceService.CameraDeviceAdded(cameraBall);
                    }
                    else
                    {
                        cameraBall.IsShowCameraBall = false;
                        DisConnected(cameraBall, DeviceSynergyState.CameraSynthesis);
                        _deviceService.DeviceRemoved(cameraBall.IdHash, out var _);
                    }
                }
            });
        }

        /// <summary>
        /// Builds the distributed camera id from the device id and the facing: "abc" with "front"
        /// gives "abc_front", the same form RemoveDeviceById uses. Both the local camera and the
        /// matching device must exist, and then both are marked connected or disconnected together.
        /// </summary>
        void ICameraCooperationWrapperUI.OnUpdateCameraBallState(string device_id, string facing, bool isCombined)
        {
            LogHelper.Debug(GetType().Name, $"{MethodBase.GetCurrentMethod()!.Name}, OnUpdateCameraBallState device_id:{device_id}, facing:{facing}, isCombined:{isCombined}", "OnUpdateCameraBallState", 499);
            UIDispathHelper.TryEnqueue(() =>
            {
                var tempIdHash = device_id + "_" + facing;
                var temDeviceModel = _deviceService.GetAllDevices().Where(d => d.IdHash == tempIdHash).FirstOrDefault();
                if (null != cameraBall && null != temDeviceModel)
                {
                    if (isCombined)
                    {
                        cameraBall.IsCombined = true;
                        Connected(cameraBall, DeviceSynergyState.CameraSynthesis);
                        Connected(temDeviceModel, DeviceSynergyState.CameraSynthesis);
                    }
                    else
                    {
                        cameraBall.IsCombined = false;
                        DisConnected(cameraBall, DeviceSynergyState.CameraSynthesis);
                        DisConnected(temDeviceModel, DeviceSynergyState.CameraSynthesis);
                    }
                }
            });
        }

        /// <summary>
        /// Each entry becomes a camera model that starts Disconnected in the Common state.
        /// device_list is enumerated inside the UI-thread lambda, after the callback has returned.
        /// </summary>
        void ICameraCooperationWrapperUI.OnAddDistributedCamera(IEnumerable<CamreaDeviceInfoWrapper> device_list)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", OnAddDistributedCamera", "OnAddDistributedCamera", 525);
            UIDispathHelper.TryEnqueue(() =>
            {
                foreach (var itemDevice in device_list)
                {
                    var cameraModel = new DeviceCameraModel(itemDevice.device_id, itemDevice.device_name, itemDevice.camera_type,
                        string.Empty, DeviceConnectState.Disconnected, false)
                    {
                        CurDeviceState = DeviceState.Common
                    };
                    _deviceService.CameraDeviceAdded(cameraModel);
                }
            });
        }

        /// <summary>
        /// camera_id is compared with IdHash as given, without a facing suffix. The local camera
        /// and the matched device are disconnected independently, so either one alone is still
        /// handled.
        /// </summary>
        void ICameraCooperationWrapperUI.OnReSetSelectItem(string camera_id)
        {
            LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", OnResetSelectItem", "OnReSetSelectItem", 541);
            UIDispathHelper.TryEnqueue(() =>
            {
                var temDeviceModel = _deviceService.GetAllDevices().Where(d => d.IdHash == camera_id).FirstOrDefault();
                if (null != cameraBall)
                {
                    cameraBall.IsCombined = false;
                    DisConnected(cameraBall, DeviceSynergyState.CameraSynthesis);
                }
                if (null != temDeviceModel)
                {
                    DisConnected(temDeviceModel, DeviceSynergyState.CameraSynthesis);
                }
            });
        }

        /// <summary>
        /// Tries both facings for the device. A failed removal is only logged, so a device with
        /// just a back camera logs a failure for its front entry.
        /// </summary>
        private void RemoveDeviceById(string device_id)
        {
            var tempid = device_id + "_back";
            if (_deviceService.DeviceRemoved(tempid, out var _))
            {
                LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", RemovebackCameraid:" + tempid + " successed", "RemoveDeviceById", 567);
            }
            else
            {
                LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", RemovebackCameraid:" + tempid + " failed", "RemoveDeviceById", 569);
            }
            tempid = device_id + "_front";
            if (_deviceService.DeviceRemoved(tempid, out var _))
            {
                LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", RemovefrontCameraid:" + tempid + " successed", "RemoveDeviceById", 572);
            }
            else
            {
                LogHelper.Debug(GetType().Name, MethodBase.GetCurrentMethod()!.Name + ", RemovefrontCameraid:" + tempid + " failed", "RemoveDeviceById", 574);
            }
        }

        /// <summary>
        /// Removes, by IdHash, every device whose type is Camera.
        /// </summary>
        private void ClearDeviceList()
        {
            var cameraIds = _deviceService.GetAllDevices().
                Where(d => d.CurDeviceType == DeviceType.Camera).
                Select(d => d.IdHash);

            foreach (var cameraId in cameraIds)
            {
                _deviceService.DeviceRemoved(cameraId, out var _);
            }
        }

        /// <summary>
        /// The command repeats the work of OnShowCombinedPrompt: it refreshes the camera list and
        /// then opens the camera list panel, on whatever thread invokes the command.
        /// </summary>
        private void SetOperationPageCommand(DeviceCameraModel deviceModel)
        {
            deviceModel.OperationPageCommand = new RelayCommand(() =>
            {
                AddCameraDevice();
                // 将打开缩略框的操作放到最后执行
                _mainControlService.ShowSubPanel(SubViewType.CameraDeviceList, new DeviceListPageNavArgs { Mode = SynergeyActionMode.Open });
            });
        }

        /// <summary>
        /// Asks the wrapper for the current camera list on the calling thread and adds each entry
        /// as a Disconnected Common model. Existing entries are not removed first.
        /// </summary>
        private void AddCameraDevice()
        {
            foreach (var itemDevice in CameraCooperationWrapper.GetInstance().HandleGetCameraList())
            {
                var cameraModel = new DeviceCameraModel(itemDevice.device_id, itemDevice.device_name, itemDevice.camera_type,
                    string.Empty, DeviceConnectState.Disconnected, false)
                {
                    CurDeviceState = DeviceState.Common
                };
                _deviceService.CameraDeviceAdded(cameraModel);
            }
        }

        /// <summary>
        /// Writes CameraSynthesis as Openned when the item is the camera ball, or when its state
        /// for synergyState is currently Openning. A RequestConnect state is promoted to Connected;
        /// other connect states stay as they are. All callers pass CameraSynthesis.
        /// </summary>
        private void Connected(DeviceModel item, DeviceSynergyState synergyState)
        {
            if (item.IsCameraBall || (item.CurDeviceSynergyStage.HasState(synergyState) && (item.CurDeviceSynergyStage.GetSubWorkState(synergyState) == DeviceSubWorkState.Openning)))
            {
                item.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.CameraSynthesis, DeviceSubWorkState.Openned);
            }
            if (item.CurDeviceSynergyConnectState == DeviceConnectState.RequestConnect)
            {
                item.CurDeviceSynergyConnectState = DeviceConnectState.Connected;
            }
        }

        /// <summary>
        /// Clears the given state if it is present. When State reads 0 afterward, the device is
        /// marked Disconnected: a phone with only CameraSynthesis becomes Disconnected, while one
        /// that also has PhoneCall keeps its connect state.
        /// </summary>
        private void DisConnected(DeviceModel item, DeviceSynergyState synergyState)
        {
            if (item.CurDeviceSynergyStage.HasState(synergyState))
            {
                item.CurDeviceSynergyStage.ClearState(synergyState);
            }
            if (item.CurDeviceSynergyStage.State == 0)
            {
                item.CurDeviceSynergyConnectState = DeviceConnectState.Disconnected;
            }
        }

        /// <summary>
        /// A single value shared across devices. OnContactNameUpdate sets it, OnPhoneToastShow
        /// applies it, and OnPhoneToastClose resets it.
        /// </summary>
        private string _savedContactName = string.Empty;
    }
}
