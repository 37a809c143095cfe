// STAND-IN for H.NotifyIcon.WinUI's window extensions (the package is not served): hiding a window
// to the tray, handing the efficiency mode on to the served H.NotifyIcon package.
using H.NotifyIcon.EfficiencyMode;
using Microsoft.UI.Xaml;

namespace H.NotifyIcon
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Hides the window (it stays alive) and, when asked, lowers the process to efficiency mode.
        /// </summary>
        public static void Hide(this Window window, bool enableEfficiencyMode = true)
        {
            window.AppWindow.Hide();
            if (enableEfficiencyMode)
            {
                EfficiencyModeUtilities.SetEfficiencyMode(true);
            }
        }
    }
}
