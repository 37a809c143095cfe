/*
 * Holds string constants naming a pad's dock state and its position relative to something.
 */
using SolleRa.CommonSpace;
using System.Text.Json;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using PcManagerSharedLib;
using Windows.UI;

using SolleRa;

namespace MivoLia.WebView.Setting
{
    public class PadDockerStatus
    {
        /// <summary>
        /// Left and Right here use the same strings as in PadPosition, so a plain string cannot
        /// tell the two classes apart.
        /// </summary>
        public static readonly string Conceal = "conceal";
        public static readonly string Left = "left";
        public static readonly string Right = "right";
    }

    public class PadPosition
    {
        public static readonly string Left = "left";
        /// <summary>
        /// Above and Below are spelled "up" and "down", not after their member names.
        /// </summary>
        public static readonly string Above = "up";
        public static readonly string Right = "right";
        public static readonly string Below = "down";
    }
}
