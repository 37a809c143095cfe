/*
 * Routes callbacks from the pad collaboration wrappers to the app's device models, the pad view
 * model and toast notifications. The wrappers cover casting in clone or extend mode,
 * keyboard-and-mouse sharing with its edge-trigger window, device ringing and drag-drop file
 * transfer. Init registers the instance with each wrapper, and SetViewModel supplies the view
 * model that most handlers refresh only when its DeviceVm IdHash equals the callback's device_id.
 * Handlers that update device models, the view model or toasts do that work inside
 * UIDispathHelper.TryEnqueue. Starting a share clears the cast states, and starting a drop clears
 * the share state. Error toasts are kept in fields so a new one is skipped while the previous one
 * is still visible.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;

using SolleRa;

using PcControlCenter.Models.ToastModels;
using PcControlCenter.ViewModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.Helper;
using PcControlCenter.Helper.onetrack;
using PcManagerSharedLib;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using Microsoft.UI.Dispatching;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.EventMessage;
using System.Numerics;
using System.Net.Mail;
using PcControlCenter.Views;

namespace PcControlCenter.Services.UI.MainView.Instances;

/// <summary>
/// Every interface member is implemented explicitly, so the callbacks can only be reached through
/// the wrapper UI interfaces or IPadUIService, not through a PadUIService reference.
/// </summary>
internal class PadUIService : IPadUIService, PadShareWrapperUI, MouseTriggerPadShareWrapperUI, PadCoopWrapperUI, DeviceRingWrapperUI, DragDropWrapperUI
{
    /// <summary>
    /// Stays null until IPadUIService.SetViewModel runs. Each handler either returns early on null
    /// or uses null-conditional calls, so callbacks that arrive before then still update device
    /// models but not the view.
    /// </summary>
    private PadDeviceViewModel? _vm = null;

    /// <summary>
    /// Holds the current drag-drop progress toast. Each show replaces it. The close and progress
    /// handlers read it with a null-forgiving operator, so they rely on a show having happened
    /// first.
    /// </summary>
    private IToastModel? _model = null;//拖拽进度
    /// <summary>
    /// These references are used only to ask IsToastVisible before showing another toast of the
    /// same kind, which keeps repeated errors from stacking toasts.
    /// </summary>
    private IToastModel? _padCoopExceptionModel = null;//虚拥实拥异常
    private IToastModel? _padShareExceptionModel = null;//pad投屏异常
    private IToastModel? _confirmErrorModel = null;//唤醒确认失败
    private IToastModel? _connectErrorModel = null;//唤醒连接失败

    /// <summary>
    /// Resolved once in Init and used only by the drag-drop handlers. The other handlers resolve
    /// INotifyToastUIService from IocHelper on every call.
    /// </summary>
    private INotifyToastUIService? _uiService = null;
    /// <summary>
    /// Passed to SetToastTimeout for each error toast shown by this class.
    /// </summary>
    private int _toast_timeout = 3;


    public PadUIService()
    {
    }

    /// <summary>
    /// Registers this instance as the callback target of five wrappers and caches the toast
    /// service. Drag-drop callbacks dereference _uiService with '!', so Init has to run before a
    /// drag-drop starts.
    /// </summary>
    void IBaseUIService.Init()
    {
        // Register CallBack
        PadCoopWrapper.GetInstance().AddUI(this);
        PadShareWrapper.GetInstance().AddUI(this);
        MouseTriggerPadShareWrapper.GetInstance().SetUI(this);
        DeviceRingWrapper.GetInstance().AddUI(this);
        DragDropWrapper.GetInstance().SetUI(this);
        _uiService = IocHelper.Services.GetService<INotifyToastUIService>();
    }


    /// <summary>
    /// Only logs. Audio source changes do not touch any model or the view.
    /// </summary>
    void PadCoopWrapperUI.OnAudioSourceChanged(string device_id, bool use_pc_audio, PadCoopStatusWrapper status)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name},use_pc_audio: {use_pc_audio}, status: {status},device_id:{device_id}");
    }

    void PadCoopWrapperUI.OnCastExit(string device_id)
    {
        LogHelper.Debug(GetType().Name, "-->OnCastExit,device_id:" + device_id);
        // Cast exit clears both cast states and refreshes the view through the shared helper.
        PostCastExit(device_id);
    }

    void PadCoopWrapperUI.OnCloneModeOn(string device_id)
    {
        LogHelper.Debug(GetType().Name, "-->OnCloneModeOn,device_id:" + device_id);

        //基础投屏成功的性能点上报
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {

            // Reports a clone-mode connect success before the model is updated, all within the
            // same queued work item.
            OneTrackPadShareChild.Instance.OnCoopConnectSuccess(PadCoopStatusWrapper.kClone);

            DeviceModel? model = null;
            // The boolean result of GetDevice is discarded. When the device is unknown, model
            // stays null and the null-conditional calls below do nothing.
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out model);
            // Unlike OnExtendModeOn, this sets the top-level stage to PadCastClone as well as
            // marking its sub work state Openned.
            model?.CurDeviceSynergyStage.SetState(DeviceSynergyState.PadCastClone);
            model?.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadCastClone, DeviceSubWorkState.Openned);

            // The view is refreshed only when it is showing the same device. Callbacks for other
            // devices change only their models.
            if (_vm?.DeviceVm?.IdHash == device_id)
            {
                _vm?.UpdateDeviceItemData();
            }
        }));
    }

    void PadCoopWrapperUI.OnDropFuncStatus(string device_id, bool is_enable)
    {
        LogHelper.Debug(GetType().Name, $"-->OnDropFuncStatus: {is_enable},device_id:{device_id}");
    }

    void PadCoopWrapperUI.OnDropModeChanged(string device_id, PadCoopStatusWrapper status)
    {
        LogHelper.Debug(GetType().Name, $"-->OnDropModeChanged: {status},device_id:{device_id}");
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            DeviceModel? model = null;
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out model);

            // Switching to clone marks clone Openned and clears extend, and the extend branch does
            // the reverse, so at most one cast mode stays set. Any other status value leaves the
            // model untouched after the lookup.
            if (status == PadCoopStatusWrapper.kClone)
            {
                //基础投屏成功的性能点上报
                OneTrackPadShareChild.Instance.OnCoopConnectSuccess(PadCoopStatusWrapper.kClone);
                model?.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadCastClone, DeviceSubWorkState.Openned);
                model?.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadCastExtend);

                if (_vm != null)
                {
                    if (_vm.DeviceVm?.IdHash == device_id)
                    {
                        _vm?.UpdateDeviceItemData();
                    }
                }
            }
            else if (status == PadCoopStatusWrapper.kExtend)
            {
                OneTrackPadShareChild.Instance.OnCoopConnectSuccess(PadCoopStatusWrapper.kExtend);
                model?.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadCastExtend, DeviceSubWorkState.Openned);
                model?.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadCastClone);

                if (_vm != null)
                {
                    if (_vm.DeviceVm?.IdHash == device_id)
                    {
                        _vm?.UpdateDeviceItemData();
                    }
                }
            }
        }));
    }

    void PadCoopWrapperUI.OnExceptionToast(string device_id, PadCoopStatusWrapper status, PadCoopExceptionWrapper exception)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, exception: {exception},device_id:{device_id}");

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            //基础投屏失败的性能点上报
            string title = PadUtilHelper.Exception2Title(exception);
            string desc = PadUtilHelper.Exception2Desc(exception);
            OneTrackPadShareChild.Instance.OnCoopConnectFailed(status, desc);

            DeviceModel? model = null;
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out model);

            if (model != null)
            {
                // Both cast states are cleared whatever mode the status reports, because the
                // failure ends the cast.
                model.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadCastExtend);
                model.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadCastClone);
            }

            if (_vm != null)
            {
                // ErrorText is set even when the view shows a different device. Only the item
                // refresh is limited to a matching device.
                _vm.ErrorText = title;

                if (_vm.DeviceVm?.IdHash == device_id)
                {
                    _vm.UpdateDeviceItemData();
                }
            }

            // If the previous coop error toast is still on screen, no second one is shown. Its
            // title and description are not updated.
            if (_padCoopExceptionModel != null && IocHelper.Services.GetService<INotifyToastUIService>()!.IsToastVisible(_padCoopExceptionModel, null))
            {
                return;
            }

            // Each new toast is stored so the visibility check can see it on the next exception.
            _padCoopExceptionModel = IocHelper.Services.GetService<INotifyToastUIService>()!.ShowCommonToast(title, desc);
            _padCoopExceptionModel.SetToastTimeout(_toast_timeout, false);
        }));
    }

    void PadCoopWrapperUI.OnExtendModeOn(string device_id)
    {
        LogHelper.Debug(GetType().Name, "-->OnExtendModeOn,device_id:" + device_id);

        // The lookup runs on the callback thread, and the model found is captured by the queued
        // work. OnCloneModeOn, by contrast, looks the device up inside the dispatcher work.
        DeviceModel? device;
        _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out device);

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            //基础投屏成功的性能点上报
            OneTrackPadShareChild.Instance.OnCoopConnectSuccess(PadCoopStatusWrapper.kExtend);

            if (device != null)
            {
                device?.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadCastExtend, DeviceSubWorkState.Openned);
            }

            if (_vm != null)
            {
                if (_vm.DeviceVm?.IdHash == device_id)
                {
                    _vm?.UpdateDeviceItemData();
                }
            }
        }));
    }

    /// <summary>
    /// Only logs. The ratio setting does not reach the model or the view.
    /// </summary>
    void PadCoopWrapperUI.OnPadRatioChanged(string device_id, bool follow_pc)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, follow_pc: {follow_pc},device_id:{device_id}");
    }

    void PadCoopWrapperUI.OnStartDrop(string device_id, PadCoopStatusWrapper status)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, device_id: {device_id}, status: {status}");
        
        // Starting a drop resets the keyboard-and-mouse share state for the device, which keeps
        // sharing and drop casting from both showing as active.
        PostShareModeExit(device_id);
    }


    void PadCoopWrapperUI.OnMonitorPositionChanage(string device_id, ExtendPositionWrapper pos)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, device_id: {device_id}, position: {pos}");
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            DeviceModel? model = null;
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out model);
            // Only a DevicePadModel stores the extend position. For any other model type, or an
            // unknown device, the value is dropped.
            DevicePadModel? padModel = model as DevicePadModel;

            if (padModel != null)
            {
                padModel.CastExtendPostion = pos;
            }

            // The refresh is not limited to a matching device here, unlike most other handlers.
            _vm?.UpdateDeviceItemData();
        }));
    }

    void MouseTriggerPadShareWrapperUI.OnConfirmResult(string device_id, bool can_start)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, device_id: {device_id}, can_start:{can_start}");

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // On success, the start is reported with the edge-trigger source and the share is
            // started, and the method returns without closing the edge window here.
            if (can_start)
            {
                OneTrackPadShareChild.Instance.OnStartShare(PadShareSource.kEdgeTrigger);
                PadShareWrapper.GetInstance().HandleStartShare(device_id, false);//直接异步启动
                return;
            }

            // On a refused start the edge window is closed first, so it closes even when the toast
            // below is skipped as a duplicate.
            IocHelper.Services.GetService<IAiotService>()!.ShowPadShareEdgeWindow(0, IAiotService.EdgeTriggerMode.Close, true);
            if (_confirmErrorModel != null && IocHelper.Services.GetService<INotifyToastUIService>()!.IsToastVisible(_confirmErrorModel, null))
            {
                return;
            }

            string title = ResourcesHelper.Resources("PadShareTriggerTitle");
            string desc = ResourcesHelper.Resources("PadShareTriggerDes");

            _confirmErrorModel = IocHelper.Services.GetService<INotifyToastUIService>()!.ShowCommonToast(title, desc);
            _confirmErrorModel.SetToastTimeout(_toast_timeout, false);
        }));
    }

    void MouseTriggerPadShareWrapperUI.OnConnectResult(bool success)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, success: {success}");

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // The result is passed back to the wrapper in both cases, and the edge window is
            // closed afterwards whether the connect succeeded or not.
            MouseTriggerPadShareWrapper.GetInstance().HandlePadShareState(success);//ip共享
            IocHelper.Services.GetService<IAiotService>()!.ShowPadShareEdgeWindow(0, IAiotService.EdgeTriggerMode.Close, true);
        }));
    }

    void MouseTriggerPadShareWrapperUI.OnDeviceAdd(DeviceInfoWrapper device)
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name + ", device: " + device.idhash);

        // Only the log line has an effect. The queued work item is empty.
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
        }));
    }

    void MouseTriggerPadShareWrapperUI.OnDeviceLost(DeviceInfoWrapper device)
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name + ", device: " + device.idhash);

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
        }));
    }

    void MouseTriggerPadShareWrapperUI.OnTriggerWindowClose()
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name);
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            IocHelper.Services.GetService<IAiotService>()!.ShowPadShareEdgeWindow(0, IAiotService.EdgeTriggerMode.Close, true);
        }));
    }

    void MouseTriggerPadShareWrapperUI.OnTriggerWindowShow(PadPositionWrapper direction, long pos_x, IEnumerable<DeviceInfoWrapper> devices)
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name);

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // More than one candidate device opens the chooser popup, and one or none goes
            // straight to IpConnect. For example, three devices give Popup. Count() enumerates the
            // sequence inside the queued work, not when the callback arrives.
            IAiotService.EdgeTriggerMode mode = devices.Count() > 1 ? IAiotService.EdgeTriggerMode.Popup : IAiotService.EdgeTriggerMode.IpConnect;
            // The long x position is narrowed to int, and the boolean is true only for a left-edge
            // direction.
            IocHelper.Services.GetService<IAiotService>()!.ShowPadShareEdgeWindow((int)pos_x, mode, direction == PadPositionWrapper.kLeft);
        }));
    }

    void MouseTriggerPadShareWrapperUI.OnPromptWindowShow(PadPositionWrapper direction, long pos_x)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, direction: {direction}, x: {pos_x}");

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // The prompt uses the same edge window in Teaching mode, with the same position and
            // side rules as the trigger window.
            IocHelper.Services.GetService<IAiotService>()!.ShowPadShareEdgeWindow((int)pos_x, IAiotService.EdgeTriggerMode.Teaching, direction == PadPositionWrapper.kLeft);
        }));
    }

    void PadShareWrapperUI.OnExceptionToast(string device_id, PadCoopExceptionWrapper exception, int error_code)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, exception: {exception},device_id:{device_id}");

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            DeviceModel? model = null;
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out model);
            // The model is marked Error with PadShare Failed. The view model's own DeviceVm stage
            // is cleared separately below, and only for a matching device.
            if (model != null)
            {
                model.CurDeviceSynergyConnectState = DeviceConnectState.Error;
                model.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadShare, DeviceSubWorkState.Failed);
            }

            if (_vm != null)
            {
                if (_vm.DeviceVm?.IdHash == device_id)
                {
                    _vm.ErrorText = PadUtilHelper.Exception2Title(exception);
                    _vm.DeviceVm.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadShare);
                    _vm?.UpdateDeviceItemData();
                }
            }

            string desc = PadUtilHelper.Exception2Desc(exception);

            // Connection-type errors are reported as share failures, while ErrPcStatusSuspend and
            // ErrPaused are reported as suspensions together with error_code. Every other
            // exception value is not reported.
            switch (exception)
            {
                case PadCoopExceptionWrapper.ErrWifiChannelBusy:
                case PadCoopExceptionWrapper.ErrMoreDevicesThanLimitation:
                case PadCoopExceptionWrapper.ErrMoreProviderThanLimitation:
                case PadCoopExceptionWrapper.ErrLowWifiRssi:
                case PadCoopExceptionWrapper.ErrSocketEarlyDisconnect:
                case PadCoopExceptionWrapper.ErrInsufficientCPUCapabi:
                case PadCoopExceptionWrapper.ErrInsufficientDiskSpac:
                case PadCoopExceptionWrapper.ErrLegacyConnectionIsOccupy:
                case PadCoopExceptionWrapper.ErrScreenDriverIssues:
                case PadCoopExceptionWrapper.ErrOtherDeviceIsSourceProvided:
                case PadCoopExceptionWrapper.ErrSocketConnectFailed:
                case PadCoopExceptionWrapper.ErrRejectByUser:
                case PadCoopExceptionWrapper.ErrLowProviderRssi:
                case PadCoopExceptionWrapper.ErrCannotFindPc:
                case PadCoopExceptionWrapper.ErrDrmContentPlaying:
                    {
                        OneTrackPadShareChild.Instance.OnShareConnectFailed(desc);//ip共享失败的性能点上报
                    }
                    break;
                case PadCoopExceptionWrapper.ErrPcStatusSuspend:
                case PadCoopExceptionWrapper.ErrPaused:
                    {
                        OneTrackPadShareChild.Instance.OnShareSuspend(desc, error_code);
                    }
                    break;
                default:
                    break;
            }

            IMainControlService g_bk_s = IocHelper.Services.GetService<IMainControlService>()!;

            // While the sub window shows MainViewPage, the error appears as a tip on the
            // keyboard-mouse function button instead of a toast. The method returns there, so no
            // toast is shown and the duplicate check is skipped.
            if (g_bk_s.SubWindowVisible)
            {
                SubViewPage? page = g_bk_s.SubWindow?.Content as SubViewPage;
                if (page != null && page.CurrentPageType == typeof(MainViewPage))
                {
                    LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, ShowFunctionButtonErrorTip");
                    g_bk_s.ShowFunctionButtonErrorTip(Helper.EnumDefinition.FunctionType.KeyboardMouseShare, PadUtilHelper.Exception2MainButtonTip(exception));
                    return;
                }
            }

            // A share error toast that is still visible suppresses a new one, and the early return
            // is logged at info level.
            if (_padShareExceptionModel != null)
            {
                if (IocHelper.Services.GetService<INotifyToastUIService>()!.IsToastVisible(_padShareExceptionModel, null))
                {
                    LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, return toast already exist.");
                    return;
                }
            }

            string title = PadUtilHelper.Exception2Title(exception);
            _padShareExceptionModel = IocHelper.Services.GetService<INotifyToastUIService>()!.ShowCommonToast(title, desc);
            _padShareExceptionModel.SetToastTimeout(_toast_timeout, false);
        }));
    }

    void PadShareWrapperUI.OnShareModeExit(string device_id)
    {
        LogHelper.Debug(GetType().Name, "-->OnShareModeExit, device_id: " + device_id);

        // Exit handling is shared with OnStartDrop, so both reset the share state the same way.
        PostShareModeExit(device_id);
    }

    void PadShareWrapperUI.OnShareModeOn(string device_id)
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name + ",device_id:" + device_id);

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            OneTrackPadShareChild.Instance.OnShareConnectSuccess();

            DeviceModel? model = null;
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out model);
            // Only pad models get the connected state, the monitor position and the opened
            // function button. Any other model type still gets the report and the view refresh.
            DevicePadModel? padModel = model as DevicePadModel;
            if (padModel != null)
            {
                padModel.CurDeviceSynergyConnectState = DeviceConnectState.Connected;
                padModel.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadShare, DeviceSubWorkState.Openned);
                // The pad position is read back from the share wrapper at the moment the share
                // turns on.
                padModel.PadPosition = PadShareWrapper.GetInstance().HandleGetPadShareMonitorPosition();
                IocHelper.Services.GetService<IMainControlService>()!.SetFunctionButtonOpened(Helper.EnumDefinition.FunctionType.KeyboardMouseShare);
            }

            _vm?.UpdateDeviceItemData();
        }));
    }

    void PadShareWrapperUI.OnShareModeStatus(string device_id, bool is_enable)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, is_enable: {is_enable},device_id:{device_id}");
    }

    void PadShareWrapperUI.OnStartShareMode(string device_id)
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name + ", device_id: " + device_id);

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            DeviceModel? model = null;
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out model);

            if (model != null)
            {
                // The share is marked Openning and the function button shows its opening state.
                // This work item is queued before the items queued by PostCastExit below, so it
                // runs before them.
                model.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadShare, DeviceSubWorkState.Openning);
                IocHelper.Services.GetService<IMainControlService>()!.SetFunctionButtonOpening(Helper.EnumDefinition.FunctionType.KeyboardMouseShare);
            }
        }));

        // A new share ends any cast on the same device. PostCastExit looks the device up on this
        // thread and queues its own clearing and refresh.
        PostCastExit(device_id);
    }

    void PadShareWrapperUI.OnSharePositionChanage(PadPositionWrapper pos)
    {
        LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, position: {pos}");

        string? targetPath = null;

        // Maps the four edges to lowercase names. Any other value leaves targetPath null, and null
        // is then sent as the Param.
        switch (pos)
        {
            case PadPositionWrapper.kLeft:
                targetPath = "left";
                break;
            case PadPositionWrapper.kRight:
                targetPath = "right";
                break;
            case PadPositionWrapper.kDown:
                targetPath = "down";
                break;
            case PadPositionWrapper.kUp:
                targetPath = "up";
                break;
            default:
                break;
        }

        LogHelper.Debug(LogConsts.AppTag, "PadUIservice, Notify web ScreenArrangement Option is changed .the param is " + targetPath);
        CommonBusinessMessage message = new()
        {
            CurBusinessType = CommonBusinessMessage.BusinessType.NotifyScreenArrangementOption,
            Param = targetPath
        };

        // Broadcasts through the default weak-reference messenger on the MessageToke token. Only
        // recipients registered on that token receive it, and nothing here waits for a reply.
        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Send(message, CommonBusinessMessage.MessageToke);
    }

    void DragDropWrapperUI.OnShowDragDropProgressPage()
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name);

        // Resource strings are read on the callback thread before the toast is built on the
        // dispatcher.
        string title = ResourcesHelper.Resources("DragDropTransferTitle");
        string buttonTitle = ResourcesHelper.Resources("DragDropTransferRButton");
        string unit = ResourcesHelper.Resources("DefaultUnit");
        string content = ResourcesHelper.Resources("DragDropTransferProgressContent");
        // The same cancel action is passed twice to SetToastButton, so both of those callbacks
        // cancel the file transfer.
        void func() => DragDropWrapper.GetInstance().HandleCancelDragDropFileTransfer();
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // A fresh toast model replaces _model on each show, and later progress updates and the
            // close act on this latest one.
            _model = _uiService!.GenerateToastModel(Helper.EnumDefinition.NotifyToastType.CommonNotifyType);

            _model.SetToastMain(title, null, null, Microsoft.UI.Xaml.VerticalAlignment.Center);
            _model.SetToastProgress(unit, content);
            _model.SetToastButton(null, buttonTitle, null, func, func, false, true);
            _uiService.ShowCommonToast(_model);
        }));
    }

    void DragDropWrapperUI.OnCloseDragDropProgressPage()
    {
        LogHelper.Debug(GetType().Name, "-->" + System.Reflection.MethodInfo.GetCurrentMethod().Name);

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // Closes whichever progress toast _model refers to when the work runs.
            _uiService!.CloseToast(_model!);
        }));
    }

    void DragDropWrapperUI.OnUpdateDragDropProgress(ulong total_len, ulong transferred_len)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodInfo.GetCurrentMethod().Name}, total_len: {total_len}, transferred_len: {transferred_len}");

            // A zero total would divide by zero in the bar percentage, so the update is dropped
            // and the toast keeps its last values.
            if (total_len == 0)
            {
                return;
            }

            // The unit is chosen from the total alone, so both numbers share one unit. For
            // example, a total of 5,000,000 bytes is at least 1,048,576 and below 1,073,741,824,
            // so it shows as 4.77 MB, and 2,500,000 transferred shows as 2.38.
            string curUnit = "MB";
            double curSize = 0;
            double totalSize = 0;

            if (total_len < 1024)
            {
                curUnit = "B";
                curSize = transferred_len;
                totalSize = total_len;
            }
            else if (total_len < 1024 * 1024)
            {
                curUnit = "KB";
                curSize = 1.0 * transferred_len / 1024;
                totalSize = 1.0 * total_len / 1024;
            }
            else if (total_len < 1024 * 1024 * 1024)
            {
                curUnit = "MB";
                curSize = 1.0 * transferred_len / 1024 / 1024;
                totalSize = 1.0 * total_len / 1024 / 1024;
            }
            else
            {
                curUnit = "GB";
                curSize = 1.0 * transferred_len / 1024 / 1024 / 1024;
                totalSize = 1.0 * total_len / 1024 / 1024 / 1024;
            }

            LogHelper.Debug(GetType().Name, $"{System.Reflection.MethodInfo.GetCurrentMethod().Name}, total_size: {totalSize}, cur_size: {curSize}, cur_unit: {curUnit}");
            _uiService!.UpdatePropertyValue(_model!, "ProgressCurValue", Math.Round(curSize, 2));
            _uiService!.UpdatePropertyValue(_model!, "ProgressTotalValue", Math.Round(totalSize, 2));
            _uiService!.UpdatePropertyValue(_model!, "ProgressUnit", curUnit);
            // Integer percentage computed on ulong values. With the example above, 2,500,000 * 100
            // / 5,000,000 gives 50, and any fraction is truncated.
            _uiService!.UpdatePropertyValue(_model!, "ProgressBarValue", transferred_len * 100 / total_len);
        }));
    }

    /// <summary>
    /// Runs on the callback thread with no dispatcher step and no view change. It only reports the
    /// result.
    /// </summary>
    void DragDropWrapperUI.OnDragDropResult(DragDropErrorWrapper result)
    {
        //文件传输结果的性能点上报
        OneTrackPadShareChild.Instance.OnDragDropFinished(result);
    }

    void DeviceRingWrapperUI.OnDeviceSupportRing(string device_id, bool device_support_ring, bool package_support, DeviceRingOperatorStatusWrapper ststus)
    {
        LogHelper.Debug(GetType().Name, $"-->OnDeviceSupportRing, device_id:{device_id}, status: {ststus}");
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // Ring callbacks for devices other than the one the view shows are ignored completely,
            // and no model is updated.
            if (_vm == null || _vm.DeviceVm?.IdHash != device_id)
            {
                return;
            }

            // The bitwise OR adds the ring feature flag and keeps any feature flags already set.
            _vm.DeviceVm.CurDeviceFeature = _vm.DeviceVm.CurDeviceFeature | DeviceFeatureType.RingDevice;
            // The ring state is worked out by the static helper on IDeviceRingService from the
            // support flags and the operator status.
            DeviceRingState state = IDeviceRingService.ProcessOnDeviceSupportRing(device_id, device_support_ring, package_support, ststus);
            _vm.UpdateDeviceItemData(state);
        }));
    }
    void DeviceRingWrapperUI.OnUpdateDeviceRingStatus(string device_id, DeviceRingStatusWrapper status)
    {
        LogHelper.Debug(GetType().Name, $"-->OnUpdateDeviceRingStatus, device_id:{device_id}, status: {status}");
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            if (_vm == null || _vm.DeviceVm?.IdHash != device_id)
            {
                return;
            }

            // Only stop-by-user and ringing change the displayed state. Any other status leaves
            // the view as it is.
            switch (status)
            {
                case DeviceRingStatusWrapper.DeviceRingStatus_kStopByUser:
                    _vm?.UpdateDeviceItemData(DeviceRingState.Normal);
                    break;
                case DeviceRingStatusWrapper.DeviceRingStatus_kRinging:
                    _vm?.UpdateDeviceItemData(DeviceRingState.Ringing);
                    break;
                default:
                    break;
            }
        }));
    }
    void DeviceRingWrapperUI.OnDeviceRingError(string device_id, DeviceRingMethodWrapper method, DeviceRingOperatorStatusWrapper ststus)
    {
        LogHelper.Error(GetType().Name, $"-->OnDeviceRingError, device_id:{device_id}, status: {ststus}");
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            if (_vm == null || _vm.DeviceVm?.IdHash != device_id)
            {
                return;
            }

            // ErrorText is reset to empty before the new text is set, so it passes through an
            // empty value even when the same error text repeats.
            _vm.ErrorText = string.Empty;
            _vm.ErrorText = PadUtilHelper.RingException2Text(ststus);
            _vm?.UpdateDeviceItemData(DeviceRingState.Normal);
        }));
    }

    void IPadUIService.SetViewModel(PadDeviceViewModel vm)
    {
        // Replaces any earlier view model. From then on, callbacks compare device ids against this
        // one.
        _vm = vm;
    }

    #region private
    /// <summary>
    /// Resets a device's share state to idle: connect state None, sub work Normal, PadShare cleared
    /// and the function button closed. The view is then refreshed if it shows that device.
    /// </summary>
    private void PostShareModeExit(string device_id)
    {
        LogHelper.Error(GetType().Name, "-->PostShareModeExit, device_id:" + device_id);
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            DeviceModel? device = null;
            _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out device);
            if (device != null)
            {
                // When the device is unknown, none of these resets or the button close happen.
                // Only the matching-view refresh below still runs.
                device.CurDeviceSynergyConnectState = DeviceConnectState.None;
                device.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadShare, DeviceSubWorkState.Normal);
                device?.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadShare);
                IocHelper.Services.GetService<IMainControlService>()!.SetFunctionButtonClosed(Helper.EnumDefinition.FunctionType.KeyboardMouseShare);
            }

            if (_vm?.DeviceVm?.IdHash == device_id)
            {
                _vm?.UpdateDeviceItemData();
            }
        }));
    }

    /// <summary>
    /// The device lookup runs on the calling thread. The state clearing and the view refresh are
    /// queued to the dispatcher, in that order.
    /// </summary>
    private void PostCastExit(string device_id)
    {
        LogHelper.Error(GetType().Name, "-->PostCastExit, device_id:" + device_id);

        DeviceModel? device;
        _ = IocHelper.Services.GetService<IDeviceService>()!.GetDevice(device_id, out device);

        // Clearing is queued only for a known device. The refresh below is queued in every case,
        // even when the lookup failed.
        if (device != null)
        {
            UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
            {
                device?.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadCastExtend);
                device?.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadCastClone);
            }));
        }

        // Queued after the clearing item, so the refreshed view reads the cleared cast states.
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            if (_vm?.DeviceVm?.IdHash == device_id)
            {
                _vm?.UpdateDeviceItemData();
            }
        }));
    }
    #endregion
}
