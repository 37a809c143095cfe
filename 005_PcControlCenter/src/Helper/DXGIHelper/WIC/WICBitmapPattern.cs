/*
 * Describes a masked byte pattern at a stream position, with Pattern and Mask pointing to
 * unmanaged memory.
 */
using System;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

public struct WICBitmapPattern
{
    public LARGE_INTEGER Position; // uoffset_t
    public uint Length;
    public IntPtr Pattern; // byte [Length]
    public IntPtr Mask; // byte [Length]
    private bool EndOfStream;
}
