using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.DXGI;

/// <summary>
/// DXGI factory version 2. Every slot of IDXGIObject, IDXGIFactory and IDXGIFactory1 is repeated
/// in SDK order so that the swap chain creation methods land in their native slots.
/// </summary>
[ComImport]
[Guid("50c83a1c-e072-4c48-87b0-3630fa36a6d0")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDXGIFactory2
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
    #region IDXGIFactory

    [PreserveSig]
    HRESULT EnumAdapters(uint adapter, out IDXGIAdapter ppAdapter);
    [PreserveSig]
    HRESULT MakeWindowAssociation(IntPtr windowHandle, uint flags);
    [PreserveSig]
    HRESULT GetWindowAssociation(out IntPtr pWindowHandle);
    /// <summary>
    /// pDesc points to a DXGI_SWAP_CHAIN_DESC.
    /// </summary>
    [PreserveSig]
    HRESULT CreateSwapChain(IntPtr pDevice, IntPtr pDesc, out IDXGISwapChain ppSwapChain);
    [PreserveSig]
    HRESULT CreateSoftwareAdapter(IntPtr module, out IDXGIAdapter ppAdapter);

    #endregion
    #region IDXGIFactory1

    /// <summary>
    /// ppAdapter receives an IDXGIAdapter1.
    /// </summary>
    [PreserveSig]
    HRESULT EnumAdapters1(uint adapter, out IntPtr ppAdapter);
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.Bool)]
    bool IsCurrent();

    #endregion
    #region IDXGIFactory2

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.Bool)]
    bool IsWindowedStereoEnabled();
    /// <summary>
    /// pDevice is the Direct3D device; pFullscreenDesc and pRestrictToOutput may be zero.
    /// </summary>
    [PreserveSig]
    HRESULT CreateSwapChainForHwnd(IntPtr pDevice, IntPtr hWnd, [In] ref DXGI_SWAP_CHAIN_DESC1 pDesc, IntPtr pFullscreenDesc, IntPtr pRestrictToOutput, out IDXGISwapChain1 ppSwapChain);
    [PreserveSig]
    HRESULT CreateSwapChainForCoreWindow(IntPtr pDevice, IntPtr pWindow, [In] ref DXGI_SWAP_CHAIN_DESC1 pDesc, IntPtr pRestrictToOutput, out IDXGISwapChain1 ppSwapChain);
    /// <summary>
    /// pLuid receives the 8-byte LUID.
    /// </summary>
    [PreserveSig]
    HRESULT GetSharedResourceAdapterLuid(IntPtr hResource, out long pLuid);
    [PreserveSig]
    HRESULT RegisterStereoStatusWindow(IntPtr windowHandle, uint wMsg, out uint pdwCookie);
    [PreserveSig]
    HRESULT RegisterStereoStatusEvent(IntPtr hEvent, out uint pdwCookie);
    [PreserveSig]
    void UnregisterStereoStatus(uint dwCookie);
    [PreserveSig]
    HRESULT RegisterOcclusionStatusWindow(IntPtr windowHandle, uint wMsg, out uint pdwCookie);
    [PreserveSig]
    HRESULT RegisterOcclusionStatusEvent(IntPtr hEvent, out uint pdwCookie);
    [PreserveSig]
    void UnregisterOcclusionStatus(uint dwCookie);
    /// <summary>
    /// A swap chain for a composition surface such as a SwapChainPanel; it is bound to no window.
    /// </summary>
    [PreserveSig]
    HRESULT CreateSwapChainForComposition(IntPtr pDevice, [In] ref DXGI_SWAP_CHAIN_DESC1 pDesc, IntPtr pRestrictToOutput, out IDXGISwapChain1 ppSwapChain);

    #endregion
}
