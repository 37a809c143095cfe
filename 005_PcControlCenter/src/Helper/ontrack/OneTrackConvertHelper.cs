/*
 * Converts device and feature enums into the Chinese labels used as analytics property values, and
 * fills the shared peer-device fields for device events. The other tracking classes reach
 * SetDeviceProperties through the singleton Instance. The conversion methods return an empty
 * string or a fixed default label for values they do not list.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;
using System.Linq;
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper.ontrack
{
    public class OneTrackConvertHelper : Singleton<OneTrackConvertHelper>
    {
        private OneTrackConvertHelper() { }

        /// <summary>
        /// peer_device_model is always blank. The ID defaults to IdHash and the status to the
        /// synergy-state label, but TV and earphone models with a non-empty Mac override these
        /// defaults.
        /// </summary>
        public void SetDeviceProperties(TrackEventPropertiesWrapper properties, DeviceModel device)
        {
            properties.AddProperty("peer_device_type", ConvertDeviceType(device.CurDeviceType));
            properties.AddProperty("peer_device_model", "");

            var identifier = device.IdHash;
            var syncState = ConvertSyncState(device.CurDeviceSynergyStage.State);

            if (device is DeviceTVModel tv && !string.IsNullOrEmpty(tv.Mac))
            {
                // For a TV, the ID becomes the MD5 of the Mac string exactly as stored.
                identifier = MD5Calculator.CalculateMD5(tv.Mac);
            }
            else if (device is DeviceEarphoneModel earphone && !string.IsNullOrEmpty(earphone.Mac))
            {
                // Splits the Mac into two-character pairs joined by colons, so "AABBCC" (length 6,
                // 3 pairs) becomes "AA:BB:CC". With an odd length the last character is dropped
                // because Length / 2 rounds down.
                identifier = string.Join(":", Enumerable.Range(0, earphone.Mac.Length / 2).Select(i => earphone.Mac.Substring(i * 2, 2)));
                // Earphones report their connection state instead of a synergy stage.
                syncState = earphone.ConnectState == ConnectStateWrapper.kConnected ? "耳机已连接" : "耳机未连接";
            }
            properties.AddProperty("peer_device_id", identifier);
            properties.AddProperty("peer_device_status", syncState);
        }

        /// <summary>
        /// Only three cluster types have labels; any other returns an empty string.
        /// </summary>
        public string ConvertClusterType(EnumDefinition.DeviceListClusterType clusterType)
        {
            string coopType = string.Empty;
            if (clusterType == EnumDefinition.DeviceListClusterType.ForKeyboardMouseShare)
            {
                coopType = "键鼠协同";
            }
            else if (clusterType == EnumDefinition.DeviceListClusterType.ForHotSpot)
            {
                coopType = "网络协同";
            }
            else if (clusterType == EnumDefinition.DeviceListClusterType.ForSmartshareDesktop)
            {
                coopType = "妙享桌面";
            }
            return coopType;
        }

        /// <summary>
        /// Returns an empty string for any device type other than TV, earphone, pad and phone.
        /// </summary>
        public string ConvertDeviceType(DeviceType curDeviceType)
        {
            string deviceType;
            switch (curDeviceType)
            {
                case DeviceType.TV:
                    deviceType = "电视";
                    break;
                case DeviceType.Earphone:
                    deviceType = "耳机";
                    break;
                case DeviceType.Pad:
                    deviceType = "平板";
                    break;
                case DeviceType.Phone:
                    deviceType = "手机";
                    break;
                default:
                    deviceType = "";
                    break;
            }
            return deviceType;
        }

        /// <summary>
        /// The pad and TV clone states share one label, and so do the two extend states. Any
        /// unlisted state, including none, returns the "normal" label.
        /// </summary>
        public string ConvertSyncState(DeviceSynergyState state)
        {
            string syncState;
            switch (state)
            {
                case DeviceSynergyState.PhoneCamera:
                    syncState = "摄像头协同";
                    break;
                case DeviceSynergyState.PhoneScreen:
                    syncState = "屏幕协同";
                    break;
                case DeviceSynergyState.PhoneCall:
                    syncState = "电话协同";
                    break;
                case DeviceSynergyState.KeyBoardMouse:
                    syncState = "副屏协同";
                    break;
                case DeviceSynergyState.PadShare:
                    syncState = "共享键鼠";
                    break;
                case DeviceSynergyState.PadCastClone:
                case DeviceSynergyState.TVCastClone:
                    syncState = "屏幕镜像";
                    break;
                case DeviceSynergyState.PadCastExtend:
                case DeviceSynergyState.TVCastExtend:
                    syncState = "屏幕扩展";
                    break;
                case DeviceSynergyState.PadScreenClone:
                    syncState = "副屏镜像";
                    break;
                case DeviceSynergyState.NetCollab:
                    syncState = "网络协同";
                    break;
                default:
                    syncState = "正常";
                    break;
            }
            return syncState;
        }

        /// <summary>
        /// Uses the same three labels as ConvertClusterType, keyed by function type. Other types
        /// return an empty string.
        /// </summary>
        public string ConvertLoginSource(EnumDefinition.FunctionType type)
        {
            string loginSource = string.Empty;
            if (type == EnumDefinition.FunctionType.KeyboardMouseShare) 
            {
                loginSource = "键鼠协同";
            }
            else if (type == EnumDefinition.FunctionType.HotSpotShare) 
            {
                loginSource = "网络协同";
            }
            else if (type == EnumDefinition.FunctionType.SmartShareDesktop)
            {
                loginSource = "妙享桌面";
            }
            return loginSource;
        }
    }
}
