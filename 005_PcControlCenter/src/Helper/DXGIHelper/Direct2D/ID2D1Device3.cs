/*
 * Adds a creator for the version-3 device context on top of the version-2 device. Every earlier
 * member is repeated with new, in the inherited order, so each native slot keeps its position and
 * the new creator takes the next one.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Helper.DXGIHelper.WIC;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("852f2087-802c-4037-ab60-ff2e7ee6fc01")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Device3 : ID2D1Device2
{
    #region ID2D1Resource

    /// <summary>
    /// PreserveSig again leaves the factory to come back through the out parameter alone.
    /// </summary>
    [PreserveSig]
    new void GetFactory(out ID2D1Factory factory);

    #endregion
    #region ID2D1Device

    new HRESULT CreateDeviceContext(D2D1_DEVICE_CONTEXT_OPTIONS options, out ID2D1DeviceContext deviceContext);

    [PreserveSig]
    new HRESULT CreatePrintControl([MarshalAs(UnmanagedType.Interface), In] IWICImagingFactory wicFactory, [In] nint documentTarget, [MarshalAs(UnmanagedType.Struct), In] D2D1_PRINT_CONTROL_PROPERTIES printControlProperties, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1PrintControl printControl);

    new void SetMaximumTextureMemory([In] ulong maximumInBytes);

    [PreserveSig]
    new ulong GetMaximumTextureMemory();

    /// <summary>
    /// A call with no argument passes 0 here as well.
    /// </summary>
    new void ClearResources([In] uint millisecondsSinceUse = 0);

    #endregion

    #region ID2D1Device1

    new D2D1_RENDERING_PRIORITY GetRenderingPriority();

    new void SetRenderingPriority([In] D2D1_RENDERING_PRIORITY renderingPriority);

    new HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext1? deviceContext1);

    #endregion

    #region ID2D1Device2

    /// <summary>
    /// The type of the out variable decides the slot. An ID2D1DeviceContext2 variable reaches this
    /// creator, and an ID2D1DeviceContext3 variable reaches the last one.
    /// </summary>
    new HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext2? deviceContext2);

    new void FlushDeviceContexts([MarshalAs(UnmanagedType.Interface), In] ID2D1Bitmap bitmap);

    /// <summary>
    /// Here the DXGI device out parameter is marked for interface marshalling.
    /// </summary>
    new HRESULT GetDxgiDevice([MarshalAs(UnmanagedType.Interface), Out] out IDXGIDevice? dxgiDevice);

    #endregion
    #region ID2D1Device3

    /// <summary>
    /// This is the only creator that returns the version-3 context, and it must stay the last
    /// declaration so that it keeps its slot.
    /// </summary>
    HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext3? deviceContext3);

    #endregion
}
