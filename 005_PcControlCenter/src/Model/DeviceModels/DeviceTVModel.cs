/*
 * Bindable model for a TV found for casting. It passes DeviceType.TV and a TV icon to DeviceModel
 * with battery 0 and the battery display off. It holds the Miracast failure reason, the monitor
 * position and the last synergy state, plus network identity fields (IP, MAC, model name). Its
 * mirror, extend, window and cast commands are settable properties that other code assigns.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using System;

namespace PcControlCenter.Model.DeviceModels
{
    #region 设备类型

    public class DeviceTVModel : DeviceModel
    {
        #region Private members
        /// <summary>
        /// A new TV defaults to the Bottom monitor position until a caller changes it.
        /// </summary>
        private MonitorPositionWrapper monitorPos = MonitorPositionWrapper.Bottom;
        private MiracastFailedReasonWrapper failedType;
        #endregion
        public MiracastFailedReasonWrapper FailedType { get => failedType; set => SetProperty(ref failedType, value); }
        public bool IsRecently { get; }
        public DeviceSynergyState LastDeviceSynergyState { get; set; }
        public MonitorPositionWrapper MonitorPos
        {
            get => monitorPos;
            set => SetProperty(ref monitorPos, value);
        }
        /// <summary>
        /// This class does not create these commands, so each stays null until the owning code
        /// assigns one, and a binding to an unassigned command does nothing.
        /// </summary>
        public RelayCommand<(bool, bool)> MirrorCommand { get; set; }
        public RelayCommand<(bool, bool)> ExtendCommand { get; set; }
        public RelayCommand<(bool, bool)> WindowCommand { get; set; }
        public RelayCommand<(nint, string, bool)> WindowCastCommand { get; set; }
        public RelayCommand<(bool, bool)> ShowMiracastModeSelectCommand { get; set; }

        public RelayCommand<bool> SecondFunCommand { get; set; }
        public RelayCommand<bool> TVMiracastOperationPageCommand { get; set; }
        public bool IsControlCenter { get; set; }
        public bool IsWlan { get; set; }
        public string IP { get; set; }
        public string Mac { get; set; }
        public string DeviceModelName { get; set; }

        public DeviceTVModel(string idHash, string deviceName, string description, DeviceConnectState connectState, bool isRecently, DeviceSynergyState lastDeviceSynergyState = DeviceSynergyState.None)
            : base(idHash, DeviceType.TV, deviceName, description,
                  new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/TV.svg"), 0, false)
        {
            IsRecently = isRecently;
            // Connection state and Name are set after the base constructor runs, so they go
            // through the base property setters and can raise change notifications.
            CurDeviceConnectState = connectState;
            Name = deviceName;
            // Defaults to None when the caller has no earlier synergy state to restore.
            LastDeviceSynergyState = lastDeviceSynergyState;
        }
    }
    #endregion
}
