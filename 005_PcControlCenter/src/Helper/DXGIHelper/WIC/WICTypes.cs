using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

/// <summary>
/// WIC enums of the declared methods, 32 bits wide; no code here passes a value, so none is named.
/// </summary>
public enum WICBitmapPaletteType { }
public enum WICBitmapDitherType { }
public enum WICComponentType { }

/// <summary>
/// A pixel rectangle: origin, then size, four 4-byte integers.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct WICRect
{
    public int X;
    public int Y;
    public int Width;
    public int Height;
}
