/*
 * Holds process-wide settings that are fixed when the type initializes: window size limits padded
 * by a fixed border, fixed dialog sizes, and localized window titles looked up once through
 * ResourcesManager. It also holds two power callbacks, which SubtitleTransMain.NotifyPowerSuspend
 * invokes when they are set.
 */
using SubtitleTranscription.ResourcesManager;
using System;
using System.Drawing;

namespace SubtitleTranscription
{
    public class AppGlobalConsts
    {
        /// <summary>
        /// Both stay null until some code assigns them, and NotifyPowerSuspend skips an action that
        /// is null.
        /// </summary>
        public static Action PowerSuspendAction = null;
        public static Action PowerResumeAction = null;
        /// <summary>
        /// Static initializers run in text order, so borderThickness must stay above the fields
        /// that read it. With 8, widths gain 16 and heights gain 8, giving for example MinWidth
        /// 1096 and MinHeight 238.
        /// </summary>
        static int borderThickness = 8;
        static int borderWidth = borderThickness * 2;
        static int borderHeight = borderThickness;
        public static int MinWidth = 1080 + borderWidth;
        public static int MinHeight = 230 + borderHeight;
        public static int TwoLanguageMinHeight = 300 + borderHeight;
        public static int MaxWidth = 1920 + borderWidth;
        public static int MaxHeight = 1080 + borderHeight;

        public static Point SubtitleExportMainSize = new Point(360 + borderWidth, 235 + borderHeight);
        public static Point SubtitleExportingSize = new Point(360 + borderWidth, 170 + borderHeight);
        public static Point SubtitleExportFailSize = new Point(360 + borderWidth, 170 + borderHeight);
        public static Point SubtitleExportSuccessSize = new Point(360 + borderWidth, 170 + borderHeight);
        public static Point WarningDialogSize = new Point(360 + borderWidth, 152 + borderHeight);
        public static Point ExitingNoticeSize = new Point(382 + borderWidth, 200 + borderHeight);
        public static Point MiLoginInfoSize= new Point(360 + borderWidth, 170 + borderHeight);

        public static string MutexName= "SubtitleTranscriptionEvent";
        public static string MeetingAssistantClass = "MiMeetingAssistantClass";
        public static string SubtitleWindowTitle = ResourcesManager.ResourcesManager.Resources("SubtitleTranscription");
        public static string MiLoginInfoTitle = ResourcesManager.ResourcesManager.Resources("MiLoginInfoTitle");
        public static string SubtitleContentTitle= ResourcesManager.ResourcesManager.Resources("SubtitleContentTitle");
        public static string IconPath = "SubtitleTranscriptor/Assets/logo.ico";
    }
}
