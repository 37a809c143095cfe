namespace PcControlCenter.Helper.DXGIHelper.GlobalStructures
{
    /// <summary>
    /// COM result code, 32 bits wide like the native HRESULT. Only the value this layer compares
    /// against is named; any other code passes through unchanged and can be read with
    /// Marshal.GetExceptionForHR((int)hr).
    /// </summary>
    public enum HRESULT : int
    {
        S_OK = 0,
    }
}
