/*
 * Gives each Direct2D geometry kind a managed type: casting a returned COM object to one of these
 * makes the runtime query the native object for that Guid.
 */
using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

// Geometries the factory declarations create; interface ids and bases as in the SDK, no slot
// called, so none declared.

[ComImport]
[Guid("2cd906a1-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Geometry : ID2D1Resource
{
}

/// <summary>
/// A cast to this type fails unless the native geometry is a rectangle.
/// </summary>
[ComImport]
[Guid("2cd906a2-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1RectangleGeometry : ID2D1Geometry
{
}

[ComImport]
[Guid("2cd906a3-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1RoundedRectangleGeometry : ID2D1Geometry
{
}

[ComImport]
[Guid("2cd906a4-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1EllipseGeometry : ID2D1Geometry
{
}

/// <summary>
/// Each base chain ends at ID2D1Resource, so any geometry can go where a resource is taken.
/// </summary>
[ComImport]
[Guid("2cd906a6-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1GeometryGroup : ID2D1Geometry
{
}

[ComImport]
[Guid("2cd906bb-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1TransformedGeometry : ID2D1Geometry
{
}

[ComImport]
[Guid("2cd906a5-12e2-11dc-9fed-001143a055f9")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1PathGeometry : ID2D1Geometry
{
}

/// <summary>
/// Stands on ID2D1PathGeometry, so a path geometry of either version is accepted where the older
/// one is expected.
/// </summary>
[ComImport]
[Guid("62baa2d2-ab54-41b7-b872-787e0106a421")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1PathGeometry1 : ID2D1PathGeometry
{
}
