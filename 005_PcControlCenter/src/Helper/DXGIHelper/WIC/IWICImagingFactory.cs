/*
 * Declares the imaging factory COM interface, which creates decoders, encoders, palettes, format
 * converters, scalers, clippers, rotators, streams, color contexts, bitmaps and metadata writers.
 * The methods must keep this exact order, because COM calls go by vtable slot and not by name.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

[Guid("ec5ec8a9-c395-4314-9c77-54d7a935ff70")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICImagingFactory
{
    /// <summary>
    /// metadataOptions chooses whether metadata is cached when the decoder loads or only when it is
    /// first read.
    /// </summary>
    HRESULT CreateDecoderFromFilename([MarshalAs(UnmanagedType.LPWStr)] string wzFilename, ref Guid pguidVendor,
        int dwDesiredAccess, WICDecodeOptions metadataOptions, out IWICBitmapDecoder? ppIDecoder);

    /// <summary>
    /// Any IStream implementation can be passed, since it is marshaled as a COM interface pointer.
    /// </summary>
    HRESULT CreateDecoderFromStream([MarshalAs(UnmanagedType.Interface)]
    IStream pIStream, ref Guid pguidVendor, WICDecodeOptions metadataOptions, out IWICBitmapDecoder? ppIDecoder);

    HRESULT CreateDecoderFromFileHandle(IntPtr hFile, ref Guid pguidVendor, WICDecodeOptions metadataOptions,
        out IWICBitmapDecoder? ppIDecoder);

    HRESULT CreateComponentInfo(ref Guid clsidComponent, out IWICComponentInfo? ppIInfo);

    HRESULT CreateDecoder(ref Guid guidContainerFormat, ref Guid pguidVendor, out IWICBitmapDecoder? ppIDecoder);

    HRESULT CreateEncoder(ref Guid guidContainerFormat, ref Guid pguidVendor, out IWICBitmapEncoder? ppIEncoder);

    HRESULT CreatePalette([MarshalAs(UnmanagedType.Interface)]
    out IWICPalette? ppIPalette);

    HRESULT CreateFormatConverter([MarshalAs(UnmanagedType.Interface)]
    out IWICFormatConverter ppIFormatConverter);

    HRESULT CreateBitmapScaler([MarshalAs(UnmanagedType.Interface)]
    out IWICBitmapScaler ppIBitmapScaler);

    HRESULT CreateBitmapClipper([MarshalAs(UnmanagedType.Interface)]
    out IWICBitmapClipper ppIBitmapClipper);

    HRESULT CreateBitmapFlipRotator([MarshalAs(UnmanagedType.Interface)]
    out IWICBitmapFlipRotator? ppIBitmapFlipRotator);

    HRESULT CreateStream([MarshalAs(UnmanagedType.Interface)]
    out IWICStream ppIWICStream);

    HRESULT CreateColorContext([MarshalAs(UnmanagedType.Interface)]
    out IWICColorContext? ppIWICColorContext);

    HRESULT CreateColorTransformer([MarshalAs(UnmanagedType.Interface)]
    out IWICColorTransform ppIWICColorTransform);

    HRESULT CreateBitmap(uint uiWidth, uint uiHeight, ref Guid pixelFormat, WICBitmapCreateCacheOption option,
        [MarshalAs(UnmanagedType.Interface)] out IWICBitmap ppIBitmap);

    HRESULT CreateBitmapFromSource([MarshalAs(UnmanagedType.Interface)]
    IWICBitmapSource pIBitmapSource, WICBitmapCreateCacheOption option,
        [MarshalAs(UnmanagedType.Interface)] out IWICBitmap ppIBitmap);

    /// <summary>
    /// x and y give the rectangle's top-left corner in source pixels, and only that region is
    /// copied into the new bitmap.
    /// </summary>
    HRESULT CreateBitmapFromSourceRect([MarshalAs(UnmanagedType.Interface)]
    IWICBitmapSource pIBitmapSource, uint x, uint y, uint width, uint height,
        [MarshalAs(UnmanagedType.Interface)] out IWICBitmap ppIBitmap);

    /// <summary>
    /// cbStride is the number of bytes per row, and cbBufferSize must cover every row. A 100x50
    /// bitmap at 32 bits per pixel needs a stride of 400 and a buffer of 400*50 = 20000 bytes.
    /// </summary>
    HRESULT CreateBitmapFromMemory(uint uiWidth, uint uiHeight, ref Guid pixelFormat, uint cbStride, uint cbBufferSize,
        IntPtr pbBuffer, [MarshalAs(UnmanagedType.Interface)]
        out IWICBitmap ppIBitmap);

    HRESULT CreateBitmapFromHBITMAP(IntPtr hBitmap, IntPtr hPalette, WICBitmapAlphaChannelOption options,
        [MarshalAs(UnmanagedType.Interface)] out IWICBitmap ppIBitmap);

    HRESULT CreateBitmapFromHICON(IntPtr hIcon, [MarshalAs(UnmanagedType.Interface)]
    out IWICBitmap ppIBitmap);

    /// <summary>
    /// The enumerator arrives as a raw IntPtr, so the runtime wraps nothing. The caller owns that
    /// reference and must release it.
    /// </summary>
    HRESULT CreateComponentEnumerator(int componentTypes, int options, out IntPtr ppIEnumUnknown);

    /// <summary>
    /// Fast encoders rewrite metadata without re-encoding pixels. This one works on a whole
    /// decoder; the next one works on a single frame.
    /// </summary>
    HRESULT CreateFastMetadataEncoderFromDecoder(IWICBitmapDecoder pIDecoder,
        [MarshalAs(UnmanagedType.Interface)] out IWICFastMetadataEncoder ppIFastEncoder);

    HRESULT CreateFastMetadataEncoderFromFrameDecode(IWICBitmapFrameDecode pIFrameDecoder,
        [MarshalAs(UnmanagedType.Interface)] out IWICFastMetadataEncoder ppIFastEncoder);

    HRESULT CreateQueryWriter(ref Guid guidMetadataFormat, ref Guid pguidVendor,
        [MarshalAs(UnmanagedType.Interface)] out IWICMetadataQueryWriter? ppIQueryWriter);

    /// <summary>
    /// The new writer starts with the reader's metadata, which lets metadata be copied from one
    /// image to another.
    /// </summary>
    HRESULT CreateQueryWriterFromReader(IWICMetadataQueryReader pIQueryReader, ref Guid pguidVendor,
        [MarshalAs(UnmanagedType.Interface)] out IWICMetadataQueryWriter? ppIQueryWriter);
}
