// Stand-in for the PInvoke.Windows.Core package (not served by the registry): the Win32 POINT and RECT
// structs, laid out as user32 expects them.
using System.Runtime.InteropServices;

namespace PInvoke
{
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
