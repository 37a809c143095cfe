/*
 * Sets up file logging, turns command-line switches into a query string, and hands strings to an
 * already running main window through WM_COPYDATA. ProcessCommandLine fills the singleton's Args;
 * a search_file JSON argument goes through TryParseQueryCmd, which maps its fields to a keyword
 * plus a serialized condition object. SendMsgToWindow finds its target by window title, chosen by
 * GetMainWindowTitle from the device model, and GetMsgFromIntptr reads such a string back out of a
 * COPYDATASTRUCT pointer.
 */
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows;
using Windows.Win32;
using Windows.Win32.Foundation;
using MidaNor;
using ZalteVelSharedLib;
using ZalteVel.Services.UI.Interface;
using ZalteVel.Services.Business.Interface;
using System.Diagnostics;
using CommandLine;
using Microsoft.Extensions.DependencyInjection;
using ZalteVel.JSNativeInterop.Defines;
using System.Text.Json.Nodes;
using ZalteVel.Strings;

namespace ZalteVel.Helper
{
    /// <summary>
    /// The parameterless constructor sets empty strings, but a struct field that is never assigned,
    /// such as MainHelper.Args before parsing, holds default values whose strings are null.
    /// </summary>
    public struct CommandArgs
    {
        public bool ActivateService;
        public string SearchQuery;
        public string SearchCondition;
        public CommandArgs()
        {
            ActivateService = false;
            SearchQuery = "";
            SearchCondition = "";
        }
    };

    /// <summary>
    /// Shape of the search_file JSON. Every property is optional: a missing string stays null and a
    /// missing size stays 0, and TryParseQueryCmd skips empty fields. Size must be a JSON number,
    /// because a quoted number throws with default serializer options.
    /// </summary>
    public struct JsSearchCmd
    {
        [JsonPropertyName("query")]
        public string Query { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("path")]
        public string Path { get; set; }
        [JsonPropertyName("type")]
        public string FileType { get; set; }

        [JsonPropertyName("start_time")]
        public string StartTime { get; set; }

        [JsonPropertyName("end_time")]
        public string EndTime { get; set; }

        [JsonPropertyName("size")]
        public long Size { get; set; }

        [JsonPropertyName("size_compare")]
        public string SizeCompare { get; set; }

    }

    /// <summary>
    /// CommandLineParser switches, given as --activate_service, --nl_search &lt;text&gt; and
    /// --search_file &lt;json&gt;; a string option that isn't given stays null.
    /// </summary>
    public class Options
    {
        [Option("activate_service", Required = false, HelpText = ("activate service"))]
        public bool ActivateService { get; set; }

        [Option("nl_search", Required = false, HelpText = ("nl_search"))]
        public string NlSearchCmd { get; set; }

        [Option("search_file", Required = false, HelpText = ("search_file"))]
        public string SearchFileCmd { get; set; }
    }

    public class MainHelper
    {
        /// <summary>
        /// Lazy creates the one instance on the first GetInstance call, and its default mode makes
        /// that creation thread-safe.
        /// </summary>
        private static Lazy<MainHelper> instance_ = new Lazy<MainHelper>(() => new MainHelper());

        /// <summary>
        /// Written only by ProcessCommandLine, and only when at least one argument starts with
        /// "--".
        /// </summary>
        public CommandArgs Args;

        /// <summary>
        /// These IDs travel in the WPARAM of WM_COPYDATA so that the receiving window can tell what
        /// the attached string is for, so the values must match on both sides.
        /// </summary>
        public static readonly int kCopyDataSearchFileOpenWindowMsgID = 2;
        public static readonly int kCopyDataSearchFileSearchMsgID = 3;
        // Sent by the main program's search settings page once it has stored the new setting.
        public static readonly int kCopyDataAiSearchSwitchMsgID = 4;
        public static readonly int kCopyDataAiIndexPathMsgID = 5;
        public static readonly int kCopyDataTimeOfCreateIndexMsgID = 6;
        public static readonly int kCopyDataSearchFileFolderMsgID = 7;

        public static MainHelper GetInstance()
        {
            return instance_.Value;
        }

        /// <summary>
        /// Singleton init
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Init logger
        /// Log file: %PROGRAMDATA%\MI\JalmeVel\Log\ai_search_client_log.txt
        /// </summary>
        public static void InitLogger()
        {
            // Any failure here, such as a log folder that can't be created, leaves NLog
            // unconfigured and LogHelper.Init uncalled, and startup carries on silently.
            try
            {
                var config = new LoggingConfiguration();
                var date = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                var dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MI\\JalmeVel\\Log";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // The file is archived once it passes 2 MiB (2 * 1024 * 1024 = 2,097,152 bytes)
                // and at most ten archives are kept; AutoFlush writes each entry at once, and
                // ConcurrentWrites lets several processes share the file.
                var logfile = new FileTarget("logfile") 
                    {   Layout = Layout.FromString("${longdate} [${threadid}] ${level:uppercase=true} ${message} ${exception:format=tostring}"),
                        FileName = dir + "\\ai_search_client_log.txt" ,
                        AutoFlush = true,
                        MaxArchiveFiles = 10,
                        ArchiveAboveSize = 2 * 1024 * 1024,
                        ConcurrentWrites = true
                    };

                // Debug through Fatal, so Trace messages are dropped.
                config.AddRule(LogLevel.Debug, LogLevel.Fatal, logfile);
                LogManager.Configuration = config;
                LogHelper.Init(LogManager.GetCurrentClassLogger());
            }
            catch (Exception)
            {
                return;
            }           
        }

        /// <summary>
        /// FindWindow in SendMsgToWindow matches this exact text, so the title chosen here must
        /// equal the target window's title for any message to arrive.
        /// </summary>
        public static string GetMainWindowTitle()
        {
            string mainWindowTitle = "";
            bool bIsAiPcFlag = BusinessHelper.GetInstance().JudgeIsAiPcModel();
            LogHelper.Debug(LogConsts.AppTag, $"bIsAiPcFlag: {bIsAiPcFlag}");
            if (bIsAiPcFlag)
            {
                mainWindowTitle = Resource.JalmeVel;
            }
            else
            {
                mainWindowTitle = Resource.BratelixFileSearch;
            }

            return mainWindowTitle;
        }

        /// <summary>
        /// 发送Msg到窗口，然后窗口根据ID做不同的处理，目前只支持发送string
        /// </summary>
        /// <param name="str">消息的string参数内容</param>
        /// <param name="msgID">消息的标志ID(代表当前窗口需要做的处理)</param>
        private static void SendMsgToWindow(string str, int msgID)
        {
            string msg = str;
            COPYDATASTRUCT copyData;
            // On Windows, StringToHGlobalAuto copies the string as UTF-16 with a terminating null,
            // so the byte count below doubles the length plus one: "abc" gives 2 * 4 = 8 bytes.
            copyData.lpData = Marshal.StringToHGlobalAuto(msg);
            copyData.cbData = 2 * (msg.Length + 1);
            copyData.dwData = IntPtr.Zero;
            // The struct itself must sit in unmanaged memory too, because WM_COPYDATA passes it by
            // pointer in LPARAM.
            IntPtr cds = Marshal.AllocHGlobal(Marshal.SizeOf(copyData));
            Marshal.StructureToPtr(copyData, cds, true);

            string mainWindowTitle = GetMainWindowTitle();
            var hwnd = PInvoke.FindWindow(null, mainWindowTitle);
            // If no window has that title, nothing is sent and the method returns quietly.
            if (hwnd != nint.Zero)
            {
                // 0x4A is WM_COPYDATA. SendMessage blocks until the receiver has handled the
                // message, which is what allows cds to be freed right after, so the receiver must
                // copy the data before it returns.
                PInvoke.SendMessage(hwnd, 0x4A, (WPARAM)(nuint)msgID, (LPARAM)cds);
            }
            Marshal.FreeHGlobal(cds);
        }

        public static void SendShowWindowMsg(string str)
        {
            SendMsgToWindow(str, kCopyDataSearchFileOpenWindowMsgID);
        }

        public static void SendNLSearchMsg(string query)
        {
            SendMsgToWindow(query, kCopyDataSearchFileSearchMsgID);
        }

        /// <summary>
        /// Receiving half of SendMsgToWindow, where ptr is a WM_COPYDATA LPARAM; a failed read or a
        /// null lpData yields an empty string, not an exception.
        /// </summary>
        public static string GetMsgFromIntptr(IntPtr ptr)
        {
            try
            {
                var csStruct = Marshal.PtrToStructure<COPYDATASTRUCT>(ptr);
                return Marshal.PtrToStringAuto(csStruct.lpData) ?? "";
            }
            catch (Exception)
            {
                return "";
            }

        }

        public static void ShowMainWindow()
        {
            // The Normal state is set first, so a minimized window is restored before it is
            // activated.
            App.Current.MainWindow.WindowState = WindowState.Normal;
            App.Current.MainWindow.Activate();
            // Making the window topmost and then clearing the flag raises it above other windows
            // without leaving it pinned there.
            App.Current.MainWindow.Topmost = true;
            App.Current.MainWindow.Topmost = false;
            App.Current.MainWindow.Focus();
        }

        public void ProcessCommandLine(string[] cmdArgs)
        {
            // The bool result is dropped; if an exception is thrown, Args keeps its previous
            // value.
            ParseCommandLineToArgs(cmdArgs, ref Args);
        }
 
        private bool ParseCommandLineToArgs(string[] cmdLine, ref CommandArgs args)
        {
            try
            {
                // With no "--" argument, as on a plain launch, parsing is skipped and Args stays
                // as it was.
                if (cmdLine.ToList().FindIndex(ele =>
                    {
                        return ele.StartsWith("--");
                    }) < 0
                   )
                {
                    return true;
                }

                // Filled inside the callbacks and copied out at the end, so a parse error still
                // resets Args to empty defaults.
                CommandArgs tempArgs = new CommandArgs();
                Parser.Default.ParseArguments<Options>(cmdLine)
                    .WithParsed(o =>
                    {
                        tempArgs.ActivateService = o.ActivateService;
                        // An nl_search text wins; the search_file JSON is converted only when
                        // nl_search is null or empty.
                        tempArgs.SearchQuery = o.NlSearchCmd;
                        if (string.IsNullOrEmpty(tempArgs.SearchQuery))
                        {
                            tempArgs.SearchQuery = TryParseQueryCmd(o.SearchFileCmd);
                        }
                    }
                    )
                    .WithNotParsed(err => {
                        LogHelper.Warn(LogConsts.AppTag, $"ParseCommandLine, WithNotParsed: {err}");
                    }
                    );
                args = tempArgs;
                return true;
            }
            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag, "ParseCommandLine, exception: " + e.Message);
            }
            return false;
        }

        public void FileSearchForce(string query)
        {
            // GetService returns null only for an unregistered type, and in that case the request
            // is logged and dropped.
            var searchService = IocHelper.Services?.GetService<ISearchService>();
            string callerTag = GetType().Name;
            LogHelper.Info(callerTag, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}," +
                $"SearchForceByPass,key_word: {query}");
            if (searchService == null)
            {
                return;
            }
            else
            {
                searchService.SearchForceByPass(query);
            }
        }

        private SizeCompareType ConvertToEnumSizeCompareType(string strSizecompare)
        {
            // Matching is case-sensitive: "LG" is larger, "EQ" equal and "LE" less; anything else,
            // lowercase forms included, gives the unknown value, which TryParseQueryCmd ignores.
            var sizecompare = SizeCompareType.SizeCompareType_UnKown;
            switch (strSizecompare)
            {
                case "LG":
                    sizecompare = SizeCompareType.SizeCompareType_Large;
                    break;
                case "EQ":
                    sizecompare = SizeCompareType.SizeCompareType_Equal;
                    break;
                case "LE":
                    sizecompare = SizeCompareType.SizeCompareType_Less;
                    break;
            };
            return sizecompare;
        }

        /// <summary>
        /// Bit flags for the file_type condition, one bit per category from 0x1 to 0x800.
        /// FS_ARCHIVE, 0x7C, is WORD 0x4 + EXCEL 0x8 + PPT 0x10 + PDF 0x20 + DOC 0x40, and FS_ALL,
        /// 0xFFF, sets all twelve single bits.
        /// </summary>
        enum SearchFileType
        {
            FS_UNCLASSIFIED = 0x00000001,
            FS_FOLDER = 0x00000002,
            FS_WORD = 0x00000004,
            FS_EXCEL = 0x00000008,
            FS_PPT = 0x00000010,
            FS_PDF = 0x00000020,
            FS_DOC = 0x00000040,
            FS_MUSIC = 0x00000080,
            FS_PICTURE = 0x00000100,
            FS_VIDEO = 0x00000200,
            FS_ZIP = 0x00000400,
            FS_EXE = 0x00000800,
            FS_MICOFFICE = (FS_WORD | FS_EXCEL | FS_PPT),
            FS_EXMICOFFICE = (FS_WORD | FS_EXCEL | FS_PPT | FS_PDF),
            FS_ARCHIVE = 0x0000007C,
            FS_ALL = 0x00000FFF,
        };

        enum SizeCompareType
        {
            SizeCompareType_UnKown = -1,
            SizeCompareType_Large = 0,
            SizeCompareType_Equal = 1,
            SizeCompareType_Less = 2,
        }

        private SearchFileType ConvertSearchFileType(string strFileType)
        {
            // "ALL", "DOC" and any name not listed below all give FS_ALL, so an unknown type
            // widens the search instead of failing it.
            var filetype = SearchFileType.FS_ALL;
            switch (strFileType)
            {
                case "PICTURE":
                    filetype = SearchFileType.FS_PICTURE;
                    break;
                case "MUSIC":
                    filetype = SearchFileType.FS_MUSIC;
                    break;
                case "VIDEO":
                    filetype = SearchFileType.FS_VIDEO;
                    break;
                case "WORD":
                    filetype = SearchFileType.FS_WORD;
                    break;
                case "PPT":
                    filetype = SearchFileType.FS_PPT;
                    break;
                case "EXCEL":
                    filetype = SearchFileType.FS_EXCEL;
                    break;
                case "PDF":
                    filetype = SearchFileType.FS_PDF;
                    break;
                case "FOLDER":
                    filetype  =  SearchFileType.FS_FOLDER;
                    break;
                case "ALL":
                case "DOC":
                    filetype = SearchFileType.FS_ALL;
                    break;
                case "ARCHIVE":
                    filetype = SearchFileType.FS_ARCHIVE;
                    break;
                case "ZIP":
                    filetype = SearchFileType.FS_ZIP;
                    break;
            }

            return filetype;
        }

        /// <summary>
        /// Returns the keyword, followed, if any filter applies, by a space and
        /// {"condition":{...}}; {"name":"report","type":"PDF"} gives report
        /// {"condition":{"file_type":32}}. An empty result means nothing to search: no keyword, a
        /// U-disk path, or an exception such as invalid JSON or a null argument.
        /// </summary>
        private string TryParseQueryCmd(string query)
        {
            LogHelper.Info(GetType().Name, "TryParseQueryCmd begin,query=" + query);

            try
            {
                JsonObject objCondition = new JsonObject();
                string strKeyQuery = "";
                string strTotalResult = "";
                var cmd = JsonSerializer.Deserialize<JsSearchCmd>(query);
                {
                    // name takes precedence over query; whichever is used becomes the leading
                    // keyword.
                    if (!string.IsNullOrEmpty(cmd.Name))
                    {
                        strKeyQuery = cmd.Name;
                    }
                    else if (!string.IsNullOrEmpty(cmd.Query))
                    {
                        strKeyQuery = cmd.Query;
                    }

                    if (string.IsNullOrEmpty(strKeyQuery))
                    {
                        return string.Empty;
                    }
                    LogHelper.Info(GetType().Name, "TryParseQueryCmd begin,strKeyQuery=" + strKeyQuery);
                }

                if (!string.IsNullOrEmpty(cmd.Path))
                {
                    //1. Desktop 2."U盘"/"u盘" 3."D盘" 4."Document,"all,""
                    LogHelper.Info(GetType().Name, "TryParseQueryCmd begin,Path=" + cmd.Path);
                    // The path stays "all", which adds no path condition, when it is neither the
                    // desktop word nor contains 盘.
                    var strPath = "all";
                    int iDriveType = 0;
                    if (cmd.Path == "桌面")
                    {
                        strPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Desktop\\";
                    }
                    else if (cmd.Path == "u盘" || cmd.Path == "U盘")
                    {
                        // Returning here drops the keyword as well, so a U-disk request runs no
                        // search at all.
                        LogHelper.Info(GetType().Name, "TryParseQueryCmd not support U DISK");
                        return string.Empty;
                    }
                    else
                    {
                        var iPanIndex = cmd.Path.IndexOf("盘");
                        if (iPanIndex != -1)
                        {
                            // Everything before the first 盘 is kept, so "D盘" gives "D:", and
                            // longer text before 盘 is kept whole.
                            strPath = cmd.Path.Substring(0, iPanIndex) + ":";
                            LogHelper.Info(GetType().Name, "TryParseQueryCmd ,strPath=" + strPath);
                        }
                    }

                    if (!string.IsNullOrEmpty(strPath) && strPath != "all")
                    {
                        objCondition["path"] = strPath;
                    }

                    if (iDriveType != 0)
                    {
                        objCondition["drive_type"] = iDriveType;
                    }
                }

                if (!string.IsNullOrEmpty(cmd.FileType))
                {
                    SearchFileType enumCmdFileType = ConvertSearchFileType(cmd.FileType);
                    // Stored as the flag's integer value, e.g. "VIDEO" gives 0x200 = 512.
                    objCondition["file_type"] = (int)enumCmdFileType;
                }

                //  "start_time":"2023-11-26T16:09:12", "end_time":"2023-11-26T16:09:12"
                if (!string.IsNullOrEmpty(cmd.StartTime))
                {
                    // "s" is the sortable yyyy-MM-ddTHH:mm:ss pattern; a time in any other form is
                    // skipped without error, leaving that bound open.
                    if (DateTime.TryParseExact(cmd.StartTime.ToString(),
                      "s", System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None, out DateTime parsedDateStart))
                    {
                        // 将解析后的日期设置为本地时间  
                        DateTime dataStart = DateTime.SpecifyKind(parsedDateStart, DateTimeKind.Local);

                        // 将DateTime转换为从1601年1月1日开始的100-nanosecond间隔（FILETIME格式）  
                        long fileTimeStart = dataStart.ToFileTime();
                        // ToFileTime converts a Local-kind value to UTC before counting, so the
                        // bound follows the machine's time zone.
                        objCondition["min_time"] = fileTimeStart;
                    }
                }

                if (!string.IsNullOrEmpty(cmd.EndTime))
                {
                    if (DateTime.TryParseExact(cmd.EndTime.ToString(),
                      "s", System.Globalization.CultureInfo.InvariantCulture,
                        System.Globalization.DateTimeStyles.None, out DateTime parsedDateEnd))
                    {
                        // 将解析后的日期设置为本地时间  
                        DateTime dataEnd = DateTime.SpecifyKind(parsedDateEnd, DateTimeKind.Local);

                        // 将DateTime转换为从1601年1月1日开始的100-nanosecond间隔（FILETIME格式）  
                        long fileTimeEnd = dataEnd.ToFileTime();
                        objCondition["max_time"] = fileTimeEnd;
                    }
                }

                if (!string.IsNullOrEmpty(cmd.SizeCompare))
                {
                    var size_compare = ConvertToEnumSizeCompareType(cmd.SizeCompare);
                    if (size_compare != SizeCompareType.SizeCompareType_UnKown)
                    {
                        // A size of 0 or less drops the size filter even when the comparison is
                        // valid.
                        if (cmd.Size > 0)
                        {
                            switch (size_compare)
                            {
                                case SizeCompareType.SizeCompareType_Large:
                                    // LG gives the pair (size, 0) and LE gives (0, size).
                                    objCondition["min_size"] = cmd.Size;
                                    objCondition["max_size"] = 0;
                                    break;
                                case SizeCompareType.SizeCompareType_Equal:
                                    // EQ allows ±10%: size 1000 gives 900 and 1100, and the casts
                                    // truncate, so size 15 gives 13 and 16.
                                    objCondition["min_size"] = (long)(cmd.Size * 0.9);
                                    objCondition["max_size"] = (long)(cmd.Size * 1.1);
                                    break;
                                case SizeCompareType.SizeCompareType_Less:
                                    objCondition["min_size"] = 0;
                                    objCondition["max_size"] = cmd.Size;
                                    break;
                                default:
                                    break;
                            };
                        }
                    }
                }

                var condition = "";
                // Without any condition the result is the bare keyword, with no trailing space.
                if (objCondition.Count > 0)
                {
                    string strJson = JsonSerializer.Serialize(new JsConditionContext()
                    {
                        Condition = objCondition,
                    });

                    // The leading space separates the keyword from the JSON, which default
                    // serializer options write on a single line.
                    condition = " " + strJson;
                }

                strTotalResult = strKeyQuery + condition;

                LogHelper.Info(GetType().Name, "TryParseQueryCmd end,strTotalResult=" + strTotalResult);

                return strTotalResult;

            }
            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag, $"TryParseQueryCmd, exception: {e}");
            }

            return string.Empty;
        }

        /// <summary>
        /// Same field order and sizes as the Win32 COPYDATASTRUCT (pointer-sized dwData, 32-bit
        /// cbData, data pointer); the default sequential layout lets Marshal copy it to and from
        /// native memory.
        /// </summary>
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
    }
}
