/*
 * Reports tablet cooperation and tablet sharing events to OneTrackWrapper, keeping the last coop
 * status, share source and share start time on one lazily created instance. Coop connect results
 * read sidebar, resolution and audio settings back from PadCoopWrapper for the stored status.
 * Share connect results add the stored source, the monitor position from PadShareWrapper and the
 * seconds since OnStartShare. For that reason OnStartShare should run before a share result is
 * reported. Suspend and drag-drop events carry only their own reason fields.
 */
using SolleRa;
using System;
using Windows.Media.Devices;
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper.onetrack
{
    public class OneTrackPadShareChild
    {
        private static OneTrackPadShareChild _instance;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static OneTrackPadShareChild Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OneTrackPadShareChild();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Tip identifiers for the four event kinds. Coop and share connect results share the event
        /// name function_enable and differ only by tip.
        /// </summary>
        private static String PadCoopTip = "1262.6.0.1.29723";
        private static String PadShareTip = "1262.7.0.1.29724";
        private static String PadShareSuspend = "1262.0.0.0.35595";
        private static String DragDrop = "1262.0.0.0.35594";

        /// <summary>
        /// Set by OnStartCoop and by both coop connect callbacks. SetCoopProperties passes it to
        /// the PadCoopWrapper queries and uses it to pick connect_function.
        /// </summary>
        private PadCoopStatusWrapper CoopStatus { get; set; }

        private PadShareSource ShareSource { get; set; }

        /// <summary>
        /// Set only by OnStartShare. Until then it is DateTime.MinValue, so share durations depend
        /// on that call happening first.
        /// </summary>
        private DateTime StartTime { get; set; }

        public void OnStartCoop(PadCoopStatusWrapper satus)
        {
            CoopStatus = satus;
        }

        /// <summary>
        /// Stores the status before building the event because SetCoopProperties reads it.
        /// </summary>
        public void OnCoopConnectSuccess(PadCoopStatusWrapper status)
        {
            CoopStatus = status;
            string result = "成功";
            TrackEventPropertiesWrapper properties = CreateEventProperty(PadCoopTip);
            properties.AddProperty("connect_result", result);
            SetCoopProperties(ref properties);
            OneTrackWrapper.GetInstance().TrackEvent("function_enable", properties);
        }

        /// <summary>
        /// Same as the success path, plus the caller's fail_reason.
        /// </summary>
        public void OnCoopConnectFailed(PadCoopStatusWrapper status, string fail_reason)
        {
            CoopStatus = status;
            string result = "失败";
            TrackEventPropertiesWrapper properties = CreateEventProperty(PadCoopTip);
            properties.AddProperty("connect_result", result);
            properties.AddProperty("fail_reason", fail_reason);
            SetCoopProperties(ref properties);
            OneTrackWrapper.GetInstance().TrackEvent("function_enable", properties);
        }

        /// <summary>
        /// Records where sharing started and when, for the later connect result.
        /// </summary>
        public void OnStartShare(PadShareSource source)
        {
            ShareSource = source;
            StartTime = DateTime.Now;
        }

        /// <summary>
        /// The source and duration come from the most recent OnStartShare call.
        /// </summary>
        public void OnShareConnectSuccess()
        {
            TrackEventPropertiesWrapper properties = CreateEventProperty(PadShareTip);
            SetShareProperties(ref properties);
            properties.AddProperty("connect_result", "成功");
            OneTrackWrapper.GetInstance().TrackEvent("function_enable", properties);
        }

        public void OnShareConnectFailed(string fail_reason)
        {
            TrackEventPropertiesWrapper properties = CreateEventProperty(PadShareTip);
            SetShareProperties(ref properties);
            properties.AddProperty("connect_result", "失败");
            properties.AddProperty("fail_reason", fail_reason);
            OneTrackWrapper.GetInstance().TrackEvent("function_enable", properties);
        }

        /// <summary>
        /// Reports an unexpected disconnect with only the caller's reason and code. The int is
        /// widened to Int64 without loss.
        /// </summary>
        public void OnShareSuspend(string fail_reason, int error_code)
        {
            TrackEventPropertiesWrapper properties = CreateEventProperty(PadShareSuspend);
            properties.AddProperty("disconnect_reason", fail_reason);
            properties.AddProperty("error_code", (Int64)error_code);
            OneTrackWrapper.GetInstance().TrackEvent("abnormal_disconnect", properties);
        }

        /// <summary>
        /// kDragDropErrOK sends only the success label. Every other value sends the failure label
        /// and a reason, and the reason stays empty for any error not named in the switch.
        /// </summary>
        public void OnDragDropFinished(DragDropErrorWrapper result)
        {
            TrackEventPropertiesWrapper properties = CreateEventProperty(DragDrop);

            String reason = String.Empty;
            switch (result)
            {
                case DragDropErrorWrapper.kDragDropErrChannel:
                    reason = "通道建立失败";
                    break;
                case DragDropErrorWrapper.kDragDropErrMisconnect:
                    reason = "通道意外断开";
                    break;
                case DragDropErrorWrapper.kDragDropErrTransfer:
                    reason = "文件传输失败";
                    break;
                case DragDropErrorWrapper.kDragDropErrCancel:
                    reason = "用户取消";
                    break;
            }
            if(result == DragDropErrorWrapper.kDragDropErrOK)
            {
                properties.AddProperty("drag_result", "成功");
            }
            else
            {
                properties.AddProperty("drag_result", "失败");
                properties.AddProperty("fail_reason", reason);
            }
            OneTrackWrapper.GetInstance().TrackEvent("drag", properties);
        }

        private TrackEventPropertiesWrapper CreateEventProperty(string tip)
        {
            var prop = new TrackEventPropertiesWrapper();
            prop.AddProperty("tip", tip);
            return prop;
        }

        /// <summary>
        /// Adds the sidebar position, the screen proportion (clone mode only), the audio source and
        /// the connect function. The sidebar and connect-function values stay empty strings for
        /// values the switches do not list, for example kNone.
        /// </summary>
        private void SetCoopProperties(ref TrackEventPropertiesWrapper properties)
        {
            String siderPosition = "";
            PadDockerStatusWrapper dockStatus = PadCoopWrapper.GetInstance().HandleGetPadDockerStatus(this.CoopStatus);
            switch (dockStatus)
            {
                case PadDockerStatusWrapper.kPadDockerHide:
                    siderPosition = "隐藏边栏";
                    break;
                case PadDockerStatusWrapper.kPadDockerLeft:
                    siderPosition = "位于平板左侧";
                    break;
                case PadDockerStatusWrapper.kPadDockerRight:
                    siderPosition = "位于平板右侧";
                    break;
            }
            properties.AddProperty("sidebar_position_setting", siderPosition);

            // The proportion setting applies only to clone mode, so extend and none omit the field
            // entirely. A true HandleGetPadResolution selects the follow-PC aspect label; false
            // selects the follow-tablet label.
            if (this.CoopStatus == PadCoopStatusWrapper.kClone)
            {
                var qualityHelper = PadCoopWrapper.GetInstance().HandleGetPadResolution();
                String resolution = "与平板长宽比例保持一致";
                if (qualityHelper)
                {
                    resolution = "与电脑长宽比例保持一致";
                }
                properties.AddProperty("screen_proportion_setting", resolution);
            }

            // True means audio plays on this PC (local label); false means it plays on the peer.
            var bAudioSource = PadCoopWrapper.GetInstance().HandleGetAudioSource(this.CoopStatus);
            var connState = "对端";
            if (bAudioSource)
            {
                connState = "本机";
            }
            properties.AddProperty("audio_switch_setting", connState);

            String screenModel = "";
            switch (CoopStatus)
            {
                case PadCoopStatusWrapper.kClone:
                    screenModel = "屏幕镜像";
                    break;
                case PadCoopStatusWrapper.kExtend:
                    screenModel = "屏幕扩展";
                    break;
                case PadCoopStatusWrapper.kNone:
                    break;
            }
            properties.AddProperty("connect_function", screenModel);
        }

        /// <summary>
        /// Adds source, screen arrangement and duration. Unlisted source or position values are
        /// sent as empty strings.
        /// </summary>
        private void SetShareProperties(ref TrackEventPropertiesWrapper properties)
        {
            String source = "";
            switch (ShareSource)
            {
                case PadShareSource.kControlCenter:
                    source = "控制中心";
                    break;
                case PadShareSource.kClient:
                    source = "客户端";
                    break;
                case PadShareSource.kDevicePage:
                    source = "设备管理页";
                    break;
                case PadShareSource.kEdgeTrigger:
                    source = "指针拖动连接";
                    break;
            }
            properties.AddProperty("source", source);

            String position = "";

            var tablePostion = PadShareWrapper.GetInstance().HandleGetPadShareMonitorPosition();
            switch (tablePostion)
            {
                case PadPositionWrapper.kLeft:
                    position = "平板在电脑左侧";
                    break;
                case PadPositionWrapper.kUp:
                    position = "平板在电脑上方";
                    break;
                case PadPositionWrapper.kRight:
                    position = "平板在电脑右侧";
                    break;
                case PadPositionWrapper.kDown:
                    position = "平板在电脑下方";
                    break;
            }
            properties.AddProperty("screen_arrange_setting", position);
            // Seconds since OnStartShare. For example, a start at 12:00:00 and a result at
            // 12:00:05 give 5.0.
            properties.AddProperty("duration", (DateTime.Now - StartTime).TotalSeconds);
        }
    }
}
