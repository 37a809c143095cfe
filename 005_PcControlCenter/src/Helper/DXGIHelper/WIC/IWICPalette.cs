/*
 * Declares the COM palette interface. A palette is filled by one of the four Initialize methods,
 * then queried for its type, color count and colors, and for whether it is black-and-white,
 * grayscale or has alpha.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

[Guid("00000040-a8f2-4877-ba0a-fd2b6645fb94")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICPalette
{
    HRESULT InitializePredefined(WICBitmapPaletteType ePaletteType, [MarshalAs(UnmanagedType.Bool)] bool fAddTransparentColor);

    HRESULT InitializeCustom(uint pColors, uint cCount);

    /// <summary>
    /// cCount caps how many colors are derived from the bitmap.
    /// </summary>
    HRESULT InitializeFromBitmap([MarshalAs(UnmanagedType.Interface)]
    IWICBitmapSource pISurface, uint cCount, [MarshalAs(UnmanagedType.Bool)] bool fAddTransparentColor);

    /// <summary>
    /// Copies another palette's contents into this one.
    /// </summary>
    HRESULT InitializeFromPalette(IWICPalette pIPalette);

    HRESULT GetType(out WICBitmapPaletteType pePaletteType);

    HRESULT GetColorCount(out uint pcCount);

    HRESULT GetColors(uint cCount, out uint pColors, out uint pcActualColors);

    HRESULT IsBlackWhite([MarshalAs(UnmanagedType.Bool)] out bool pfIsBlackWhite);

    /// <summary>
    /// This query marshals its result as a 4-byte Bool.
    /// </summary>
    HRESULT IsGrayscale([MarshalAs(UnmanagedType.Bool)] out bool pfIsGrayscale);

    HRESULT HasAlpha([MarshalAs(UnmanagedType.Bool)] out bool pfHasAlpha);
}
