/*
 * Declares the COM interface that describes an installed imaging component: its type, class ID,
 * signing status, vendor, and text details such as author, version and friendly name.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.WIC;

[Guid("23BC3F0A-698B-4357-886B-F24D50671334")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport]
public interface IWICComponentInfo
{
    HRESULT GetComponentType(out WICComponentType pType);

    HRESULT GetCLSID(out Guid pclsid);

    HRESULT GetSigningStatus([MarshalAs(UnmanagedType.I4)] out int pStatus);

    /// <summary>
    /// For each text getter, the cch argument is the buffer size in characters, and pcchActual
    /// returns the size needed for the full text.
    /// </summary>
    HRESULT GetAuthor(uint cchAuthor, [Out] [In] [MarshalAs(UnmanagedType.LPWStr)]
    string wzAuthor, out uint pcchActual);

    HRESULT GetVendorGUID(out Guid pguidVendor);

    HRESULT GetVersion(uint cchVersion, [Out] [In] [MarshalAs(UnmanagedType.LPWStr)]
    string wzVersion, out uint pcchActual);

    HRESULT GetSpecVersion(uint cchSpecVersion, [Out] [In] [MarshalAs(UnmanagedType.LPWStr)]
    string wzSpecVersion, out uint pcchActual);

    HRESULT GetFriendlyName(uint cchFriendlyName, [Out] [In] [MarshalAs(UnmanagedType.LPWStr)]
    string wzFriendlyName, out uint pcchActual);
}
