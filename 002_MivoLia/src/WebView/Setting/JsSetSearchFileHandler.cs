/*
 * Serves the AI file search settings page in the web view. HandleSearchFileBussiness maps each
 * request's method string to one handler. Most handlers read or write one value under the
 * s_regAISearchPath subkey of the current user's registry, then post a JsResponseContext with Code
 * 0 back to the page under the same method name and query_id. Handlers that change a setting
 * notify the running search window through SendNotifyToWindow after posting, so the page gets its
 * reply whether or not that window is open. Folder choices go through a WinRT FolderPicker owned
 * by the app's startup window, and an index folder is stored only after passing IsPathOnValidDrive
 * and JudgePathValid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using Windows.Storage;
using Windows.Storage.Pickers;
using System.Text.Json;
using System.Text.Json.Nodes;
using MivoLia.Helper;
using MivoLia.Services;
using WinRT.Interop;
using PcManagerSharedLib;
using SolleRa;

namespace MivoLia.WebView.Setting
{
    public partial class JsSetSearchFileHandler
    {
        /// <summary>
        /// Lazy builds the single instance on the first GetInstance call, and its default mode
        /// makes that first creation thread-safe; every caller then shares the same handler.
        /// </summary>
        private static Lazy<JsSetSearchFileHandler> _instance = new(() => new JsSetSearchFileHandler());
        /// <summary>
        /// Status codes put in "status" or "custom_ai_index_path_status": 1 when a folder was
        /// picked and accepted, 0 when the picker was closed without a choice.
        /// </summary>
        private readonly int kChoose = 1;
        private readonly int kNoChoose = 0;
        /// <summary>
        /// Returned only by SetAiIndexPathOption, when the picked folder fails the drive or path
        /// checks.
        /// </summary>
        private readonly int kChooseNotValidPath = 2;
        /// <summary>
        /// Volume serial number that IsPathOnValidDrive rejects even on a drive that reports fixed
        /// and NTFS; it is compared with the Win32_LogicalDisk VolumeSerialNumber after that is
        /// parsed from hex.
        /// </summary>
        private readonly int kDokanDiskSN = 0x1983_1116;
        /// <summary>
        /// Exact window title that SendNotifyToWindow passes to FindWindow; a window with any other
        /// title is not notified.
        /// </summary>
        private readonly string WINDOW_NAME_BRATELIX_AI_SEARCH = "AI文件搜索";
        /// <summary>
        /// Subkey under the current user hive that holds every value named below; all reads and
        /// writes in this class use it.
        /// </summary>
        private readonly string s_regAISearchPath = "Software\\MI\\BratelixAISearch";
        private readonly string s_RegKey_UseDefaultPath = "use_default_path";
        private readonly string s_RegKey_CustomPath = "custom_path";
        private readonly string s_RegKey_AiSearchSwitch = "ai_search_switch";
        private readonly string s_RegKey_AiIndexPathOption = "ai_index_path_option";
        private readonly string s_RegKey_CustomAiIndexPath = "custom_ai_index_path";
        private readonly string s_RegKey_TimeOfCreateIndexOption = "time_of_create_index_option";
        /// <summary>
        /// Folders whose resolved paths make JudgePathValid reject a candidate; they are resolved
        /// through Environment.GetFolderPath on each check.
        /// </summary>
        private static List<Environment.SpecialFolder> unmonitor_special_folder_list_ = new List<Environment.SpecialFolder>() { Environment.SpecialFolder.Windows, Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 };

        public static JsSetSearchFileHandler GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// Returns true when the name matched and its handler returned without throwing, and false
        /// for an unknown name or any exception, in which case no response is posted. The two async
        /// handlers return to this method at their first await, so exceptions raised after the
        /// picker closes are not seen by this catch.
        /// </summary>
        public bool HandleSearchFileBussiness(string method, JsonElement json_element, long query_id)
        {
            try
            {
                if (method == "select_ai_search_path")
                {
                    SetCustomizedSearchFilePathBtn(method, json_element, query_id);
                }
                else if (method == "request_ai_search_path")
                {
                    GetCurSearchFilePathBtn(method, query_id);
                }
                else if (method == "reset_ai_search_path")
                {
                    ResetSearchFilePathBtn(method, json_element, query_id);
                }
                else if (method == "set_ai_search_switch_btn")
                {
                    SetAiSearchSwitchBtn(method, json_element, query_id);
                }
                else if (method == "get_ai_search_switch_btn")
                {
                    GetAiSearchSwitchBtn(method, json_element, query_id);
                }
                else if (method == "set_ai_index_path_option")
                {
                    SetAiIndexPathOption(method, json_element, query_id);
                }
                else if (method == "get_ai_index_path_option")
                {
                    GetAiIndexPathOption(method, json_element, query_id);
                }
                else if (method == "set_timing_of_create_index_option")
                {
                    SetTimeOfCreateIndexOption(method, json_element, query_id);
                }
                else if (method == "get_timing_of_create_index_option")
                {
                    GetTimeOfCreateIndexOption(method, json_element, query_id);
                }
                else if (method == "get_ai_search_short_cut_option")
                {
                    GetAiSearchShortCutOption(method, json_element, query_id);
                }
                else if (method == "set_ai_search_short_cut_option")
                {
                    SetAiSearchShortCutOption(method, json_element, query_id);
                }
                else if (method == "request_get_device_info")
                {
                    GetDeviceInfo(method, json_element, query_id);
                }
                else if (method == "is_super_xiaoai")
                {
                    IsSuperXiaoai(method, json_element, query_id);
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Splits the "hot_key" text on '+', so "Ctrl+Alt+S" gives ["Ctrl", "Alt", "S"];
        /// GetProperty throws when the property is absent, which the dispatcher turns into false.
        /// </summary>
        private void AnalysisHotKeyParams(JsonElement json_element, out string[] key_value)
        {
            var hot_key_text = json_element.GetProperty("hot_key").GetString();
            key_value = hot_key_text.Split("+");
        }

        public void GetDeviceInfo(string method, JsonElement json_element, long query_id)
        {
            // The enum is sent as its int value under ai_search_flag.
            BratelixSearchType curBratelixSearchType = GlobalHelper.GetCurBratelixSearchType();
            LogHelper.Debug(LogConsts.AppTag, $"GetDeviceInfo() this curBratelixSearchType={(int)curBratelixSearchType} ");
            JsonObject data = new JsonObject()
            {
                ["ai_search_flag"] = (int)curBratelixSearchType,
            };
            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
        }

        public void GetAiSearchShortCutOption(string method, JsonElement json_element, long query_id)
        {
            // The shortcut is read from the search manager wrapper, not from the registry, so it
            // reflects whatever that component currently holds.
            var hot_key_text = CLRSearchManagerWrapper.GetInstance().GetShortCutKey(SearchMgrShortCutKeyInputStatesWrapper.SearchMgrShortCutKeyInputStates_SwitchAISearch);
            JsonObject data = new JsonObject();

            LogHelper.Debug(LogConsts.AppTag, "GetAiSearchShortCutOption()  hot_key:" + hot_key_text + " ");

            data["hot_key"] = hot_key_text;
            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
        }

        public void SetAiSearchShortCutOption(string method, JsonElement json_element, long query_id)
        {
            AnalysisHotKeyParams(json_element, out string[] key_value);
            // Passes at most three parts: missing second and third parts become "", and parts past
            // the third are dropped. For example "Alt+Space" is passed as ("Alt", "Space", "").
            // Unlike the other setters, this method posts no response to the page.
            CLRSearchManagerWrapper.GetInstance().UpdateShortCutKey(SearchMgrShortCutKeyInputStatesWrapper.SearchMgrShortCutKeyInputStates_SwitchAISearch, key_value[0], key_value.Length > 1 ? key_value[1] : "", key_value.Length > 2 ? key_value[2] : "");
            LogHelper.Debug(LogConsts.AppTag, "[SetAiSearchShortCutOption]  set hot_key is " + json_element.GetProperty("hot_key").GetString());
        }

        public void SetAiSearchSwitchBtn(string method, JsonElement json_element, long query_id)
        {
            JsonObject data = new JsonObject();

            // GetProperty and GetInt32 throw when the property is missing or not an integer; the
            // dispatcher catches that, and neither the registry write nor the notification
            // happens.
            JsonElement json_element1 = json_element.GetProperty("ai_search_switch");

            int iAiSearchOpenFlag = json_element1.GetInt32();

            // The flag is stored as received, with no range check.
            MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_AiSearchSwitch, iAiSearchOpenFlag);
            LogHelper.Debug(LogConsts.AppTag, $"SetAiSearchSwitchBtn()  iAiSearchOpenFlag:{iAiSearchOpenFlag} ");

            data["status"] = true;

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
            // Sent after the response, so the page is answered first; the window receives the flag
            // as decimal text.
            SendNotifyToWindow(WINDOW_NAME_BRATELIX_AI_SEARCH, GlobalHelper.kCopyDataAiSearchSwitchMsgID, iAiSearchOpenFlag);
            LogHelper.Debug(LogConsts.AppTag, "SetAiSearchSwitchBtn() end");
        }

        public void GetAiSearchSwitchBtn(string method, JsonElement json_element, long query_id)
        {
            // Defaults to 0 when the value has never been written, so the page shows the switch
            // off until it is first set.
            int iAiSearchSwitchFlag = MainHelper.ReadSubKeyValueFromCurUserWithDefault(s_regAISearchPath, s_RegKey_AiSearchSwitch, 0);
            JsonObject data = new JsonObject();
            LogHelper.Debug(LogConsts.AppTag, $"GetAiSearchSwitchBtn()  iAiSearchSwitchFlag:{iAiSearchSwitchFlag} ");

            data["ai_search_switch"] = iAiSearchSwitchFlag;

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
        }

        /// <summary>
        /// Accepts a folder only if it exists, does not contain any of the listed system folder
        /// paths, and neither it nor any ancestor below the drive root is hidden. The checks run in
        /// that order, and the first failure returns false.
        /// </summary>
        private bool JudgePathValid(string strPath)
        {
            LogHelper.Debug(LogConsts.AppTag, "JudgePathValid() begin,strPath=" + strPath);

            DirectoryInfo di = new DirectoryInfo(strPath);
            if (!di.Exists)
            {
                return false;
            }

            foreach (var special_folder in unmonitor_special_folder_list_)
            {
                string strUnMonitorSysPath = Environment.GetFolderPath(special_folder);
                LogHelper.Debug(LogConsts.AppTag, "JudgePathValid() ,strUnMonitorSysPath=" + strUnMonitorSysPath);
                // Substring test: the folder is rejected when a system folder's full path appears
                // anywhere in it. For example, with ProgramFiles resolving to C:\Program Files,
                // both C:\Program Files\App and C:\Program Files (x86)\App match.
                if (strPath.Contains(strUnMonitorSysPath))
                {
                    LogHelper.Debug(LogConsts.AppTag, "JudgePathValid(),the strPath is in unmonitor system paths of C disk,such as windows,or Program Files and so on,so return false");
                    return false;
                }
            }

            // Walks from the folder up through its parents; the loop ends when Parent is null, so
            // the drive root's own attributes are never tested.
            while (di != null && di.Parent != null)
            {
                string strFullPath = di.FullName;
                LogHelper.Debug(LogConsts.AppTag, $"JudgePathValid() cur strFullPath={strFullPath},di.Attributes={di.Attributes}");
                // Bit test on the attribute flags; a directory that is both hidden and system
                // still has the Hidden bit set and is rejected.
                bool bIsHiddenFlag = (di.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden;
                if (bIsHiddenFlag)
                {
                    LogHelper.Debug(LogConsts.AppTag, "JudgePathValid() cur strFullPath=" + strFullPath + " is hidden,so return ");
                    return false;
                }
                di = di.Parent;
            }

            return true;
        }

        /// <summary>
        /// True only when the drive is Fixed and NTFS, the first related physical disk's MediaType
        /// contains "Fixed", and the volume serial is not kDokanDiskSN. Any exception, such as from
        /// DriveInfo or the WMI query, yields false.
        /// </summary>
        private bool IsPathOnValidDrive(string strPath)
        {
            try
            {
                bool bIsSSDDiskFlag = false;
                // For "D:\Data\Index" the root is "D:\"; trimming the backslash below gives "D:",
                // the form Win32_LogicalDisk uses for DeviceID.
                string root = Path.GetPathRoot(strPath);
                DriveInfo info = new DriveInfo(root);
                LogHelper.Debug(LogConsts.AppTag, $"IsPathOnValidDrive(),root:{root} , DriveType:{(int)info.DriveType},DriveFormat:{info.DriveFormat} ");

                string strDiskDriveDeviceID = "";
                string strMediaType = "";
                string strInterfaceType = "";
                string strDevicePNPDeviceID = "";
                int lVolumeSerialNumber = 0;

                string driveLetter = root.TrimEnd('\\');
                // Escapes backslashes and single quotes so the letter can sit inside the quoted
                // WQL string literal.
                string escapedDriveLetter = driveLetter.Replace("\\", "\\\\").Replace("'", "\\'");
                string query = "SELECT * FROM Win32_LogicalDisk WHERE DeviceID='" + escapedDriveLetter + "'";
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                // Each break leaves its loop after the first item, so only the first logical disk,
                // its first partition and that partition's first disk drive are read. When no
                // partition or disk drive is related, strMediaType stays empty and the "Fixed"
                // test below fails.
                foreach (ManagementObject disk in searcher.Get())
                {
                    string strVolumeSerialNumber = disk["VolumeSerialNumber"]?.ToString();
                    if (!string.IsNullOrEmpty(strVolumeSerialNumber))
                    {
                        // The serial is hex text and is parsed in base 16, so "1A2B3C4D" becomes
                        // 0x1A2B3C4D; eight-digit values with the top bit set, such as "FFFFFFFF",
                        // parse to negative numbers (-1).
                        lVolumeSerialNumber = Convert.ToInt32(strVolumeSerialNumber, 16);
                        LogHelper.Debug(LogConsts.AppTag, $"IsPathOnValidDrive(),Volume Serial Number=0x{strVolumeSerialNumber} and lVolumeSerialNumber={lVolumeSerialNumber} ");
                    }
                    foreach (ManagementObject partition in disk.GetRelated("Win32_DiskPartition"))
                    {
                        string strDiskPartDeviceID = partition["DeviceID"]?.ToString();
                        LogHelper.Debug(LogConsts.AppTag, $"IsPathOnValidDrive(),strDiskPartDeviceID:{strDiskPartDeviceID}  ");
                        foreach (ManagementObject diskDrive in partition.GetRelated("Win32_DiskDrive"))
                        {
                            strDiskDriveDeviceID = diskDrive["DeviceID"]?.ToString();
                            // WMI reports MediaType as text such as "Fixed hard disk media" or
                            // "Removable Media"; only the first contains "Fixed".
                            strMediaType = diskDrive["MediaType"]?.ToString();
                            strInterfaceType = diskDrive["InterfaceType"]?.ToString();
                            strDevicePNPDeviceID = diskDrive["PNPDeviceID"]?.ToString();
                            LogHelper.Debug(LogConsts.AppTag, $"IsPathOnValidDrive(),strDiskDriveDeviceID:{strDiskDriveDeviceID} , strMediaType:{strMediaType},strInterfaceType:{strInterfaceType},pnpDeviceId:{strDevicePNPDeviceID} ");
                            break;
                        }
                        break;
                    }
                    break;
                }

                /*
                * 判断系统盘驱动器
                * 图片与表格：文件系统（NTFS）、驱动器类型（固态硬盘）。
                * 文档：文件系统（NTFS）、驱动器类型（固态硬盘)，DokanV1.x的盘符文件系统为NTFS，为了适配特殊国密定制盘vpkisp，VPKIPC+的虚拟盘符DriveFormat判断为NTFS，便添加了VolumeSerialNumber的方式判断
                */
                if (info.DriveType == DriveType.Fixed && info.DriveFormat == "NTFS" && strMediaType.Contains("Fixed") && lVolumeSerialNumber != kDokanDiskSN)
                {
                    bIsSSDDiskFlag = true;
                }
                return bIsSSDDiskFlag;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Option 2 opens a folder picker for a custom index folder. Any other option is stored at
        /// once, and the stored custom path is cleared. Because the method is async void, the
        /// response is posted only after the picker closes. On a cancelled or rejected pick,
        /// nothing is written, so the previously stored option and path stay in effect.
        /// </summary>
        public async void SetAiIndexPathOption(string method, JsonElement json_element, long query_id)
        {
            JsonObject data = new JsonObject();

            JsonElement json_element1 = json_element.GetProperty("ai_index_path_option");

            int iAiIndexPathOption = json_element1.GetInt32();

            string custom_ai_index_path = "";
            bool result = true;

            LogHelper.Debug(LogConsts.AppTag, $"SetAiIndexPathOption()  iAiIndexPathOption:{iAiIndexPathOption} ");

            // Only option 2 uses a custom folder; other option values are stored without
            // interpretation.
            if (iAiIndexPathOption == 2)
            {
                FolderPicker folderPicker = new FolderPicker
                {
                    FileTypeFilter = { "*" },
                    SuggestedStartLocation = PickerLocationId.Desktop
                };

                // A desktop app must attach the picker to a window handle before showing it; the
                // startup window becomes its owner.
                nint OwnerWindowHandle = WindowNative.GetWindowHandle(App.Current.StartupWindow);
                InitializeWithWindow.Initialize(folderPicker, OwnerWindowHandle);

                StorageFolder folder = await folderPicker.PickSingleFolderAsync();
                if (folder != null)
                {
                    custom_ai_index_path = folder.Path;
                    // && short-circuits, so JudgePathValid runs only when the drive check passes.
                    bool bIsValidPathFlag = IsPathOnValidDrive(custom_ai_index_path) && JudgePathValid(custom_ai_index_path);
                    LogHelper.Debug(LogConsts.AppTag, $"SetAiIndexPathOption()  strCustomfolderPath:{custom_ai_index_path},bIsValidPathFlag:{bIsValidPathFlag}");
                    if (!bIsValidPathFlag)
                    {
                        custom_ai_index_path = "";
                        data["custom_ai_index_path_status"] = kChooseNotValidPath;
                        result = false;
                    }
                    else
                    {
                        data["custom_ai_index_path_status"] = kChoose;
                        MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_AiIndexPathOption, iAiIndexPathOption);
                        MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_CustomAiIndexPath, custom_ai_index_path);
                    }
                }
                else
                {
                    data["custom_ai_index_path_status"] = kNoChoose;
                    result = false;
                }
                // Empty when the picker was cancelled or the folder was rejected, so the page
                // never receives a refused path.
                data["custom_ai_index_path"] = custom_ai_index_path;

            }
            else
            {
                MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_AiIndexPathOption, iAiIndexPathOption);
                MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_CustomAiIndexPath, "");
            }

            // True for options other than 2 and for an accepted folder; false for a cancel or a
            // rejected folder.
            data["status"] = result;

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);

            if (result)
            {
                // The window is notified only when something was stored, and it receives the
                // option number, not the path.
                SendNotifyToWindow(WINDOW_NAME_BRATELIX_AI_SEARCH, GlobalHelper.kCopyDataAiIndexPathMsgID, iAiIndexPathOption);
            }
            LogHelper.Debug(LogConsts.AppTag, $"SetAiIndexPathOption() end");
        }

        public void GetAiIndexPathOption(string method, JsonElement json_element, long query_id)
        {
            // Defaults to 0 when never set; the custom path is read and checked only for option 2.
            int iAiIndexPathOption = MainHelper.ReadSubKeyValueFromCurUserWithDefault(s_regAISearchPath, s_RegKey_AiIndexPathOption, 0);
            JsonObject data = new JsonObject();

            // Stays 1 for options other than 2, where no folder is checked.
            int iCustomAiIndexPathExistFlag = 1;
            string strCustomAiIndexPath = "";

            if (iAiIndexPathOption == 2)
            {
                strCustomAiIndexPath = MainHelper.ReadSubKeyValueFromCurUserWithDefault(s_regAISearchPath, s_RegKey_CustomAiIndexPath, "");
                // Directory.Exists returns false for an empty string, so option 2 with no stored
                // path reports 0.
                if (!Directory.Exists(strCustomAiIndexPath))
                {
                    iCustomAiIndexPathExistFlag = 0;
                }
                LogHelper.Debug(LogConsts.AppTag, $"GetAiIndexPathOption() strCustomAiIndexPath: {strCustomAiIndexPath} iCustomAiIndexPathExistFlag:{iCustomAiIndexPathExistFlag}");
            }

            LogHelper.Debug(LogConsts.AppTag, $"GetAiIndexPathOption()  iAiIndexPathOption:{iAiIndexPathOption} ");

            data["ai_index_path_option"] = iAiIndexPathOption;
            data["custom_ai_index_path"] = strCustomAiIndexPath;
            data["custom_ai_index_path_exist"] = iCustomAiIndexPathExistFlag;

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
        }

        public void SetTimeOfCreateIndexOption(string method, JsonElement json_element, long query_id)
        {
            JsonObject data = new JsonObject();

            JsonElement json_element1 = json_element.GetProperty("time_of_create_index_option");

            int iTimeOfCreateIndexOption = json_element1.GetInt32();

            // Stored as received, with no range check, before the response is posted.
            MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_TimeOfCreateIndexOption, iTimeOfCreateIndexOption);
            LogHelper.Debug(LogConsts.AppTag, $"SetTimeOfCreateIndexOption(),iTimeOfCreateIndexOption:{iTimeOfCreateIndexOption}");

            data["status"] = true;
            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);

            SendNotifyToWindow(WINDOW_NAME_BRATELIX_AI_SEARCH, GlobalHelper.kCopyDataTimeOfCreateIndexMsgID, iTimeOfCreateIndexOption);
            LogHelper.Debug(LogConsts.AppTag, $"SetTimeOfCreateIndexOption() end");
        }

        public void GetTimeOfCreateIndexOption(string method, JsonElement json_element, long query_id)
        {
            int iTimeOfCreateIndexOption = MainHelper.ReadSubKeyValueFromCurUserWithDefault(s_regAISearchPath, s_RegKey_TimeOfCreateIndexOption, 0);
            JsonObject data = new JsonObject();

            LogHelper.Debug(LogConsts.AppTag, $"GetTimeOfCreateIndexOption()  iTimeOfCreateIndexOption:{iTimeOfCreateIndexOption} ");

            data["time_of_create_index_option"] = iTimeOfCreateIndexOption;

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
        }

        /// <summary>
        /// Picks the folder to search. Unlike the index folder, it is stored without drive or path
        /// checks. A pick writes use_default_path 0 together with the path; a cancel writes nothing
        /// and posts status 0 with an empty path.
        /// </summary>
        public async void SetCustomizedSearchFilePathBtn(string method, JsonElement json_element, long query_id)
        {
            FolderPicker folderPicker = new FolderPicker
            {
                FileTypeFilter = { "*" },
                SuggestedStartLocation = PickerLocationId.Desktop
            };

            nint OwnerWindowHandle = WindowNative.GetWindowHandle(App.Current.StartupWindow);
            InitializeWithWindow.Initialize(folderPicker, OwnerWindowHandle);

            StorageFolder folder = await folderPicker.PickSingleFolderAsync();
            string search_path = "";
            JsonObject data = new JsonObject();

            bool result = false;
            // Value sent to the search window: 0 after a custom folder is stored here, while
            // ResetSearchFilePathBtn sends 1.
            int iParamFlag = 1;
            if (folder != null)
            {
                search_path = folder.Path;
                data["status"] = kChoose;
                MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_UseDefaultPath, 0);
                MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_CustomPath, search_path);
                result = true;
                iParamFlag = 0;
            }
            else
            {
                data["status"] = kNoChoose;
            }
            data["path"] = search_path;

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);

            if (result)
            {
                SendNotifyToWindow(WINDOW_NAME_BRATELIX_AI_SEARCH, GlobalHelper.kCopyDataSearchFileFolderMsgID, iParamFlag);
            }
            LogHelper.Debug(LogConsts.AppTag, "SetCustomizedSearchFilePathBtn() end");
        }

        public void GetCurSearchFilePathBtn(string method, long query_id)
        {
            // Defaults to 1, so until a custom folder is picked the default path is reported with
            // an empty path and path_exist 1.
            int iUseDefaultPathFlag = MainHelper.ReadSubKeyValueFromCurUserWithDefault(s_regAISearchPath, s_RegKey_UseDefaultPath, 1);
            string search_path = "";
            JsonObject data = new JsonObject();

            int iPathExistFlag = 1;

            if (iUseDefaultPathFlag == 0)
            {
                search_path = MainHelper.ReadSubKeyValueFromCurUserWithDefault(s_regAISearchPath, s_RegKey_CustomPath, "");
                // A folder removed or renamed after it was picked reports path_exist 0 while
                // use_default stays 0.
                if (!Directory.Exists(search_path))
                {
                    iPathExistFlag = 0;
                }
                LogHelper.Debug(LogConsts.AppTag, $"GetCustomizedSearchFilePath() path: {search_path} iCustomPathExistFlag:{iPathExistFlag}");
            }
            LogHelper.Debug(LogConsts.AppTag, $"GetCustomizedSearchFilePath()  iUseDefaultPathFlag:{iUseDefaultPathFlag}, path: {search_path}");

            data["use_default"] = iUseDefaultPathFlag;
            data["path"] = search_path;
            data["path_exist"] = iPathExistFlag;

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
        }

        public void ResetSearchFilePathBtn(string method, JsonElement json_element, long query_id)
        {
            int iParamFlag = 1;

            // Both values are rewritten unconditionally, and the window is always notified with 1,
            // even if the default was already in use.
            MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_UseDefaultPath, 1);
            MainHelper.WriteCurUserSubKeyNameValue(s_regAISearchPath, s_RegKey_CustomPath, "");
            JsonObject data = new JsonObject()
            {
                ["use_default"] = 1,
            };

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
            SendNotifyToWindow(WINDOW_NAME_BRATELIX_AI_SEARCH, GlobalHelper.kCopyDataSearchFileFolderMsgID, iParamFlag);
            LogHelper.Debug(LogConsts.AppTag, "ResetSearchFilePathBtn() end");
        }

        /// <summary>
        /// Tells the running search window of a changed setting: WM_COPYDATA with the message id in
        /// WPARAM and the value as its decimal text. Nothing is sent when the window is not open.
        /// </summary>
        private void SendNotifyToWindow(string window_name, int msg_id, int value)
        {
            // With a null class name, FindWindow matches a top-level window by exact title and
            // returns 0 when there is none.
            nint hWnd = PInvoke.User32.FindWindow(null, window_name);
            LogHelper.Debug(LogConsts.AppTag, $"SendNotifyToWindow, window: {window_name}, msg_id: {msg_id}, value: {value}, found: {hWnd != 0}");
            if (hWnd != 0)
            {
                MainHelper.SendCopyDataToWindow(hWnd, value.ToString(), msg_id);
            }
        }

        /// <summary>
        /// Result is 1 only when all three checks pass; &amp;&amp; short-circuits, so the version
        /// and path lookups run only after the install check succeeds.
        /// </summary>
        public void IsSuperXiaoai(string method, JsonElement json_element, long query_id)
        {
            JsonObject data = new JsonObject()
            {
                ["result"] = GlobalHelper.IsSuperXiaoaiInstalled() && GlobalHelper.IsSuperXiaoaiVersion3OrAbove() && !string.IsNullOrEmpty(GlobalHelper.GetSuperXiaoaiInstallPath()) ? 1 : 0,
            };

            var response = new JsResponseContext() { Code = 0, Data = data, Message = "" };
            string output = JsonSerializer.Serialize(response);
            WebViewService.PostResponse(method, output, query_id);
        }

    }
}
