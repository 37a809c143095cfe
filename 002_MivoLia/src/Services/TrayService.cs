/*
 * Receives tray icon callbacks from TrayControlWrapper (registered in Init) and maps them to
 * windows. A single click starts a 200 ms timer, and a double click cancels it, so when both
 * arrive within that time only the double-click action runs. Right-click opens a reused TrayWindow
 * at the given position. Usage events are tracked only once privacy is agreed, and system color
 * changes are forwarded so the tray icon theme updates.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using SolleRa.CommonSpace;
using SolleRa.event_track_wrapper;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using System;
using Windows.Foundation;
using Windows.System;
using Windows.System.Threading;
using Windows.UI.ViewManagement;
using MivoLia.PopWindows;
using MivoLia.Services.Interfaces;

namespace MivoLia.Services
{
    class TrayService : ITrayService, ITrayControlWrapperUI
    {
        /// <summary>
        /// Created on the first right-click, reused afterwards and reset to null when the window
        /// closes.
        /// </summary>
        private TrayWindow _trayWindow = null;
        /// <summary>
        /// Holds the pending single-click timer; each click replaces it.
        /// </summary>
        private ThreadPoolTimer _clickTimer;
        private UISettings _uiSettings;
        /// <summary>
        /// Built once in Init and reused for every click timer.
        /// </summary>
        private TimerElapsedHandler _timerHandler;

        /// <summary>
        /// OnTrayClick relies on _timerHandler, so Init has to run before tray clicks arrive.
        /// </summary>
        public void Init()
        {
            TrayControlWrapper.GetInstance().AddUI(this);
            _timerHandler = new TimerElapsedHandler(OnClickTimerTick);

            _uiSettings = new UISettings();
            _uiSettings.ColorValuesChanged += OnColorValuesChanged;
        }

        /// <summary>
        /// Any system color change refreshes the tray icon theme.
        /// </summary>
        private void OnColorValuesChanged(UISettings sender, object args)
        {
            TrayControlWrapper.GetInstance().HandleUpdateThemeTray();
        }

        public void OnOpenControlCenter()
        {
            LogHelper.Debug(LogConsts.AppTag, "---OnTrayClick.");
            OnTrayClick();
        }

        public void OnTrayDoubleClick()
        {
            LogHelper.Debug(LogConsts.AppTag, "---OnTrayDoubleClick.");
            OnDoubleClick();
        }

        public void OnOpenTrayBox(int x, int y)
        {
            // Both tracking events are sent only when privacy has been agreed; the window opens
            // either way.
            bool isAgreePrivacy = PrivacyService.GetInstance().IsAgreePrivacy();
            if(isAgreePrivacy)
            {
                TrackEventPropertiesWrapper properties = new TrackEventPropertiesWrapper();
                properties.AddProperty("tip", "1262.1.0.1.29696");
                OneTrackWrapper.GetInstance().TrackEvent("expose", properties);
                LogHelper.Debug(LogConsts.AppTag, "OnOpenTrayBox  TrackEvent");

                TrackEventPropertiesWrapper properties1 = new TrackEventPropertiesWrapper();
                properties1.AddProperty("tip", "1262.1.0.1.29698");
                properties1.AddProperty("click_content", "右键");
                OneTrackWrapper.GetInstance().TrackEvent("click", properties1);
            }

            // The Closed handler clears the field, so the next right-click builds a new window.
            if (_trayWindow == null)
            {
                _trayWindow = new TrayWindow();
                _trayWindow.Closed += OnTrayWindowClosed;
            }
            // Moves the window to the given x and y before activating it.
            _trayWindow.ResetWindowPos(x, y);
            _trayWindow.Activate();
        }

        private void OnTrayClick()
        {
            // The single-click action is delayed 200 ms. If OnTrayDoubleClick comes at, say, 150
            // ms, the timer is cancelled and only the double-click action runs; after 200 ms the
            // single-click action has already been queued.
            _clickTimer = ThreadPoolTimer.CreateTimer(_timerHandler, TimeSpan.FromMilliseconds(200));
        }

        private void OnDoubleClick()
        {
            // The field is null until the first single click.
            if (_clickTimer != null)
            {
                _clickTimer.Cancel();
            }
            bool isAgreePrivacy = PrivacyService.GetInstance().IsAgreePrivacy();
            if(isAgreePrivacy)
            {
                TrackEventPropertiesWrapper properties1 = new TrackEventPropertiesWrapper();
                properties1.AddProperty("tip", "1262.1.0.1.29698");
                properties1.AddProperty("click_content", "双击");
                OneTrackWrapper.GetInstance().TrackEvent("click", properties1);
            }
            // The click is tracked regardless, but the window is shown only when the double-click
            // setting is Open.
            if (LocalSettingsHelper.DoubleClickActiveWindow == ButtonStatus.Open)
            {
                App.Current.StartupWindow.ShowActivated(true, isAgreePrivacy);
            }
        }

        /// <summary>
        /// The timer fires on a thread-pool thread, so the work is queued to the UI thread. With
        /// privacy agreed, a pending enforced update shows the update window in place of the main
        /// panel. Without agreement, the startup window is shown with isAgreePrivacy false.
        /// </summary>
        private void OnClickTimerTick(ThreadPoolTimer timer)
        {
            UIDispathHelper.TryEnqueue(() =>
            {
                bool isAgreePrivacy = PrivacyService.GetInstance().IsAgreePrivacy();
                if(isAgreePrivacy)
                {
                    TrackEventPropertiesWrapper properties1 = new TrackEventPropertiesWrapper();
                    properties1.AddProperty("tip", "1262.1.0.1.29698");
                    properties1.AddProperty("click_content", "单击");
                    OneTrackWrapper.GetInstance().TrackEvent("click", properties1);
                    if (OTAService.GetInstance().IsHasUpdata && OTAService.GetInstance().IsEnforceUpdate)
                    {
                        LogHelper.Debug(LogConsts.AppTag, " OTA TrayControl  OnClickTimerTick HasUpdata && IsEnforceUpdate ");
                        OTAService.GetInstance().ShowUpdateWindowOnLowerRightCorner();
                    }
                    else
                    {
                        PcControlCenter.PcControlCenter.ShowMainPanel();
                    }
                }
                else
                {
                    App.Current.StartupWindow.ShowActivated(true, isAgreePrivacy);
                }
            });
        }

        /// <summary>
        /// Dropping the reference lets OnOpenTrayBox create a fresh window next time.
        /// </summary>
        private void OnTrayWindowClosed(object sender, Microsoft.UI.Xaml.WindowEventArgs args)
        {
            _trayWindow = null;
        }
    }
}
