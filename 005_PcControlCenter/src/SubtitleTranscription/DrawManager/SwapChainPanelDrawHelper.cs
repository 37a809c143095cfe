/*
 * Creates a hardware Direct3D 11 device with BGRA support, wraps it as a DXGI device, builds a
 * swap chain and attaches it to a WinUI SwapChainPanel through the panel's native COM interface.
 * SetSwapChainPanel runs these steps in order: device, swap chain, attach. It stops at the first
 * HRESULT that is not S_OK, then adds the layered extended style to the host window. Device,
 * context, DXGI device and swap chain live in instance fields. A shared instance is handed out
 * through a double-checked lock.
 */
using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.Direct2D;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;
using PcControlCenter.Invokers;
using WinRT;
using DXHelper = PcControlCenter.Helper.DXGIHelper;

namespace SubtitleTranscription.DrawManager
{
    public partial class SwapChainPanelDrawHelper
    {
        /// <summary>
        /// Filled by D3D11CreateDevice and later wrapped as the IDXGIDevice1 below.
        /// </summary>
        private nint m_pD3D11DevicePtr = IntPtr.Zero; //记录着ID3D11Device指针

        private PcControlCenter.Helper.DXGIHelper.Direct2D.ID3D11DeviceContext m_pD3D11DeviceContext =
            null; //记录着ID3D11DeviceContext

        /// <summary>
        /// Stays null if the device object does not expose IDXGIDevice1, because the wrap uses an
        /// as cast.
        /// </summary>
        private PcControlCenter.Helper.DXGIHelper.DXGI.IDXGIDevice1 m_pDXGIDevice = null; //记录着IDXGIDevice1指针

        private
            PcControlCenter.Helper.DXGIHelper.DXGI.IDXGISwapChain1
            m_pDXGISwapChain1 = null; //记录着IDXGISwapChain1交换链

        private readonly static object curLock = new object();
        private static SwapChainPanelDrawHelper instance = null;

        /// <summary>
        /// Layered bit and the GetWindowLong index -20 that reads and writes the extended style.
        /// </summary>
        const int WS_EX_LAYERED = 0x00080000;
        const int WS_EX_TOPMOST = 0x00000008;
        const int GWL_EXSTYLE = -20;

        public SwapChainPanelDrawHelper()
        {
        }

        //DCL单例
        public static SwapChainPanelDrawHelper GetInstance()
        {
            if (instance == null)
            {
                lock (curLock)
                {
                    // The second check inside the lock stops two threads that both saw null from
                    // each creating an instance.
                    if (instance == null)
                    {
                        instance = new SwapChainPanelDrawHelper();
                    }
                }
            }

            return instance;
        }

        //创建DirectX资源context
        private HRESULT CreateDeviceContext()
        {
            HRESULT hr = HRESULT.S_OK;
            // BGRA support is the device flag Direct2D needs in order to draw on the device's
            // surfaces.
            uint createDeviceFlags =
                (uint)D2DTools.D3D11_CREATE_DEVICE_FLAG.D3D11_CREATE_DEVICE_BGRA_SUPPORT;
            // Direct3D tries these levels in the listed order, from 11_1 down to 9_1, and uses the
            // first one the hardware supports.
            int[] featureLevels = new int[7]
            {
                (int)DXGITools.D3D_FEATURE_LEVEL.D3D_FEATURE_LEVEL_11_1,
                (int)DXGITools.D3D_FEATURE_LEVEL.D3D_FEATURE_LEVEL_11_0,
                (int)DXGITools.D3D_FEATURE_LEVEL.D3D_FEATURE_LEVEL_10_1,
                (int)DXGITools.D3D_FEATURE_LEVEL.D3D_FEATURE_LEVEL_10_0,
                (int)DXGITools.D3D_FEATURE_LEVEL.D3D_FEATURE_LEVEL_9_3,
                (int)DXGITools.D3D_FEATURE_LEVEL.D3D_FEATURE_LEVEL_9_2,
                (int)DXGITools.D3D_FEATURE_LEVEL.D3D_FEATURE_LEVEL_9_1
            };
            // Once a device pointer or context exists, creation is skipped, hr stays S_OK and only
            // the DXGI wrap below can run.
            if ((m_pD3D11DevicePtr == IntPtr.Zero) && (m_pD3D11DeviceContext == null))
            {
                // A null adapter selects the default adapter. The achieved feature level is not
                // kept.
                hr = D2DTools.D3D11CreateDevice(null,
                    DXGITools.D3D_DRIVER_TYPE.D3D_DRIVER_TYPE_HARDWARE,
                    IntPtr.Zero,
                    createDeviceFlags,
                    featureLevels,
                    (uint)featureLevels.Length,
                    (uint)DXGITools.D3D11_SDK_VERSION,
                    out m_pD3D11DevicePtr,
                    out DXGITools.D3D_FEATURE_LEVEL featureLevel,
                    out m_pD3D11DeviceContext);
            }

            if ((int)hr == (int)HRESULT.S_OK)
            {
                if (null == m_pDXGIDevice)
                {
                    m_pDXGIDevice = Marshal.GetObjectForIUnknown(m_pD3D11DevicePtr) as IDXGIDevice1;
                }
            }
            else
            {
                var aaa = Marshal.GetExceptionForHR((int)hr).Message;
            }

            // A failed HRESULT goes back unchanged, and SetSwapChainPanel then stops before
            // building a swap chain.
            return hr;
        }

        /// <summary>
        /// 初始化SwapChainPanel
        /// </summary>
        public void SetSwapChainPanel(nint hwnd, Microsoft.UI.Xaml.Controls.SwapChainPanel swapChainPanel)
        {
            // Any exception is logged and swallowed, so the caller gets no signal that setup
            // failed.
            try
            {
                HRESULT hr = HRESULT.S_OK;
                hr = CreateDeviceContext();
                if ((int)hr == (int)HRESULT.S_OK)
                {
                    hr = CreateSwapChain(IntPtr.Zero);
                    if ((int)hr == (int)HRESULT.S_OK)
                    {
                        // As performs a QueryInterface for the panel's native interface, whose
                        // SetSwapChain binds the swap chain to the panel.
                        hr = swapChainPanel.As<ISwapChainPanelNative>().SetSwapChain(m_pDXGISwapChain1);

                        if ((int)hr != (int)HRESULT.S_OK)
                        {
                            string strMsg = Marshal.GetExceptionForHR((int)hr).Message;
                            PcManagerSharedLib.LogHelper.Error("SwapChainPanel-panelNative.SetSwapChain,failed:", strMsg, "SetSwapChainPanel");
                            // Returning here leaves the window style unchanged.
                            return;
                        }

                        //鼠标穿透
                        var exStyle = PlatformInvoker.GetWindowLongEx(hwnd, GWL_EXSTYLE);
                        // Example: exStyle 0x100 lacks 0x80000, so 0x80100 is written. If the bit
                        // is already set, no write happens.
                        if ((exStyle & WS_EX_LAYERED) == 0)
                        {
                            var newValue = exStyle | WS_EX_LAYERED;
                            PlatformInvoker.SetWindowLong(hwnd, GWL_EXSTYLE, (IntPtr)newValue);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                PcManagerSharedLib.LogHelper.Error("SwapChainPanel-SetSwapChainPanel", e.Message, "SetSwapChainPanel");
            }
        }

        /// <summary>
        /// PreserveSig makes SetSwapChain return its HRESULT instead of throwing, which is why the
        /// caller checks the result.
        /// </summary>
        [ComImport, System.Runtime.InteropServices.Guid("63aad0b8-7c24-40ff-85a8-640d944cc325")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface ISwapChainPanelNative
        {
            [PreserveSig]
            HRESULT SetSwapChain(DXHelper.DXGI.IDXGISwapChain swapChain);
        }
    }
}
