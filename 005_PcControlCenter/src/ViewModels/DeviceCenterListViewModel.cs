/*
 * Shows the device-center list. It builds a filtered, sorted collection from the device service
 * the first time the list is read, then keeps it in step with the service's add and remove events
 * on the UI thread. Its commands open the radio repair flow and the help page. Dispose detaches
 * the event handler that the constructor attaches.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using SolleRa.CommonSpace;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace PcControlCenter.ViewModels
{
    public class DeviceCenterListViewModel : ObservableObject, IDisposable
    {
        private IDeviceService _deviceService;
        private ObservableCollection<DeviceModel> _devices;
        public ObservableCollection<DeviceModel> Devices
        {
            get
            {
                if (_devices == null)
                {
                    // Cars and cameras are left out. OrderBy on a bool puts false first, so
                    // devices whose synergy state is not None come before idle ones. Ties are then
                    // ordered by device type.
                    var devices = _deviceService.GetAllDevices().Where(d => (d.CurDeviceType != DeviceType.Car && d.CurDeviceType!= DeviceType.Camera)).OrderBy(d => d.CurDeviceSynergyStage.State == DeviceSynergyState.None).ThenBy(d => d.CurDeviceType).ToList();
                    _devices = new ObservableCollection<DeviceModel>(devices);             
                }
                return _devices;
            }
            set
            {
                SetProperty(ref _devices, value);
            }
        }

        private IMainControlService _mainControlService = IocHelper.Services.GetService<IMainControlService>();

        public DeviceCenterListViewModel()
        {
            _deviceService = IocHelper.Services.GetService<IDeviceService>();
            // The handler stays attached for the view model's lifetime, until Dispose removes it.
            _deviceService.OnDevicesChanged += _deviceService_OnDevicesChanged;
        }
        public void Dispose()
        {
            if (_deviceService!=null)
            {
                _deviceService.OnDevicesChanged -= _deviceService_OnDevicesChanged;
            }
        }
        private void _deviceService_OnDevicesChanged(DeviceModel arg1, NotifyCollectionChangedAction arg2)
        {
            // The event may arrive off the UI thread, so the collection is changed only inside the
            // enqueued callback.
            UIDispathHelper.TryEnqueue(() =>
            {
                // Added devices pass the same Car/Camera filter as the first load. They are
                // appended at the end rather than placed by the initial sort, and no duplicate
                // check is made.
                if (arg2 == NotifyCollectionChangedAction.Add && arg1.CurDeviceType != DeviceType.Car && arg1.CurDeviceType != DeviceType.Camera)
                {
                    Devices.Add(arg1);
                }
                else if (arg2 == NotifyCollectionChangedAction.Remove)
                {
                    // Removal uses the collection's equality test on the given instance. Nothing
                    // happens if the device is not found.
                    Devices.Remove(arg1);
                }
            });
        }

        public string Resources(string uid)
        {
            return ResourcesHelper.Resources(uid);
        }

        public ICommand OpenWiFiBluetoothCommand
        {
            // Each read of the property returns a new RelayCommand.
            get => new RelayCommand(() =>
            {
                 HwRadioWrapper.GetInstance().HandleRepairHWRadio();
            });
        }
        public ICommand ViewHelpCommand
        {
            get => new RelayCommand(() =>
            {
                try
                {
                    // The launch task is discarded, so only exceptions thrown before
                    // LaunchUriAsync returns reach the catch below. The tracking call runs after
                    // the launch has started.
                    _ = Windows.System.Launcher.LaunchUriAsync(new Uri("https://support.example/pc-manager-help"));
                    Singleton<OneTrackDeviceCenter>.Instance.OnPageClicked("帮助");
                }
                catch (Exception ex)
                {
                    LogHelper.Error("DeviceCenterList", ex.Message, nameof(ViewHelpCommand));
                }
            });
        }
    }
}
