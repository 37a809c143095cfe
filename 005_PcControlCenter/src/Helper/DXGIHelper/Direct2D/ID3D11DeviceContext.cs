using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

/// <summary>
/// The immediate context of a Direct3D 11 device; it is held, no slot is called.
/// </summary>
[ComImport]
[Guid("c0bfa96c-e089-44fb-8eaf-26f8796190da")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID3D11DeviceContext
{
}
