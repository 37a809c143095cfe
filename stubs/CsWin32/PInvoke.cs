// Stands in for the Win32 calls and handle types the Microsoft.Windows.CsWin32 source generator would
// write (the package is not served here): the same names, calling user32 directly.
using System;
using System.Runtime.InteropServices;
using Windows.Win32.Foundation;

namespace Windows.Win32
{
    public static class PInvoke
    {
        [DllImport("user32.dll", EntryPoint = "FindWindowW", CharSet = CharSet.Unicode)]
        private static extern nint FindWindowNative(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        private static extern nint SendMessageNative(nint hWnd, uint Msg, nuint wParam, nint lParam);

        public static HWND FindWindow(string lpClassName, string lpWindowName)
        {
            return (HWND)FindWindowNative(lpClassName, lpWindowName);
        }

        public static nint SendMessage(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam)
        {
            return SendMessageNative(hWnd, Msg, wParam, lParam);
        }
    }
}

namespace Windows.Win32.Foundation
{
    public readonly struct HWND
    {
        public readonly nint Value;
        public HWND(nint value) => Value = value;
        public static implicit operator nint(HWND value) => value.Value;
        public static explicit operator HWND(nint value) => new HWND(value);
    }

    public readonly struct WPARAM
    {
        public readonly nuint Value;
        public WPARAM(nuint value) => Value = value;
        public static implicit operator nuint(WPARAM value) => value.Value;
        public static explicit operator WPARAM(nuint value) => new WPARAM(value);
    }

    public readonly struct LPARAM
    {
        public readonly nint Value;
        public LPARAM(nint value) => Value = value;
        public static implicit operator nint(LPARAM value) => value.Value;
        public static explicit operator LPARAM(nint value) => new LPARAM(value);
    }

}
