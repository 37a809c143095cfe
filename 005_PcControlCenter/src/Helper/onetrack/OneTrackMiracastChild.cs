/*
 * Turns screen-casting session state, held in settable properties, into three analytics events
 * sent through OneTrackWrapper: a cast result, a cast stop and a mode switch. Callers set
 * StartTime, Source, ProtocolType, PeerDeviceModel, FailResult and the two mode properties before
 * calling a reporting method, because each method reads them when it runs instead of taking them
 * as arguments. Each event starts from CreateEventProperty, which adds the tip and the fixed
 * device fields. Each event then appends its own fields, with duration as the seconds since
 * StartTime. OnStopMiracast clears IsOperatedStop after reporting, so the flag covers only one
 * stop.
 */
using SolleRa;
using System;
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper.onetrack
{
    public class OneTrackMiracastChild : Singleton<OneTrackMiracastChild>
    {
        /// <summary>
        /// Reference point for every duration field in this class. If it is never set it stays
        /// DateTime.MinValue, and durations come out as a very large number of seconds.
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public String Source { get; set; }

        /// <summary>
        /// Sent as fail_reason. Success and cancel results clear it to empty, while kFail keeps
        /// whatever the caller stored, so the reason must be set before a failure is reported.
        /// </summary>
        public String FailResult { get; set; }

        public String ProtocolType { get; set; }

        /// <summary>
        /// When true, the next OnStopMiracast reports a user-clicked stop. That method resets it to
        /// false after sending.
        /// </summary>
        public bool IsOperatedStop { get; set; } = false;

        public String PeerDeviceModel { get; set; } = string.Empty;

        public String CastType { get; set; } = "屏幕镜像";

        /// <summary>
        /// Chooses screencast_type in OnMiracastResult and after_change_mode in OnSwitchModeResult.
        /// A value of kWindow also decides whether the file fields are filled.
        /// </summary>
        public MiracastModeWrapper CurrentMode { get; set; } = MiracastModeWrapper.kNone;

        /// <summary>
        /// Read only by OnSwitchModeResult, as the mode before the switch.
        /// </summary>
        public MiracastModeWrapper PreviousMode { get; set; } = MiracastModeWrapper.kNone;

        /// <summary>
        /// FileName and FileExeName are sent only while CurrentMode is kWindow. In every other mode
        /// both fields go out as empty strings.
        /// </summary>
        public String FileName { get; set; } = String.Empty;

        public String FileExeName { get; set; } = String.Empty;

        /// <summary>
        /// Private so that outside code cannot create more instances.
        /// </summary>
        private OneTrackMiracastChild() { }


        /// <summary>
        /// Maps the result to a result label and CurrentMode to a cast-type label, then sends a
        /// screencast event. For example, kCancle with kExtend sends the cancel label, an empty
        /// fail_reason and the extend label. kNone or an unlisted mode keeps the "other" label.
        /// </summary>
        public void OnMiracastResult(OneTrackMiracastResult miracastResult)
        {
            string result = "成功";
            switch (miracastResult)
            {
                case OneTrackMiracastResult.kFail:
                    {
                        result = "失败";
                        break;
                    }
                case OneTrackMiracastResult.kCancle:
                    {
                        result = "取消";
                        FailResult = string.Empty;
                        break;
                    }
                // Success and any unlisted result both count as success and clear a stale fail
                // reason.
                case OneTrackMiracastResult.kSuccess:
                default:
                    {
                        FailResult = string.Empty;
                        break;
                    }
            }

            var castType = "其他";
            switch (CurrentMode)
            {
                case MiracastModeWrapper.kClone:
                    {
                        castType = "屏幕镜像";
                        break;
                    }
                case MiracastModeWrapper.kExtend:
                    {
                        castType = "屏幕扩展";
                        break;
                    }
                case MiracastModeWrapper.kWindow:
                    {
                        castType = "窗口镜像";
                        break;
                    }
                case MiracastModeWrapper.kNone:
                default:
                    {
                        break;
                    }
            }

            var trackEvent = CreateEventProperty("1262.4.0.1.29715");
            trackEvent.AddProperty("screencast_result", result);
            trackEvent.AddProperty("fail_reason", FailResult);
            // Elapsed seconds as a double. For example, a StartTime of 10:00:00 and a report at
            // 10:01:30 give 90.0.
            trackEvent.AddProperty("duration", (DateTime.Now - StartTime).TotalSeconds);
            trackEvent.AddProperty("protocol_type", ProtocolType);
            trackEvent.AddProperty("screencast_type", castType);
            trackEvent.AddProperty("source", Source);
            // Window casting is the only mode with a source file. The other modes send empty
            // strings so that the event always has the same field set.
            if (this.CurrentMode == MiracastModeWrapper.kWindow)
            {
                trackEvent.AddProperty("file_exe_name", FileExeName);
                trackEvent.AddProperty("file_name", FileName);
            } else
            {
                trackEvent.AddProperty("file_exe_name", "");
                trackEvent.AddProperty("file_name", "");
            }
            OneTrackWrapper.GetInstance().TrackEvent("screencast", trackEvent);
        }

        /// <summary>
        /// Sends end_screencast with the stop type and the seconds since StartTime, then clears
        /// IsOperatedStop so the next stop defaults to the "other" end type.
        /// </summary>
        public void OnStopMiracast()
        {
            var trackEvent = CreateEventProperty("1262.4.0.1.29716");
            trackEvent.AddProperty("end_type", IsOperatedStop ? "点击结束投屏" : "其他");
            trackEvent.AddProperty("duration", (DateTime.Now - StartTime).TotalSeconds);
            OneTrackWrapper.GetInstance().TrackEvent("end_screencast", trackEvent);
            IsOperatedStop = false;
        }

        /// <summary>
        /// Starts a property set with the given tip, fixed local and peer device-type labels
        /// (computer and TV) and the current PeerDeviceModel.
        /// </summary>
        private TrackEventPropertiesWrapper CreateEventProperty(string tip)
        {
            var prop = new TrackEventPropertiesWrapper();
            prop.AddProperty("tip", tip);
            prop.AddProperty("model_type", "电脑");
            prop.AddProperty("peer_device_type", "电视");
            prop.AddProperty("peer_device_model", PeerDeviceModel);
            return prop;
        }


        /// <summary>
        /// Reports a mode switch with PreviousMode as before_change_mode and CurrentMode as
        /// after_change_mode, so both must already hold their values when this is called. For
        /// example, kClone to kWindow sends the mirror and window labels plus the window's file
        /// fields. The result and FailResult rules match OnMiracastResult.
        /// </summary>
        public void OnSwitchModeResult(OneTrackMiracastResult miracastResult)
        {
            string result = "成功";
            switch (miracastResult)
            {
                case OneTrackMiracastResult.kFail:
                    {
                        result = "失败";
                        break;
                    }
                case OneTrackMiracastResult.kCancle:
                    {
                        result = "取消";
                        FailResult = string.Empty;
                        break;
                    }
                case OneTrackMiracastResult.kSuccess:
                default:
                    {
                        FailResult = string.Empty;
                        break;
                    }
            }

            var castType = "其他";
            switch (PreviousMode)
            {
                case MiracastModeWrapper.kClone:
                    {
                        castType = "屏幕镜像";
                        break;
                    }
                case MiracastModeWrapper.kExtend:
                    {
                        castType = "屏幕扩展";
                        break;
                    }
                case MiracastModeWrapper.kWindow:
                    {
                        castType = "窗口镜像";
                        break;
                    }
                case MiracastModeWrapper.kNone:
                default:
                    {
                        break;
                    }
            }

            var afterChangeMode = "其他";
            switch (CurrentMode)
            {
                case MiracastModeWrapper.kClone:
                    {
                        afterChangeMode = "屏幕镜像";
                        break;
                    }
                case MiracastModeWrapper.kExtend:
                    {
                        afterChangeMode = "屏幕扩展";
                        break;
                    }
                case MiracastModeWrapper.kWindow:
                    {
                        afterChangeMode = "窗口镜像";
                        break;
                    }
                case MiracastModeWrapper.kNone:
                default:
                    {
                        break;
                    }
            }

            var trackEvent = CreateEventProperty("1262.0.0.0.43328");
            trackEvent.AddProperty("switch_result", result);
            // Measured from StartTime, which this method does not update.
            trackEvent.AddProperty("duration", (DateTime.Now - StartTime).TotalSeconds);
            trackEvent.AddProperty("before_change_mode", castType);
            trackEvent.AddProperty("after_change_mode", afterChangeMode);
            if (this.CurrentMode == MiracastModeWrapper.kWindow)
            {
                trackEvent.AddProperty("file_exe_name", FileExeName);
                trackEvent.AddProperty("file_name", FileName);
            } else
            {
                trackEvent.AddProperty("file_exe_name", "");
                trackEvent.AddProperty("file_name", "");
            }
            OneTrackWrapper.GetInstance().TrackEvent("switch", trackEvent);
        }
    }
}
