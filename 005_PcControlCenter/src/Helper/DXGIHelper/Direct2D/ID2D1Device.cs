/*
 * Declares the COM interface for a Direct2D device. Device contexts and print controls are created
 * from it, and it manages the device's texture memory budget and cached resources.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Helper.DXGIHelper.WIC;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("47dd575d-ac05-4cdd-8049-9b02cd16f44c")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Device : ID2D1Resource
{
    #region ID2D1Device

    /// <summary>
    /// PreserveSig keeps the native void return, so the factory comes back only through the out
    /// parameter.
    /// </summary>
    [PreserveSig]
    void GetFactory(out ID2D1Factory factory);

    HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext deviceContext);
    [PreserveSig]
    HRESULT CreatePrintControl([MarshalAs(UnmanagedType.Interface), In] IWICImagingFactory wicFactory, [In] nint documentTarget, [MarshalAs(UnmanagedType.Struct), In] D2D1_PRINT_CONTROL_PROPERTIES printControlProperties, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1PrintControl printControl);
    /// <summary>
    /// The limit is a byte count, stored as a 64-bit value.
    /// </summary>
    void SetMaximumTextureMemory(ulong maximumInBytes);
    [PreserveSig]
    ulong GetMaximumTextureMemory();
    /// <summary>
    /// A caller that omits the argument passes 0, which asks Direct2D to discard every cached
    /// resource that is not currently in use.
    /// </summary>
    void ClearResources([In] uint millisecondsSinceUse = 0);

    #endregion
}
