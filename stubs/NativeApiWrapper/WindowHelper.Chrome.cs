// STAND-IN (continued) for NativeApiWrapper.WindowHelper: the browser widget window that the main
// window's WebView2 owns, found and shown with user32.
using System;
using System.Runtime.InteropServices;

namespace NativeApiWrapper
{
    public static partial class WindowHelper
    {
        private const string ChromeWidgetClass = "Chrome_WidgetWin_1";
        private const uint GW_OWNER = 4;
        private const int SW_SHOWNA = 8;

        /// <summary>The top-level browser widget owned by a window of this process, or 0.</summary>
        public static long FindChromeWidget()
        {
            int pid = Environment.ProcessId;
            IntPtr hwnd = IntPtr.Zero;
            while ((hwnd = FindWindowEx(IntPtr.Zero, hwnd, ChromeWidgetClass, null)) != IntPtr.Zero)
            {
                IntPtr owner = GetWindow(hwnd, GW_OWNER);
                if (owner != IntPtr.Zero && GetWindowThreadProcessId(owner, out uint ownerPid) != 0 && ownerPid == pid)
                {
                    return hwnd.ToInt64();
                }
            }
            return 0;
        }

        /// <summary>Shows the browser widget again (without activating it) when the owner window is visible.</summary>
        public static void EnsureChromeWidgetShow(long owner_hwnd)
        {
            long widget = FindChromeWidget();
            if (widget != 0 && IsWindowVisible(new IntPtr(owner_hwnd)))
            {
                ShowWindow(new IntPtr(widget), SW_SHOWNA);
            }
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWindowVisible(IntPtr hWnd);
    }
}
