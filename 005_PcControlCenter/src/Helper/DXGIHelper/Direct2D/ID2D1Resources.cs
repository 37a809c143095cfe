/*
 * Managed identities for the Direct2D objects that drawing code holds between calls; every type
 * but ID2D1PrintControl derives from ID2D1Resource, so all of those can be stored or passed as
 * one.
 */
using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

// Direct2D resources the interop declarations pass in and out, with the SDK's interface ids and
// bases. No slot of them is called from managed code, so none is declared; a method added later
// must first repeat every slot before it, in SDK order.

[ComImport]
[Guid("2cd90691-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Resource
{
}

/// <summary>
/// Common base for anything drawn as a picture; only ID2D1Bitmap derives from it here.
/// </summary>
[ComImport]
[Guid("65019f75-8da2-497c-b32c-dfa34e48ede6")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Image : ID2D1Resource
{
}

[ComImport]
[Guid("a2296057-ea42-4099-983b-539fb6505426")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Bitmap : ID2D1Image
{
}

[ComImport]
[Guid("2cd906a8-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Brush : ID2D1Resource
{
}

[ComImport]
[Guid("2cd9069d-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1StrokeStyle : ID2D1Resource
{
}

/// <summary>
/// Adds only its id; a cast from a plain stroke style to this type queries the native object and
/// fails if that version is absent.
/// </summary>
[ComImport]
[Guid("10a72a66-e91c-43f4-993f-ddf4b82b0b4a")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1StrokeStyle1 : ID2D1StrokeStyle
{
}

[ComImport]
[Guid("2cd9069b-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Layer : ID2D1Resource
{
}

[ComImport]
[Guid("2cd906c2-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Mesh : ID2D1Resource
{
}

[ComImport]
[Guid("28506e39-ebf6-46a1-bb47-fd85565ab957")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DrawingStateBlock : ID2D1Resource
{
}

[ComImport]
[Guid("689f1f85-c72e-4e33-8f19-85754efd5ace")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1DrawingStateBlock1 : ID2D1DrawingStateBlock
{
}

[ComImport]
[Guid("f292e401-c050-4cde-83d7-04962d3b23c2")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1GradientMesh : ID2D1Resource
{
}

/// <summary>
/// SpriteBatch and GradientMesh stand directly on ID2D1Resource, not on ID2D1Image, so neither
/// converts to an image.
/// </summary>
[ComImport]
[Guid("4dc583bf-3a10-438a-8722-e9765224f1f1")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1SpriteBatch : ID2D1Resource
{
}

/// <summary>
/// Has no base, so it cannot be passed where ID2D1Resource is taken; it shares only IUnknown with
/// the other types.
/// </summary>
[ComImport]
[Guid("2c1d867d-c290-41c8-ae7e-34a98702e9a5")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1PrintControl
{
}
