/*
 * Managed identities for the Direct2D drawing surfaces; the base lists follow the native
 * inheritance, so a device context of any version converts implicitly to ID2D1RenderTarget and
 * ID2D1Resource.
 */
using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

// Render targets and device contexts the factory and device declarations create; interface ids
// and bases as in the SDK, no slot called, so none declared.

[ComImport]
[Guid("2cd90694-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1RenderTarget : ID2D1Resource
{
}

/// <summary>
/// The window-bound and DC-bound targets both stand directly on ID2D1RenderTarget, as siblings, so
/// neither converts to the other.
/// </summary>
[ComImport]
[Guid("2cd90698-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1HwndRenderTarget : ID2D1RenderTarget
{
}

[ComImport]
[Guid("1c51bc64-de61-46fd-9899-63a5d8f03950")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DCRenderTarget : ID2D1RenderTarget
{
}

[ComImport]
[Guid("e8f7fe7a-191c-466d-ad95-975678bda998")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DeviceContext : ID2D1RenderTarget
{
}

[ComImport]
[Guid("d37f57e4-6908-459f-a199-e72f24f79987")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DeviceContext1 : ID2D1DeviceContext
{
}

[ComImport]
[Guid("394ea6a3-0c34-4321-950b-6ca20f0be6c7")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DeviceContext2 : ID2D1DeviceContext1
{
}

[ComImport]
[Guid("235a7496-8351-414c-bcd4-6672ab2d8e00")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DeviceContext3 : ID2D1DeviceContext2
{
}

/// <summary>
/// Last of a chain of five device-context versions; each adds only its own id, so a cast to a
/// higher version checks that the native object supports it.
/// </summary>
[ComImport]
[Guid("8c427831-3d90-4476-b647-c4fae349e4db")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DeviceContext4 : ID2D1DeviceContext3
{
}
