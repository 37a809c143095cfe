/*
 * Contract for the shared device list: most updates are keyed by the idhash string, and listeners
 * learn of changes through the two events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using PcControlCenter.Model.DeviceModels;

namespace PcControlCenter.Services.Business.MainBusiness.Interfaces;

/// <summary>
/// The list of devices found by the native side, with their connect states and features.
/// </summary>
public interface IDeviceService
{
    event Action<DeviceModel, NotifyCollectionChangedAction> OnDevicesChanged;
    /// <summary>
    /// Carries the device, the kind of update and the feature concerned, the same arguments
    /// UpdateDeviceFeature takes.
    /// </summary>
    event Action<DeviceModel, DeviceUpdateAction, DeviceFeatureType> OnDeviceUpdate;

    bool DeviceAdded(DeviceModel model);
    bool DeviceRemoved(string idhash, out DeviceModel model);
    /// <summary>
    /// Filters by model type: T must implement IDeviceModel, and the result is a list of T.
    /// </summary>
    IList<T> GetSubClass<T>() where T : IDeviceModel;
    IEnumerable<DeviceModel> GetAllDevices();
    void SetDeviceConnectState(string idhash, DeviceConnectState connectState);
    void SetDeviceName(string idhash, string device_name);
    void UpdateDeviceFeature(string idhash, DeviceFeatureType feature, DeviceUpdateAction action);
    bool GetDevice(string idHash, out DeviceModel model);
    void CameraDeviceAdded(DeviceModel model);
    void UpdateDeviceInfoByIdHash(string idHash, DeviceModel newDeviceInfo);
    void UpdateDeviceDscvType(string idHash, uint dscv_type);
    void OnUpdateDeviceModelName(string idHash, string model_name);
}
