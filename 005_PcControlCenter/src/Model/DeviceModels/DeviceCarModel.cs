/*
 * Car entry of the device list: a Car-typed DeviceModel with a fixed car icon, whose feature is
 * reset to None after base construction.
 */
using System;

namespace PcControlCenter.Model.DeviceModels
{
    public class DeviceCarModel : DeviceModel
    {
        public DeviceCarModel(string idHash, string name, string description,double batteryPercent,bool showBatteryPercent)
            : base(idHash, DeviceType.Car, name, description, new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/car.png"), batteryPercent, showBatteryPercent)
        {
            _curDeviceFeature = DeviceFeatureType.None;
        }
    }
}
