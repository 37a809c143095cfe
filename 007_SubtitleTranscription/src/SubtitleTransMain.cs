/*
 * Entry points for starting and stopping the subtitle feature and for passing on power events.
 * StartSubtitle begins work only when no top-level window already has the subtitle title, and it
 * sets up file logging first so LogHelper has a logger. Stop requests go to the business layer,
 * and power notifications go to the actions in AppGlobalConsts.
 */
using Microsoft.Win32;
using NLog;
using PInvoke;
using System;
using System.Windows;

namespace SubtitleTranscription
{
    public class SubtitleTransMain
    {
        public static void StartSubtitle()
        {
            IntPtr intPtr = User32.FindWindow(null, AppGlobalConsts.SubtitleWindowTitle);
            if (intPtr == IntPtr.Zero)
            {
                InitLogger();
                InterfaceManager.GetInstance().BusinessFunction.StartSubtitleWork();
            }
        }
        public static void StopSubtitle()
        {
            InterfaceManager.GetInstance().BusinessFunction.StopSubtitleWork();
        }

        public static void NotifyPowerSuspend(bool suspend)
        {
            // true runs PowerSuspendAction and false runs PowerResumeAction; an action that isn't
            // set is skipped.
            if(suspend)
            {
                AppGlobalConsts.PowerSuspendAction?.Invoke();
            }
            else
            {
                AppGlobalConsts.PowerResumeAction?.Invoke();
            }
        }
        private static void InitLogger()
        {
            // Any failure here is swallowed; if no logger was set before, LogHelper calls then do
            // nothing.
            try
            {
                var config = new NLog.Config.LoggingConfiguration();

                string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The timestamp goes down to the second, so each start gets its own log file. The
                // rule below keeps Info through Fatal, so LogHelper.Debug and LogHelper.Trace
                // write nothing.
                string time = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                var logfile = new NLog.Targets.FileTarget("logfile")
                {
                    FileName = commonAppData + "\\MI" + "\\Subtitle" + "\\SubtitleTranscription" + "\\SubtitleTranscription_" + time + ".txt",
                    AutoFlush = true,
                    MaxArchiveFiles = 5,
                };
                config.AddRule(LogLevel.Info, LogLevel.Fatal, logfile);
                LogManager.Configuration = config;

                Utils.LogHelper.Init(NLog.LogManager.GetCurrentClassLogger());
            }
            catch (Exception)
            {
            }
        }
    }
}
