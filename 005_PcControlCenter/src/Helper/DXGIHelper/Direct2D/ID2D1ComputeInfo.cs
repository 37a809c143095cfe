/*
 * Declares the COM interface that a custom Direct2D compute transform uses to describe its inputs,
 * its output buffer, its constant data, its shader and its resource textures.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.D2D1.ColorManagement;
using PcControlCenter.Helper.DXGIHelper.D2D1.Effect;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Helper.DXGIHelper.WIC;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D;

[ComImport]
[Guid("5598b14b-9fd7-48b7-9bdb-8f0964eb38bc")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ID2D1ComputeInfo : ID2D1RenderInfo
{
    HRESULT SetInputDescription([In] uint inputIndex, [MarshalAs(UnmanagedType.Struct), In] D2D1_INPUT_DESCRIPTION inputDescription);
    HRESULT SetOutputBuffer([In] D2D1_BUFFER_PRECISION bufferPrecision, [In] D2D1_CHANNEL_DEPTH channelDepth);
    /// <summary>
    /// MarshalAs Bool sends the flag as a 4-byte Win32 BOOL, not as a 1-byte value.
    /// </summary>
    void SetCached([In, MarshalAs(UnmanagedType.Bool)] bool isCached);
    void SetInstructionCountHint([In] uint instructionCount);
    /// <summary>
    /// buffer is a raw pointer to the constant data and bufferCount is its size in bytes; the
    /// memory must stay valid for the whole call.
    /// </summary>
    HRESULT SetComputeShaderConstantBuffer([In] nint buffer, [In] uint bufferCount);
    /// <summary>
    /// The shader is named by a GUID passed by reference, which matches a native pointer to a GUID.
    /// </summary>
    HRESULT SetComputeShader([In] ref Guid shaderId);
    HRESULT SetResourceTexture([In] uint textureIndex, [MarshalAs(UnmanagedType.Interface), In] ID2D1ResourceTexture resourceTexture);
}
