// Stand-in for the PInvoke.User32 package (not served by the registry): the members the parts call,
// each a DllImport of user32.dll doing the real work, with the constants they pass.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace PInvoke
{
    public static partial class User32
    {
        public static class SpecialWindowHandles
        {
            public static readonly IntPtr HWND_TOP = IntPtr.Zero;
            public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
            public static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
            public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);
        }

        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOZORDER = 0x0004,
            SWP_NOACTIVATE = 0x0010,
            SWP_FRAMECHANGED = 0x0020,
            SWP_SHOWWINDOW = 0x0040,
        }

        public enum WindowShowStyle : uint
        {
            SW_HIDE = 0,
        }

        public enum WindowMessage : uint
        {
            WM_SETICON = 0x0080,
            WM_NCMOUSEMOVE = 0x00A0,
            WM_SYSCOMMAND = 0x0112,
        }

        public enum ImageType : uint
        {
            IMAGE_ICON = 1,
        }

        [Flags]
        public enum LoadImageFlags : uint
        {
            LR_LOADFROMFILE = 0x0010,
        }

        /// <summary>The wParam of WM_SETICON.</summary>
        public enum Icon
        {
            Small = 0,
            Big = 1,
        }

        public enum MonitorOptions : uint
        {
            MONITOR_DEFAULTTONEAREST = 2,
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hWndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, SetWindowPosFlags uFlags);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, WindowMessage wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadImage(IntPtr hInst, string name, ImageType type, int cx, int cy, LoadImageFlags fuLoad);

        [DllImport("user32.dll")]
        public static extern int GetDpiForWindow(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromPoint(POINT pt, MonitorOptions dwFlags);

        [DllImport("user32.dll", EntryPoint = "GetCursorPos", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT lpPoint);

        /// <summary>The cursor position in screen coordinates; throws when user32 reports a failure.</summary>
        public static POINT GetCursorPos()
        {
            if (!GetCursorPos(out POINT point))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return point;
        }
    }
}
