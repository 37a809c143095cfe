/*
 * Stores user settings as values under one HKEY_CURRENT_USER subkey, creating the subkey on the
 * first write. Reads fall back to a default, and when the whole subkey is missing that default is
 * also written, so the first read creates the subkey.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Win32;
using System;
using System.IO;

namespace SubtitleTranscription.Utils
{
    public class LocalSettingsHelper
    {
        static string registerPath = @"Software\MI\SvrCModule\Subtitle";
        static string notNoticeExiting = "NotNoticeExiting";
        static string exportFilePath;

        /// <summary>
        /// This is the Desktop folder's parent plus Downloads; for example,
        /// C:\Users\&lt;user&gt;\Desktop gives C:\Users\&lt;user&gt;\Downloads.
        /// </summary>
        static string defaultExportPath = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)).FullName + "\\" + "Downloads";

        public static bool NotNoticeExiting
        {
            set
            {
                WriteValue(notNoticeExiting, value);
            }
            get
            {
                return ReadValueWithDefault(notNoticeExiting, false);
            }
        }
        public static string ExportFilePath
        {
            set
            {
                WriteValue(exportFilePath, value);
            }
            get
            {
                return ReadValueWithDefault(exportFilePath, defaultExportPath);
            }
        }
        #region reader and writer
        public static void WriteValue(string key, object value)
        {
            RegistryKey indexKey = Registry.CurrentUser.OpenSubKey(registerPath, true);
            if (null == indexKey)
            {
                indexKey = Registry.CurrentUser.CreateSubKey(registerPath, true);
            }

            indexKey.SetValue(key, value);
        }

        public static T ReadValueWithDefault<T>(string key, T defaultValue)
        {
            RegistryKey indexKey = Registry.CurrentUser.OpenSubKey(registerPath, false);
            if (null == indexKey)
            {
                WriteValue(key, defaultValue);
                return defaultValue;
            }

            // A missing value returns defaultValue without writing it. A bool stored through
            // WriteValue comes back as text such as "True", which ChangeType parses back into a
            // bool.
            return (T)Convert.ChangeType(indexKey.GetValue(key, defaultValue), typeof(T));
        }
        #endregion
    }
}
