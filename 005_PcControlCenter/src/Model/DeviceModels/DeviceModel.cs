/*
 * Common observable base for every device in the list, holding identity, display name, icon,
 * battery, state enums and a synergy stage object. Equality and hashing rest solely on IdHash, so
 * two models of the same device compare equal in collections even when other fields differ. The
 * synergy stage is watched through its PropertyChanged event, so a State change inside it
 * re-raises CurDeviceSynergyStage for bindings. Subclasses hook connection changes through
 * OnBeforeConnectStateChange, which runs before the new state is stored.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcManagerSharedLib;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.Json.Nodes;
using System.Windows.Input;

namespace PcControlCenter.Model.DeviceModels
{
    public class DeviceModel : ObservableObject, IDeviceModel
    {
        private string _name;

        private double _batterryPercent;

        private bool _showBatteryPercent;

        private DeviceState _curDeviceState;

        private DeviceSynergyStage _curDeviceSynergyStage;

        private DeviceBatteryState _curDeviceBatteryState;

        private DeviceSortPriority _curDeviceSortPriority;

        private DeviceConnectState _curDeviceConnectState;

        protected DeviceFeatureType _curDeviceFeature;

        private DeviceConnectState _curDeviceSynergyConnectState;

        private string _errorMessage;

        private string facing;
        private string cameraid;
        public string IdHash { get; internal set; }

        public bool IsFoundByLyra { get; set; } = false;

        public bool IsCameraBall { get; set; }

        public int CameraType { get; set; }//1:摄像头；0：相机

        public DeviceType CurDeviceType { get; }

        public ICommand OperationPageCommand { get; internal set; }

        public string Description { get; }

        public Uri IconPath { get; set; }

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        public string ErrorMessage { get => _errorMessage; set => SetProperty(ref _errorMessage, value); }

        public double BatteryPercent
        {
            // The read is capped at 100 while the stored value is kept, e.g. a stored 120 reads as
            // 100; values below 0 pass through unchanged.
            get => Math.Min(100, _batterryPercent);
            set => SetProperty(ref _batterryPercent, value);
        }

        public bool ShowBatteryPercent { get => _showBatteryPercent; set => SetProperty(ref _showBatteryPercent, value); }

        public DeviceState CurDeviceState { get => _curDeviceState; set => SetProperty(ref _curDeviceState, value); }

        public DeviceSynergyStage CurDeviceSynergyStage
        {
            get => _curDeviceSynergyStage;
            set
            {
                // Unhooks the old stage before the swap and hooks the new one, so a replaced stage
                // no longer raises refreshes on this model. A null on either side is skipped.
                if (_curDeviceSynergyStage != value)
                {
                    if (_curDeviceSynergyStage != null)
                    {
                        _curDeviceSynergyStage.PropertyChanged -= OnDeviceSynergyStageChanged;
                    }

                    _curDeviceSynergyStage = value;

                    if (_curDeviceSynergyStage != null)
                    {
                        _curDeviceSynergyStage.PropertyChanged += OnDeviceSynergyStageChanged;
                    }

                    //当CurDeviceSynergyStage替换时出发UI刷新
                    OnPropertyChanged(nameof(CurDeviceSynergyStage));
                }
            }
        }
        private void OnDeviceSynergyStageChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only the stage's State property triggers a refresh; changes to its other properties
            // are ignored here.
            if (e.PropertyName == nameof(DeviceSynergyStage.State))
            {
                //当CurDeviceSynergyStage的State发生变化时也要触发刷新
                OnPropertyChanged(nameof(CurDeviceSynergyStage));
                LogHelper.Debug("DeviceModel", "OnDeviceSynergyStageChanged", "OnDeviceSynergyStageChanged");
            }
        }

        public DeviceBatteryState CurDeviceBatteryState { get => _curDeviceBatteryState; set => SetProperty(ref _curDeviceBatteryState, value); }

        public DeviceSortPriority CurDeviceSortPriority { get => _curDeviceSortPriority; set => SetProperty(ref _curDeviceSortPriority, value); }

        public DeviceConnectState CurDeviceSynergyConnectState
        {
            get => _curDeviceSynergyConnectState;
            set => SetProperty(ref _curDeviceSynergyConnectState, value);
        }

        public DeviceConnectState CurDeviceConnectState
        {
            get => _curDeviceConnectState;
            set
            {
                // Runs with the old and new state before the field changes. It runs even when the
                // value is equal, because it comes before SetProperty's equality check.
                OnBeforeConnectStateChange(_curDeviceConnectState, value);
                SetProperty(ref _curDeviceConnectState, value);
            }
        }

        public DeviceFeatureType CurDeviceFeature { get => _curDeviceFeature; set => SetProperty(ref _curDeviceFeature, value); }

        public DeviceModel(string idhash, DeviceType deviceType, string name, string description, Uri iconPath, double electricityPercent, bool showBatteryPercent)
        {
            IdHash = idhash;
            Name = name;
            Description = description;
            IconPath = iconPath;
            // Goes through the property setters, so each assignment raises PropertyChanged during
            // construction. The fresh synergy stage created below is hooked by its setter.
            BatteryPercent = electricityPercent;
            ShowBatteryPercent = showBatteryPercent;
            CurDeviceType = deviceType;
            CurDeviceState = DeviceState.Common;
            CurDeviceBatteryState = DeviceBatteryState.None;
            CurDeviceSortPriority = DeviceSortPriority.Common;
            CurDeviceSynergyStage = new DeviceSynergyStage();
            ErrorMessage = ResourcesHelper.Resources("ConnectingError/Text");
        }

        public override bool Equals(object? obj)
        {
            var m = obj as IDeviceModel;
            // Any IDeviceModel with an ordinally equal IdHash counts as equal; null or objects
            // that are not IDeviceModel are unequal.
            return m != null && string.Equals(m.IdHash, IdHash);
        }

        public override int GetHashCode()
        {
            // Hashes IdHash's characters, consistent with the ordinal comparison in Equals, so
            // models can serve as keys in hash sets and dictionaries.
            return string.GetHashCode(IdHash);
        }

        public string GetCameraFacing(DeviceModel camera)
        {
            // Type 1 always returns "front". Otherwise the two name markers map to "front" or
            // "back". A name with neither marker returns the value stored by an earlier call, or
            // null if there was none.
            if (camera.CameraType == 1)
            {
                return "front";
            }
            else
            {
                if ((camera as DeviceModel).Name.IndexOf("前置") != -1)
                {
                    facing = "front";
                }
                else if ((camera as DeviceModel).Name.IndexOf("后置") != -1)
                {
                    facing = "back";
                }
            }
            return facing;
        }

        public string GetCameraId(DeviceModel camera)
        {

            // Strips the side suffix from the id, e.g. "abc_front" gives "abc", and Replace
            // removes every occurrence. An id with neither suffix returns the previously stored
            // id.
            if ((camera as DeviceModel).IdHash.IndexOf("_front") != -1)
            {
                cameraid = (camera as DeviceModel).IdHash.Replace("_front", "");
            }
            else if ((camera as DeviceModel).IdHash.IndexOf("_back") != -1)
            {
                cameraid = (camera as DeviceModel).IdHash.Replace("_back", "");
            }
            return cameraid;
        }

        /// <summary>
        /// 更新设备数据
        /// </summary>
        /// <param name="deviceModel"></param>
        public void UpdateDeviceModel(DeviceModel deviceModel)
        {
            // IdHash is copied at once on the calling thread, while Name is set through the UI
            // dispatcher because its change notification drives bound UI.
            IdHash = deviceModel.IdHash;

            UIDispathHelper.TryEnqueue(() =>
            {
                Name = deviceModel.Name;
            });
        }

        /// <summary>
        /// Empty hook for subclasses. It runs before the new connect state is stored, so overrides
        /// still read the old value from the property.
        /// </summary>
        protected virtual void OnBeforeConnectStateChange(DeviceConnectState preState, DeviceConnectState newState)
        {
        }
    }
}
