/*
 * Holds app-wide constants: a help page address, right and bottom margins of 20, and lists of
 * model identifiers that other code can test for membership. The lists are static readonly, which
 * fixes only the reference, so an Add or Remove on one would change it for every reader.
 */
using System.Collections.Generic;
using Windows.Graphics.Capture;

namespace PcControlCenter.Helper
{
    public static class GlobalConsts
    {
        public const string HELP_SITE = "https://help.example/pc-manager-help";
        public const int MARGIN_RIGHT = 20;
        public const int MARGIN_BOTTOM = 20;

        public static readonly List<string> PortraitCenter_Support = new List<string>()
        {
            "TM2205",
        };

        /// <summary>
        /// Holds the same identifiers in the same order as SubtitleTranscription_Support, but the
        /// two are separate lists, so editing one leaves the other unchanged.
        /// </summary>
        public static readonly List<string> NoiseReduction_Support = new List<string>()
        {
            "TM2205",
            "TM2305",
            "TM2303",
            "TM2301",
            "TM2309",
            "TM2307",
            "TM2401",
            "TM2403",
            "TM2409",
            "TM2411",
            "TM2413",
            "TM2415",
            "TM2417",
            "TM2419",
            "TM2420",
            "TM2421",
            "TM2424",
            "TM2425",
            "TM2426",
            "TM2427",
            "TM2428",

        };

        public static readonly List<string> SubtitleTranscription_Support = new List<string>()
        {
            "TM2205",
            "TM2305",
            "TM2303",
            "TM2301",
            "TM2309",
            "TM2307",
            "TM2401",
            "TM2403",
            "TM2409",
            "TM2411",
            "TM2413",
            "TM2415",
            "TM2417",
            "TM2419",
            "TM2420",
            "TM2421",
            "TM2424",
            "TM2425",
            "TM2426",
            "TM2427",
            "TM2428",

        };

        public static readonly List<string> SmartTrack_Support = new List<string>()
        {
            "TM2309",
            "TM2307",
            "TM2409",
            "TM2411",
            "TM2424",
            "TM2425",
            "TM2426",
            "TM2427",
            "TM2428",
        };

        /// <summary>
        /// Named for models lacking support rather than having it, so a membership test here reads
        /// in the opposite sense to the other lists.
        /// </summary>
        public static readonly List<string> Calc_Not_Support = new List<string>(){
            "TM2205",
        };
    }
}
