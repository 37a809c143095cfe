/*
 * Adds a creator that returns the version-2 context, a flush for contexts that use a bitmap, and
 * access to the underlying DXGI device. Every member of the two earlier versions is redeclared
 * first, in the same order, because the COM slot order comes from this declaration order. The
 * three CreateDeviceContext overloads sit in different slots, and the compiler chooses one by the
 * type of the out variable.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Helper.DXGIHelper.WIC;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("a44472e1-8dfb-4e60-8492-6e2861c9ca8b")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Device2 : ID2D1Device1
{
    #region ID2D1Resource

    [PreserveSig]
    new void GetFactory(out ID2D1Factory factory);

    #endregion
    #region ID2D1Device

    /// <summary>
    /// The new keyword hides the base member with the same signature, and the position of the
    /// declaration fixes the slot it uses.
    /// </summary>
    new HRESULT CreateDeviceContext(D2D1_DEVICE_CONTEXT_OPTIONS options, out ID2D1DeviceContext deviceContext);

    [PreserveSig]
    new HRESULT CreatePrintControl([MarshalAs(UnmanagedType.Interface), In] IWICImagingFactory wicFactory, [In] nint documentTarget, [MarshalAs(UnmanagedType.Struct), In] D2D1_PRINT_CONTROL_PROPERTIES printControlProperties, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1PrintControl printControl);

    new void SetMaximumTextureMemory([In] ulong maximumInBytes);

    [PreserveSig]
    new ulong GetMaximumTextureMemory();

    new void ClearResources([In] uint millisecondsSinceUse = 0);

    #endregion

    #region ID2D1Device1

    new D2D1_RENDERING_PRIORITY GetRenderingPriority();

    new void SetRenderingPriority([In] D2D1_RENDERING_PRIORITY renderingPriority);

    new HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext1? deviceContext1);

    #endregion
    #region ID2D1Device2

    HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext2? deviceContext2);
    /// <summary>
    /// Flushes the pending work of the device's contexts that reference the given bitmap, so the
    /// bitmap's contents are up to date for other users afterwards.
    /// </summary>
    void FlushDeviceContexts([MarshalAs(UnmanagedType.Interface), In] ID2D1Bitmap bitmap);
    /// <summary>
    /// The DXGI device comes back through the out parameter and is declared nullable.
    /// </summary>
    HRESULT GetDxgiDevice(out IDXGIDevice? dxgiDevice);

    #endregion
}
