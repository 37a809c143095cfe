using System.Linq;
using System.Text;

namespace PcManagerSharedLib
{
    public static class StringConverter
    {
        /// <summary>
        /// Decodes a string whose characters are the bytes of UTF-8 text (one char per byte, as
        /// native code hands it over) into the text itself. A string holding any char above 0xFF
        /// can't be such bytes and comes back unchanged.
        /// </summary>
        public static string Utf8ToUtf16(string utf8)
        {
            if (string.IsNullOrEmpty(utf8) || utf8.Any(c => c > 0xFF))
            {
                return utf8;
            }
            return Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(utf8));
        }
    }
}
