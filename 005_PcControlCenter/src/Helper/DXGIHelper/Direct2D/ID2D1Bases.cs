using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

// Bases of the declared command sink, transform and compute info, and the DirectWrite rendering
// parameters the sink and factories take; interface ids as in the SDK, no slot called.

[ComImport]
[Guid("c78a6519-40d6-4218-b2de-beeeb744bb3e")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1CommandSink4
{
}

[ComImport]
[Guid("b2efe1e7-729f-4102-949f-505fa21bf666")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1TransformNode
{
}

[ComImport]
[Guid("519ae1bd-d19a-420d-b849-364f594776b7")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1RenderInfo
{
}

[ComImport]
[Guid("2f0da53a-2add-47cd-82ee-d9ec34688e75")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDWriteRenderingParams
{
}
