/*
 * Keeps the known devices in a thread-safe dictionary keyed by IdHash and tells subscribers when
 * devices are added, removed or change features. Lookups and dictionary changes run on the calling
 * thread. Changes to bound model properties (name, connection state and TV-only fields) are queued
 * to the UI dispatcher through UIDispathHelper. OnDevicesChanged fires for successful adds and
 * removes, and OnDeviceUpdate fires for feature updates. Clear and UpdateDeviceInfoByIdHash raise
 * neither event.
 */
using Microsoft.UI.Dispatching;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace PcControlCenter.Services.Business.MainBusiness.Instances
{
    public class DeviceService : IDeviceService
    {
        private ConcurrentDictionary<string, DeviceModel> _deviceModels { get; }
        /// <summary>
        /// Bit 2 (value 4) of a discovery-type mask. UpdateDeviceDscvType tests this bit to set
        /// IsWlan.
        /// </summary>
        private const uint kDiscoveryMediaTypeMdns = (1 << 2);

        public event Action<DeviceModel, NotifyCollectionChangedAction> OnDevicesChanged;
        public event Action<DeviceModel, DeviceUpdateAction, DeviceFeatureType> OnDeviceUpdate;
        public DeviceService()
        {
            _deviceModels = new ConcurrentDictionary<string, DeviceModel>();
        }

        public bool DeviceAdded(DeviceModel model)
        {
            // TryAdd fails for an IdHash already present. A duplicate add therefore leaves the
            // stored model in place, raises no event and returns false.
            if (_deviceModels.TryAdd(model.IdHash, model))
            {
                LogDebug($"DeviceService-->DeviceAdded, id: {model.IdHash}, ModelsCount: {_deviceModels.Count}");
                OnDevicesChanged?.Invoke(model, NotifyCollectionChangedAction.Add);
                return true;
            }
            return false;
        }

        public bool DeviceRemoved(string idhash, out DeviceModel model)
        {
            if (_deviceModels.TryRemove(idhash, out model))
            {
                LogDebug($"DeviceService-->DeviceRemoved, id: {model?.IdHash}, ModelsCount: {_deviceModels.Count}");
                OnDevicesChanged?.Invoke(model, NotifyCollectionChangedAction.Remove);
                return true;
            }
            return false;
        }

        public IList<T> GetSubClass<T>() where T : IDeviceModel
        {
            // OfType filters by runtime type and ToList takes a snapshot, so later dictionary
            // changes do not alter the returned list.
            return _deviceModels.Values.OfType<T>().ToList();
        }

        public IEnumerable<DeviceModel> GetAllDevices()
        {
            // Returns a fresh collection copied from the current values. Changes to it do not
            // reach the dictionary.
            return new ObservableCollection<DeviceModel>(_deviceModels.Values);
        }

        public void SetDeviceConnectState(string idhash, DeviceConnectState connectState)
        {


            // Unknown ids are ignored. The assignment runs later on the UI thread, so the new
            // state is not yet visible when this method returns.
            if (_deviceModels.TryGetValue(idhash, out DeviceModel model) && model != null)
            {
                UIDispathHelper.TryEnqueue(() =>
                {

                    model.CurDeviceConnectState = connectState;

                    // None, Disconnected and Error each reset the synergy stage (None is a flag bit, not 0).
                    if (((model.CurDeviceConnectState &
                        (DeviceConnectState.None | DeviceConnectState.Disconnected | DeviceConnectState.Error)) != 0))
                    {
                        model.CurDeviceSynergyStage.State = DeviceSynergyState.None;
                    }

                });
            }
        }

        public void SetDeviceName(string idhash, string device_name)
        {
            if (_deviceModels.TryGetValue(idhash, out DeviceModel model) && model != null)
            {
                UIDispathHelper.TryEnqueue(() =>
                {
                    model.Name = device_name;
                });
            }
        }

        private string GetDeviceName(string idhash)
        {
            if (_deviceModels.TryGetValue(idhash, out DeviceModel model) && model != null)
            {
                return model.Name;
            }
            return null;
        }
        private void LogDebug(string message)
        {
            LogHelper.LoggerInstance.Debug(PcManagerSharedLib.LogConsts.ControlCenter + "-->" + message);
        }

        public void Clear()
        {
            // Empties the dictionary without raising OnDevicesChanged.
            _deviceModels.Clear();
        }

        public void UpdateDeviceFeature(string idhash, DeviceFeatureType feature, DeviceUpdateAction action)
        {
            // Features are bit flags, combined in place on the calling thread. For example, with
            // cur = A, FeatureAdd of B gives A|B, and FeatureRemove of A then leaves B. Any other
            // action leaves the flags unchanged but still raises OnDeviceUpdate.
            if (_deviceModels.TryGetValue(idhash, out DeviceModel model) && model != null)
            {
                LogDebug($"DeviceService-->SetDeviceFeature, id: {model?.IdHash}, cur: {model.CurDeviceFeature}, update: {feature}, action: {action}");
                if (action == DeviceUpdateAction.FeatureAdd)
                {
                    model.CurDeviceFeature |= feature;
                }
                else if (action == DeviceUpdateAction.FeatureRemove)
                {
                    model.CurDeviceFeature &= ~feature;
                }
                OnDeviceUpdate?.Invoke(model, action, feature);
            }
        }

        public bool GetDevice(string idHash, out DeviceModel model)
        {
            return _deviceModels.TryGetValue(idHash, out model);
        }

        public void CameraDeviceAdded(DeviceModel model)
        {
            // A camera seen again only refreshes its name, and only when the name differs. A new
            // camera goes through DeviceAdded and raises the add event.
            if (_deviceModels.ContainsKey(model.IdHash))
            {
                if (GetDeviceName(model.IdHash) != model.Name)
                {
                    LogDebug($"DeviceService-->CameraDeviceAdded, id: {model.Name}, ModelsCount: {_deviceModels.Count}");
                    SetDeviceName(model.IdHash, model.Name);
                }
            }
            else
            {
                DeviceAdded(model);
            }
        }

        public void UpdateDeviceInfoByIdHash(string idHash, DeviceModel newDeviceInfo)
        {
            // Moves the entry from the old key to the new IdHash but keeps the original object,
            // copying the new data into it. Code holding a reference to that model therefore sees
            // the update.
            if (_deviceModels.TryRemove(idHash, out DeviceModel oldDevice) && oldDevice != null)
            {
                LogDebug($"DeviceService-->UpdateDeviceInfoByIdHash, old_id_hash: {idHash}, new_id_hash: {newDeviceInfo.IdHash}, new_device_name: {newDeviceInfo.Name}");
                oldDevice.UpdateDeviceModel(newDeviceInfo);
                _deviceModels.TryAdd(newDeviceInfo.IdHash, oldDevice);
            }
        }

        public void UpdateDeviceDscvType(string idHash, uint dscv_type)
        {
            if (_deviceModels.TryGetValue(idHash, out DeviceModel model) && model != null)
            {
                if (model is DeviceTVModel tvmodel)
                {
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        // Example: dscv_type 5 has bit 4 set, giving IsWlan true, while dscv_type
                        // 3 gives false. Non-TV models are skipped.
                        tvmodel.IsWlan = (dscv_type & kDiscoveryMediaTypeMdns) != 0;
                    });
                }
            }
        }

        public void OnUpdateDeviceModelName(string idHash, String model_name)
        {
            if (_deviceModels.TryGetValue(idHash, out DeviceModel model) && model != null)
            {
                // Only TV models carry a model name, so for other device types the call does
                // nothing.
                if (model is DeviceTVModel tvmodel)
                {
                    UIDispathHelper.TryEnqueue(() =>
                    {
                        tvmodel.DeviceModelName = model_name;
                    });
                }
            }
        }
    }
}
