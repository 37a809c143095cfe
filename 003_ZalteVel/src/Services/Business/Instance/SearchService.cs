/*
 * Passes search requests and setting-change messages to the native search wrapper and keeps a
 * search history for each device. OnSearch checks the local search folder, records the keyword
 * through AddSearchHistory, and then queues the search on the UI dispatcher. Each On...Update
 * handler reads a number sent as text in a COPYDATASTRUCT and queues the matching wrapper call the
 * same way. The history lives in Historys_, keyed by device id, with blank ids mapped to the local
 * PC key. It is loaded once by the constructor and the whole dictionary is rewritten as JSON after
 * each change, and replies go to the web view as JSON messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalteVelSharedLib;
using System.Text;
using Windows.System;
using ZalteVel.Services.Business.Interface;
using ZalteVel.Services.UI.Interface;
using MidaNor;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.IO;
using System.Text.Json;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using static ZalteVel.JSNativeInterop.Defines.NativeMessageDefine;

namespace ZalteVel.Services.Business.Instance
{
    internal class SearchService : ISearchService
    {
        /// <summary>
        /// Limit on each device's list: AddSearchHistory drops the oldest entry when a list grows
        /// past it, and the old line-format loader stops after this many non-empty lines.
        /// </summary>
        private static readonly int MAX_SEARCH_HISTORY_NUM = 100;
        private static readonly string STR_DEFAULT_HISTORY_FILE_NAME = "SearchHistory.txt";

        // 用于按设备ID存储桌面端搜索历史记录的的字典
        private Dictionary<string, LinkedList<string>> Historys_ = new Dictionary<string, LinkedList<string>>();
        // PC端默认设备标识
        private static readonly string LOCAL_PC_DEVICE_ID = "local_pc";

        public SearchService()
        {
            // History is read from disk when the service is built, so every later read or write
            // starts from the saved state; if loading fails, the error is only logged and the
            // dictionary stays empty.
            LoadSearchHistories();
        }

        /// <summary>
         /// 判断当前文件存储路径是否就存在
         /// 逻辑：
         /// (1) 取出默认文件存储路径方式：出厂默认路径+用户通过设置更新后自定义存储路径。
         /// (2) 出厂默认路径情况下iUseDefaultPathFlag>=1 即表示不做任何检查，路径是所有盘符遍历，肯定存在；
         /// (3) 用户通过设置更新后自定义存储路径情况下，iUseDefaultPathFlag=0, 这时候strCustomPath就会有值，如果当前选中路径对应的目录不存在，返回false。
         /// </summary>
         /// <returns></returns>
        private bool JudgeCurSearchFolderExist()
        {
            // Starts true, so any flag other than 0 passes with no directory check, including the
            // default of 1 when the setting is missing; only flag 0 can turn it false.
            bool bSearchFolderExistFlag = true;

            int iUseDefaultPathFlag = LocalSettingsHelper.ReadValueWithDefault("use_default_path", 1);
            string strCustomPath = LocalSettingsHelper.ReadValueWithDefault("custom_path", "");

            if (iUseDefaultPathFlag == 0)
            {
                if (strCustomPath.Length > 0)
                {
                    if (!Directory.Exists(strCustomPath))
                    {
                        bSearchFolderExistFlag = false;
                    }
                }
                else
                {
                    // 读取的自定义路径为空，数据有误，故置为false
                    bSearchFolderExistFlag = false;
                }
            }

            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}," +
                $"iUseDefaultPathFlag: {iUseDefaultPathFlag}, strCustomPath: {strCustomPath},bSearchFolderExistFlag:{bSearchFolderExistFlag} ");

            return bSearchFolderExistFlag;
        }


        public void OnSearch(SearchParam param)
        {
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, key_word:{param.key_word},extra_data={param.extra_data}");

            //字符串长度为0一般不会传过来，判断下
            if (param.key_word.Length <= 0)
            {
                // An empty keyword ends the call with no reply, no history entry and no search.
                return;
            }

            // 1.本机搜索时，设置的搜索目录须存在
            if (string.IsNullOrWhiteSpace(param.device_id) && !JudgeCurSearchFolderExist())
            {
                // Only a blank device_id counts as a local search, so requests for other devices
                // skip the folder check. The error reply carries the request's query_id, and
                // nothing is added to the history.
                IocHelper.Services?.GetService<ISearchUIService>()?.ReturnSearchErrorResponse(param.query_id, SearchError.SearchError_Folder_NO_EXSIT);
                return;
            }

            // 2.保存搜索历史记录.
            AddSearchHistory(param.key_word, param.device_id);

            // 3.执行搜索
            App.Current.Dispatcher.BeginInvoke(() =>
            {
                // BeginInvoke only queues the search, so OnSearch returns before the search runs,
                // but after the keyword has already been written to the history file.
                SearchBusinessCLRWrapper.GetInstance().Search(param);
            });
        }


        public void SearchMatchPoints(MatchPointsSearchParam param)
        {
            // Unlike OnSearch, this path has no folder check and adds no history entry; only the
            // empty-keyword check applies.
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, key_word:{param.key_word}");

            //字符串长度为0一般不会传过来，判断下
            if (param.key_word.Length <= 0)
            {
                return;
            }

            App.Current.Dispatcher.BeginInvoke(() =>
            {
                SearchBusinessCLRWrapper.GetInstance().GetMatchPoints(param);
            });
        }

        public void OnSearchPathUpdate(nint lParam)
        {
            // lpData holds the flag as text: "1" selects the default path, and any other number
            // selects the custom path. Text that is not a number makes Convert.ToInt32 throw here,
            // before anything is queued.
            COPYDATASTRUCT lStruct = Marshal.PtrToStructure<COPYDATASTRUCT>(lParam);
            int iUseDefaultFolderPathFlag = Convert.ToInt32(Marshal.PtrToStringAuto(lStruct.lpData));
            bool bUseDefaultPathFlag = iUseDefaultFolderPathFlag == 1;
            // The custom path is read now, on the calling thread, so the wrapper gets the setting
            // as it was when the message arrived, even if the default path was chosen.
            string strCustomPath = LocalSettingsHelper.ReadValueWithDefault("custom_path", "");

            LogHelper.Debug(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, iUseDefaultFolderPathFlag: {iUseDefaultFolderPathFlag},strCustomPath:{strCustomPath} ");

            App.Current.Dispatcher.BeginInvoke(() =>
            {
                SearchBusinessCLRWrapper.GetInstance().HandleSearchPathUpdate(bUseDefaultPathFlag, strCustomPath);
            });
        }

        /// <summary>
        /// 处理Ai搜索总开关更新
        /// </summary>
        /// <param name="lParam"></param>
        public void OnAiSearchSwitchUpdate(nint lParam)
        {
            // Same unpacking as OnSearchPathUpdate; the number goes to the wrapper unchanged, with
            // no check on its value.
            COPYDATASTRUCT lStruct = Marshal.PtrToStructure<COPYDATASTRUCT>(lParam);

            string str = Marshal.PtrToStringAuto(lStruct.lpData); //从非托管代码获取字符串
            int iAiSearchTotalOpenFlag = Convert.ToInt32(str);

            LogHelper.Debug(GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, iAiSearchTotalOpenFlag: {iAiSearchTotalOpenFlag} ");

            App.Current.Dispatcher.BeginInvoke(() =>
            {
                SearchBusinessCLRWrapper.GetInstance().HandleAiSearchSwitchUpdate(iAiSearchTotalOpenFlag);
            });
        }

        /// <summary>
        /// 处理Ai图片索引存储目录更新
        /// </summary>
        /// <param name="lParam"></param>
        public void OnAiIndexPathUpdate(nint lParam)
        {
            COPYDATASTRUCT lStruct = Marshal.PtrToStructure<COPYDATASTRUCT>(lParam);

            string str = Marshal.PtrToStringAuto(lStruct.lpData); //从非托管代码获取字符串
            int iAiIndexPathOption = Convert.ToInt32(str);

            // The custom AI index path is read from settings and sent together with the option
            // number, whatever the option is.
            string strCustomAiIndexPath = LocalSettingsHelper.ReadValueWithDefault("custom_ai_index_path", "");

            LogHelper.Debug(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, iAiIndexPathOption: {iAiIndexPathOption},strCustomAiIndexPath:{strCustomAiIndexPath} ");

            App.Current.Dispatcher.BeginInvoke(() =>
            {
                SearchBusinessCLRWrapper.GetInstance().HandleAiIndexPathUpdate(iAiIndexPathOption, strCustomAiIndexPath);
            });
        }

        /// <summary>
        /// 处理定时创建索引选项
        /// </summary>
        /// <param name="lParam"></param>
        public void OnTimeOfCreateIndexUpdate(nint lParam)
        {
            COPYDATASTRUCT lStruct = Marshal.PtrToStructure<COPYDATASTRUCT>(lParam);

            string str = Marshal.PtrToStringAuto(lStruct.lpData); //从非托管代码获取字符串
            // The option number goes to the wrapper as is; nothing here limits its range.
            int iTimeOfCreateIndexOption = Convert.ToInt32(str);

            LogHelper.Debug(this.GetType().Name, $"-->{System.Reflection.MethodInfo.GetCurrentMethod().Name}, iTimeOfCreateIndexOption: {iTimeOfCreateIndexOption} ");

            App.Current.Dispatcher.BeginInvoke(() =>
            {
                SearchBusinessCLRWrapper.GetInstance().HandleTimeOfCreateIndexUpdate(iTimeOfCreateIndexOption);
            });
        }

        #region 搜索历史记录

        /// <summary>
        /// 从本地硬盘加载搜索历史记录
        /// </summary>
        private void LoadSearchHistories()
        {
            try
            {
                // With no history file the history stays empty. A file that parses as JSON
                // replaces the whole dictionary. Any other file is read in the old
                // one-keyword-per-line format and written back at once as JSON, so the next start
                // takes the JSON branch.
                if (!File.Exists(HistoryFilePath()))
                {
                    return;
                }
                if (IsJson(HistoryFilePath()))
                {
                    // 读取文件内容  
                    using (StreamReader reader = new StreamReader(HistoryFilePath(), Encoding.Default))
                    {
                        string jsonString = reader.ReadToEnd();  // 读取整个文件  
                        // 反序列化
                        Historys_ = JsonSerializer.Deserialize<Dictionary<string, LinkedList<string>>>(jsonString);
                    }
                }
                else
                {
                    LoadLocalPCSearchHistories();
                    SaveSearchHistoryToFile();
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or converting is only logged, and Historys_ keeps
                // whatever had been loaded before the failure.
                LogHelper.Error(GetType().Name, $"LoadSearchHistories exception: {ex}");
            }
        }

        /// <summary>
        /// 从文件加载pc端搜索历史记录
        /// 兼容老的存储格式（之前存储的key_word形式）
        /// </summary>
        private void LoadLocalPCSearchHistories()
        {
            // Each non-empty line becomes one entry under the local PC key, in file order, so the
            // first line ends up at the front, where AddSearchHistory keeps the newest keyword.
            // For example, a file with 150 non-empty lines keeps only the first 100.
            using (StreamReader reader = new StreamReader(HistoryFilePath(), Encoding.Default))
            {
                string strOneLine = "";
                int iValidRecordsNum = 0;
                //读取一行数据不为null
                while ((strOneLine = reader.ReadLine()) != null)
                {
                    if (strOneLine.Length > 0)
                    {
                        iValidRecordsNum = iValidRecordsNum + 1;
                        if (!Historys_.ContainsKey(LOCAL_PC_DEVICE_ID))
                        {
                            Historys_[LOCAL_PC_DEVICE_ID] = new LinkedList<string>();
                        }
                        Historys_[LOCAL_PC_DEVICE_ID].AddLast(strOneLine);
                        if (iValidRecordsNum >= MAX_SEARCH_HISTORY_NUM)
                        {
                            return;
                        }
                    }
                } //while
            }
        }

        private bool IsJson(string filePath)
        {
            // The whole file is read only to see whether it parses; on the JSON path
            // LoadSearchHistories then reads it a second time. An empty file throws JsonException
            // here, gives false, loads zero lines, and is then saved as an empty JSON object.
            try
            {
                // 读取文件内容  
                string content = File.ReadAllText(filePath);
                // 尝试解析为 JSON  
                JsonDocument.Parse(content);
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
            catch (Exception ex) // 捕获其他类型的异常  
            {
                // Errors other than a parse error are logged and also give false, so the caller
                // falls through to the line-format reader.
                LogHelper.Error(GetType().Name, $"Error checking JSON format: " + ex.Message);
                return false;
            }
        }


        /// <summary>
        /// 查询历史记录处理：带设备id的查询
        /// </summary>
        public void OnGetSearchHistories(long query_id, string device_id)
        {
            // Entries are sent in list order, newest first, under "record", with the resolved
            // device id; a device with no history gets an empty array and still a success status.
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, query_id:{query_id}");

            string curDeviceId = GetCurrentDeviceID(device_id);
            JsonArray records = new JsonArray();
            if (Historys_.ContainsKey(curDeviceId))
            {
                foreach (var hotword in Historys_[curDeviceId])
                {
                    records.Add(hotword);
                }
            }
            var jData = new JsonObject
            {
                ["device_id"] = curDeviceId,
                ["record"] = records
            };

            string wrapperJsonStr = JsonHelper.GenerateJsResponseJsonText(query_id, jData, JSResponseStatus.kSucess);

            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(wrapperJsonStr);
        }

        /// <summary>
        /// 添加新的搜索关键词到历史记录
        /// - 清理已经存在的词条记录，重新添加
        /// <param name="keyword"></param>
        /// <param name="device_id"></param>
        /// </summary>
        public void AddSearchHistory(string keyword, string device_id)
        {
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, keyword:{keyword}, device_id:{device_id}");
            // A blank device_id maps to the local PC key, so local searches from OnSearch land in
            // the same list.
            string curDeviceId = GetCurrentDeviceID(device_id);

            if (!Historys_.ContainsKey(curDeviceId))
            {
                Historys_[curDeviceId] = new LinkedList<string>();
            }

            // 2024-2-22，重新添加重复的话，就删除原来的位置，添加到第一条记录
            if (Historys_[curDeviceId].Contains(keyword))
            {
                LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, keyword:{keyword} already exists,remove it");
                // Removing the old copy before AddFirst moves a repeated keyword to the front
                // instead of storing it twice; LinkedList.Contains and Remove compare strings with
                // the default, case-sensitive equality.
                Historys_[curDeviceId].Remove(keyword);
            }

            Historys_[curDeviceId].AddFirst(keyword);

            // 重要：2024-2-5确认：硬盘上的词条记录没必要太多，保留100就可以了，后续返回数量根据需要来调整,硬盘上的这么多词条只用于展示
            if (Historys_[curDeviceId].Count > MAX_SEARCH_HISTORY_NUM)
            {
                LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, keyword:{keyword} exceed the maximum size of 100");
                // Example: a list holding 100 entries reaches 101 after AddFirst, and the oldest
                // entry at the end is dropped to bring it back to 100. A repeated keyword never
                // gets here, because its old copy was removed first.
                Historys_[curDeviceId].RemoveLast();
            }

            // 更新本地硬盘数据
            SaveSearchHistoryToFile();
        }

        /// <summary>
        /// 清理搜索历史记录
        /// </summary>
        public void ClearSearchHistory(string device_id)
        {
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, device_id:{device_id}");
            // Only this device's list is emptied; its key stays, so the saved file keeps an empty
            // array for that device.
            string curDeviceId = GetCurrentDeviceID(device_id);
            if (Historys_.ContainsKey(curDeviceId))
            {
                Historys_[curDeviceId].Clear();
            }

            // 清空本地硬盘数据
            if (File.Exists(HistoryFilePath()))
            {
                // When no history file exists yet, the clear only affects memory.
                SaveSearchHistoryToFile();
            }
        }

        /// <summary>
        /// 清理单个搜索历史记录
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="device_id"></param>
        public void RemoveRecord(string keyword, string device_id)
        {
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, keyword:{keyword}, device_id:{device_id}");
            string curDeviceId = GetCurrentDeviceID(device_id);

            if (Historys_.ContainsKey(curDeviceId) && Historys_[curDeviceId].Contains(keyword))
            {
                Historys_[curDeviceId].Remove(keyword);
            }

            // The file is rewritten even when the keyword was not found.
            SaveSearchHistoryToFile();
        }

        /// <summary>
        /// 搜索历史记录的文件路径
        /// </summary>
        /// <returns></returns>
        private string HistoryFilePath()
        {
            // The folder sits under the local application data directory, in a subfolder named
            // after AppConsts.AppName, and is created on every call if missing. Every caller,
            // including the File.Exists checks, therefore makes sure the directory exists.
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\MI\" + AppConsts.AppName + @"\SearchHistory";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            return folderPath + @"\" + STR_DEFAULT_HISTORY_FILE_NAME;
        }

        /// <summary>
        /// 获取当前设备id
        /// </summary>
        /// <param name="device_id"></param>
        /// <returns></returns>
        private string GetCurrentDeviceID(string device_id)
        {
            // Null, empty and whitespace-only ids all map to LOCAL_PC_DEVICE_ID; any other id is
            // used exactly as given, with no trimming.
            if (string.IsNullOrWhiteSpace(device_id))
            {
                return LOCAL_PC_DEVICE_ID;
            }
            return device_id;
        }

        /// <summary>
        /// 将HistoryDic内存中的记录存储到FilePath对应的文件
        /// </summary>
        private void SaveSearchHistoryToFile()
        {
            LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");

            // The whole dictionary is written, replacing the old contents, as indented JSON shaped
            // like {"local_pc": ["newest", "older"]}. Exceptions are not caught here: during
            // loading they reach the catch in LoadSearchHistories, and otherwise they reach the
            // public caller.
            JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };
            string jsonString = JsonSerializer.Serialize(Historys_, options);
            using (StreamWriter writer = new StreamWriter(HistoryFilePath(), false, System.Text.Encoding.Default))
            {
                writer.WriteLine(jsonString);
            }
        }
        #endregion

        public void SearchForceByPass(string keyword)
        {
            //Web端收到之后，直接调用回呼时间onaisearch执行搜索。此条query不会记录在搜索历史中。
            var jData = new JsonObject
            {
                ["intent"] = 100,
                ["msg"] = new JsonObject { ["name"] = keyword ?? "" }.ToJsonString()
            };

            JsResponseContext jsResponseCtx = new JsResponseContext
            {
                Code = 0,
                Data = jData,//json obj
                Message = ""
            };

            // The reply is tagged with RegisterIntentId rather than a query id, and both Status
            // and Code are 0.
            JsResponse jsRes = new JsResponse
            {
                Id = RegisterID.RegisterIntentId,//与js约定值
                Status = 0,
                Response = jsResponseCtx
            };

            string strRes = System.Text.Json.JsonSerializer.Serialize<JsResponse>(jsRes);
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name},Post-SearchForceByPass:{strRes}");
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(strRes);
        }
    }
}
