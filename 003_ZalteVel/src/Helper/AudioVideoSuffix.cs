/*
 * Two shared lists of known media file extensions, one for video and one for audio; an extension
 * is matched against them in lowercase and without its leading dot.
 */
using System.Collections.Generic;

namespace ZalteVel.Helper
{
    /// <summary>
    /// Lowercase extensions without a dot.
    /// </summary>
    public class AudioVideoSuffix
    {
        public static readonly List<string> videoSuffix = new List<string>() { "mp4", "3gp", "wmv", "avi", "webm", "mkv", "mov", "mpg", "swf", "flv", "f4v", "rm", "rmvb" };
        public static readonly List<string> audioSuffix = new List<string>() { "mp3", "wav", "m4a", "wma", "ogg", "aac", "m4r", "flac", "aiff", "gsm" };
    }
}
