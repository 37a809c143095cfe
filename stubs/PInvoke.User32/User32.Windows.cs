// Stand-in for the PInvoke.User32 package (continued): the window members the main program calls,
// each a DllImport of user32.dll doing the real work.
using System;
using System.Runtime.InteropServices;

namespace PInvoke
{
    public static partial class User32
    {
        public enum WindowLongIndexFlags
        {
            GWLP_WNDPROC = -4,
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll", EntryPoint = "PostMessageW", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hWnd, WindowMessage wMsg, IntPtr wParam, IntPtr lParam);
    }
}
