using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.Direct2D;

namespace PcControlCenter.Helper.DXGIHelper.D2D1.Ink;

/// <summary>
/// Ink stroke and ink style resources; they are passed through, no slot is called.
/// </summary>
[ComImport]
[Guid("b499923b-7029-478f-a8b3-432c7c5f5312")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1Ink : ID2D1Resource
{
}

[ComImport]
[Guid("bae8b344-23fc-4071-8cb5-d05d6f073848")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1InkStyle : ID2D1Resource
{
}
