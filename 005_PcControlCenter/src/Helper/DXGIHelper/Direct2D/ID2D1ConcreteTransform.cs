/*
 * Declares the COM interface for a transform node in an effect graph, which reports its input
 * count and lets the output buffer precision and caching be set.
 */
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.D2D1.ColorManagement;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("1a799d8a-69f7-4e4c-9fed-437ccc6684cc")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1ConcreteTransform : ID2D1TransformNode
{
    uint GetInputCount();
    HRESULT SetOutputBuffer([In] D2D1_BUFFER_PRECISION bufferPrecision, [In] D2D1_CHANNEL_DEPTH channelDepth);
    void SetCached([In, MarshalAs(UnmanagedType.Bool)] bool isCached);
}
