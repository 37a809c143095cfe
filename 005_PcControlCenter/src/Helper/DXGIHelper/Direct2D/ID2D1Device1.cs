/*
 * Extends the device with a rendering priority and a device-context creator that returns the
 * version-1 context. The inherited members are redeclared with new, in the base order, so their
 * COM vtable slots line up. The version-1 members follow them.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Helper.DXGIHelper.WIC;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("d21768e1-23a4-4823-a14b-7c3eba85d658")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Device1 : ID2D1Device
{
    #region ID2D1Resource

    [PreserveSig]
    new void GetFactory(out ID2D1Factory factory);

    #endregion
    #region ID2D1Device

    /// <summary>
    /// This creator and the one in the ID2D1Device1 region differ only in their out type, so C#
    /// accepts both. Each maps to its own slot, and this one yields the base context.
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

    /// <summary>
    /// The priority getter and setter read and write the same device-wide setting.
    /// </summary>
    D2D1_RENDERING_PRIORITY GetRenderingPriority();

    void SetRenderingPriority([In] D2D1_RENDERING_PRIORITY renderingPriority);

    /// <summary>
    /// This creator returns the version-1 context; the out value is declared nullable.
    /// </summary>
    HRESULT CreateDeviceContext([In] D2D1_DEVICE_CONTEXT_OPTIONS options, [MarshalAs(UnmanagedType.Interface), Out] out ID2D1DeviceContext1? deviceContext1);

    #endregion
}
