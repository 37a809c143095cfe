using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.DXGI;

/// <summary>
/// The DXGI side of a Direct3D device. Slots run IDXGIObject first, then the device's own; only
/// the slots up to GetAdapter, the one called, are declared.
/// </summary>
[ComImport]
[Guid("54ec77fa-1377-44e6-8c32-88fd5f44c84c")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDXGIDevice
{
    #region IDXGIObject

    [PreserveSig]
    HRESULT SetPrivateData([In] ref Guid name, uint dataSize, IntPtr pData);
    [PreserveSig]
    HRESULT SetPrivateDataInterface([In] ref Guid name, [MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
    [PreserveSig]
    HRESULT GetPrivateData([In] ref Guid name, ref uint pDataSize, IntPtr pData);
    [PreserveSig]
    HRESULT GetParent([In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppParent);

    #endregion
    #region IDXGIDevice

    /// <summary>
    /// The adapter the device was created on; its parent is the factory that made it.
    /// </summary>
    [PreserveSig]
    HRESULT GetAdapter(out IDXGIAdapter pAdapter);

    #endregion
}

/// <summary>
/// Reached by QueryInterface on the Direct3D 11 device; no slot of its own is called.
/// </summary>
[ComImport]
[Guid("77db970f-6276-48ba-ba28-070143b4392c")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDXGIDevice1 : IDXGIDevice
{
}

/// <summary>
/// A display adapter; only the IDXGIObject slots up to GetParent are declared.
/// </summary>
[ComImport]
[Guid("2411e7e1-12ac-4ccf-bd14-9798e8534dc0")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDXGIAdapter
{
    #region IDXGIObject

    [PreserveSig]
    HRESULT SetPrivateData([In] ref Guid name, uint dataSize, IntPtr pData);
    [PreserveSig]
    HRESULT SetPrivateDataInterface([In] ref Guid name, [MarshalAs(UnmanagedType.IUnknown)] object pUnknown);
    [PreserveSig]
    HRESULT GetPrivateData([In] ref Guid name, ref uint pDataSize, IntPtr pData);
    /// <summary>
    /// riid names the interface wanted of the parent, e.g. IDXGIFactory2.
    /// </summary>
    [PreserveSig]
    HRESULT GetParent([In] ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppParent);

    #endregion
}
