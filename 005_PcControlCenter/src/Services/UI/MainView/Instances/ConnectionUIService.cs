/*
 * Receives connection callbacks from the SolleRa connection wrapper and turns them into changes on
 * the shared IDeviceService. Init must run first: it resolves the device service and only then
 * registers this object with ConnectionClrWrapper, so callbacks find _deviceService set. An added
 * device becomes a phone, pad or car model whose command starts a connection. The clear callbacks
 * remove the matching models and then queue a main UI refresh on the dispatcher. Result,
 * disconnect, name and removal callbacks each update one model, found by its id hash, and feature
 * updates are looked up and applied on the UI thread.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;

using System.Linq;
using System.Reflection;

namespace PcControlCenter.Services.UI.MainView.Instances;

internal class ConnectionUIService : IConnectionUIService
{
    /// <summary>
    /// Resolved in Init; every callback below uses it, so no callback may arrive before Init has
    /// run.
    /// </summary>
    private IDeviceService _deviceService;

    public ConnectionUIService()
    {
        
    }

    void IBaseUIService.Init()
    {
        _deviceService = IocHelper.Services.GetService<IDeviceService>();
        SolleRa.ConnectionClrWrapper.GetInstance().AddUI(this);
    }

    void ConnectionUIWrapper.OnConnectRejected()
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}", "OnConnectRejected");
    }

    void ConnectionUIWrapper.OnDeviceAdded(DeviceInfoWrapper device_info)
    {
        LogHelper.Debug(GetType().Name, $"-->OnDeviceAdded, id:{device_info.idhash}, name: {device_info.name}", "OnDeviceAdded");
        DeviceModel model = null;
        // Only phone, pad and car types get a model; any other device type returns here and never
        // reaches DeviceAdded.
        if (device_info.device_type == CDeviceTypeWrapper.EPhone)
        {
            model = new DevicePhoneModel(device_info.idhash, device_info.name, null, 0, false);
        }
        else if (device_info.device_type == CDeviceTypeWrapper.EPad)
        {
            model = new DevicePadModel(device_info.idhash, device_info.name, null, 0, false);
        }
        else if (device_info.device_type == CDeviceTypeWrapper.ECar)
        {
            model = new DeviceCarModel(device_info.idhash, device_info.name, null, 0, false);
        }
        else return;

        model.IsFoundByLyra = device_info.found_by_lyra;
        // The command first marks the model as RequestConnect and opens the operation panel for
        // it, then asks the wrapper to connect. The panel therefore shows the pending state, and
        // the outcome arrives later through OnDeviceConnectResult.
        model.OperationPageCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
        {
            model.CurDeviceConnectState = DeviceConnectState.RequestConnect;
            IocHelper.Services.GetService<IMainControlService>().ShowSubPanel(EnumDefinition.SubViewType.DeviceOperationView, model);
            SolleRa.ConnectionClrWrapper.GetInstance().HandleConnectDevice(model.IdHash);
            LogHelper.Debug(GetType().Name, $"-->HandleConnectDevice, id:{model.IdHash}, name: {model.Name}", "OnDeviceAdded");
        });
        _deviceService.DeviceAdded(model);
    }

    void ConnectionUIWrapper.OnAllDeviceCleared()
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}", "OnAllDeviceCleared");

        // ToList takes a copy of the devices, so DeviceRemoved can run for each one without acting
        // on the sequence being enumerated. Only phone, pad and car entries are removed; devices
        // of any other type stay.
        _deviceService.GetAllDevices().ToList().ForEach(param =>
        {
            if (param.CurDeviceType == DeviceType.Phone || param.CurDeviceType == DeviceType.Pad || param.CurDeviceType == DeviceType.Car )
            {
                _deviceService.DeviceRemoved(param.IdHash, out DeviceModel model);
            }
        });

        // The removals run on the calling thread; only the main UI state refresh is queued to the
        // dispatcher, after all removals.
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            IocHelper.Services.GetService<IMainControlService>().UpdateMainUIState();
        }));
    }

    void ConnectionUIWrapper.OnDeviceCleared(bool idm)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}, idm: {idm}", "OnDeviceCleared");

        _deviceService.GetAllDevices().ToList().ForEach(param =>
        {
            // The condition is the same as IsFoundByLyra != idm. With idm true, devices whose
            // IsFoundByLyra is false are removed; with idm false, devices whose IsFoundByLyra is
            // true are removed.
            if ((param.IsFoundByLyra && !idm) || (!param.IsFoundByLyra && idm))
            {
                _deviceService.DeviceRemoved(param.IdHash, out DeviceModel model);
            }
        });

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            IocHelper.Services.GetService<IMainControlService>().UpdateMainUIState();
        }));
    }

    void ConnectionUIWrapper.OnIDMDeviceClearedExcept(string device_id)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}, id: {device_id}", "OnIDMDeviceClearedExcept");

        _deviceService.GetAllDevices().ToList().ForEach(param =>
        {
            // A device stays if it was found by Lyra, if its IdHash equals device_id, or if its
            // type is neither phone nor pad. For example, a car with IsFoundByLyra false stays.
            if (!param.IsFoundByLyra && param.IdHash != device_id)
            {
                if (param.CurDeviceType == DeviceType.Phone || param.CurDeviceType == DeviceType.Pad)
                {
                    _deviceService.DeviceRemoved(param.IdHash, out DeviceModel model);
                }
            }
        });

        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            IocHelper.Services.GetService<IMainControlService>().UpdateMainUIState();
        }));
    }

    void ConnectionUIWrapper.OnDeviceConnectResult(ConnectDeviceResultWrapper result, DeviceInfoWrapper device_info)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}, id: {device_info.idhash} result: {result}", "OnDeviceConnectResult");

        // Only success and internal error change the state; any other result leaves the model's
        // connect state as it was.
        if (result == ConnectDeviceResultWrapper.EConnectSuccess)
        {
            _deviceService.SetDeviceConnectState(device_info.idhash, DeviceConnectState.Connected);
        }
        else if (result == ConnectDeviceResultWrapper.EConnectFailedInternalError)
        {
            _deviceService.SetDeviceConnectState(device_info.idhash, DeviceConnectState.Error);
        }
    }

    void ConnectionUIWrapper.OnDeviceDisconnected(string device_id)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}, id: {device_id}", "OnDeviceDisconnected");

        _deviceService.SetDeviceConnectState(device_id, DeviceConnectState.Disconnected);
    }

    void ConnectionUIWrapper.OnDeviceDisplayedFeatureUpdate(string device_id, DisplayFeatureTypeWrapper type, bool available)
    {
        LogHelper.Debug(GetType().Name, $"-->OnDeviceDisplayedFeatureUpdate, id:{device_id}, type: {type}, available: {available}", "OnDeviceDisplayedFeatureUpdate");
        // The lookup and the update both run on the UI thread; an id with no model is only logged
        // as a warning.
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            _deviceService.GetDevice(device_id, out DeviceModel device);
            if (device == null)
            {
                LogHelper.Warn(GetType().Name, $"-->OnDeviceDisplayedFeatureUpdate return null device, id:{device_id}", "OnDeviceDisplayedFeatureUpdate");
                return;
            }
            var action = available ? DeviceUpdateAction.FeatureAdd : DeviceUpdateAction.FeatureRemove;

            // Starts from the device's current feature, so a type the switch does not list sends
            // that current feature with the add or remove action.
            DeviceFeatureType fType = device.CurDeviceFeature;

            switch (type)
            {
                case DisplayFeatureTypeWrapper.EHotspot:
                    fType = DeviceFeatureType.Hotspot;
                    break;
                case DisplayFeatureTypeWrapper.EMirror:
                    fType = DeviceFeatureType.Mirror;
                    break;
                case DisplayFeatureTypeWrapper.EPadMirror:
                    fType = DeviceFeatureType.PadMirror;
                    break;
                case DisplayFeatureTypeWrapper.ERingDevice:
                    fType = DeviceFeatureType.RingDevice;
                    break;
                case DisplayFeatureTypeWrapper.EBatteryLevel:
                    fType = DeviceFeatureType.BatteryLevel;
                    break;
                case DisplayFeatureTypeWrapper.EPadShare:
                    fType = DeviceFeatureType.PadShare;
                    break;
            }
            _deviceService.UpdateDeviceFeature(device_id, fType , action);
        }));
    }

    void ConnectionUIWrapper.OnDeviceListGetResult(System.Collections.Generic.IEnumerable<DeviceInfoWrapper> devices)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}", "OnDeviceListGetResult");
    }

    void ConnectionUIWrapper.OnDeviceNameUpdate(string device_id, string device_name)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}, device_id: {device_id}, device_name: {device_name}", "OnDeviceNameUpdate");
        _deviceService.SetDeviceName(device_id, device_name);
    }

    void ConnectionUIWrapper.OnDeviceRemoved(string device_id)
    {
        LogHelper.Debug(GetType().Name, $"-->OnDeviceRemoved, id:{device_id}", "OnDeviceRemoved");
        // The removed model is not needed here and is discarded.
        _deviceService.DeviceRemoved(device_id, out _);
    }

    void ConnectionUIWrapper.OnDeviceToBeConfirm()
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}", "OnDeviceToBeConfirm");
    }

    void ConnectionUIWrapper.OnHidePopDialog()
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}", "OnHidePopDialog");
    }
}
