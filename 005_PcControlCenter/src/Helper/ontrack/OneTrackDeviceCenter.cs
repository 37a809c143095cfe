/*
 * Reports device-center page events: page clicks, page exposure with a state label and the Source
 * property, and per-device exposure and click events. The per-device events run on the thread pool
 * through Task.Run without being awaited, so they finish after the caller returns. Their device
 * fields come from OneTrackConvertHelper.SetDeviceProperties.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using PcControlCenter.Model.DeviceModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper.ontrack
{
    public class OneTrackDeviceCenter : Singleton<OneTrackDeviceCenter>
    {
        private OneTrackDeviceCenter() { }

        /// <summary>
        /// Set by callers before OnPageExpose and sent unchanged as the source field.
        /// </summary>
        public String Source { get; set; }

        internal void OnPageClicked(String content)
        {
            TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
            props.AddProperty("tip", "1262.21.1.1.29808");
            props.AddProperty("click_content", content);
            OneTrackWrapper.GetInstance().TrackEvent("click", props);
        }

        internal void OnPageExpose(EnumDefinition.PageState currentPageState)
        {
            string trackState = ConvertPageState(currentPageState);
            TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
            props.AddProperty("tip", "1262.21.1.1.29807");
            props.AddProperty("page_status", trackState);
            props.AddProperty("source", Source);
            OneTrackWrapper.GetInstance().TrackEvent("expose", props);
        }

        /// <summary>
        /// Sends one expose event per device with its list index as position. For example, [Phone,
        /// More, TV] sends events with positions 0 and 2, because the skipped entry still takes an
        /// index.
        /// </summary>
        public void OnDevicesExpose(List<DeviceModel> devices)
        {
            _ = Task.Run(() =>
            {
                for (int i = 0; i < devices.Count; i++)
                {
                    // A new property set is created for each entry before the skip check, so a
                    // skipped entry simply discards its set.
                    TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
                    props.AddProperty("tip", "1262.21.2.1.29809");
                    props.AddProperty("model_type", "电脑");
                    DeviceModel device = devices[i];
                    // “添加新设备”的特殊设备明细，不需要处理
                    if (device.CurDeviceType == DeviceType.More)
                        continue;
                    OneTrackConvertHelper.Instance!.SetDeviceProperties(props, device);
                    props.AddProperty("position", i);
                    OneTrackWrapper.GetInstance().TrackEvent("expose", props);
                }
            });
        }

        /// <summary>
        /// Sends a click with the given position. A null device sends nothing.
        /// </summary>
        public void OnDeviceClick(DeviceModel device, int pos)
        {
            _ = Task.Run(() =>
             {
                 if (device is not null)
                 {
                     TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
                     props.AddProperty("tip", "1262.21.2.1.29810");
                     props.AddProperty("model_type", "电脑");
                     OneTrackConvertHelper.Instance!.SetDeviceProperties(props, device);
                     props.AddProperty("click_content", "设备跳转");
                     props.AddProperty("position", pos);
                     OneTrackWrapper.GetInstance().TrackEvent("click", props);
                 }
             });
        }

        /// <summary>
        /// Labels the page states that block device display. Any other state, including the normal
        /// one, maps to the "has devices" label.
        /// </summary>
        private string ConvertPageState(EnumDefinition.PageState pageState)
        {
            switch (pageState) 
            {
                case EnumDefinition.PageState.WiFi:
                    return "未开启WLAN";
                case EnumDefinition.PageState.Bluetooth:
                    return "未开启蓝牙";
                case EnumDefinition.PageState.WiFiAndBluetooth:
                    return "未开启蓝牙和WLAN";
                case EnumDefinition.PageState.WiFiOrBluetooth:
                    return "未开启WLAN或蓝牙";
                case EnumDefinition.PageState.NoDevices:
                    return "无设备";
                case EnumDefinition.PageState.Service:
                    return "服务未开启";
                default:
                    return "有设备";
            }
        }
    }
}
