using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using Windows.Storage;

namespace ZalteVelSharedLib
{
    /// <summary>
    /// The file operations offered on a search result, done through the Windows shell.
    /// Failures are logged; only RunExeFieAsAdministrator reports one to its caller.
    /// </summary>
    public static class FileHelper
    {
        private const uint SHOP_FILEPATH = 0x2;

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SHObjectProperties(IntPtr hwnd, uint shopObjectType, string pszObjectName, string pszPropertyPage);

        public static void OpenFile(string path)
        {
            Run(nameof(OpenFile), () => Process.Start(new ProcessStartInfo(path) { UseShellExecute = true }));
        }

        public static void OpenWith(string path)
        {
            Run(nameof(OpenWith), () => Process.Start("rundll32.exe", "shell32.dll,OpenAs_RunDLL " + path));
        }

        /// <summary>
        /// Returns the FileOperationResult codes of the program: 0 started, 2 not started (e.g. the
        /// elevation prompt was declined), 3 not an executable.
        /// </summary>
        public static int RunExeFieAsAdministrator(string path)
        {
            if (!string.Equals(Path.GetExtension(path), ".exe", StringComparison.OrdinalIgnoreCase))
            {
                return 3;
            }
            try
            {
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true, Verb = "runas" });
                return 0;
            }
            catch (Win32Exception e)
            {
                LogHelper.Warn(LogConsts.AppTag, $"path:{path}, exception:{e.Message}");
                return 2;
            }
        }

        public static void OpenFolder(string path)
        {
            Run(nameof(OpenFolder), () => Process.Start("explorer.exe", $"/select,\"{path}\""));
        }

        public static void CopyToClipBoard(string path)
        {
            Run(nameof(CopyToClipBoard), () => Clipboard.SetFileDropList(new StringCollection { path }));
        }

        public static void CopyFilePathToClipboard(string path)
        {
            Run(nameof(CopyFilePathToClipboard), () => Clipboard.SetText(path));
        }

        public static void ShowFileProperties(string path)
        {
            Run(nameof(ShowFileProperties), () => SHObjectProperties(IntPtr.Zero, SHOP_FILEPATH, path, null));
        }

        /// <summary>
        /// new_name is the new file name, kept in the same folder.
        /// </summary>
        public static void RenameFile(string path, string new_name)
        {
            Run(nameof(RenameFile), () =>
            {
                var target = Path.Combine(Path.GetDirectoryName(path), new_name);
                if (Directory.Exists(path))
                    Directory.Move(path, target);
                else
                    File.Move(path, target);
            });
        }

        /// <summary>
        /// Asks for a target with the save dialog and copies the file there.
        /// </summary>
        public static void SaveAs(string path)
        {
            Run(nameof(SaveAs), () =>
            {
                var ext = Path.GetExtension(path);
                var dialog = new Microsoft.Win32.SaveFileDialog { FileName = Path.GetFileName(path), DefaultExt = ext, Filter = $"*{ext}|*{ext}" };
                if (dialog.ShowDialog() == true)
                {
                    File.Copy(path, dialog.FileName, true);
                }
            });
        }

        /// <summary>
        /// The shell's System.Media.Duration of an audio or video file, in milliseconds; 0 when the
        /// file has none.
        /// </summary>
        public static ulong GetAudioVideoDuration(string path)
        {
            try
            {
                var file = StorageFile.GetFileFromPathAsync(path).AsTask().GetAwaiter().GetResult();
                var props = file.Properties.RetrievePropertiesAsync(new[] { "System.Media.Duration" }).AsTask().GetAwaiter().GetResult();
                // The shell gives the duration in 100-nanosecond units.
                return props.TryGetValue("System.Media.Duration", out var value) && value is ulong ticks ? ticks / 10000 : 0;
            }
            catch (Exception e)
            {
                LogHelper.Warn(LogConsts.AppTag, $"path:{path}, exception:{e.Message}");
                return 0;
            }
        }

        private static void Run(string operation, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                LogHelper.Warn(LogConsts.AppTag, $"{operation} failed: {e.Message}", operation);
            }
        }
    }
}
