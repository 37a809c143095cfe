/*
 * Declares the COM interface that converts a bitmap source to another pixel format. The base
 * methods come first to keep the native vtable order.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

[Guid("00000301-a8f2-4877-ba0a-fd2b6645fb94")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICFormatConverter : IWICBitmapSource
{
    HRESULT GetSize(out uint puiWidth, out uint puiHeight);

    HRESULT GetPixelFormat(out Guid pPixelFormat);

    HRESULT GetResolution(out double pDpiX, out double pDpiY);

    HRESULT CopyPalette(IWICPalette pIPalette);

    HRESULT CopyPixels(ref WICRect prc, uint cbStride, uint cbBufferSize, IntPtr pbBuffer);

    /// <summary>
    /// Initialize must succeed before any pixels are read. The dither, palette and alpha threshold
    /// matter when the target format is indexed.
    /// </summary>
    HRESULT Initialize(IWICBitmapSource pISource, ref Guid dstFormat, WICBitmapDitherType dither, IWICPalette pIPalette,
        double alphaThresholdPercent, WICBitmapPaletteType paletteTranslate);

    /// <summary>
    /// Checks a pair of formats without converting anything.
    /// </summary>
    HRESULT CanConvert(ref Guid srcPixelFormat, ref Guid dstPixelFormat, [MarshalAs(UnmanagedType.Bool)] out bool pfCanConvert);
}
