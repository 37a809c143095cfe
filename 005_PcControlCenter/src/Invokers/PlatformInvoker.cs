/*
 * Gathers P/Invoke declarations for DWM, user32, gdi32 and kernel32, used to set window corner
 * rounding, minimise a window, measure text with a GDI font, and read or write window style
 * fields. The enums carry only the constant values these calls need. GetWindowLongEx and
 * SetWindowLong choose the 32-bit or pointer-sized entry point from IntPtr.Size. SetWindowLong
 * throws a Win32Exception only when the result is zero and the last error is nonzero.
 */
using GlobalStructures = PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using System;
using System.Runtime.InteropServices;

//
// 参考： https://docs.microsoft.com/en-us/windows/win32/dwm/customframe
//
namespace PcControlCenter.Invokers
{
    public class PlatformInvoker
    {
        /// <summary>
        /// Contains the corner preference values that can be used with the 
        /// <see cref="DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE"/> flag of the 
        /// <see cref="DwmSetWindowAttribute"/> function.
        /// </summary>
        public enum DWM_WINDOW_CORNER_PREFERENCE
        {
            DWMWCP_DEFAULT = 0,
            DWMWCP_DONOTROUND = 1,
            DWMWCP_ROUND = 2,
            DWMWCP_ROUNDSMALL = 3,
        }


        /// <summary>
        /// https://learn.microsoft.com/en-us/windows/win32/api/dwmapi/ne-dwmapi-dwmwindowattribute
        /// "dwmapi.h"
        /// </summary>
        public enum DWMWINDOWATTRIBUTE
        {
            /// <summary>
            /// "win11下特有的特性"
            /// Controls the policy that rounds top-level window corners.
            /// The pvAttribute parameter points to a value of type <see cref="PlatformInvoker.DWM_WINDOW_CORNER_PREFERENCE"/>.
            /// This value specifies the policy that rounds top-level window corners. This policy is only applied when the window has the WS_OVERLAPPED window
            /// style and can be overridden with <see cref="DwmSetWindowAttribute"/>.
            /// </summary>
            DWMWA_WINDOW_CORNER_PREFERENCE = 33,
        }


        #region 常量定义
        [Flags]
        public enum ExtendedWindowStyles
        {
            /// <summary>
            /// Windows with this extended style are kept out of the taskbar and the Alt+Tab list.
            /// </summary>
            WS_EX_TOOLWINDOW = 0x00000080,
        }

        public enum WINDOW_CMD_SHOW
        {
            /// <summary>
            /// Minimises the window and activates the next top-level window.
            /// </summary>
            SW_MINIMIZE = 6
        }

        public enum GetWindowLongFields
        {
            /// <summary>
            /// The negative index selects the extended window style rather than a byte offset into
            /// the window's extra data.
            /// </summary>
            GWL_EXSTYLE = (-20)
        }

        #endregion

        #region 函数定义
        /// <summary>
        /// With PreserveSig = false, a failing HRESULT is thrown as an exception instead of being
        /// returned. cbAttribute gives the byte size of the value passed by reference.
        /// </summary>
        [DllImport("dwmapi.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        public static extern void DwmSetWindowAttribute(IntPtr hwnd, DWMWINDOWATTRIBUTE attribute, ref DWM_WINDOW_CORNER_PREFERENCE pvAttribute, uint cbAttribute);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, WINDOW_CMD_SHOW nCmdShow);

        [DllImport("gdi32.dll")]
        public static extern bool GetTextExtentPoint32(IntPtr hdc, String lpString, int cbString, out GlobalStructures.SIZE lpSize);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(HandleRef hWnd);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateFont(int nHeight, int nWidth, int nEscapement, int nOrientation, int fnWeight, uint fdwItalic, uint fdwUnderline, uint fdwStrikeOut, uint fdwCharSet, uint fdwOutputPrecision, uint fdwClipPrecision, uint fdwQuality, uint fdwPitchAndFamily, string lpszFace);
        /// <summary>
        /// Returns the object previously selected into the device context, so it can be selected
        /// back afterwards.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject([In] IntPtr hdc, [In] IntPtr hgdiobj);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("User32.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
        private static extern long GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport("User32.dll", EntryPoint = "GetWindowLongPtr", CharSet = CharSet.Auto)]
        private static extern long GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        /// <summary>
        /// A 32-bit user32 does not export GetWindowLongPtr, so that case uses GetWindowLong and
        /// narrows the result to int. For example, a style of 0x80000000 comes back as the negative
        /// long -2147483648.
        /// </summary>
        public static long GetWindowLongEx(IntPtr hWnd, int nIndex)
        {
            if (IntPtr.Size == 4)
            {
                return unchecked((int)GetWindowLong32(hWnd, nIndex));
            }
            else
            {
                return GetWindowLongPtr64(hWnd, nIndex);
            }
        }


        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
        private static extern IntPtr IntSetWindowLongPtr(
            IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        private static extern int IntSetWindowLong(
            IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("kernel32.dll", EntryPoint = "SetLastError")]
        public static extern void SetLastError(int dwErrorCode);

        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            int error = 0;
            IntPtr result = IntPtr.Zero;
            // Win32 SetWindowLong doesn't clear error on success
            SetLastError(0);

            // The branch follows the process bitness, because SetWindowLongPtr is only exported by
            // 64-bit user32.
            if (IntPtr.Size == 4)
            {
                // use SetWindowLong
                Int32 tempResult = IntSetWindowLong(
                    hWnd, nIndex, IntPtrToInt32(dwNewLong));
                // The error is read straight after the call, before any other interop call can
                // overwrite it; SetLastError = true on the import makes it readable.
                error = Marshal.GetLastWin32Error();
                result = new IntPtr(tempResult);
            }
            else
            {
                // use SetWindowLongPtr
                result = IntSetWindowLongPtr(
                    hWnd, nIndex, dwNewLong);
                error = Marshal.GetLastWin32Error();
            }

            // Zero can be a legitimate previous value, so zero alone is not treated as failure.
            // Because the last error was cleared to 0 beforehand, a nonzero error here comes from
            // this call.
            if ((result == IntPtr.Zero) && (error != 0))
            {
                throw new System.ComponentModel.Win32Exception(error);
            }

            // Returns the previous value of the field.
            return result;
        }

        /// <summary>
        /// Keeps only the low 32 bits. For example, 0x1_0000_0005 becomes 5 and 0xFFFFFFFF becomes
        /// -1.
        /// </summary>
        private static int IntPtrToInt32(IntPtr intPtr)
        {
            return unchecked((int)intPtr.ToInt64());
        }
        #endregion
    }
}
