using System;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace SubtitleTranscription.DrawManager
{
    public partial class SwapChainPanelDrawHelper
    {
        /// <summary>
        /// 创建交换链: a premultiplied-alpha BGRA swap chain on the device made by
        /// CreateDeviceContext, through the factory that made the device's adapter. A zero hWnd
        /// (what SetSwapChainPanel passes) makes it for composition, as a SwapChainPanel needs;
        /// otherwise it is bound to that window. Each call makes a new chain, so every panel gets
        /// its own; the panel keeps its own reference to the chain it was given.
        /// </summary>
        private HRESULT CreateSwapChain(IntPtr hWnd)
        {
            GlobalTools.SafeRelease(ref m_pDXGISwapChain1);

            HRESULT hr = m_pDXGIDevice.GetAdapter(out IDXGIAdapter adapter);
            if ((int)hr != (int)HRESULT.S_OK)
                return hr;
            Guid factoryId = typeof(IDXGIFactory2).GUID;
            hr = adapter.GetParent(ref factoryId, out object parent);
            GlobalTools.SafeRelease(ref adapter);
            if ((int)hr != (int)HRESULT.S_OK)
                return hr;

            var factory = (IDXGIFactory2)parent;
            // Nothing is presented on the chain: it only gives the panel a transparent surface.
            // Flip swap chains need at least two buffers.
            var desc = new DXGI_SWAP_CHAIN_DESC1
            {
                Width = 1,
                Height = 1,
                Format = DXGI_FORMAT.DXGI_FORMAT_B8G8R8A8_UNORM,
                SampleDesc = new DXGI_SAMPLE_DESC { Count = 1, Quality = 0 },
                BufferUsage = DXGITools.DXGI_USAGE_RENDER_TARGET_OUTPUT,
                BufferCount = 2,
                Scaling = DXGI_SCALING.DXGI_SCALING_STRETCH,
                SwapEffect = DXGI_SWAP_EFFECT.DXGI_SWAP_EFFECT_FLIP_SEQUENTIAL,
                AlphaMode = DXGI_ALPHA_MODE.DXGI_ALPHA_MODE_PREMULTIPLIED,
            };
            hr = hWnd == IntPtr.Zero
                ? factory.CreateSwapChainForComposition(m_pD3D11DevicePtr, ref desc, IntPtr.Zero, out m_pDXGISwapChain1)
                : factory.CreateSwapChainForHwnd(m_pD3D11DevicePtr, hWnd, ref desc, IntPtr.Zero, IntPtr.Zero, out m_pDXGISwapChain1);
            GlobalTools.SafeRelease(ref factory);
            return hr;
        }
    }
}
