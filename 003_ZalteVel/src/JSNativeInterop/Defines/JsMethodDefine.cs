/*
 * Wire definitions for the bridge between native code and the JS page: structs serialized by
 * System.Text.Json under the snake_case names in their attributes, the method-name strings, and
 * static registration ids. The page sees the attribute names, not the C# property names, so a
 * property can be renamed freely, but changing an attribute string changes the JSON.
 */
using System.Text.Json.Serialization;
using System.Text.Json.Nodes;

namespace ZalteVel.JSNativeInterop.Defines
{
    /// <summary>
    /// Wraps a filter object as {"condition":{...}}; TryParseQueryCmd appends this after the search
    /// keyword.
    /// </summary>
    public struct JsConditionContext
    {
        [JsonPropertyName("condition")]
        public JsonObject? Condition { get; set; }
    }

    /// <summary>
    /// Envelope of each reply JsonHelper builds. Response is typed object, so the serializer writes
    /// the properties of the runtime value it holds, a JsResponseContext in JsonHelper.
    /// </summary>
    public struct JsResponse
    {
        [JsonPropertyName("id")]
        public long Id { get; set; }

        [JsonPropertyName("status")]
        public int Status { get; set; }

        [JsonPropertyName("response")]
        public object? Response { get; set; }
    }

    public struct JsResponseContext
    {
        /// <summary>
        /// A long, while JsonHelper passes an int code, which widens without loss.
        /// </summary>
        [JsonPropertyName("code")]
        public long Code { get; set; }

        [JsonPropertyName("data")]
        public JsonObject? Data { get; set; }

        [JsonPropertyName("message")]
        public string? Message { get; set; }
    }

    /// <summary>
    /// Both positions are unsigned, so a negative position cannot be carried.
    /// </summary>
    public struct JSMatchPoint
    {
        [JsonPropertyName("start_point")]
        public ulong StartPoint { get; set; }

        [JsonPropertyName("end_point")]
        public ulong EndPoint { get; set; }
    }

    /// <summary>
    /// Unset nullable strings are written as JSON null under default options, and MatchPoints,
    /// typed object, is serialized by its runtime type.
    /// </summary>
    public struct JSFileInfo
    {

        [JsonPropertyName("file_id")]
        public string? FileID { get; set; }

        [JsonPropertyName("file_path")]
        public string? FilePath { get; set; }

        [JsonPropertyName("file_name_with_highlight")]
        public string? FileNameWithHighlight { get; set; }

        [JsonPropertyName("file_content_with_highlight")]
        public string? FileContentWithHighlight { get; set; }

        [JsonPropertyName("file_size")]
        public ulong FileSize { get; set; }

        [JsonPropertyName("file_type")]
        public int FileType { get; set; }
        [JsonPropertyName("drive_type")]
        public int DriveType { get; set; }

        [JsonPropertyName("content")]
        public string? Content { get; set; }

        [JsonPropertyName("extra_data")]
        public string? ExtraData { get; set; }

        [JsonPropertyName("time_stamp")]
        public string? TimeStamp { get; set; }

        [JsonPropertyName("match_with")]
        public int MatchWith { get; set; }

        [JsonPropertyName("best_match_point")]
        public int BestMatchPoint { get; set; }

        [JsonPropertyName("match_points")]
        public object? MatchPoints { get; set; }
    }

    public struct JSDeviceInfo
    {
        [JsonPropertyName("device_id")]
        public string DeviceId { get; set; }

        [JsonPropertyName("device_name")]
        public string DeviceName { get; set; }

        /// <summary>
        /// Serialized as drive_letter, even though the property is named DeviceLetter.
        /// </summary>
        [JsonPropertyName("drive_letter")]
        public string DeviceLetter { get; set; }

        [JsonPropertyName("device_type")]
        public int DeviceType { get; set; }

        [JsonPropertyName("connect_status")]
        public int ConnectStatus { get; set; }
    }

    /// <summary>
    /// Non-nullable strings that, if left unset in the struct, are still null and serialize as
    /// null.
    /// </summary>
    public struct JsCookieResponse
    {
        [JsonPropertyName("cuser_id")]
        public string CUserId { get; set; }

        [JsonPropertyName("service_token")]
        public string ServiceToken { get; set; }
    }

    public struct JsTypeFiles
    {
        [JsonPropertyName("file_type")]
        public int FileType { get; set; }
        /// <summary>
        /// Typed object like MatchPoints, so whatever list or object is placed here is serialized
        /// by its runtime type.
        /// </summary>
        [JsonPropertyName("files")]
        public object? TypeFiles { get; set; }
    }

    /// <summary>
    /// Each value is a wire string and must stay spelled exactly as the JS side sends it, while the
    /// constant names can change freely.
    /// </summary>
    public class JsMethodDefine
    {
        /// <summary>
        /// Native方法名
        /// </summary>
        public const string kWindowMinimize = "window_minimize";
        public const string kWindowClose = "window_close";
        public const string kSetWindowActiveStatus = "set_window_active";
        public const string kRegisterIntent = "register_intent";
        public const string kRegisterSessionNotify = "register_session_notify";
        public const string kSearch = "search";                                       // 搜索接口
        public const string kClearHistory = "clear_history";                          // 清除搜索记录
        public const string kRemoveRecord = "remove_record";                          // 删除某条搜索记录
        public const string kGetSearchHistroy = "get_search_history";
        public const string kTargetSearch = "search_by_file_type";
        public const string kRegisterIndexFilesCount = "register_indexing_files_count";
        public const string kGetMatchPoints = "get_filecontent_matchpoints";             // 获取内容匹配的关键字匹配点
        public const string kOpenFile = "open_file";
        public const string kOpenFileWith = "open_file_with";
        public const string kRunExeAsAdministrator = "run_exe_as_administrator";
        public const string kOpenFolder = "open_file_folder";
        public const string kCopyToClipboard = "copy_to_clipboard";
        public const string kOpenFileProperty = "open_file_property";
        public const string kSaveAs = "save_as";
        public const string kGetAudioVideoDuration = "get_audio_video_duration";
        public const string kCopyFilePathToClipboard = "copy_file_path_to_clipboard";
        public const string kCheckFileExist = "check_file_exist";
        public const string kStartLocalDrag = "start_local_drag";
        public const string kRegisterAIServiceStateChange = "register_aiservice_state_change"; //注册AI服务状态变更接口
        public const string kRepairAIService = "repair_aiservice";
        public const string kFeedback = "feedback";
        public const string kOpenPcmanagerSetting = "open_pcmanager_setting";
        public const string kRequestTrackEvent = "track_event";
        public const string kRequestGetDeviceInfo = "request_get_device_info";
        public const string kRegisterDevicesList = "register_devices_list";                //注册设备列表接口
        public const string kConnectDevice = "connect_device";
        public const string kDisconnectDevice = "disconnect_device";
        public const string kRegisterSearchStatus = "register_search_status";
    }

    /// <summary>
    /// Both start at -1 until assigned; being static, each value is shared across the whole
    /// process.
    /// </summary>
    public class RegisterID
    {
        public static long RegisterIntentId = -1;
        public static long RegisterSessionNotifyId = -1;
    }
}
