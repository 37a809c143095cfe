using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZalteVelSharedLib
{
    /// <summary>
    /// Trims the process working set, e.g. once the web view has finished loading.
    /// </summary>
    public static class MemoryCracker
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimumSize, IntPtr maximumSize);

        public static void ForceShrinkWsSize()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // -1 for both sizes asks Windows to page out as much of the working set as it can.
            SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
        }
    }
}
