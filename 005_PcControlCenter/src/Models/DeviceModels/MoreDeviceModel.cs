/*
 * Represents a placeholder "more devices" entry as a DeviceModel of type More. It has a name from
 * the MoreDeviceTxt resource, a fixed icon, no description, an electricityPercent of 0, and the
 * battery percentage hidden.
 */
using System;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Helper;

namespace PcControlCenter.Models.DeviceModels
{
    public class MoreDeviceModel : DeviceModel
    {
        public MoreDeviceModel() : this("", DeviceType.More, ResourcesHelper.Resources("MoreDeviceTxt"), null, new Uri("ms-appx:///PcControlCenter/Assets/deviceIcons/more_devices.svg"), 0, false)
        {

        }

        public MoreDeviceModel(string idhash, DeviceType deviceType, string name, string description, Uri iconPath, double electricityPercent, bool showBatteryPercent) : base(idhash, deviceType, name, description, iconPath, electricityPercent, showBatteryPercent)
        {

        }

    }
}
