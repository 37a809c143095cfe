using System;
using System.Runtime.InteropServices;
using PcControlCenter.Helper.DXGIHelper.DXGI;
using PcControlCenter.Helper.DXGIHelper.GlobalStructures;

namespace PcControlCenter.Helper.DXGIHelper.Direct2D
{
    /// <summary>
    /// Direct3D 11 device creation, on which the Direct2D and DXGI objects of this layer are built.
    /// </summary>
    public class D2DTools
    {
        [Flags]
        public enum D3D11_CREATE_DEVICE_FLAG
        {
            /// <summary>
            /// Needed for Direct2D to draw on the device's surfaces.
            /// </summary>
            D3D11_CREATE_DEVICE_BGRA_SUPPORT = 0x20,
        }

        /// <summary>
        /// pAdapter null takes the default adapter; the feature levels are tried in the order
        /// given, and the one granted comes back in pFeatureLevel.
        /// </summary>
        [DllImport("d3d11.dll", ExactSpelling = true)]
        public static extern HRESULT D3D11CreateDevice(IDXGIAdapter pAdapter, DXGITools.D3D_DRIVER_TYPE driverType,
            IntPtr software, uint flags, [In] int[] pFeatureLevels, uint featureLevels, uint sdkVersion,
            out IntPtr ppDevice, out DXGITools.D3D_FEATURE_LEVEL pFeatureLevel,
            out ID3D11DeviceContext ppImmediateContext);
    }
}
