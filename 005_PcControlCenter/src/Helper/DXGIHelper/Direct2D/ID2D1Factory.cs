using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

// The factory and device versions the declared factories and devices build on or return.
// ID2D1Factory3 stands on ID2D1Factory here, the two versions between them being used nowhere;
// since ComImport bases add no slots, that leaves every declared slot where it is.

[ComImport]
[Guid("06152247-6f50-465a-9245-118bfd3b6007")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Factory
{
}

[ComImport]
[Guid("0869759f-4f00-413f-b03e-2bda45404d0f")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Factory3 : ID2D1Factory
{
}

[ComImport]
[Guid("d55ba0a4-6405-4694-aef5-08ee1a4358b4")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Device5 : ID2D1Device4
{
}

[ComImport]
[Guid("7bfef914-2d75-4bad-be87-e18ddb077b6d")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Device6 : ID2D1Device5
{
}
