/*
 * Reads and writes integer switches in a per-user registry key. Each property getter goes through
 * ReadValueWithDefault and each setter through WriteValue, and every call opens the key afresh and
 * disposes it, so nothing is cached between calls.
 */
using Microsoft.Win32;
using System;

namespace ZalteVel.Helper
{
    public class DebugSwitchState
    {
        public static readonly int Off = 0;
        public static readonly int On = 1;
    }

    public class LocalSettingsHelper
    {
        /// <summary>
        /// Per-user key under HKEY_CURRENT_USER, so each Windows user keeps separate settings; the main
        /// program's search settings page writes the search settings here.
        /// </summary>
        private static string s_registerPath = @"Software\MI\BratelixAISearch";
        /// <summary>
        /// An int stored through SetValue becomes a DWORD value, which Convert.ChangeType turns
        /// back into an int on the next read.
        /// </summary>
        public static int WebDebugMark { get => ReadValueWithDefault("WebDebugMark", DebugSwitchState.Off); set => WriteValue("WebDebugMark", value); }

        public static int UnitTestMark { get => ReadValueWithDefault("UnitTestMark", DebugSwitchState.Off); set => WriteValue("UnitTestMark", value); }

        //写入Key
        public static void WriteValue(string key, object value)
        {
            RegistryKey? soft = null;
            try
            {
                soft = Registry.CurrentUser.OpenSubKey(s_registerPath, true);
                // Opening returns null when the key doesn't exist yet; creating it here lets the
                // first write succeed.
                soft ??= Registry.CurrentUser.CreateSubKey(s_registerPath, true);
                soft.SetValue(key, value);
            }
            finally
            {
                soft?.Dispose();
            }
        }

        //获取Key的值
        public static T ReadValueWithDefault<T>(string key, T defaultValue)
        {
            var result = defaultValue;
            RegistryKey? soft = null;
            try
            {
                soft = Registry.CurrentUser.OpenSubKey(s_registerPath);
                if (soft == null)
                {
                    // When the whole key is absent, the default is written, which creates the key,
                    // and then returned; when the key exists but the value doesn't, GetValue below
                    // returns the default without writing it.
                    WriteValue(key, defaultValue);
                    return result;
                }
                // A stored value that Convert.ChangeType can't turn into T throws out of this
                // method, and out of the property getter that called it.
                result = (T)Convert.ChangeType(soft.GetValue(key, defaultValue), typeof(T));
            }
            finally
            {
                soft?.Dispose();
            }
            return result;
        }
    }
}
