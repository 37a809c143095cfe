/*
 * Connects callbacks from three native wrapper singletons (device ring, desktop screen share and
 * network sharing) to the WinUI layer. Init registers this object with each wrapper. Most
 * callbacks then move onto the UI dispatcher through UIDispathHelper.TryEnqueue, where they update
 * DeviceModel entries from IDeviceService, function button states through IMainControlService, the
 * phone view model, and toast models shown by INotifyToastUIService. Screen-share notices are
 * cached by string key in _map. The network-sharing connect prompts are held in fields together
 * with the device they were shown for, so later update, remove, status and terminate callbacks can
 * retitle or close the right prompt.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using SolleRa;
using PcControlCenter.EventMessage;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using static PcControlCenter.Services.Business.MainBusiness.Interfaces.IDeviceService;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// Every wrapper callback is an explicit interface implementation, so it can only be reached
    /// through the wrapper interface that Init registers this object under.
    /// </summary>
    internal class PhoneUIService : IPhoneUIService, SolleRa.DeviceRingWrapperUI, SolleRa.CLRDesktopManagerUIInterfaceUI, SolleRa.NetCollabUICLRWrapper, IBaseUIService
    {
        /// <summary>
        /// Target of the ring callbacks and of the refresh after a screen-share state change. It
        /// stays null until SetViewModel runs, and until then those updates are skipped.
        /// </summary>
        private PhoneDeviceViewModel? _vm;
        /// <summary>
        /// Resolved in Init. Every use goes through ?., so button state changes are silently
        /// skipped while it is null.
        /// </summary>
        private IMainControlService? _mainControlService;
        /// <summary>
        /// Connect prompt for phones. OnInitiateConnect creates it once and reuses it. Its
        /// CheckboxChecked value is read when the user confirms. While it is visible, ShowMsgBox
        /// does not show its own toast.
        /// </summary>
        private IToastModel? _netcollab_popup;
        /// <summary>
        /// Connect prompt for cars. It is reused like the phone prompt but has no radio button, so
        /// it carries no auto-connect choice.
        /// </summary>
        private IToastModel? _netcollab_car_popup;
        /// <summary>
        /// Id of the device the current connect prompt was shown for. It is assigned only when a
        /// prompt is actually shown. OnDeviceRemove and OnDeviceUpdate compare against it so they
        /// only act on their own device's prompt.
        /// </summary>
        private string? _netcollab_popup_device;
        /// <summary>
        /// Single toast model shared by every ShowMsgBox call. It is replaced or reused depending
        /// on the timeout passed in.
        /// </summary>
        private IToastModel? _netcollab_toast;
        /// <summary>
        /// Reusable model for the question about connecting to a car automatically, created on
        /// first use in OnToast.
        /// </summary>
        private IToastModel? _netcollab_set_auto_connect_car;
        /// <summary>
        /// Device that most recently entered NetCollabStatusEnabling. ShowListTip writes its error
        /// text onto this device.
        /// </summary>
        private string? _netcollab_cur_dev;
        /// <summary>
        /// One cached toast model per screen-share notice kind, keyed by a fixed string. Each
        /// handler first inserts a null placeholder and then fills it. Entries are never removed,
        /// so a model built on the first call is reused by later calls.
        /// </summary>
        private Dictionary<string, IToastModel> _map = new Dictionary<string, IToastModel>();

        /// <summary>
        /// Construction does no registration. Callbacks only start arriving after
        /// IBaseUIService.Init adds this object to the wrappers.
        /// </summary>
        public PhoneUIService() { }

        /// <summary>
        /// The reference is read when a queued dispatcher item runs, not when it was queued. Items
        /// queued before a swap therefore act on the new view model.
        /// </summary>
        public void SetViewModel(PhoneDeviceViewModel vm)
        {
            this._vm = vm;
        }

        /// <summary>
        /// This must run before any wrapper can call back, because AddUI is what subscribes this
        /// object. It also supplies the control service used for button states.
        /// </summary>
        void IBaseUIService.Init()
        {
            // The same instance is registered with all three singletons, so ring, screen-share and
            // network-sharing events all land on this one object and its shared fields.
            SolleRa.DeviceRingWrapper.GetInstance().AddUI(this);
            SolleRa.CLRDesktopManagerWrapper.GetInstance().AddUI(this);
            SolleRa.NetCollabBusinessCLRWrapper.GetInstance().AddUI(this);
            // GetService returns null when the service is not registered. That leaves button
            // updates disabled rather than throwing.
            _mainControlService = IocHelper.Services.GetService<IMainControlService>();
        }

        /// <summary>
        /// Logs on the caller's thread, then does all model work on the UI dispatcher. The device
        /// is looked up by id, and the share state is mapped to a function button state, a synergy
        /// stage flag and sub-state, and an overall connect state. The view model is refreshed for
        /// every known device, even when the state matches no case.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnDeviceScreenShareOpened(ScreenShareStatesWrapper state, string device_id)
        {
            LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", device_id: " + device_id + ", opend: " + state, "OnDeviceScreenShareOpened");
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                // GetDevice reports the result through an out parameter. A null device means the
                // id is unknown, and the handler stops before any button or view change.
                IocHelper.Services.GetService<IDeviceService>().GetDevice(device_id, out DeviceModel? device);
                if (device is null)
                {
                    LogHelper.Error(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", return on null device_id", "OnDeviceScreenShareOpened");
                    return;
                }
                switch (state)
                {
                    // Closing clears only the PhoneScreen bit. The device as a whole is marked
                    // Disconnected only when no synergy bit is left. For example, if PhoneScreen
                    // and NetCollab were both set, the NetCollab bit remains after the clear, so
                    // the connect state is left as it was.
                    case ScreenShareStatesWrapper.CLOSED:
                        {
                            _mainControlService?.SetFunctionButtonClosed(EnumDefinition.FunctionType.SmartShareDesktop);
                            device.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PhoneScreen);
                            // Casting the flag value to ulong compares the whole bit set with
                            // zero, so any remaining synergy feature keeps the device from being
                            // marked disconnected.
                            if((ulong)device.CurDeviceSynergyStage.State == 0)
                            {
                                device.CurDeviceSynergyConnectState = DeviceConnectState.Disconnected;
                            }
                        }
                        break;
                    // Opened is the state that sets the PhoneScreen bit. It marks the sub-work
                    // state as opened and the device as Connected, and the share button shows as
                    // opened.
                    case ScreenShareStatesWrapper.OPENED:
                        {
                            _mainControlService?.SetFunctionButtonOpened(EnumDefinition.FunctionType.SmartShareDesktop);
                            device.CurDeviceSynergyStage.SetState(DeviceSynergyState.PhoneScreen);
                            device.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PhoneScreen, DeviceSubWorkState.Openned);
                            device.CurDeviceSynergyConnectState = DeviceConnectState.Connected;                            
                        }
                        break;
                    // Opening sets the connect state, sub-state and button to their in-progress
                    // values without setting the PhoneScreen bit. That bit is only set on OPENED.
                    case ScreenShareStatesWrapper.OPENING:
                        {
                            device.CurDeviceSynergyConnectState = DeviceConnectState.RequestConnect;
                            device.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PhoneScreen, DeviceSubWorkState.Openning);
                            _mainControlService?.SetFunctionButtonOpening(EnumDefinition.FunctionType.SmartShareDesktop);
                            // Closes every cached notice that has been built so far, so none of
                            // the earlier screen-share warnings stay on screen while a new share
                            // starts. The models stay in _map for reuse.
                            foreach (var kvp in _map)
                            {
                                if (kvp.Value != null)
                                    IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(kvp.Value);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // The refresh runs after every branch, including the default case for unknown
                // states.
                if(_vm is not null)
                    _vm.UpdateDeviceItemData();
            }));
        }

        /// <summary>
        /// Shows the notice for a share that was switched off remotely. The cached model gets its
        /// title, content and a single button only when it is first built. Later calls just re-show
        /// it, and a call while it is visible does nothing.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnShowRemoteSwitchOffWindow()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnShowRemoteSwitchOffWindow");
                try
                {
                    // The placeholder insert lets the indexer reads below run without a
                    // missing-key exception on the first call.
                    if (!_map.ContainsKey("switchOffWindow"))
                    {
                        _map.Add("switchOffWindow", null);
                    }
                    if (_map["switchOffWindow"] == null)
                    {
                        string title = ResourcesHelper.Resources("SmartShareDesktopClosed/Text");
                        string content = ResourcesHelper.Resources("MirrorPhoneSettingContent/Text");
                        string action = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");

                        _map["switchOffWindow"] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);

                        _map["switchOffWindow"].SetToastMain(title, content);
                        // Only the right-hand button text is given. There are no actions, and the
                        // trailing argument is true.
                        _map["switchOffWindow"].SetToastButton(null, action, null, null, null, true);

                    }
                    // The visibility check stops repeated callbacks from showing the same notice
                    // again while it is on screen.
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map["switchOffWindow"]))
                    {
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map["switchOffWindow"]);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the resource lookup or the toast service is logged and
                    // swallowed inside the dispatcher item, so it does not leave the queued
                    // delegate.
                    LogHelper.Error("PhoneUIService-OnShowRemoteSwitchOffWindow", ex.Message, "OnShowRemoteSwitchOffWindow");
                }
            }));
        }

        /// <summary>
        /// Same build-once-then-show flow as the switch-off notice, under its own key. The model
        /// has no title, and its button carries the acknowledgment text.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnPhoneAppUninstalled()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnPhoneAppUninstalled");
                try
                {
                    // The key is held in a local here. Other handlers repeat their literal key at
                    // each use, and those literals must match each other exactly.
                    string key = "appUninstalled";
                    if (!_map.ContainsKey(key))
                    {
                        _map.Add(key, null);
                    }
                    if (_map[key] == null)
                    {
                        string notInstalledText = ResourcesHelper.Resources("SmartShareDesktopPhoneAppUninstalled");
                        string gotItText = ResourcesHelper.Resources("GotitText");

                        _map[key] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);

                        _map[key].SetToastMain(null, notInstalledText);
                        _map[key].SetToastButton(null, gotItText, null, null, null, true);

                    }
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map[key]))
                    {
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map[key]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnPhoneAppUninstalled", ex.Message, "OnPhoneAppUninstalled");
                }
            }));
        }

        /// <summary>
        /// Same build-once-then-show flow under its own key, for the warning about the screen
        /// limit. It has no title and one button.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnMaxScreenWarning()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnMaxScreenWarning");
                try
                {
                    if (!_map.ContainsKey("maxScreenWarning"))
                    {
                        _map.Add("maxScreenWarning", null);
                    }
                    if (_map["maxScreenWarning"] == null)
                    {
                        string maxScreenText = ResourcesHelper.Resources("SmartShareDesktopMaxScreenWarn/Text");
                        string action = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");

                        _map["maxScreenWarning"] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);

                        _map["maxScreenWarning"].SetToastMain(null, maxScreenText);
                        _map["maxScreenWarning"].SetToastButton(null, action, null, null, null, true);

                    }
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map["maxScreenWarning"]))
                    {
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map["maxScreenWarning"]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnMaxScreenWarning", ex.Message, "OnMaxScreenWarning");
                }
            }));
        }

        /// <summary>
        /// Same build-once-then-show flow under its own key, for the unsupported screen-share
        /// notice. It has no title and one button.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnUnSupportScreenShare()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnUnSupportScreenShare");
                try
                {
                    if (!_map.ContainsKey("unSupportScreenShare"))
                    {
                        _map.Add("unSupportScreenShare", null);
                    }
                    if (_map["unSupportScreenShare"] == null)
                    {
                        string unsupportText = ResourcesHelper.Resources("SmartShareDesktopUnSupport/Text");
                        string action = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");

                        _map["unSupportScreenShare"] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);

                        _map["unSupportScreenShare"].SetToastMain(null, unsupportText);
                        _map["unSupportScreenShare"].SetToastButton(null, action, null, null, null, true);

                    }
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map["unSupportScreenShare"]))
                    {
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map["unSupportScreenShare"]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnUnSupportScreenShare", ex.Message, "OnUnSupportScreenShare");
                }
            }));
        }

        /// <summary>
        /// Same build-once-then-show flow under its own key, for the share conflict notice. The
        /// same text resource is reused by the DeviceHasConnected case of OnShowRunPinAppTips.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnScreenShareConflict()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnScreenShareConflict");
                try
                {
                    if (!_map.ContainsKey("screenShareConflict"))
                    {
                        _map.Add("screenShareConflict", null);
                    }
                    if (_map["screenShareConflict"] == null)
                    {
                        string sharedText = ResourcesHelper.Resources("SmartShareDesktopConflict/Text");
                        string action = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");

                        _map["screenShareConflict"] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);

                        _map["screenShareConflict"].SetToastMain(null, sharedText);
                        _map["screenShareConflict"].SetToastButton(null, action, null, null, null, true);

                    }
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map["screenShareConflict"]))
                    {
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map["screenShareConflict"]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnScreenShareConflict", ex.Message, "OnScreenShareConflict");
                }
            }));
        }

        /// <summary>
        /// Unlike the fixed notices, the model is built without text. The title and detail are set
        /// again each time the notice is about to be shown, because the detail contains the device
        /// name. No button is configured.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnScreenSharePermission(string device_name)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnScreenSharePermission");
                try
                {
                    if (!_map.ContainsKey("screenSharePermission"))
                    {
                        _map.Add("screenSharePermission", null);
                    }
                    if (_map["screenSharePermission"] == null)
                    {
                        _map["screenSharePermission"] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    }
                    // While the notice is visible, a call with a different device name is ignored
                    // and the shown text keeps the earlier name.
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map["screenSharePermission"]))
                    {
                        string title = ResourcesHelper.Resources("SmartShareDesktopPermissionTitle/Text");
                        // The detail is a prefix resource, then the raw device name, then a suffix
                        // resource. A name such as "Desk" lands exactly between the two with no
                        // separator added.
                        string detail = ResourcesHelper.Resources("SmartShareDesktopPermission/Text") + device_name + ResourcesHelper.Resources("SmartShareDesktopPermissions/Text");

                        _map["screenSharePermission"].SetToastMain(title, detail);
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map["screenSharePermission"]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnScreenSharePermission", ex.Message, "OnScreenSharePermission");
                }
            }));
        }

        /// <summary>
        /// Reuses one model under "phoneSettingStatus". Its timeout is set on every call, and its
        /// title and content are written only when it is about to be shown.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnShowPhoneSettingClosedTip()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnShowPhoneSettingClosedTip");
                try
                {
                    string key = "phoneSettingStatus";
                    if (!_map.ContainsKey(key))
                    {
                        _map.Add(key, null);
                    }
                    if (_map[key] == null)
                    {
                        _map[key] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    }
                    // The timeout is reapplied even when the tip is already visible, before the
                    // visibility check.
                    _map[key]?.SetToastTimeout(10);
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map[key]))
                    {
                        string title = ResourcesHelper.Resources("MirrorPhoneSettingTitle/Text");
                        string content = ResourcesHelper.Resources("MirrorPhoneSettingContent/Text");

                        _map[key].SetToastMain(title, content);
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map[key]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnShowPhoneSettingClosedTip", ex.Message, "OnShowPhoneSettingClosedTip");
                }
            }));
        }

        /// <summary>
        /// Same build-once-then-show flow under its own key, for the notice that the access point
        /// is in use. It has no title and one button.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnShowAPUsedWindow()
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnShowAPUsedWindow");
                try
                {
                    if (!_map.ContainsKey("showAPUsedWindow"))
                    {
                        _map.Add("showAPUsedWindow", null);
                    }
                    if (_map["showAPUsedWindow"] == null)
                    {
                        string exist = ResourcesHelper.Resources("SmartShareDesktopApUsed/Text");
                        string action = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");

                        // The model is assigned through a local first. The effect is the same as
                        // in the other handlers.
                        var toastModel = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                        _map["showAPUsedWindow"] = toastModel;
                        _map["showAPUsedWindow"].SetToastMain(null, exist);
                        _map["showAPUsedWindow"].SetToastButton(null, action, null, null, null, true);
                    }
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map["showAPUsedWindow"]))
                    {
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map["showAPUsedWindow"]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnShowAPUsedWindow", ex.Message, "OnShowAPUsedWindow");
                }
            }));
        }

        /// <summary>
        /// The placeholder is inserted as in the other handlers, but here the cached model is
        /// overwritten on every call. The text is chosen from the tip type each time, and the
        /// visibility check tests the newly built model.
        /// </summary>
        void CLRDesktopManagerUIInterfaceUI.OnShowRunPinAppTips(RunPinAppTipsTypeWrapper type)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnShowRunPinAppTips");
                try
                {
                    if (!_map.ContainsKey("runPinAppTips"))
                    {
                        _map.Add("runPinAppTips", null);
                    }
                    // Both strings start empty. DeviceHasConnected and AlreadyExist set only the
                    // content, so their toast has no title, and a type matching no case gives an
                    // empty title and content.
                    string title = "";
                    string content = "";
                    switch (type)
                    {
                        case RunPinAppTipsTypeWrapper.DeviceNotFind:
                            title = ResourcesHelper.Resources("DeviceNotFoundTitle/Text");
                            content = ResourcesHelper.Resources("DeviceNotFound/Text");
                            break;
                        case RunPinAppTipsTypeWrapper.DeviceHasConnected:
                            content = ResourcesHelper.Resources("SmartShareDesktopConflict/Text");
                            break;
                        case RunPinAppTipsTypeWrapper.NotSameAccount:
                            title = ResourcesHelper.Resources("NotSameAccountDeviceTitle/Text");
                            content = ResourcesHelper.Resources("NotSameAccountDevice/Text");
                            break;
                        case RunPinAppTipsTypeWrapper.AlreadyExist:
                            content = ResourcesHelper.Resources("ShortcutAlreadyExist/Text");
                            break;
                    }
                    string action = ResourcesHelper.Resources("SmartShareDesktopBotton/Text");
                    // A new model replaces the cached one on each call, so text from the previous
                    // tip type is never carried over.
                    _map["runPinAppTips"] = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                    _map["runPinAppTips"].SetToastMain(title, content);
                    _map["runPinAppTips"].SetToastButton(null, action, null, null, null, true);
                    if (!IocHelper.Services.GetService<INotifyToastUIService>().IsToastVisible(_map["runPinAppTips"]))
                    {
                        IocHelper.Services.GetService<INotifyToastUIService>().ShowCommonToast(_map["runPinAppTips"]);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("PhoneUIService-OnShowRunPinAppTips", ex.Message, "OnShowRunPinAppTips");
                }
            }));
        }

        //ring

        void DeviceRingWrapperUI.OnDeviceRingError(string device_id, DeviceRingMethodWrapper method, DeviceRingOperatorStatusWrapper status)
        {
            // The error is logged on the caller's thread. The view is touched only when the
            // current view model's device id hash equals device_id, so errors for other devices
            // are dropped.
            LogHelper.Error(this.GetType().Name, "-->OnDeviceRingError, id:" + device_id + ", status: " + status, "OnDeviceRingError");
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                if (_vm is not null && _vm.DeviceVm.IdHash == device_id)
                {
                    // Clearing first means the property passes through an empty value before the
                    // mapped text is assigned, so even identical text is written as a fresh value.
                    _vm.ErrorText = string.Empty;
                    _vm.ErrorText = PadUtilHelper.RingException2Text(status);
                    // After an error, the item goes back to the Normal ring state with the extra
                    // true flag, the same as the NoRinging status.
                    _vm.UpdateDeviceItemData(DeviceRingState.Normal, true);
                }
            }));
        }

        /// <summary>
        /// Marks the ring feature bit on the device view model whatever the support flags say. The
        /// ring state is worked out by the static IDeviceRingService.ProcessOnDeviceSupportRing
        /// from both support flags and ststus, and that stored state is then pushed to the view.
        /// </summary>
        void DeviceRingWrapperUI.OnDeviceSupportRing(string device_id, bool device_support_ring, bool package_support, DeviceRingOperatorStatusWrapper ststus)
        {
            LogHelper.Debug(this.GetType().Name, "-->OnDeviceSupportRing, id:" + device_id + ", status: " + ststus, "OnDeviceSupportRing");
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                if (_vm is not null && _vm.DeviceVm.IdHash == device_id)
                {
                    //Model
                    _vm.DeviceVm.CurDeviceFeature |= DeviceFeatureType.RingDevice;
                    _vm.DeviceVm.CurDeviceRingState = IDeviceRingService.ProcessOnDeviceSupportRing(device_id, device_support_ring, package_support, ststus);

                    //View
                    _vm.UpdateDeviceItemData(_vm.DeviceVm.CurDeviceRingState);
                }
            }));
        }

        void DeviceRingWrapperUI.OnUpdateDeviceRingStatus(string device_id, DeviceRingStatusWrapper status)
        {
            LogHelper.Debug(this.GetType().Name, "-->OnUpdateDeviceRingStatus, id:" + device_id + ", status: " + status, "OnUpdateDeviceRingStatus");
            // Like the other ring callbacks, the view model is updated on the UI thread.
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                if (_vm is not null && _vm.DeviceVm.IdHash == device_id)
                {
                    // Only two statuses change the view. NoRinging resets to Normal with the true
                    // flag, Ringing shows the ringing state, and any other status leaves the item
                    // unchanged.
                    switch (status)
                    {
                        case DeviceRingStatusWrapper.NoRinging:
                            _vm?.UpdateDeviceItemData(DeviceRingState.Normal, true);
                            break;
                        case DeviceRingStatusWrapper.Ringing:
                            _vm?.UpdateDeviceItemData(DeviceRingState.Ringing);
                            break;
                    }
                }
            }));
        }

        /// <summary>
        /// Adding a device changes nothing here. A prompt only appears through OnInitiateConnect.
        /// </summary>
        void NetCollabUICLRWrapper.OnDeviceAdd(NetCollab_DeviceWrapper device)
        {
        }

        /// <summary>
        /// Reacts only when the removed device is the one the connect prompt was last shown for.
        /// The visibility check runs on the caller's thread, and if either prompt is visible, both
        /// are closed in one dispatcher item.
        /// </summary>
        void NetCollabUICLRWrapper.OnDeviceRemove(string dev_id)
        {
            LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", device_id: " + dev_id + ", netcollab_popup_device: " + _netcollab_popup_device, "OnDeviceRemove");
            // For example, with a prompt shown for device A, removing device B returns here and
            // leaves the prompt open.
            if (_netcollab_popup_device != dev_id)
                return;

            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            if ((_netcollab_popup != null && uiService.IsToastVisible(_netcollab_popup)) ||
                (_netcollab_car_popup != null && uiService.IsToastVisible(_netcollab_car_popup)))
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", hide netcollab popup", "OnDeviceRemove");
                UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
                {
                    uiService.CloseToast(_netcollab_popup);
                    uiService.CloseToast(_netcollab_car_popup);
                }));
            }
        }

        /// <summary>
        /// Passes the new car auto-connect setting to the web layer without a dispatcher hop. The
        /// setting goes into a query message whose Params is the bool, the message is serialized to
        /// JSON, and it is sent with WeakReferenceMessenger under the CommonBusinessMessage token,
        /// so only recipients registered for that token receive it.
        /// </summary>
        void NetCollabUICLRWrapper.OnAutoConnectCarChanged(bool auto_connected)
        {
            var msg = new JsPcControlMessage { Id = ControlCenterMethodDefine.PcControlQueryId, Method = "register_auto_connect_to_car_networks_btn", Params = auto_connected };
            var businessMessage = new CommonBusinessMessage
            {
                CurBusinessType = CommonBusinessMessage.BusinessType.NotifyWebBusiness,
                Param = JsonSerializer.Serialize(msg)
            };
            CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send<CommonBusinessMessage, string>(businessMessage, CommonBusinessMessage.MessageToke);
        }

        /// <summary>
        /// Keeps a visible prompt in step with the device's latest data, on the caller's thread.
        /// Each prompt is updated only when it is visible and was shown for the same device id.
        /// </summary>
        void NetCollabUICLRWrapper.OnDeviceUpdate(NetCollab_DeviceWrapper device)
        {
            LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", device_id: " + device.dev_id + ", name: " + device.name, "OnDeviceUpdate");
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            if (_netcollab_popup != null && uiService.IsToastVisible(_netcollab_popup) && _netcollab_popup_device == device.dev_id)
            {
                // The title is rebuilt from the same prefix and suffix resources as in
                // OnInitiateConnect, so a renamed device updates the open prompt's title.
                string title = ResourcesHelper.Resources("NetCollab_InitiateConn_Title_before") + device.name + ResourcesHelper.Resources("NetCollab_InitiateConn_Title_after");
                uiService.UpdatePropertyValue(_netcollab_popup, "Title", title);
                // The checkbox follows the phone's stored preference. A value other than the two
                // explicit ones leaves the user's current tick as it is.
                if (device.phone_auto_conn == PhoneAutoConnWrapper.NetCollabAutoConn)
                {
                    uiService.UpdatePropertyValue(_netcollab_popup, "CheckboxChecked", true);
                }
                else if (device.phone_auto_conn == PhoneAutoConnWrapper.NetCollabNotAutoConn)
                {
                    uiService.UpdatePropertyValue(_netcollab_popup, "CheckboxChecked", false);
                }
            }
            // The car prompt only gets the new title, since it has no checkbox.
            if (_netcollab_car_popup != null && uiService.IsToastVisible(_netcollab_car_popup) && _netcollab_popup_device == device.dev_id)
            {
                string title = ResourcesHelper.Resources("NetCollab_InitiateConn_Title_before") + device.name + ResourcesHelper.Resources("NetCollab_InitiateConn_Title_after");
                uiService.UpdatePropertyValue(_netcollab_car_popup, "Title", title);
            }
        }

        /// <summary>
        /// On the UI thread, and only for a known device, first closes any visible connect prompt,
        /// then applies the status to the device model, the hotspot button and the event tracker.
        /// Statuses without a case are ignored.
        /// </summary>
        void NetCollabUICLRWrapper.OnNetCollabStatus(string dev_id, NetCollabStatusWrapper status, NetCollabErrorWrapper error, string error_string)
        {
            LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", device_id: " + dev_id + ", status: " + status, "OnNetCollabStatus");
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                IDeviceService deviceService = IocHelper.Services.GetService<IDeviceService>();
                deviceService.GetDevice(dev_id, out DeviceModel? device);
                if (device is not null)
                {
                    var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
                    if ((_netcollab_popup != null && uiService.IsToastVisible(_netcollab_popup)) ||
                        (_netcollab_car_popup != null && uiService.IsToastVisible(_netcollab_car_popup)))
                    {
                        LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", hide netcollab popup", "OnNetCollabStatus");
                        // This nested enqueue runs as a later dispatcher item, so the status
                        // switch below completes before the prompts are actually closed.
                        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
                        {
                            uiService.CloseToast(_netcollab_popup);
                            uiService.CloseToast(_netcollab_car_popup);
                        }));
                    }
                    switch (status)
                    {
                        case NetCollabStatusWrapper.NetCollabEnableSucc:
                            {
                                // The tracking enable type is 0 when exactly one device has the
                                // Hotspot feature and 1 otherwise. For example, one hotspot device
                                // gives 0, while zero or two give 1.
                                NetCollabCallOneTrack.DeviceEnableType enableType = (NetCollabCallOneTrack.DeviceEnableType)(deviceService.GetAllDevices().Where((d) =>
                                {
                                    return (d.CurDeviceFeature & DeviceFeatureType.Hotspot) == DeviceFeatureType.Hotspot;
                                }).ToList().Count == 1 ? 0 : 1);
                                NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionStart(device.CurDeviceType, NetCollabCallOneTrack.Source.kAuto, enableType);
                            }
                            break;
                        // A dropped channel resets the connect state to None, clears the NetCollab
                        // bit and closes the button. A tracking event with error_string is sent
                        // only for the phone access point workaround error.
                        case NetCollabStatusWrapper.NetCollabChannelDisconnected:
                            {
                                device.CurDeviceSynergyConnectState = DeviceConnectState.None;
                                device.CurDeviceSynergyStage.ClearState(DeviceSynergyState.NetCollab);
                                _mainControlService?.SetFunctionButtonClosed(EnumDefinition.FunctionType.HotSpotShare);

                                if (error == NetCollabErrorWrapper.NetCollabErrorAPWorkaroundForPhoneAp)
                                    NetCollabCallOneTrack.NetCollabCallOneTrackDisconnect(error_string);
                            }
                            break;
                        case NetCollabStatusWrapper.NetCollabChannelConnected:
                            NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionChannelConnected();
                            break;
                        case NetCollabStatusWrapper.NetCollabPasswordGot:
                            NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionPasswordGot();
                            break;
                        // Enabled is the point where the device counts as connected and the
                        // hotspot button shows as opened.
                        case NetCollabStatusWrapper.NetCollabStatusEnabled:
                            {
                                device.CurDeviceSynergyConnectState = DeviceConnectState.Connected;
                                device.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.NetCollab, DeviceSubWorkState.Openned);
                                _mainControlService?.SetFunctionButtonOpened(EnumDefinition.FunctionType.HotSpotShare);
                                NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionEnable();
                            }
                            break;
                        // The device id is remembered here so that later failure tips from OnToast
                        // can be attached to this device through ShowListTip.
                        case NetCollabStatusWrapper.NetCollabStatusEnabling:
                            {
                                _netcollab_cur_dev = dev_id;
                                device.CurDeviceSynergyConnectState = DeviceConnectState.RequestConnect;
                                device.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.NetCollab, DeviceSubWorkState.Openning);
                                _mainControlService?.SetFunctionButtonOpening(EnumDefinition.FunctionType.HotSpotShare);                                
                            }
                            break;
                        // An enabling error marks the device with the Error state and clears the
                        // NetCollab bit, but leaves the button state as it is.
                        case NetCollabStatusWrapper.NetCollabStatusEnablingError:
                            {
                                device.CurDeviceSynergyConnectState = DeviceConnectState.Error;
                                device.CurDeviceSynergyStage.ClearState(DeviceSynergyState.NetCollab);
                                NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionFailed(error);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }));
        }

        /// <summary>
        /// Builds the connect prompt on the UI thread for a known phone or car and shows it when no
        /// conflicting prompt is visible. Any other device type returns before anything is shown.
        /// The button actions capture device, type, type_string and deviceService, so they act on
        /// this device when clicked later.
        /// </summary>
        void NetCollabUICLRWrapper.OnInitiateConnect(string dev_id)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", device_id: " + dev_id, "OnInitiateConnect");
                IDeviceService deviceService = IocHelper.Services.GetService<IDeviceService>();
                deviceService.GetDevice(dev_id, out DeviceModel? device);
                if (device is not null)
                {
                    DeviceType type = device.CurDeviceType;
                    // The device-type label used only as a tracking property. It stays empty for
                    // types other than Phone and Car.
                    String type_string = "";
                    switch (type)
                    {
                        case DeviceType.Phone:
                            type_string = "手机";
                            break;
                        case DeviceType.Car:
                            type_string = "汽车";
                            break;
                    }
                    string title = ResourcesHelper.Resources("NetCollab_InitiateConn_Title_before") + device.Name + ResourcesHelper.Resources("NetCollab_InitiateConn_Title_after");
                    string content = ResourcesHelper.Resources("NetCollab_InitiateConn_Content");
                    string radioContent = ResourcesHelper.Resources("NetCollab_InitiateConn_RadioContent");
                    string leftText = ResourcesHelper.Resources("NetCollab_Cancel");
                    string rightText = ResourcesHelper.Resources("NetCollab_OK");
                    // Cancelling sends a click event and records the last network-sharing time in
                    // the wrapper.
                    Action leftAction = new(() =>
                    {
                        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper track_event_cancel = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
                        track_event_cancel.AddProperty("tip", "1262.1.0.1.31664");
                        track_event_cancel.AddProperty("click_content", "取消");
                        track_event_cancel.AddProperty("peer_device_type", type_string);
                        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("click", track_event_cancel);
                        NetCollabBusinessCLRWrapper.GetInstance().HandleSetLastNetCollabTime();
                    });
                    // Confirming sends a click event, starts the connection and reports a function
                    // start with the popup source.
                    Action rightAction = new(() =>
                    {
                        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper track_event_ok = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
                        track_event_ok.AddProperty("tip", "1262.1.0.1.31664");
                        track_event_ok.AddProperty("click_content", "确定");
                        track_event_ok.AddProperty("peer_device_type", type_string);
                        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("click", track_event_ok);

                        // If this is a car device, not auto-connect phone network
                        PhoneAutoConnWrapper conn = PhoneAutoConnWrapper.NetCollabAutoConnUnknown;
                        // The phone checkbox is read when the button is clicked, not when the
                        // prompt is built, so the user's final tick decides the auto-connect flag.
                        if (DeviceType.Phone == type)
                        {
                            conn = _netcollab_popup.CheckboxChecked ? PhoneAutoConnWrapper.NetCollabAutoConn : PhoneAutoConnWrapper.NetCollabNotAutoConn;
                        }
                        // Connects in the ask mode, passing the auto-connect choice. For cars this
                        // stays Unknown.
                        NetCollabBusinessCLRWrapper.GetInstance().HandleConnect(device.IdHash, conn, ConnModeWrapper.NetCollabConnModeAsk);
                        // Same hotspot-count rule as the status handler. For example, a single
                        // hotspot device gives enable type 0.
                        NetCollabCallOneTrack.DeviceEnableType enableType = (NetCollabCallOneTrack.DeviceEnableType)(deviceService.GetAllDevices().Where((d) =>
                        {
                            return (d.CurDeviceFeature & DeviceFeatureType.Hotspot) == DeviceFeatureType.Hotspot;
                        }).ToList().Count == 1 ? 0 : 1);
                        NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionStart(type, NetCollabCallOneTrack.Source.kPopup, enableType);
                    });
                    // Passed as the fifth argument of SetToastButton. It records the last
                    // network-sharing time the same way cancel does.
                    Action visibleAction = new(() =>
                    {
                        NetCollabBusinessCLRWrapper.GetInstance().HandleSetLastNetCollabTime();
                    });

                    var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
                    IToastModel? toastModel = null;
                    // Each device type reuses its own model. The phone model gets its radio
                    // content set again on each call.
                    if (DeviceType.Phone == type)
                    {
                        if (_netcollab_popup == null)
                        {
                            _netcollab_popup = uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                        }

                        _netcollab_popup.SetToastRadioButton(radioContent);
                        toastModel = _netcollab_popup;
                    }
                    else if (DeviceType.Car == type)
                    {
                        if (_netcollab_car_popup == null)
                        {
                            _netcollab_car_popup = uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                        }

                        toastModel = _netcollab_car_popup;
                    }
                    else
                        return;

                    // Nothing is shown while the phone prompt is visible, or while a car prompt is
                    // visible whose title matches this one. For example, a second request for the
                    // same car while its prompt is open is skipped.
                    if (!uiService.IsToastVisible(_netcollab_popup) && !uiService.IsToastVisible(_netcollab_car_popup, (m) => m.Title == title))
                    {
                        // The prompt's device is recorded only when a prompt is actually shown, so
                        // a skipped request does not redirect later update or remove handling.
                        _netcollab_popup_device = dev_id;
                        toastModel.SetToastMain(title, content);
                        toastModel.SetToastButton(leftText, rightText, leftAction, rightAction, visibleAction);
                        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper pop = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
                        pop.AddProperty("tip", "1262.1.0.1.31663");
                        pop.AddProperty("peer_device_type", type_string);
                        // The expose event is sent just before the toast is shown, and only on
                        // this path.
                        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("expose", pop);
                        uiService.ShowCommonToast(toastModel);
                    }                    
                }
            }));
        }

        /// <summary>
        /// Does nothing when neither prompt is visible, and in that case set_time is ignored as
        /// well. Otherwise both prompts are closed in one dispatcher item, and the last
        /// network-sharing time is recorded only when set_time is true.
        /// </summary>
        void NetCollabUICLRWrapper.OnTerminateConnect(bool set_time)
        {
            LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name, "OnTerminateConnect");
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            if ((_netcollab_popup == null || !uiService.IsToastVisible(_netcollab_popup)) &&
                (_netcollab_car_popup == null || !uiService.IsToastVisible(_netcollab_car_popup)))
            {
                LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", not visible", "OnTerminateConnect");
                return;
            }

            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                uiService.CloseToast(_netcollab_popup);
                uiService.CloseToast(_netcollab_car_popup);
            }));

            if (set_time)
            {
                NetCollabBusinessCLRWrapper.GetInstance().HandleSetLastNetCollabTime();
            }
        }

        /// <summary>
        /// Only the phone-connect-success toast is handled, with data holding the phone name. The
        /// car device type picks the car text pair. The message is shown through ShowMsgBox with
        /// timeout 3, which reuses the shared model.
        /// </summary>
        void NetCollabUICLRWrapper.OnToast(NetCollab_ToastWrapper toast, CDeviceTypeWrapper type, string data)
        {
            LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", toast with data: " + toast, "OnToast");

            if (toast == NetCollab_ToastWrapper.NetCollabToastPhoneConnectSucc)
            {
                string phone_name = data;
                string content;
                if (type == CDeviceTypeWrapper.CDeviceTypeCar)
                {
                    content = ResourcesHelper.Resources("NetCollab_Toast_kToastCarConnectSuccess_before") + phone_name + ResourcesHelper.Resources("NetCollab_Toast_kToastCarConnectSuccess_after");
                }
                else
                {
                    content = ResourcesHelper.Resources("NetCollab_Toast_kToastConnectSuccess_before") + phone_name + ResourcesHelper.Resources("NetCollab_Toast_kToastConnectSuccess_after");
                }
                // An empty title is passed, and because 3 is positive, an existing shared model
                // keeps being used with that timeout.
                ShowMsgBox("", content, toast, 3);
            }
        }

        /// <summary>
        /// Maps a toast kind to the places it appears. Connect failure and limited throughput both
        /// send the same failure text to the hotspot button tip and a reconnect text to the device
        /// list. Device busy sends one text to both places. The access point advice uses a message
        /// box, and the car auto-connect question uses its own prompt. Any other kind does nothing.
        /// </summary>
        void NetCollabUICLRWrapper.OnToast(NetCollab_ToastWrapper toast)
        {
            LogHelper.Debug(this.GetType().Name, "-->" + MethodBase.GetCurrentMethod()?.Name + ", toast: " + toast, "OnToast");
            string tip = null;
            switch (toast)
            {
                case NetCollab_ToastWrapper.NetCollabToastConnectFailed:
                    tip = ResourcesHelper.Resources("NetCollab_Toast_kToastConnectFailed");
                    ShowTip(tip);
                    tip = ResourcesHelper.Resources("NetCollab_Toast_kToastConnectFailed_Reconn");
                    // The list tip goes to the device stored on entering the enabling state, not
                    // to a device passed with the toast.
                    ShowListTip(tip);
                    break;
                case NetCollab_ToastWrapper.NetCollab_ToastSwitchPhoneAP:
                    {
                        string title = ResourcesHelper.Resources("NetCollab_Toast_kNCOnAdviseSwitchToPhoneApTitle");
                        tip = ResourcesHelper.Resources("NetCollab_Toast_kNCOnAdviseSwitchToPhoneAp");
                        // A timeout of -1 makes ShowMsgBox close the previous shared toast and
                        // build a fresh one.
                        ShowMsgBox(title, tip, toast, -1);

                        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper track_event = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
                        track_event.AddProperty("tip", "1262.13.0.1.29760");
                        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("expose", track_event);
                    }
                    break;
                case NetCollab_ToastWrapper.NetCollab_ToastAPDeviceBusy:
                    tip = ResourcesHelper.Resources("NetCollab_Toast_kNCDeviceBusy");
                    ShowTip(tip);
                    ShowListTip(tip);
                    break;
                case NetCollab_ToastWrapper.NetCollab_ToastChannelThroughputLimited:
                    tip = ResourcesHelper.Resources("NetCollab_Toast_kToastConnectFailed");
                    ShowTip(tip);
                    tip = ResourcesHelper.Resources("NetCollab_Toast_kToastConnectFailed_Reconn");
                    ShowListTip(tip);
                    break;
                case NetCollab_ToastWrapper.NetCollab_ToastSetAutoConnectCar:
                    {
                        // Unlike the other cases, this prompt is built entirely inside a
                        // dispatcher item.
                        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
                        {
                            string title = ResourcesHelper.Resources("NetCollab_Toast_kNCSetAutoConnectCarTitle");
                            string message = ResourcesHelper.Resources("NetCollab_Toast_kNCSetAutoConnectCar");
                            string leftText = ResourcesHelper.Resources("NetCollab_Cancel");
                            string rightText = ResourcesHelper.Resources("NetCollab_OK");
                            Action leftAction = new Action(() =>
                            {
                                NetCollabBusinessCLRWrapper.GetInstance().HandleSetAutoConnectCar(false);
                            });
                            Action rightAction = new Action(() =>
                            {
                                NetCollabBusinessCLRWrapper.GetInstance().HandleSetAutoConnectCar(true);
                            });
                            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
                            if (_netcollab_set_auto_connect_car == null)
                            {
                                _netcollab_set_auto_connect_car = uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                            }
                            _netcollab_set_auto_connect_car.SetToastMain(title, message);
                            // The cancel action is also given as the fifth argument, the same slot
                            // the connect prompt uses for its visibleAction.
                            _netcollab_set_auto_connect_car.SetToastButton(leftText, rightText, leftAction, rightAction, leftAction);
                            uiService.ShowCommonToast(_netcollab_set_auto_connect_car);
                        }));
                    }
                    break;
            }
        }

        /// <summary>
        /// Queued on the UI thread so the hotspot function button shows the tip. Nothing happens
        /// while the control service is null.
        /// </summary>
        private void ShowTip(string tip)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                _mainControlService?.ShowFunctionButtonErrorTip(EnumDefinition.FunctionType.HotSpotShare, tip);
            }));
        }
        /// <summary>
        /// Looks up the device remembered from the last enabling status and stores the tip in its
        /// ErrorMessage. If that device is not found, the tip is dropped.
        /// </summary>
        private void ShowListTip(string tip)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                IDeviceService deviceService = IocHelper.Services.GetService<IDeviceService>();
                deviceService.GetDevice(_netcollab_cur_dev, out DeviceModel? device);
                if (device is not null)
                {
                    device.ErrorMessage = tip;
                }
            }));
        }

        /// <summary>
        /// The message box uses one shared toast model for all network-sharing messages. A time_out
        /// of 0 or less closes the previous model and uses a new one with the default timeout.
        /// </summary>
        private void ShowMsgBox(string title1, string content1, NetCollab_ToastWrapper toast, int time_out = -1)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                LogHelper.Debug(this.GetType().Name, MethodBase.GetCurrentMethod()?.Name
                    + ", title: " + title1 + ", content: " + content1 + ", NetCollab_ToastWrapper: " + toast, "ShowMsgBox");

                string title = title1;
                string content = content1;
                string leftText = null;
                string rightText = null;
                Action leftAction = null;
                Action rightAction = null;
                // Only the access point advice gets a button: a confirm button with no left text
                // and a left action that does nothing. The other kinds pass null texts and
                // actions.
                if (toast == NetCollab_ToastWrapper.NetCollab_ToastSwitchPhoneAP)
                {
                    rightText = ResourcesHelper.Resources("NetCollab_Confirm");
                    leftAction = new Action(() => { /* do nothing*/ });
                    rightAction = new Action(() =>
                    {
                        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper track_event_confirm = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
                        track_event_confirm.AddProperty("tip", "1262.13.0.1.29762");
                        track_event_confirm.AddProperty("click_content", "立即切换");
                        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("click", track_event_confirm);

                        IDeviceService deviceService = IocHelper.Services.GetService<IDeviceService>();
                        IEnumerable<DeviceModel> devices = deviceService.GetAllDevices();
                        // Confirming connects only the first phone in list order that has the
                        // Hotspot feature, then stops. For example, with a hotspot laptop followed
                        // by hotspot phones A and B, only A is connected.
                        foreach (var device in devices)
                        {
                            if ((device.CurDeviceFeature & DeviceFeatureType.Hotspot) == DeviceFeatureType.Hotspot)
                            {
                                if (device.CurDeviceType == DeviceType.Phone)
                                {
                                    // This HandleConnect call passes no connect mode, unlike the
                                    // one made from the connect prompt.
                                    NetCollabBusinessCLRWrapper.GetInstance().HandleConnect(device.IdHash, PhoneAutoConnWrapper.NetCollabAutoConnUnknown);
                                    NetCollabCallOneTrack.DeviceEnableType enableType = (NetCollabCallOneTrack.DeviceEnableType)(deviceService.GetAllDevices().Where((d) =>
                                    {
                                        return (d.CurDeviceFeature & DeviceFeatureType.Hotspot) == DeviceFeatureType.Hotspot;
                                    }).ToList().Count == 1 ? 0 : 1);
                                    NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionStart(device.CurDeviceType, NetCollabCallOneTrack.Source.kAuto, enableType);
                                    break;
                                }
                            }
                        }
                    });
                }

                var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
                // Example: time_out 3 with an existing model keeps that model and overwrites its
                // text. Time_out -1 closes the previous model and builds a new one, even when one
                // already exists.
                if (_netcollab_toast == null || time_out <= 0)
                {
                    uiService.CloseToast(_netcollab_toast);
                    _netcollab_toast = uiService.GenerateToastModel(EnumDefinition.NotifyToastType.CommonNotifyType);
                }
                _netcollab_toast.SetToastMain(title, content);
                _netcollab_toast.SetToastButton(leftText, rightText, leftAction, rightAction);
                // A non-positive timeout leaves whatever timeout a newly generated model has.
                if (time_out > 0)
                {
                    _netcollab_toast.SetToastTimeout(time_out);
                }
                // Only the phone connect prompt blocks this toast. A visible car prompt does not.
                if (!uiService.IsToastVisible(_netcollab_popup))
                {
                    uiService.ShowCommonToast(_netcollab_toast);
                }
            }));
        }
    }
}
