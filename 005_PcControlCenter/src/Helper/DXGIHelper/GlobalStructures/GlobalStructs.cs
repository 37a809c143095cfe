using System;
using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.GlobalStructures
{
    /// <summary>
    /// Win32 RECT: four 4-byte edges, left, top, right, bottom.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Win32 SIZE, as filled by GetTextExtentPoint32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SIZE
    {
        public int cx;
        public int cy;
    }

    /// <summary>
    /// 64-bit signed value; the native union's low/high halves share these 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LARGE_INTEGER
    {
        public long QuadPart;
    }

    /// <summary>
    /// PROPVARIANT: the type tag and three reserved words, then the value union, which is two
    /// pointers wide (16 bytes in all on 32-bit, 24 on 64-bit). A class, so that a parameter of
    /// this type is passed as the PROPVARIANT* the native methods take.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PROPVARIANT
    {
        public ushort vt;
        public ushort wReserved1;
        public ushort wReserved2;
        public ushort wReserved3;
        public IntPtr p;
        public IntPtr p2;
    }
}
