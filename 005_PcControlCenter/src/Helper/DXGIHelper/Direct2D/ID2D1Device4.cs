/*
 * Extends the version-3 device with a creator for the version-4 device context and a memory limit
 * for the cache of color glyphs. As in the earlier versions, the inherited members are repeated in
 * their original order before the new ones, because COM interop builds the vtable from this list.
 * Moving any of them would shift every slot below it.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Helper.DXGIHelper.WIC;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("d7bdb159-5683-4a46-bc9c-72dc720b858b")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Device4 : ID2D1Device3
{
    #region ID2D1Resource

    [PreserveSig]
    new void GetFactory(out ID2D1Factory factory);

    #endregion
    #region ID2D1Device

    new HRESULT CreateDeviceContext(D2D1_DEVICE_CONTEXT_OPTIONS options, out ID2D1DeviceContext deviceContext);

    [PreserveSig]
    new HRESULT CreatePrintControl([MarshalAs(UnmanagedType.Interface), In] IWICImagingFactory wicFactory, [In] nint documentTarget, [MarshalAs(UnmanagedType.Struct), In] D2D1_PRINT_CONTROL_PROPERTIES printControlProperties, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1PrintControl printControl);

    /// <summary>
    /// Both texture-memory methods work in bytes on the same budget.
    /// </summary>
    new void SetMaximumTextureMemory([In] ulong maximumInBytes);

    /// <summary>
    /// PreserveSig returns the budget directly instead of as an HRESULT.
    /// </summary>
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

    new HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext2? deviceContext2);

    /// <summary>
    /// The flush affects only contexts that use the given bitmap.
    /// </summary>
    new void FlushDeviceContexts([MarshalAs(UnmanagedType.Interface), In] ID2D1Bitmap bitmap);

    new HRESULT GetDxgiDevice([MarshalAs(UnmanagedType.Interface), Out] out IDXGIDevice? dxgiDevice);

    #endregion

    #region ID2D1Device3

    new HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext3? deviceContext3);

    #endregion
    #region ID2D1Device4

    /// <summary>
    /// With five CreateDeviceContext overloads in scope, the type of the out variable picks the
    /// slot, so passing an ID2D1DeviceContext4 variable calls this one.
    /// </summary>
    HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext4? deviceContext4);

    /// <summary>
    /// Sets the byte budget for cached color glyphs; for example, 16777216 allows 16 MiB.
    /// </summary>
    void SetMaximumColorGlyphCacheMemory([In] ulong maximumInBytes);
    /// <summary>
    /// PreserveSig returns the current glyph-cache limit directly, which makes it the counterpart
    /// of the setter above.
    /// </summary>
    [PreserveSig]
    ulong GetMaximumColorGlyphCacheMemory();

    #endregion
}
