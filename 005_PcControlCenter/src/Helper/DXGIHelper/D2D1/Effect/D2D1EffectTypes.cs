using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.D2D1.Effect;

/// <summary>
/// Sampling filter of an effect input, 32 bits wide; no value is used here.
/// </summary>
public enum D2D1_FILTER { }

/// <summary>
/// How an effect input is sampled (d2d1effectauthor.h).
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct D2D1_INPUT_DESCRIPTION
{
    public D2D1_FILTER filter;
    public uint levelOfDetailCount;
}

/// <summary>
/// A lookup texture an effect's shader reads; no slot is called from managed code.
/// </summary>
[ComImport]
[Guid("688d15c3-02b0-438d-b13a-d1b44c32c39a")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1ResourceTexture
{
}
