// Stand-in for the search engine bridge's search client (native: the search engine and its index).
// A working file-name search: a case-insensitive match of the keyword in the names of the files and
// folders under the search folders the settings name (the custom folder, or else every fixed drive),
// walked on each search and answered through SearchUICLRWrapper.OnSearchResponse on a worker thread.
// Match points are the keyword's places in a found file's text; the index count is the number of
// entries walked. Video previews and media durations need a media decoder and are not given; there
// is no AI index, so its settings are taken and nothing is built.
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace MidaNor
{
    public class SearchBusinessCLRWrapper
    {
        private const uint kTargetDefault = 1;   // first page: best match and files grouped by type
        private const uint kTargetAll = 2;       // one type, flat and paged
        private const int kFilesPerType = 20;    // files of one type on the first page
        private const long kMaxTextSize = 4 * 1024 * 1024;

        // File type bits of SearchParam.file_type and SearchFile.file_type.
        private static readonly (ulong type, string[] suffixes)[] types_ =
        {
            (0x4, new[] { ".doc", ".docx" }),
            (0x8, new[] { ".xls", ".xlsx", ".csv" }),
            (0x10, new[] { ".ppt", ".pptx" }),
            (0x20, new[] { ".pdf" }),
            (0x40, new[] { ".txt", ".md", ".rtf", ".wps" }),
            (0x80, new[] { ".mp3", ".wav", ".m4a", ".wma", ".ogg", ".aac", ".flac" }),
            (0x100, new[] { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".webp", ".heic" }),
            (0x200, new[] { ".mp4", ".mkv", ".avi", ".mov", ".wmv", ".flv", ".webm" }),
            (0x400, new[] { ".zip", ".rar", ".7z", ".tar", ".gz" }),
            (0x800, new[] { ".exe", ".msi" }),
        };
        private const ulong kUnclassified = 0x1, kFolder = 0x2;

        private static readonly SearchBusinessCLRWrapper instance_ = new SearchBusinessCLRWrapper();
        private readonly object lock_ = new object();
        private readonly List<string> paths_ = new List<string>();            // file_id -> path
        private readonly Dictionary<string, ulong> ids_ = new Dictionary<string, ulong>();
        private SearchUICLRWrapper ui_;
        private bool use_default_path_ = true;
        private string custom_path_ = "";

        public static SearchBusinessCLRWrapper GetInstance()
        {
            return instance_;
        }

        private SearchBusinessCLRWrapper()
        {
            // The main program's settings page keeps the search folder under this key.
            if (OperatingSystem.IsWindows())
            {
                using var key = Registry.CurrentUser.OpenSubKey(@"Software\MI\BratelixAISearch");
                use_default_path_ = Convert.ToInt32(key?.GetValue("use_default_path") ?? 1) != 0;
                custom_path_ = key?.GetValue("custom_path") as string ?? "";
            }
        }

        public void SetCSUI(SearchUICLRWrapper ui)
        {
            ui_ = ui;
        }

        public void HandleSearchPathUpdate(bool use_default_path, string custom_path)
        {
            use_default_path_ = use_default_path;
            custom_path_ = custom_path ?? "";
        }

        public void HandleAiSearchSwitchUpdate(int flag)
        {
        }

        public void HandleAiIndexPathUpdate(int option, string custom_path)
        {
        }

        public void HandleTimeOfCreateIndexUpdate(int option)
        {
        }

        public void Search(SearchParam param)
        {
            Task.Run(() =>
            {
                var res = Find(param, out int walked);
                ui_?.OnSearchResponse(res);
                ui_?.OnAiIndexFilesCount(walked);
            });
        }

        public void GetMatchPoints(MatchPointsSearchParam param)
        {
            Task.Run(() =>
            {
                var points = new List<MatchPoint>();
                string path = null;
                lock (lock_)
                {
                    if (param.file_id < (ulong)paths_.Count)
                        path = paths_[(int)param.file_id];
                }
                if (path != null && File.Exists(path) && new FileInfo(path).Length <= kMaxTextSize && !string.IsNullOrEmpty(param.key_word))
                {
                    var text = File.ReadAllText(path);
                    for (int i = text.IndexOf(param.key_word, StringComparison.OrdinalIgnoreCase); i >= 0;
                         i = text.IndexOf(param.key_word, i + param.key_word.Length, StringComparison.OrdinalIgnoreCase))
                    {
                        points.Add(new MatchPoint { start_point = (ulong)i, end_point = (ulong)(i + param.key_word.Length) });
                    }
                }
                ui_?.OnMatchPointsResult(new MatchPointsSearchRes { query_id = param.query_id, file_id = param.file_id, match_points = points });
            });
        }

        public IntPtr FetchVideoPreview(string path, ulong timestamp, ref int preview_len, ref int width, ref int height, ref int stride)
        {
            return IntPtr.Zero;
        }

        public void FreeFetchVideoPreview(IntPtr preview, int preview_len)
        {
        }

        public ulong FetchAudioDuration(string path)
        {
            return 0;
        }

        private SearchRes Find(SearchParam param, out int walked)
        {
            var condition = ReadCondition(param.extra_data);
            var matches = new List<FileSystemInfo>();
            walked = 0;
            // Other devices are searched through the distributed search, and none is known here.
            if (string.IsNullOrEmpty(param.device_id) && !string.IsNullOrEmpty(param.key_word))
            {
                var options = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true };
                foreach (var root in SearchFolders())
                {
                    foreach (var info in new DirectoryInfo(root).EnumerateFileSystemInfos("*", options))
                    {
                        walked++;
                        if (info.Name.Contains(param.key_word, StringComparison.OrdinalIgnoreCase) && Passes(info, condition))
                            matches.Add(info);
                    }
                }
            }
            matches.Sort((a, b) => string.Compare(a.FullName, b.FullName, StringComparison.OrdinalIgnoreCase));

            var res = new SearchRes
            {
                search_target = param.search_target,
                query_id = param.query_id,
                extra_data = param.extra_data,
                current_page = param.current_page,
                page_size = param.page_size,
                total_count = (ulong)matches.Count,
                search_end = true,
                type_match_files = new List<SearchFileCluster>(),
                type_files = new List<SearchFile>()
            };
            if (param.search_target == kTargetAll)
            {
                var typed = matches.Where(m => param.file_type == 0 || (TypeOf(m) & param.file_type) != 0).ToList();
                ulong page = Math.Max(param.current_page, 1);
                res.total_count = (ulong)typed.Count;
                res.type_files = typed.Skip((int)((page - 1) * param.page_size)).Take((int)param.page_size).Select(m => ToSearchFile(m, param)).ToList();
                res.search_end = page * param.page_size >= (ulong)typed.Count;
            }
            else if (param.search_target == kTargetDefault)
            {
                var best = matches.FirstOrDefault(m => string.Equals(Path.GetFileNameWithoutExtension(m.Name), param.key_word, StringComparison.OrdinalIgnoreCase));
                if (best != null)
                    res.best_match_file = ToSearchFile(best, param);
                res.type_match_files = matches.GroupBy(TypeOf).Select(g => new SearchFileCluster
                {
                    file_type = g.Key,
                    files = g.Take(kFilesPerType).Select(m => ToSearchFile(m, param)).ToList()
                }).ToList();
            }
            return res;
        }

        private IEnumerable<string> SearchFolders()
        {
            if (!use_default_path_)
                return Directory.Exists(custom_path_) ? new[] { custom_path_ } : Array.Empty<string>();
            return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed && d.IsReady).Select(d => d.RootDirectory.FullName);
        }

        /// <summary>
        /// The "condition" object the command line search adds to extra_data: path, file_type,
        /// min_time/max_time (FILETIME) and min_size/max_size (max_size 0: no upper bound).
        /// </summary>
        private static JsonObject ReadCondition(string extra_data)
        {
            try
            {
                return string.IsNullOrEmpty(extra_data) ? null : JsonNode.Parse(extra_data)?["condition"] as JsonObject;
            }
            catch (System.Text.Json.JsonException)
            {
                return null;
            }
        }

        private static bool Passes(FileSystemInfo info, JsonObject condition)
        {
            if (condition == null)
                return true;
            long Number(string name) => condition[name] is JsonValue v && v.TryGetValue(out long n) ? n : 0;
            var path = condition["path"]?.GetValue<string>();
            long size = (info as FileInfo)?.Length ?? 0, time = info.LastWriteTime.ToFileTime();
            return (string.IsNullOrEmpty(path) || info.FullName.StartsWith(path, StringComparison.OrdinalIgnoreCase))
                && (Number("file_type") == 0 || (TypeOf(info) & (ulong)Number("file_type")) != 0)
                && (Number("min_time") == 0 || time >= Number("min_time"))
                && (Number("max_time") == 0 || time <= Number("max_time"))
                && size >= Number("min_size")
                && (Number("max_size") == 0 || size <= Number("max_size"));
        }

        private static ulong TypeOf(FileSystemInfo info)
        {
            if (info is DirectoryInfo)
                return kFolder;
            var suffix = info.Extension.ToLowerInvariant();
            foreach (var (type, suffixes) in types_)
            {
                if (suffixes.Contains(suffix))
                    return type;
            }
            return kUnclassified;
        }

        private SearchFile ToSearchFile(FileSystemInfo info, SearchParam param)
        {
            ulong id;
            lock (lock_)
            {
                if (!ids_.TryGetValue(info.FullName, out id))
                {
                    id = (ulong)paths_.Count;
                    paths_.Add(info.FullName);
                    ids_[info.FullName] = id;
                }
            }
            return new SearchFile
            {
                file_id = id,
                file_path = info.FullName,
                file_name_with_highlight = info.Name,
                file_size = (ulong)((info as FileInfo)?.Length ?? 0),
                file_type = TypeOf(info),
                drive_type = param.drive_type,
                time_stamp = new DateTimeOffset(info.LastWriteTimeUtc).ToUnixTimeSeconds().ToString(),
                match_points = new List<MatchPoint>()
            };
        }
    }
}
