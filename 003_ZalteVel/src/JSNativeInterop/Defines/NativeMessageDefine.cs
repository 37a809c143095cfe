using System.Runtime.InteropServices;

namespace ZalteVel.JSNativeInterop.Defines
{
    public static class NativeMessageDefine
    {
        /// <summary>
        /// The Win32 COPYDATASTRUCT that WM_COPYDATA carries in its LPARAM.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// JsResponse.status values.
        /// </summary>
        public static class JSResponseStatus
        {
            public const int kSucess = 0;
        }
    }
}
