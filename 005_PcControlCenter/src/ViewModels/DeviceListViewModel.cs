/*
 * Provides a device list filtered for one scenario, chosen by SetDeviceClusterType: Miracast,
 * desktop mirroring, hotspot, pad sharing or cameras. That method takes a snapshot from the device
 * service and then listens to whole-device and per-feature events. Both kinds of event go through
 * TryUpdateDevices, which applies the same per-scenario rules to add or drop entries matched by
 * IdHash. Collection add and remove events are queued onto the dispatcher captured in the
 * constructor, while feature updates run on the raising thread. Dispose detaches both events and
 * clears the list.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SolleRa.CommonSpace;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Instances;
using PcControlCenter.Services.UI.MainView.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using PcManagerSharedLib;

namespace PcControlCenter.ViewModels
{
    public class DeviceListViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// This is the dispatcher of the thread that built the view model. If that thread had no
        /// dispatcher queue, it is null and collection events are dropped.
        /// </summary>
        private DispatcherQueue _curUIDiapatcherQueue;
        private IDeviceService _deviceService;
        private ObservableCollection<DeviceModel> _devices;
        /// <summary>
        /// Only SetDeviceClusterType sets this. TryUpdateDevices reads it to decide which devices
        /// belong in the list.
        /// </summary>
        private DeviceListClusterType _deviceListClusterType;
        public DeviceListClusterType DeviceListClusterType
        {
            get => _deviceListClusterType;
            private set
            {
                SetProperty(ref _deviceListClusterType, value);
            }
        }

        public ObservableCollection<DeviceModel> Devices
        {
            get => _devices;
            private set
            {
                // Replacing the collection raises a change notification, so bindings switch to the
                // new instance.
                SetProperty(ref _devices, value);
            }
        }

        public ICommand RepairHWRadioCommand
        {
            // Each read builds a new RelayCommand that starts the hardware radio repair handler.
            get => new RelayCommand(() =>
            {
                HwRadioWrapper.GetInstance().HandleRepairHWRadio();
            });
        }

        SynergyUIService _iSynergyUIService = (SynergyUIService)IocHelper.Services.GetService<ISynergyUIService>();
        public DeviceListViewModel()
        {
            // The constructor must run on the UI thread, because this queue later marshals
            // collection changes.
            _curUIDiapatcherQueue = DispatcherQueue.GetForCurrentThread();

            _deviceService = IocHelper.Services.GetService<IDeviceService>();
            // The list stays empty until SetDeviceClusterType fills it.
            _devices = new ObservableCollection<DeviceModel>();
        }
        /// <summary>
        /// This may be called more than once. Each call rebuilds Devices from scratch and leaves
        /// one subscription per event. It must not be called after Dispose, which sets the service
        /// to null.
        /// </summary>
        public void SetDeviceClusterType(DeviceListClusterType deviceListClusterType)
        {
            DeviceListClusterType = deviceListClusterType;
            switch (DeviceListClusterType)
            {
                case DeviceListClusterType.ForMiracast:
                    // OrderByDescending on the bool IsRecently puts recently used TVs first.
                    Devices = new ObservableCollection<DeviceModel>(_deviceService.GetSubClass<DeviceTVModel>().OrderByDescending(tv => tv.IsRecently));
                    // Each listed TV is marked with IsControlCenter.
                    Devices.Where(d => d is DeviceTVModel).Cast<DeviceTVModel>().ToList().ForEach(t => t.IsControlCenter = true);
                    break;
                case DeviceListClusterType.ForSmartshareDesktop:
                    // Only phones whose feature flags include Mirror are kept.
                    var allPhone = _deviceService.GetSubClass<DevicePhoneModel>().Where(
                        d => (d.CurDeviceFeature & DeviceFeatureType.Mirror) == DeviceFeatureType.Mirror);
                    Devices = new ObservableCollection<DeviceModel>(allPhone);
                    break;
                case DeviceListClusterType.ForHotSpot:
                    // Any device type qualifies here, as long as it carries the Hotspot flag.
                    Devices = new ObservableCollection<DeviceModel>(_deviceService.GetAllDevices().Where(d => (d.CurDeviceFeature & DeviceFeatureType.Hotspot) == DeviceFeatureType.Hotspot));
                    break;
                case DeviceListClusterType.ForKeyboardMouseShare:
                    var allPad = _deviceService.GetSubClass<DevicePadModel>().Where(
                        d => (d.CurDeviceFeature & DeviceFeatureType.PadShare) == DeviceFeatureType.PadShare);

                    Devices = new ObservableCollection<DeviceModel>(allPad);

                    break;
                case DeviceListClusterType.ForPadShareEdgeTrigger:
                    // The filter matches keyboard-mouse sharing but also requires IsFoundByLyra.
                    var availablePad = _deviceService.GetSubClass<DevicePadModel>().Where(
                        d => (d.CurDeviceFeature & DeviceFeatureType.PadShare) == DeviceFeatureType.PadShare && d.IsFoundByLyra);
                    Devices = new ObservableCollection<DeviceModel>(availablePad);
                    break;
                case DeviceListClusterType.ForCameraSynthetic:
                    // Only cameras are kept, and those with IsCameraBall set are excluded.
                    Devices = new ObservableCollection<DeviceModel>(_deviceService.GetAllDevices().Where(d => d.CurDeviceType == DeviceType.Camera && !d.IsCameraBall));
                    break;
            }

            // Update the device list when the device is added or updated.
            _deviceService.OnDevicesChanged -= OnDeviceModelsCollectionChanged;
            // Removing before adding keeps repeated calls from attaching the handler twice.
            _deviceService.OnDevicesChanged += OnDeviceModelsCollectionChanged;
            _deviceService.OnDeviceUpdate -= OnDeviceUpdate;
            _deviceService.OnDeviceUpdate += OnDeviceUpdate;
        }

        private void OnDeviceUpdate(DeviceModel model, DeviceUpdateAction action, DeviceFeatureType feature)
        {
                // This is not queued to the dispatcher, so it runs on whichever thread raised
                // OnDeviceUpdate.
                TryUpdateDevices(model, action, feature);
        }

        /// <summary>
        /// To update the device list on the UI dispatcher queue.
        /// </summary>
        public void OnDeviceModelsCollectionChanged(DeviceModel model, NotifyCollectionChangedAction action)
        {
            // The ?. skips the update when the queue is null, which includes after Dispose.
            _curUIDiapatcherQueue?.TryEnqueue(() =>
            {
                if (action == NotifyCollectionChangedAction.Add)
                {
                    // Collection actions are mapped onto DeviceUpdateAction so both event sources
                    // share one filtering path. Other actions, such as Replace or Reset, are
                    // ignored.
                    TryUpdateDevices(model, DeviceUpdateAction.DeviceAdd);
                }
                else if (action == NotifyCollectionChangedAction.Remove)
                {
                    TryUpdateDevices(model, DeviceUpdateAction.DeviceRemove);
                }
            });
        }

        public void Dispose()
        {
            _deviceService.OnDevicesChanged -= OnDeviceModelsCollectionChanged;
            _deviceService.OnDeviceUpdate -= OnDeviceUpdate;
            // With the queue set to null, later collection events enqueue nothing.
            _curUIDiapatcherQueue = null;
            _deviceService = null;
            // _devices is the same instance as Devices, so bound views see the removals.
            _devices.Clear();
        }

        /// <summary>
        /// Entries are matched by IdHash, not by reference, so a different model instance with the
        /// same hash counts as the same device. The feature argument is used only for
        /// FeatureRemove.
        /// </summary>
        private void TryUpdateDevices(DeviceModel model, DeviceUpdateAction action, DeviceFeatureType feature = DeviceFeatureType.None)
        {
            LogDebug($"TryUpdateDevices, id: {model.IdHash}, action: {action}, DeviceListClusterType: {DeviceListClusterType}, CurDeviceFeature: {model.CurDeviceFeature}, update featue: {feature}");
            if (action == DeviceUpdateAction.DeviceRemove)
            {
                // A whole-device removal applies to every list type, with no feature check.
                var existDevice = Devices.FirstOrDefault(d => d.IdHash == model.IdHash);
                if (existDevice != null)
                {
                    LogDebug("TryUpdateDevices-->Remove：" + model.Name);
                    Devices.Remove(existDevice);
                }
            }
            else if (action == DeviceUpdateAction.FeatureRemove)
            {
                // For FeatureRemove, feature is compared with ==, so it must be exactly the flag
                // the list depends on. For example, in a hotspot list, removing Mirror returns
                // early and the device stays, while removing Hotspot drops it.
                if (DeviceListClusterType == DeviceListClusterType.ForKeyboardMouseShare || DeviceListClusterType == DeviceListClusterType.ForPadShareEdgeTrigger)
                {
                    if (feature != DeviceFeatureType.PadShare)
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForSmartshareDesktop)
                {
                    if (feature != DeviceFeatureType.Mirror)
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForHotSpot)
                {
                    if (feature != DeviceFeatureType.Hotspot)
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForMiracast || DeviceListClusterType == DeviceListClusterType.ForCameraSynthetic)
                {
                    // Miracast and camera lists are chosen by device type, not by feature flag, so
                    // feature removals never change them.
                    return;
                }
                // This is reached when the removed feature is the one this list depends on.
                var existDevice = Devices.FirstOrDefault(d => d.IdHash == model.IdHash);
                if (existDevice != null)
                {
                    LogDebug("TryUpdateDevices-->Remove：" + model.Name);
                    Devices.Remove(existDevice);
                }
            }
            else if (action == DeviceUpdateAction.DeviceAdd || action == DeviceUpdateAction.FeatureAdd)
            {
                // Add paths test the model's current flags with HasFlag, so a device with several
                // features still qualifies. For example, a pad with PadShare|Hotspot passes the
                // keyboard-mouse check.
                if (DeviceListClusterType == DeviceListClusterType.ForKeyboardMouseShare)
                {
                    if (!model.CurDeviceFeature.HasFlag(DeviceFeatureType.PadShare))
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForSmartshareDesktop)
                {
                    if (!model.CurDeviceFeature.HasFlag(DeviceFeatureType.Mirror))
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForHotSpot)
                {
                    if (!model.CurDeviceFeature.HasFlag(DeviceFeatureType.Hotspot))
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForPadShareEdgeTrigger)
                {
                    // Edge-trigger lists also require IsFoundByLyra, matching the initial snapshot
                    // filter.
                    if (!model.CurDeviceFeature.HasFlag(DeviceFeatureType.PadShare) || !model.IsFoundByLyra)
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForMiracast)
                {
                    // This checks CurDeviceType, whereas the initial snapshot selected the
                    // DeviceTVModel subclass.
                    if (model.CurDeviceType != DeviceType.TV)
                    {
                        return;
                    }
                }
                else if (DeviceListClusterType == DeviceListClusterType.ForCameraSynthetic)
                {
                    if (model.CurDeviceType != DeviceType.Camera || model.IsCameraBall)
                    {
                        return;
                    }
                }
                // This prevents duplicates when the same device is reported by both an add event
                // and a feature-add event. New entries go to the end, not into the Miracast
                // recency order.
                if (!Devices.Any(d => d.IdHash == model.IdHash))
                {
                    LogDebug("TryUpdateDevices-->Add：" + model.Name);
                    Devices.Add(model);
                }
            }
        }

        void LogDebug(string message)
        {
            // Every message is prefixed with the class name, so log lines can be traced to this
            // view model.
            LogHelper.LoggerInstance.Debug("DeviceListViewModel-->" + message);
        }
    }
}
