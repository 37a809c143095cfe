using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PcClipboard.Helper
{
    /// <summary>
    /// Settings of the clipboard window, kept in %LocalAppData%\PcClipboard\settings.json.
    /// </summary>
    public class LocalSettingsHelper
    {
        private static readonly string s_settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PcClipboard", "settings.json");

        /// <summary>
        /// Whether the reminder at the top of the window is shown; it stays hidden once dismissed.
        /// </summary>
        public static bool RemindVisible { get => ReadValueWithDefault(nameof(RemindVisible), true); set => WriteValue(nameof(RemindVisible), value); }

        public static void WriteValue(string key, bool value)
        {
            var values = ReadAll();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(s_settingsFile));
            File.WriteAllText(s_settingsFile, JsonSerializer.Serialize(values));
        }

        public static bool ReadValueWithDefault(string key, bool defaultValue)
        {
            return ReadAll().TryGetValue(key, out var value) ? value : defaultValue;
        }

        private static Dictionary<string, bool> ReadAll()
        {
            try
            {
                return JsonSerializer.Deserialize<Dictionary<string, bool>>(File.ReadAllText(s_settingsFile));
            }
            catch (Exception ex) when (ex is IOException or JsonException or UnauthorizedAccessException)
            {
                return new Dictionary<string, bool>();
            }
        }
    }
}
