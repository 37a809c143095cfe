using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.DXGI;

/// <summary>
/// Swap chain as handed to the SwapChainPanel; no slot is called from managed code.
/// </summary>
[ComImport]
[Guid("310d36a0-d2e7-4c0a-aa04-6a9d23b8886a")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDXGISwapChain
{
}

/// <summary>
/// The swap chain the IDXGIFactory2 create methods return.
/// </summary>
[ComImport]
[Guid("790a45f7-0d42-4876-983a-0a55cfe6f4aa")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IDXGISwapChain1 : IDXGISwapChain
{
}
