/*
 * Mirrors the Direct2D 3x2 float matrix in memory so it can be passed to native calls: six floats
 * laid out back to back, 24 bytes in all.
 */
using System.Runtime.InteropServices;


namespace PcControlCenter.Helper.DXGIHelper.Direct2D
{
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public class D2D1_MATRIX_3X2_F
    {
        [FieldOffset(0)]
        public float _11;


        [FieldOffset(4)]
        public float _12;


        [FieldOffset(8)]
        public float _21;


        [FieldOffset(12)]
        public float _22;


        [FieldOffset(16)]
        public float _31;


        [FieldOffset(20)]
        public float _32;
    }
}
