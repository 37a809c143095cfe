/*
 * Records timing and context for one network-collaboration connection attempt and reports it as
 * analytics events through OneTrackWrapper. A caller first runs the start method, which stores
 * source, peer device type and enable type and stamps StartTime; the channel and password methods
 * stamp their times as those stages finish. The outcome is reported through the enable method,
 * which also stamps SuccessTime, or the failure method, and both send a "function_enable" event
 * built from the same shared properties. The disconnect method later measures time since
 * SuccessTime and reads the flag set by the user-disconnect method. Leave and click events take
 * their source as an argument instead.
 */
using SolleRa.event_track_wrapper;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcManagerSharedLib;
using System;
using SolleRa;
using System.Diagnostics;
using System.Reflection;
using PcControlCenter.Model.DeviceModels;
using Microsoft.Extensions.DependencyInjection;

namespace PcControlCenter.Services.UI.MainView.Instances
{
    /// <summary>
    /// All state is static, so the class tracks one connection attempt at a time, and each call to
    /// the start method overwrites the context of the previous one.
    /// </summary>
    class NetCollabCallOneTrack
    {
        // 呼叫来源
        public enum Source
        {
            kClient                 = 0,        // 客户端
            kControlCenter          = 1,        // 控制中心
            kPopup                  = 2,         // 弹窗
            kAuto                   = 3,         // 自动连接
        }

        // 设备启用类型
        public enum DeviceEnableType
        {
            kSingle                 = 0,        // 单设备启用
            kMulti                  = 1,        // 设备多设备启动
        }

        // 默认参数
        private static Source source { get; set; }
        /// <summary>
        /// Peer device type for the current attempt; only Phone and Car get a specific label when
        /// properties are built.
        /// </summary>
        private static DeviceType Type { get; set; }
        /// <summary>
        /// Stage timestamps use local DateTime.Now; each is read by later calls, so its value stays
        /// from whichever call last set it.
        /// </summary>
        private static DateTime StartTime { get; set; }
        private static DateTime ChannelTime { get; set; }
        private static DateTime PwdTime { get; set; }
        private static DateTime SuccessTime { get; set; }

        // 默认设备启用类型：单设备
        private static DeviceEnableType device_enable_type { get; set; } = DeviceEnableType.kSingle;

        // 默认来自系统 非人为手动关闭
        private static bool UserDisconnect { get; set; } = false;

        /// <summary>
        /// 呼叫开始
        /// </summary>
        public static void NetCollabCallOneTrackForFunctionStart(DeviceType type, Source sour, DeviceEnableType enable_type)
        {
            // Stores the call context read later by CreateNetCollabCallFunctionEnableProperty for
            // both the success and failure events.
            source = sour;
            Type = type;
            device_enable_type = enable_type;
            StartTime = DateTime.Now;
            // Clears the user-disconnect flag so a new attempt starts as a system disconnect
            // unless NetCollabCallOneTrackSetUserDisconnect runs again.
            UserDisconnect = false;
        }

        // 通道已连接
        public static void NetCollabCallOneTrackForFunctionChannelConnected()
        {
            // The channel stage time is later subtracted from StartTime and used as the base for
            // the password duration.
            ChannelTime = DateTime.Now;
        }

        // 密码已获取
        public static void NetCollabCallOneTrackForFunctionPasswordGot()
        {
            PwdTime = DateTime.Now;
        }

        /// <summary>
        /// Builds the properties shared by the success and failure events from the stored static
        /// context, so it must run after the start method to describe the current attempt.
        /// </summary>
        private static TrackEventPropertiesWrapper CreateNetCollabCallFunctionEnableProperty()
        {
            // 其他部份根据平台需要添加
            TrackEventPropertiesWrapper properties = new TrackEventPropertiesWrapper();
            properties.AddProperty("tip", "1262.5.0.1.29720");

            string source_info = "未知";
            // Any Source value outside the four listed cases keeps the "unknown" label set just
            // above.
            switch (source)
            {
                case Source.kClient:
                    source_info = "客户端";
                    break;
                case Source.kControlCenter:
                    source_info = "控制中心";
                    break;
                case Source.kPopup:
                    source_info = "弹窗";
                    break;
                case Source.kAuto:
                    source_info = "自动连接";
                    break;
            }
            properties.AddProperty("source", source_info);

            string device_enable_type_info = "未知";
            switch (device_enable_type)
            {
                case DeviceEnableType.kSingle:
                    device_enable_type_info = "单设备启用";
                    break;
                case DeviceEnableType.kMulti:
                    device_enable_type_info = "多设备启用";
                    break;
            }
            properties.AddProperty("device_enable_type", device_enable_type_info);
            
            string peer_device_type_info = "未知";
            // Device types other than Phone and Car, including any added later, fall back to the
            // "unknown" label.
            switch (Type)
            {
                case DeviceType.Phone:
                    peer_device_type_info = "手机";
                    break;
                case DeviceType.Car:
                    peer_device_type_info = "汽车";
                    break;
            }
            properties.AddProperty("peer_device_type", peer_device_type_info);

            return properties;
        }

        // 1. 功能启用事件，功能能力建立成功时上报
        public static void NetCollabCallOneTrackForFunctionEnable()
        {
            LogHelper.Debug("NetCollabUICLRWrapper", MethodBase.GetCurrentMethod().Name, "NetCollabCallOneTrackForFunctionEnable");

            // Stamped before the event is sent; the disconnect event measures connection lifetime
            // from this value.
            SuccessTime = DateTime.Now;

            // 其他部份根据平台需要添加
            TrackEventPropertiesWrapper properties = CreateNetCollabCallFunctionEnableProperty();

            properties.AddProperty("connect_result", "成功");
            // Durations are in milliseconds and all measure from StartTime except the password
            // one, which measures from the channel time; for example start at 0, channel at 1200
            // ms, password at 1500 ms and success at 2000 ms give duration 2000, channel_duration
            // 1200 and password_duration 300.
            properties.AddProperty("duration", (SuccessTime - StartTime).TotalMilliseconds);
            properties.AddProperty("channel_duration", (ChannelTime - StartTime).TotalMilliseconds);
            properties.AddProperty("password_duration", (PwdTime - ChannelTime).TotalMilliseconds);
            OneTrackWrapper.GetInstance().TrackEvent("function_enable", properties);
        }

        // 2. 功能连接失败事件
        public static void NetCollabCallOneTrackForFunctionFailed(NetCollabErrorWrapper error)
        {
            LogHelper.Debug("NetCollabUICLRWrapper", MethodBase.GetCurrentMethod().Name, "NetCollabCallOneTrackForFunctionFailed");

            // 其他部份根据平台需要添加
            TrackEventPropertiesWrapper properties = CreateNetCollabCallFunctionEnableProperty();

            // Failures reuse the "function_enable" event name, so connect_result is what tells
            // them apart from successes.
            properties.AddProperty("connect_result", "失败");

            // An error value not matched below is reported with this "no error" label.
            string fail_reason_info = "无错误";
            switch (error)
            {
                case NetCollabErrorWrapper.kNetCollabSwitchFailed:
                    fail_reason_info = "切换失败";
                    break;
                case NetCollabErrorWrapper.kNetCollabDisconnectFailed:
                    fail_reason_info = "断开连接失败";
                    break;
                case NetCollabErrorWrapper.kNetCollabBluetoothError:
                    fail_reason_info = "蓝牙异常";
                    break;
                case NetCollabErrorWrapper.kNetCollabOccupyFailed:
                    fail_reason_info = "抢占失败";
                    break;
                case NetCollabErrorWrapper.kNetCollabConnectTimeOut:
                    fail_reason_info = "连接超时";
                    break;
                case NetCollabErrorWrapper.kNetCollabSoftApError:
                    fail_reason_info = "热点连接错误";
                    break;
                case NetCollabErrorWrapper.kNetCollabServiceConnectedFailed:
                    fail_reason_info = "基础连接建立失败";
                    break;
                case NetCollabErrorWrapper.kNetCollabVersionUnsupported:
                    fail_reason_info = "对端版本不支持";
                    break;
                case NetCollabErrorWrapper.kNetCollabMediaCreateError:
                    fail_reason_info = "通道创建失败";
                    break;
                case NetCollabErrorWrapper.kNetCollabNoAvailableMedia:
                    fail_reason_info = "无可用通道媒介";
                    break;
                case NetCollabErrorWrapper.kNetCollabPasswordFailed:
                    fail_reason_info = "密码获取失败";
                    break;
                case NetCollabErrorWrapper.kNetCollabWifiFailed:
                    fail_reason_info = "热点连接失败";
                    break;
                case NetCollabErrorWrapper.kNetCollabRpcLost:
                    fail_reason_info = "网络协同服务下线";
                    break;
            }
            // No timing properties are added on failure, and SuccessTime is left unchanged.
            properties.AddProperty("fail_reason", fail_reason_info);
            OneTrackWrapper.GetInstance().TrackEvent("function_enable", properties);
        }

        // 发送leave事件
        public static void NetCollabCallOneTrackForLeave(Source src)
        {
            // Counts the DevicePhoneModel entries held by the device service resolved from
            // IocHelper.Services at the moment the event is sent.
            int total_device_number = IocHelper.Services.GetService<IDeviceService>().GetSubClass<DevicePhoneModel>().Count;
            TrackEventPropertiesWrapper page_leave_properties = new TrackEventPropertiesWrapper();
            page_leave_properties.AddProperty("tip", "1262.5.1.1.29721");
            page_leave_properties.AddProperty("total_device_number", (long)total_device_number);    // 设备总量
            // One "leave" event carries both the device count and the source.
            string source_info = "未知";
            // Uses the src argument, not the stored source field, so leave events do not depend on
            // a started connection attempt.
            switch (src)
            {
                case Source.kClient:
                    source_info = "客户端";
                    break;
                case Source.kControlCenter:
                    source_info = "控制中心";
                    break;
                case Source.kPopup:
                    source_info = "弹窗";
                    break;
                case Source.kAuto:
                    source_info = "自动连接";
                    break;
            }
            page_leave_properties.AddProperty("source", source_info);
            OneTrackWrapper.GetInstance().TrackEvent("leave", page_leave_properties);
        }

        // 发送用户交互事件
        public static void NetCollabCallOneTrackForClick(Source src, int position)
        {
            // Same device count as the leave event, taken again at click time.
            int total_device_number = IocHelper.Services.GetService<IDeviceService>().GetSubClass<DevicePhoneModel>().Count;
            TrackEventPropertiesWrapper properties = new TrackEventPropertiesWrapper();
            properties.AddProperty("tip", "1262.5.1.1.29722");
            properties.AddProperty("total_device_number", (long)total_device_number);    // 设备总量
            string source_info = "未知";
            switch (src)
            {
                case Source.kClient:
                    source_info = "客户端";
                    break;
                case Source.kControlCenter:
                    source_info = "控制中心";
                    break;
                case Source.kPopup:
                    source_info = "弹窗";
                    break;
                case Source.kAuto:
                    source_info = "自动连接";
                    break;
            }
            properties.AddProperty("source", source_info);
            // The position is passed through unchanged and sent as a long like the device count.
            properties.AddProperty("position", (long)position);
            OneTrackWrapper.GetInstance().TrackEvent("click", properties);
        }

        // 功能连接断开
        private static TrackEventPropertiesWrapper CreateNetCollabCallDisconnectProperty()
        {
            TrackEventPropertiesWrapper properties = new TrackEventPropertiesWrapper();
            properties.AddProperty("tip", "1262.0.0.0.42094");
            // True only after NetCollabCallOneTrackSetUserDisconnect and before the next start
            // call, since only those two methods write the flag.
            properties.AddProperty("disconnect_type", UserDisconnect ? "主动断开" : "异常断开");
            // Unlike the millisecond durations of the enable event, this lifetime is in seconds,
            // measured from SuccessTime to now; a connection enabled 90 seconds ago reports 90.
            properties.AddProperty("duration", (DateTime.Now - SuccessTime).TotalSeconds);
            return properties;
        }

        /// <summary>
        /// Call before NetCollabCallOneTrackDisconnect so that the disconnect is reported as
        /// user-initiated; the flag stays set until the next start call.
        /// </summary>
        public static void NetCollabCallOneTrackSetUserDisconnect()
        {
            UserDisconnect = true;
        }

        /// <summary>
        /// Adds the caller's error code as given to the shared disconnect properties and sends a
        /// "disconnect" event.
        /// </summary>
        public static void NetCollabCallOneTrackDisconnect(string error_code)
        {
            TrackEventPropertiesWrapper properties = CreateNetCollabCallDisconnectProperty();
            properties.AddProperty("disconnect_reason", error_code);
            OneTrackWrapper.GetInstance().TrackEvent("disconnect", properties);
        }
    }
}
