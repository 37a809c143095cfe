using System;
using System.Collections.Generic;
using System.IO;

namespace PcClipboard.Helper
{
    /// <summary>
    /// Sorts file names by extension; the type name picks the icon resource "{type}FileImage" in App.xaml.
    /// </summary>
    public class FileTypeHelper
    {
        public static FileTypeHelper Instance { get; } = new FileTypeHelper();

        private static readonly Dictionary<string, string> s_types = new(StringComparer.OrdinalIgnoreCase)
        {
            [".jpg"] = "Image", [".jpeg"] = "Image", [".png"] = "Image", [".gif"] = "Image", [".bmp"] = "Image", [".webp"] = "Image", [".heic"] = "Image",
            [".mp4"] = "Video", [".mov"] = "Video", [".avi"] = "Video", [".mkv"] = "Video", [".wmv"] = "Video", [".flv"] = "Video", [".3gp"] = "Video",
            [".mp3"] = "Audio", [".wav"] = "Audio", [".flac"] = "Audio", [".aac"] = "Audio", [".m4a"] = "Audio",
            [".txt"] = "Document", [".doc"] = "Document", [".docx"] = "Document", [".pdf"] = "Document", [".xls"] = "Document", [".xlsx"] = "Document", [".ppt"] = "Document", [".pptx"] = "Document",
            [".zip"] = "Archive", [".rar"] = "Archive", [".7z"] = "Archive",
        };

        public string GetFileType(string fileName)
        {
            return s_types.TryGetValue(Path.GetExtension(fileName ?? string.Empty), out var type) ? type : "Unknown";
        }

        public bool IsVideoFile(string fileName) => GetFileType(fileName) == "Video";
    }
}
