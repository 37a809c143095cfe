using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Tests
{
    /// <summary>
    /// The programs keep their settings, histories and pipe endpoints under LocalApplicationData and the temp path.
    /// For the whole test run both are one temp folder, set before any test starts and removed when the run ends,
    /// so no test writes the user's own files or leaves anything behind.
    /// </summary>
    internal static class TestFolder
    {
        public static readonly string Root = Directory.CreateTempSubdirectory("pcmanager-tests").FullName;

        [ModuleInitializer]
        internal static void Init()
        {
            // On Linux LocalApplicationData is $XDG_DATA_HOME, and named pipes are sockets under $TMPDIR.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Root, "LocalAppData")).FullName);
            Environment.SetEnvironmentVariable("TMPDIR", Root);
            AppDomain.CurrentDomain.ProcessExit += (_, _) => Directory.Delete(Root, true);
        }
    }
}
