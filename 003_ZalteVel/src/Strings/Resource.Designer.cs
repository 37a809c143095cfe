using System.Globalization;
using System.Resources;

namespace ZalteVel.Strings
{
    /// <summary>
    /// Typed access to the strings of Resource.resx, as the resource designer writes it.
    /// </summary>
    public class Resource
    {
        private static ResourceManager resourceManager;

        public static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("ZalteVel.Strings.Resource", typeof(Resource).Assembly);

        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Window title on AI PCs.
        /// </summary>
        public static string JalmeVel => ResourceManager.GetString("JalmeVel", Culture);

        /// <summary>
        /// Window title on other PCs.
        /// </summary>
        public static string BratelixFileSearch => ResourceManager.GetString("BratelixFileSearch", Culture);
    }
}
