/*
 * Win32 and DWM declarations used for window styling, DPI queries, owner windows and messages. It
 * also has two wrappers that choose the 32-bit or 64-bit user32 export for window-long access. The
 * enums are passed straight to native calls, so the system reads their numeric values, not their
 * names.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Windows.Graphics;

namespace SubtitleTranscription.Utils
{
    public class PinvokeHelper
    {
        public enum DWMNCRENDERINGPOLICY
        {
            DWMNCRP_USEWINDOWSTYLE,
            DWMNCRP_DISABLED,
            DWMNCRP_ENABLED,
            DWMNCRP_LAST
        }
        public enum DWM_WINDOW_CORNER_PREFERENCE
        {
            DWMWCP_DEFAULT = 0,
            DWMWCP_DONOTROUND = 1,
            DWMWCP_ROUND = 2,
            DWMWCP_ROUNDSMALL = 3
        }
        /// <summary>
        /// Values count up from 1 to DWMWA_USE_HOSTBACKDROPBRUSH at 17, then jump to 20 and then to
        /// 33. The entries after 33 continue from 34 to 38, and DWMWA_LAST is 39.
        /// </summary>
        public enum DWMWINDOWATTRIBUTE
        {
            DWMWA_NCRENDERING_ENABLED = 1,

            DWMWA_NCRENDERING_POLICY,

            DWMWA_TRANSITIONS_FORCEDISABLED,

            DWMWA_ALLOW_NCPAINT,

            DWMWA_CAPTION_BUTTON_BOUNDS,

            DWMWA_NONCLIENT_RTL_LAYOUT,

            DWMWA_FORCE_ICONIC_REPRESENTATION,

            DWMWA_FLIP3D_POLICY,

            DWMWA_EXTENDED_FRAME_BOUNDS,

            DWMWA_HAS_ICONIC_BITMAP,

            DWMWA_DISALLOW_PEEK,

            DWMWA_EXCLUDED_FROM_PEEK,

            DWMWA_CLOAK,

            DWMWA_CLOAKED,

            DWMWA_FREEZE_REPRESENTATION,

            DWMWA_PASSIVE_UPDATE_MODE,

            DWMWA_USE_HOSTBACKDROPBRUSH,

            DWMWA_USE_IMMERSIVE_DARK_MODE = 20,

            DWMWA_WINDOW_CORNER_PREFERENCE = 33,

            DWMWA_BORDER_COLOR,

            DWMWA_CAPTION_COLOR,

            DWMWA_TEXT_COLOR,

            DWMWA_VISIBLE_FRAME_BORDER_THICKNESS,
            
            DWMWA_SYSTEMBACKDROP_TYPE,

            DWMWA_LAST
        }

        /// <summary>
        /// MDT_Default is an alias, so it passes 0, the same as MDT_Effective_DPI.
        /// </summary>
        internal enum Monitor_DPI_Type : int
        {
            MDT_Effective_DPI = 0,
            MDT_Angular_DPI = 1,
            MDT_Raw_DPI = 2,
            MDT_Default = MDT_Effective_DPI
        }

        [DllImport("User32.dll")]
        public static extern int GetDpiForWindow(
           [In] IntPtr hwnd);

        /// <summary>
        /// In 32-bit processes user32 exports only SetWindowLong, while 64-bit processes need
        /// SetWindowLongPtr for pointer-sized values. The wrapper below chooses between them by
        /// IntPtr.Size.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
        private static extern IntPtr SetWindowLongPtr32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", CharSet = CharSet.Auto)]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);


        [DllImport("user32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        private static extern long GetWindowLong32(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr", CharSet = CharSet.Auto)]
        private static extern long GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("Shcore.dll", SetLastError = true)]
        internal static extern int GetDpiForMonitor(IntPtr hmonitor, Monitor_DPI_Type dpiType, out uint dpiX, out uint dpiY);

        /// <summary>
        /// The HRESULT is returned as an int; zero means success.
        /// </summary>
        [DllImport("dwmapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, DWMWINDOWATTRIBUTE dwAttribute, ref DWM_WINDOW_CORNER_PREFERENCE pvAttribute, uint cbAttribute);

        /// <summary>
        /// This overload is for attributes with an int value; cbAttribute is the byte size of
        /// pvAttribute, which is 4 for an int.
        /// </summary>
        [DllImport("dwmapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int dwAttribute, ref int pvAttribute, int cbAttribute);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetCursorPos(out Windows.Graphics.PointInt32 lpPoint);

        [DllImport("User32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("dwmapi.dll")]  //dwmapi.dll：设置缩略图  
        public static extern int DwmSetIconicThumbnail(System.IntPtr hwnd, System.IntPtr hbmp, int dwSITFlags);

        public const int WM_CUSTMSG = 1315;

        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            // An IntPtr size of 4 means the process is 32-bit.
            if (IntPtr.Size == 4)
            {
                return SetWindowLongPtr32(hWnd, nIndex, dwNewLong);
            }
            else
            {
                return SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
            }
        }

        public static long GetWindowLong(IntPtr hWnd, int nIndex)
        {
            if (IntPtr.Size == 4)
            {
                // The cast keeps only the low 32 bits, which is the width of the value the 32-bit
                // export returns.
                return (int)GetWindowLong32(hWnd, nIndex);
            }
            else
            {
                return GetWindowLongPtr64(hWnd, nIndex);
            }
        }
    }

    /// <summary>
    /// Window long indexes passed to PinvokeHelper.SetWindowLong.
    /// </summary>
    public enum LongValueType
    {
        /// <summary>
        /// Writing a window handle at index -8 sets the window's owner. An owned window stays above
        /// its owner and is hidden when the owner is minimized.
        /// </summary>
        GWL_HWNDPARENT = -8,
    }
}
