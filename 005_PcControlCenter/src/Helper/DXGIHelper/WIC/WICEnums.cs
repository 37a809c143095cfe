/*
 * Defines WIC option enums and the PROPBAG2 entry. Their values mirror the native WIC constants
 * and are passed through COM calls.
 */
using System;
using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

public enum WICDecodeOptions
{
    WICDecodeMetadataCacheOnDemand = 0x00000000,
    WICDecodeMetadataCacheOnLoad = 0x00000001,
    /// <summary>
    /// The FORCE_DWORD members only pin the type to 32 bits, as in the native headers; they are not
    /// options to pass.
    /// </summary>
    WICMETADATACACHEOPTION_FORCE_DWORD = 0x7fffffff
}

public enum WICBitmapEncoderCacheOption
{
    WICBitmapEncoderCacheInMemory,
    WICBitmapEncoderCacheTempFile,
    WICBitmapEncoderNoCache,
    WICBITMAPENCODERCACHEOPTION_FORCE_DWORD = 0x7fffffff
}

public enum WICColorContextType
{
    WICColorContextUninitialized,
    WICColorContextProfile,
    WICColorContextExifColorSpace
}

public enum WICBitmapCreateCacheOption
{
    WICBitmapNoCache,
    WICBitmapCacheOnDemand,
    WICBitmapCacheOnLoad,
    WICBITMAPCREATECACHEOPTION_FORCE_DWORD = 0x7fffffff
}

public enum WICBitmapInterpolationMode
{
    WICBitmapInterpolationModeNearestNeighbor,
    WICBitmapInterpolationModeLinear,
    WICBitmapInterpolationModeCubic,
    WICBitmapInterpolationModeFant,
    WICBITMAPINTERPOLATIONMODE_FORCE_DWORD = 0x7fffffff
}

/// <summary>
/// Field order and types must follow the native PROPBAG2 layout, and pstrName is marshaled as a
/// pointer to a wide string.
/// </summary>
public struct PROPBAG2
{
    public int dwType;
    public ushort vt;
    public ushort cfType;
    public int dwHint;

    [MarshalAs(UnmanagedType.LPWStr)]
    public string pstrName;

    public Guid clsid;
}

public enum WICBitmapAlphaChannelOption
{
    WICBitmapUseAlpha = 0x00000000,
    WICBitmapUsePremultipliedAlpha = 0x00000001,
    WICBitmapIgnoreAlpha = 0x00000002,
    WICBITMAPALPHACHANNELOPTIONS_FORCE_DWORD = 0x7fffffff
}

public enum WICBitmapLockFlags
{
    /// <summary>
    /// Read and write are separate bits, so both together give 3.
    /// </summary>
    WICBitmapLockRead = 0x00000001,
    WICBitmapLockWrite = 0x00000002,
    WICBITMAPLOCKFLAGS_FORCE_DWORD = 0x7fffffff
}
