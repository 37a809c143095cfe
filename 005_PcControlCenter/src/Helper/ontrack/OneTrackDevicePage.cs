/*
 * Reports device detail page exposure and clicks to OneTrackWrapper on the thread pool, without
 * awaiting them. Each event carries the device fields from OneTrackConvertHelper and a source
 * label. A null device sends nothing.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using PcControlCenter.Model.DeviceModels;
using System.Security.Authentication.ExtendedProtection;
using System.Threading.Tasks;
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper.ontrack
{
    public class OneTrackDevicePage : Singleton<OneTrackDevicePage>
    {
        private OneTrackDevicePage() { }

        public string ThirdAppName { get; set; }

        internal void OnPageExpose(DeviceModel device)
        {
            _ = Task.Run(() =>
            {
                if (device is not null)
                {
                    TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
                    props.AddProperty("tip", "1262.22.0.1.29811");
                    props.AddProperty("model_type", "电脑");
                    OneTrackConvertHelper.Instance!.SetDeviceProperties(props, device);
                    // The control-center label applies when OperationPageCommand is a
                    // CommandProxy; any other command, including null, gives the device-center
                    // label.
                    props.AddProperty("source", device.OperationPageCommand is CommandProxy ? "控制中心" : "融合设备中心");
                    OneTrackWrapper.GetInstance().TrackEvent("expose", props);
                }
            });
        }

        /// <summary>
        /// Same fields as exposure, plus the caller's click_content.
        /// </summary>
        internal void OnPageClick(DeviceModel device, string content)
        {
            _ = Task.Run(() =>
            {
                if (device is not null)
                {
                    TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
                    props.AddProperty("tip", "1262.22.0.1.29812");
                    props.AddProperty("model_type", "电脑");
                    OneTrackConvertHelper.Instance!.SetDeviceProperties(props, device);
                    props.AddProperty("click_content", content);
                    props.AddProperty("source", device.OperationPageCommand is CommandProxy ? "控制中心" : "融合设备中心");
                    OneTrackWrapper.GetInstance().TrackEvent("click", props);
                }
            });   
        }
    }
}
