/*
 * Classifies each Windows unlock as fingerprint or non-fingerprint and reports it.
 * StartOneTrackWatcher subscribes to session lock and unlock events and watches the Biometrics
 * Operational log for event ID 1004. A logged event sets a flag and a lock clears it. An unlock
 * reports after a two-second delay based on the flag. StopWatcher disposes the log watcher only
 * after StartOneTrackWatcher has run.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using PcManagerSharedLib;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Security.Authentication.ExtendedProtection;
using System.Threading.Tasks;
using SolleRa.event_track_wrapper;

namespace PcControlCenter.Helper.ontrack
{
    public class OneTrackDeviceMonitor : Singleton<OneTrackDeviceMonitor>
    {

        private EventLogWatcher _eventWatcher;
        /// <summary>
        /// Set by the log watcher and cleared on session lock, so it reflects only log events since
        /// the last lock.
        /// </summary>
        private bool _isEventWritten = false;
        private bool _isStartMonitor = false;

        private OneTrackDeviceMonitor() { }


        public void StartOneTrackWatcher()
        {
            StartEventWatcher();
            _isStartMonitor = true;
        }

        public void StartEventWatcher()
        {
            // The SessionSwitch handler is attached through InvokeOnEventsThread, so the
            // subscription is made on the thread that raises system events.
            Microsoft.Win32.SystemEvents.InvokeOnEventsThread(() => { Microsoft.Win32.SystemEvents.SessionSwitch += new Microsoft.Win32.SessionSwitchEventHandler(SystemEventsSessionSwitch); });
            // XPath filter that limits the watcher to records with EventID 1004.
            String query = @"*[System/EventID=1004]";
            EventLogQuery eventLogQuery = new EventLogQuery("Microsoft-Windows-Biometrics/Operational", PathType.LogName, query);
            _eventWatcher = new EventLogWatcher(eventLogQuery);
            _eventWatcher.EventRecordWritten += new EventHandler<EventRecordWrittenEventArgs>(EventWritten);
            _eventWatcher.Enabled = true;
        }

        public void SystemEventsSessionSwitch(Object sender, Microsoft.Win32.SessionSwitchEventArgs e)
        {
            if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionUnlock)
            {
                _ = Task.Run(() =>
                {
                    // The delay gives the log watcher time to set the flag before it is read.
                    System.Threading.Thread.Sleep(2000);
                    if (_isEventWritten)
                    {
                        OneTrackLock("指纹解锁");
                    }
                    else
                    {
                        OneTrackLock("非指纹解锁");
                    }
                });
            }
            else if (e.Reason == Microsoft.Win32.SessionSwitchReason.SessionLock)
            {
                _isEventWritten = false;
            }
        }

        public void EventWritten(Object sender, EventRecordWrittenEventArgs e)
        {
            _isEventWritten = true;
        }

        /// <summary>
        /// Logs the unlock type and then sends device_unlocking on the thread pool.
        /// </summary>
        public void OneTrackLock(string lockMethod)
        {
            LogHelper.Debug("OneTrackLock", $"{lockMethod}", "OneTrackLock");
            _ = Task.Run(() =>
            {
                TrackEventPropertiesWrapper prop = new TrackEventPropertiesWrapper();
                prop.AddProperty("tip", "1262.0.0.0.35381");
                prop.AddProperty("unlocking_type", lockMethod);
                OneTrackWrapper.GetInstance().TrackEvent("device_unlocking", prop);
            });
        }

        /// <summary>
        /// Guarded by _isStartMonitor, so a call before starting or a repeat call only logs.
        /// </summary>
        public void StopWatcher()
        {
            LogHelper.Info("StopWatcher", "[StopWatcher Start]");
            if (_isStartMonitor)
            {
                _isStartMonitor = false;
                LogHelper.Debug("OneTrack", "StartDispose", "StopWatcher");
                _eventWatcher?.Dispose();
                LogHelper.Debug("OneTrack", "EndDispose", "StopWatcher");
            }
            LogHelper.Info("StopWatcher", "[StopWatcher End]");
        }
    }
}
