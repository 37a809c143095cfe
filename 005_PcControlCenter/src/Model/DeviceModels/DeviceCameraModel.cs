/*
 * Builds the camera entry of the device list. It is a Camera-typed DeviceModel whose icon depends
 * on the camera-ball flag and the camera type, with the connect state and name set after the base
 * constructor runs.
 */
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using System;


namespace PcControlCenter.Model.DeviceModels
{
    public class DeviceCameraModel : DeviceModel
    {
        private bool _isShowCameraBall = false;
        public bool IsCombined = false;

        public bool IsShowCameraBall { get { return _isShowCameraBall; } set { _isShowCameraBall = value; } }
        public DeviceCameraModel(string deviceid, string deviceName, int camera_type,string description, DeviceConnectState connectState,bool isCameraBall)
            : base(deviceid, DeviceType.Camera, deviceName, description, new Uri("ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CameraBall.svg"), 0, isCameraBall)
        {
            CurDeviceConnectState = connectState;
            Name = deviceName;
            IsCameraBall = isCameraBall;
            CameraType = camera_type;
            // Icon choice: a camera ball always gets the ball icon. Otherwise camera_type 1 gets
            // the camera icon and any other value keeps phone.svg, e.g. camera_type 0 with
            // isCameraBall false yields phone.svg.
            var iconStr = "ms-appx:///PcControlCenter/Assets/deviceIcons/phone.svg";
            if (camera_type == 1)
            {
                iconStr = "ms-appx:///PcControlCenter/Assets/Images/CornerIcons/TaldaLixCamera.svg";
            }

            IconPath = isCameraBall ? new Uri("ms-appx:///PcControlCenter/Assets/Images/CornerIcons/CameraBall.svg") : new Uri(iconStr);
        }

    }

}
