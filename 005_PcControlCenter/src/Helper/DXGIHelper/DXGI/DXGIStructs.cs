using System.Runtime.InteropServices;

namespace PcControlCenter.Helper.DXGIHelper.DXGI;

/// <summary>
/// 32-bit DXGI enums; only the values this layer passes are named.
/// </summary>
public enum DXGI_FORMAT
{
    DXGI_FORMAT_B8G8R8A8_UNORM = 87,
}

public enum DXGI_SCALING
{
    DXGI_SCALING_STRETCH = 0,
}

public enum DXGI_SWAP_EFFECT
{
    DXGI_SWAP_EFFECT_FLIP_SEQUENTIAL = 3,
}

public enum DXGI_ALPHA_MODE
{
    DXGI_ALPHA_MODE_PREMULTIPLIED = 1,
}

[StructLayout(LayoutKind.Sequential)]
public struct DXGI_SAMPLE_DESC
{
    public uint Count;
    public uint Quality;
}

/// <summary>
/// Field order and sizes follow dxgi1_2.h; Stereo is a 4-byte BOOL.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct DXGI_SWAP_CHAIN_DESC1
{
    public uint Width;
    public uint Height;
    public DXGI_FORMAT Format;
    [MarshalAs(UnmanagedType.Bool)]
    public bool Stereo;
    public DXGI_SAMPLE_DESC SampleDesc;
    public uint BufferUsage;
    public uint BufferCount;
    public DXGI_SCALING Scaling;
    public DXGI_SWAP_EFFECT SwapEffect;
    public DXGI_ALPHA_MODE AlphaMode;
    public uint Flags;
}
