/*
 * Bindable model for a pad-type device. It passes DeviceType.Pad and a fixed pad icon to the
 * DeviceModel base along with the given battery values. It adds observable ring-state,
 * pad-position and extend-cast-position properties, and each setter raises a change notification
 * through SetProperty only when the value differs.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml.Data;
using SolleRa;
using System;

namespace PcControlCenter.Model.DeviceModels
{
    public class DevicePadModel : DeviceModel
    {
        private DeviceRingState _curDeviceRingState;
        public bool IsRecently { get; }
        public DeviceRingState CurDeviceRingState
        {
            get => _curDeviceRingState;
            set => SetProperty(ref _curDeviceRingState, value);
        }

        private PadPositionWrapper _padPostion;
        public PadPositionWrapper PadPosition
        {
            get => _padPostion;
            set => SetProperty(ref _padPostion, value);
        }

        private ExtendPositionWrapper _castExtendPostion;
        public ExtendPositionWrapper CastExtendPostion
        {
            get => _castExtendPostion;
            set => SetProperty(ref _castExtendPostion, value);
        }

        public DevicePadModel(string idHash, string name, string description, double batteryPercent, bool showBatteryPercent)
            : base(idHash, DeviceType.Pad, name, description,
                  new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/pad.svg"), batteryPercent, showBatteryPercent)
        {
            // The inherited feature field starts at None, so a new pad model reports no active
            // feature until other code sets one.
            _curDeviceFeature = DeviceFeatureType.None;
        }

        /// <summary>
        /// The base hook is overridden with an empty body, so a pad does no extra work before its
        /// connection state changes.
        /// </summary>
        protected override void OnBeforeConnectStateChange(DeviceConnectState preState, DeviceConnectState newState)
        {
        }
    }
}
