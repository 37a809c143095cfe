/*
 * Releases a COM reference and clears the caller's variable, so the same wrapper is never released
 * twice through that variable.
 */
using System.Runtime.InteropServices;


namespace PcControlCenter.Helper.DXGIHelper.GlobalStructures
{
    public class GlobalTools
    {
        public static void SafeRelease<T>(ref T comObject) where T : class
        {
            if (comObject == null)
                return;

            var tmp = comObject;
            // The ref variable is cleared before the release call, so the caller's field is
            // already null even if that call throws.
            comObject = null;

            if (Marshal.IsComObject(tmp))
            {
                Marshal.ReleaseComObject(tmp);
            }
        }
    }
}
