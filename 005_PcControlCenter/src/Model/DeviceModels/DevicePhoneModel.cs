/*
 * Bindable model for a phone-type device that passes DeviceType.Phone, a phone icon and the
 * battery values to DeviceModel. It adds an observable ring state and a flag for showing the NFC
 * icon.
 */
using SolleRa;
using System;

namespace PcControlCenter.Model.DeviceModels
{
    public class DevicePhoneModel : DeviceModel
    {
        private DeviceRingState _curDeviceRingState;
        public DeviceRingState CurDeviceRingState
        {
            get => _curDeviceRingState;
            set => SetProperty(ref _curDeviceRingState, value);
        }

        private bool _showNfcIcon;
        public bool ShowNfcIcon
        {
            get => _showNfcIcon;
            set => SetProperty(ref _showNfcIcon, value);
        }

        public DevicePhoneModel(string idHash, string name, string description, double batteryPercent, bool showBatteryPercent)
            : base(idHash, DeviceType.Phone, name, description,
                  new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/phone.svg"), batteryPercent, showBatteryPercent)
        {
            // A new phone model starts with the inherited feature field at None.
            _curDeviceFeature = DeviceFeatureType.None;
        }

        protected override void OnBeforeConnectStateChange(DeviceConnectState preState, DeviceConnectState newState)
        {
        }
    }
}
