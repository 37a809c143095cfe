namespace PcControlCenter.Helper.DXGIHelper.DXGI
{
    /// <summary>
    /// Direct3D constants the device and swap chain creation pass to native code; the numbers are
    /// the SDK's (d3dcommon.h, d3d11.h, dxgi.h).
    /// </summary>
    public class DXGITools
    {
        public const int D3D11_SDK_VERSION = 7;

        /// <summary>
        /// DXGI_USAGE bit: the buffers are drawn into as render targets.
        /// </summary>
        public const uint DXGI_USAGE_RENDER_TARGET_OUTPUT = 0x00000020;

        public enum D3D_DRIVER_TYPE
        {
            D3D_DRIVER_TYPE_HARDWARE = 1,
        }

        public enum D3D_FEATURE_LEVEL
        {
            D3D_FEATURE_LEVEL_9_1 = 0x9100,
            D3D_FEATURE_LEVEL_9_2 = 0x9200,
            D3D_FEATURE_LEVEL_9_3 = 0x9300,
            D3D_FEATURE_LEVEL_10_0 = 0xa000,
            D3D_FEATURE_LEVEL_10_1 = 0xa100,
            D3D_FEATURE_LEVEL_11_0 = 0xb000,
            D3D_FEATURE_LEVEL_11_1 = 0xb100,
        }
    }
}
