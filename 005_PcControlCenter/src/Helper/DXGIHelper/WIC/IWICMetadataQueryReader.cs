/*
 * Declares the COM interfaces that read and write image metadata by query name. The writer repeats
 * the four reader methods with new, in the same order, because COM interop builds the writer's
 * vtable from its own declarations. Only after them come SetMetadataByName and
 * RemoveMetadataByName.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

[Guid("30989668-E1C9-4597-B395-458EEDB808DF")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICMetadataQueryReader
{
    HRESULT GetContainerFormat(out Guid pguidContainerFormat);

    HRESULT GetLocation(uint cchMaxLength, [Out] [In] [MarshalAs(UnmanagedType.LPWStr)]
    string wzNamespace, out uint pcchActualLength);

    /// <summary>
    /// The value found for wzName is written into the caller's PROPVARIANT, which is marshaled in
    /// both directions.
    /// </summary>
    HRESULT GetMetadataByName([MarshalAs(UnmanagedType.LPWStr)] string wzName, [Out] [In] [MarshalAs(UnmanagedType.Struct)]
    PROPVARIANT pvarValue);

    /// <summary>
    /// Returns a raw IEnumString pointer, which the caller must release.
    /// </summary>
    HRESULT GetEnumerator(out IntPtr ppIEnumString);
}

[Guid("A721791A-0DEF-4d06-BD91-2118BF1DB10B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICMetadataQueryWriter : IWICMetadataQueryReader
{
    new HRESULT GetContainerFormat(out Guid pguidContainerFormat);

    new HRESULT GetLocation(uint cchMaxLength, [Out] [In] [MarshalAs(UnmanagedType.LPWStr)]
    string wzNamespace, out uint pcchActualLength);

    new HRESULT GetMetadataByName([MarshalAs(UnmanagedType.LPWStr)] string wzName, [Out] [In] [MarshalAs(UnmanagedType.Struct)]
    PROPVARIANT pvarValue);

    new HRESULT GetEnumerator(out IntPtr ppIEnumString);

    HRESULT SetMetadataByName([MarshalAs(UnmanagedType.LPWStr)] string wzName, PROPVARIANT pvarValue);

    HRESULT RemoveMetadataByName([MarshalAs(UnmanagedType.LPWStr)] string wzName);
}
