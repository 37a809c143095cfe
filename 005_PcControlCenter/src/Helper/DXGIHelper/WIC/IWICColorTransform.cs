/*
 * Declares the COM interface that converts a bitmap source between color contexts. The base
 * methods are repeated first because COM interop assigns vtable slots in this declaration's order.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

[Guid("B66F034F-D0E2-40ab-B436-6DE39E321A94")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICColorTransform : IWICBitmapSource
{
    HRESULT GetSize(out uint puiWidth, out uint puiHeight);

    HRESULT GetPixelFormat(out Guid pPixelFormat);

    HRESULT GetResolution(out double pDpiX, out double pDpiY);

    HRESULT CopyPalette(IWICPalette pIPalette);

    HRESULT CopyPixels(ref WICRect prc, uint cbStride, uint cbBufferSize, IntPtr pbBuffer);

    /// <summary>
    /// Initialize must run before any pixels are read.
    /// </summary>
    HRESULT Initialize(IWICBitmapSource pIBitmapSource, IWICColorContext pIContextSource,
        IWICColorContext pIContextDest, ref Guid pixelFmtDest);
}
