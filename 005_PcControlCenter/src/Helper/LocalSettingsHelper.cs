/*
 * Stores the control center's per-user settings as named values under one current-user registry
 * key, and reads a few machine-wide values. Each property passes its own name as the value name to
 * ReadValueWithDefault and WriteValue, so renaming a property changes which registry value it
 * uses. Reads return the given default when the value is missing, and also write that default when
 * the whole key is absent. One setter also notifies the clipboard UI service, found through the
 * service container.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using PcControlCenter.Helper.ontrack;
using PcManagerSharedLib;
using System;
using System.Security.Principal;
using Windows.System;

namespace PcControlCenter.Helper
{
    /// <summary>
    /// 本地设置
    /// </summary>
    public class LocalSettingsHelper
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER; every property read and write below goes through this
        /// key.
        /// </summary>
        private static string s_registerPath = @"Software\MI\MivoLia";
        /// <summary>
        /// Relative to HKEY_LOCAL_MACHINE and only opened for reading; a model name is appended as
        /// a subkey.
        /// </summary>
        private static string s_ZalvolioUpdateRegPath = @"SOFTWARE\Zalvolio Personal Computing\Update\Clients";
        #region 电池
        /// <summary>
        /// Default for BatteryOriginal when nothing is stored.
        /// </summary>
        private static int batteryNoOriginal = 0;
        public static int DoubleClickActiveWindow
        {
            // ButtonStatus values are stored as plain integers, so the read returns the enum's
            // numeric value, not the enum.
            get => ReadValueWithDefault(nameof(DoubleClickActiveWindow), (int)ButtonStatus.Open);
            set => WriteValue(nameof(DoubleClickActiveWindow), value);
        }

        public static int ExitApplicationNoticeWindow
        {
            get => ReadValueWithDefault(nameof(ExitApplicationNoticeWindow), (int)ButtonStatus.Close);
            set => WriteValue(nameof(ExitApplicationNoticeWindow), value);
        }

        public static int WebDebugMark
        {
            get => ReadValueWithDefault(nameof(WebDebugMark), (int)ButtonStatus.Close);
            set => WriteValue(nameof(WebDebugMark), value);
        }

        public static string TrayPath
        {
            get => ReadValueWithDefault(nameof(TrayPath), string.Empty);
            set => WriteValue(nameof(TrayPath), value);
        }

        public static string AIModelSearchVersion
        {
            // Read-only; falls back to an empty string when the update subkey or its Version value
            // is missing.
            get => ReadZalvolioZalvolioUpdateValueWithDefault("AIModelSearch", "Version", string.Empty);
        }

        public static bool FirstOpenControlCenterFlag
        {
            // SetValue stores a bool as its text, such as True, and Convert.ChangeType parses that
            // text back into a bool on read.
            get => ReadValueWithDefault(nameof(FirstOpenControlCenterFlag), true);
            set => WriteValue(nameof(FirstOpenControlCenterFlag), value);
        }

        public static bool PcClipboardGuidShowFlag
        {
            get => ReadValueWithDefault(nameof(PcClipboardGuidShowFlag), true);
            set => WriteValue(nameof(PcClipboardGuidShowFlag), value);
        }

        public static int EnableDistFileServer
        {
            get => ReadValueWithDefault(nameof(EnableDistFileServer), 0);
            set => WriteValue(nameof(EnableDistFileServer), value);
        }

        public static bool PcClipboardTrayBtn
        {
            get => ReadValueWithDefault(nameof(PcClipboardTrayBtn), true);
            set
            {
                WriteValue(nameof(PcClipboardTrayBtn), value);
                // The registry write happens first, then the new visibility goes to the clipboard
                // UI; if the service or its UI member is null, only the write takes effect.
                var clipboardSyncService = IocHelper.Services.GetService<Services.UI.MainView.Interfaces.IClipboardSyncService>();
                clipboardSyncService?.PcClipboardUIService?.OnVisibleChanged(value);
            }
        }

        public static int InterconnectPowerSavingFlag
        {
            get => ReadValueWithDefault(nameof(InterconnectPowerSavingFlag), 0);
            set => WriteValue(nameof(InterconnectPowerSavingFlag), value);
        }

        public static int BatteryOriginal
        {
            get => ReadValueWithDefault(nameof(BatteryOriginal), batteryNoOriginal);
            set => WriteValue(nameof(BatteryOriginal), value);
        }

        public static string ProductModelFromReg
        {
            get
            {
                string productModel = string.Empty;
                RegistryKey? subKey = null;
                try
                {
                    subKey = Registry.LocalMachine.OpenSubKey(@"Software\MI\MiDeviceService");
                    if (subKey != null)
                    {
                        // Stays null, not empty, when the key exists but ProductModel is absent,
                        // because GetValue gives null and the conditional call passes it through.
                        productModel = subKey.GetValue("ProductModel")?.ToString();
                    }
                }
                finally
                {
                    subKey?.Dispose();
                }

                string logstr = "Read ProductModel: " + productModel;
                // Logged on every read of the property.
                LogHelper.Info(LogConsts.AppTag, logstr);
                return productModel;
            }
        }
        #endregion

        /// <summary>
        /// 读取更新的模型信息
        /// </summary>
        private static T ReadZalvolioZalvolioUpdateValueWithDefault<T>(string model, string key, T defaultValue)
        {
            T tmpValue = defaultValue;
            RegistryKey? subKey = null;
            try
            {
                string subKeyPath = $@"{s_ZalvolioUpdateRegPath}\{model}";
                subKey = Registry.LocalMachine.OpenSubKey(subKeyPath);
                if (subKey != null)
                {
                    // GetValue returns defaultValue for a missing value name, so the conversion
                    // still yields a T.
                    tmpValue = (T)Convert.ChangeType(subKey.GetValue(key, defaultValue), typeof(T));
                }
            }
            finally
            {
                subKey?.Dispose();
            }

            return tmpValue;
        }

        /// <summary>
        /// 基础方法：写入值
        /// </summary>
        private static void WriteValue(string key, object value)
        {
            RegistryKey? subKey = null;
            try
            {
                subKey = Registry.CurrentUser.OpenSubKey(s_registerPath, true);
                if (subKey == null)
                {
                    // Creates the whole path on demand, so the first write of any setting needs no
                    // setup.
                    subKey = Registry.CurrentUser.CreateSubKey(s_registerPath, true);
                }

                // Ints are stored as DWORDs; bools, doubles and other types are stored in their
                // string form.
                subKey.SetValue(key, value);
            }
            finally
            {
                subKey?.Dispose();
            }
        }

        /// <summary>
        /// 基础方法：读取值并处理默认值
        /// </summary>
        private static T ReadValueWithDefault<T>(string key, T defaultValue)
        {
            T tmpValue = defaultValue;
            // Opened read-only; a missing key is handled below by writing the default rather than
            // by throwing.
            RegistryKey subKey = Registry.CurrentUser.OpenSubKey(s_registerPath);
            try
            {
                if (subKey == null)
                {
                    // Creates the key and stores the default only for this one value name; a value
                    // already present under an existing key is never overwritten here.
                    WriteValue(key, defaultValue);
                }
                else
                {
                    // Example: if the key exists and ScanDriverTime was never set, GetValue
                    // returns 0.0 and ChangeType keeps 0.0; if the key holds the string 1.5,
                    // ChangeType parses it using the current culture.
                    tmpValue = (T)Convert.ChangeType(subKey.GetValue(key, defaultValue), typeof(T));
                }
            }
            finally
            {
                subKey?.Dispose();
            }

            return tmpValue;
        }

        public static double ScanDriverTime
        {
            get => ReadValueWithDefault(nameof(ScanDriverTime), 0.0d);
            set => WriteValue(nameof(ScanDriverTime), value);
        }
    }
}
