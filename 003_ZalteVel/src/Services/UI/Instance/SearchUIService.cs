/*
 * Receives callbacks from the native search layer, which Init wires up through SetCSUI. It turns
 * each one into a JSON response posted to the web page. Search results are shaped by the page type
 * and sent under their query id. Service status is handed to IUpdateService. Index-file counts go
 * out under an id the page registers. Match points are merged into time ranges before they are
 * sent.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Text.Json.Nodes;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Services.UI.Interface;
using MidaNor;
using ZalteVelSharedLib;

namespace ZalteVel.Services.UI.Instance
{
    public class SearchUIService : ISearchUIService, SearchUICLRWrapper
    {
        /// <summary>
        /// Response id for index-count messages; it is 0 until SetRegisterIndexFilesCountID is
        /// called.
        /// </summary>
        private long register_index_files_count_id_ = 0;
        /// <summary>
        /// Raised with the raw result after each search response is posted; error responses do not
        /// raise it.
        /// </summary>
        public event Action<SearchRes> OnSearchResultEvent;

        public void Init()
        {
            SearchBusinessCLRWrapper.GetInstance().SetCSUI(this);
        }

        /// <summary>
        /// Copies one native result into the page's shape; file_id becomes a string and the enum
        /// fields become ints.
        /// </summary>
        private JSFileInfo GenerateJSFileInfo(SearchFile file)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name}," +
                $"GenerateJSFileInfo() file_path: {file.file_path}, time_stamp: {file.time_stamp}");
            JSFileInfo js_info = new JSFileInfo
            {
                FileID = file.file_id.ToString(),
                FilePath = file.file_path,
                FileNameWithHighlight = file.file_name_with_highlight,
                FileContentWithHighlight = file.file_content_with_highlight,
                FileSize = file.file_size,
                FileType = (int)file.file_type,
                DriveType = (int)file.drive_type,
                Content = file.content,
                ExtraData = file.extra_data,  // 由AI返回的extra_data, 透明字符串
                TimeStamp = file.time_stamp,  // 文件创建/修改时间
                MatchWith = (int)file.match_with,
                BestMatchPoint = (int)file.best_match_point
            };
            return js_info;
        }

        /// <summary>
        /// The default page gets a best-match array and files grouped by type; the All page gets a
        /// flat list with paging fields. Any other target still gets an empty object, so the page
        /// receives a reply for its query id.
        /// </summary>
        public void OnSearchResponse(SearchRes res)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name}," +
                $" status: {res.status}, query_id: {res.query_id}, target: {res.search_target}");


            JsonObject data_content;
            if (res.search_target == (uint)SearchPageType.SearchPageTypeDefault)
            {
                JsonArray best_match_arr = new JsonArray();
                // IsNullOrEmpty covers both null and empty paths, and either one leaves best_match
                // as an empty array rather than omitting the key.
                if (!string.IsNullOrEmpty(res.best_match_file.file_path))
                {
                    best_match_arr.Add(GenerateJSFileInfo(res.best_match_file));
                }

                JsonArray jsonType_match_files_array = new JsonArray();
                foreach (SearchFileCluster ff_cluster in res.type_match_files)
                {
                    // One entry per cluster in order, even for a cluster with no files.
                    JsTypeFiles mf = new JsTypeFiles();
                    mf.FileType = (int)ff_cluster.file_type;
                    JsonArray jsonFiles_array = new JsonArray();
                    foreach (SearchFile file in ff_cluster.files)
                    {
                        jsonFiles_array.Add(GenerateJSFileInfo(file));
                    }
                    mf.TypeFiles = jsonFiles_array;
                    jsonType_match_files_array.Add(mf);
                }

                data_content = new JsonObject
                {
                    ["extra_data"] = res.extra_data,
                    ["best_match"] = best_match_arr,
                    ["file_list"] = jsonType_match_files_array
                };
            }
            else if (res.search_target == (uint)SearchPageType.SearchPageTypeAll)
            {
                JsonArray files = new JsonArray();
                foreach (SearchFile file in res.type_files)
                {
                    files.Add(GenerateJSFileInfo(file));
                }

                data_content = new JsonObject
                {
                    ["extra_data"] = res.extra_data,
                    ["current_page"] = res.current_page,
                    ["page_size"] = res.page_size,
                    ["search_end"] = res.search_end,
                    ["file_list"] = files
                };
            }
            else
            {
                data_content = new JsonObject();
            }

            // The query id routes the response to the page request that started this search.
            string jsonMsg = JsonHelper.GenerateJsResponseJsonText(res.query_id, data_content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
            // Listeners run only after the page has been sent the result.
            OnSearchResultEvent?.Invoke(res);
        }

        public void OnServiceStatus(SearchServiceStatus status)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name}," +
                $" status: {status}");
            // The update service acts on just one status value, so the others are ignored there.
            IocHelper.Services?.GetService<IUpdateService>()?.HandleServiceStatus(status);
        }

        /// <summary>
        /// Uses the same extra_data and file_list keys as a normal result, with an empty list, plus
        /// search_error as an int; best_match is not included.
        /// </summary>
        public void ReturnSearchErrorResponse(long lQueryId, SearchError searchErr)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name}," +
                    $"query_id: {lQueryId}");

            JsonArray files = new JsonArray();
            JsonObject data_content = new JsonObject
            {
                ["extra_data"] = "",
                ["file_list"] = files,
                ["search_error"] = (int)searchErr
            };
            string jsonMsg = JsonHelper.GenerateJsResponseJsonText(lQueryId, data_content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
        }

        public void SetRegisterIndexFilesCountID(long id)
        {
            register_index_files_count_id_ = id;
        }

        public void OnAiIndexFilesCount(int count)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},count:{count}");
            JsonObject data_content = new JsonObject();
            data_content.Add("count", count);
            // Uses the registered id, so counts sent before registration go out under 0.
            string jsonMsg = JsonHelper.GenerateJsResponseJsonText(register_index_files_count_id_, data_content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
            return;
        }

        /// <summary>
        /// Example with points (1000,2000), (5000,7000) and (20000,21000): the first point sets
        /// startTime 1000 and realEndTime 2000. Then 5000 &lt; 8000 extends the range to 7000. Then
        /// 20000 is not below 13000, so (1000,7000) is emitted and a new range starts at 20000.
        /// After the loop, (20000,21000) is emitted. The gap is always measured from the end of the
        /// merged range, not from the previous start.
        /// </summary>
        public void OnMatchPointsResult(MatchPointsSearchRes res)
        {
            LogHelper.Info(this.GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},file_index:{res.file_id},mp_size:{res.match_points?.Count}");
            JsonArray mp_results = new JsonArray();
            if (res.match_points != null)
            {
                /*MatchPointsSearchRes模块返回的是段落的开始结束时间，而前端需要的该类型结构是指示单词的开始结束时间*/
                ulong startTime = 0;
                // Besides being assigned, this is read only in the first-point test.
                ulong lastEndTime = 0;
                ulong realEndTime = 0;

                foreach (MatchPoint mp in res.match_points)
                {
                    JSMatchPoint jsMatchPoint = new JSMatchPoint();

                    // 使用变量保存循环中的start_point和end_point的值，防止下文中for循环时修改，影响下文展示结果
                    ulong currentStartTime = mp.start_point;
                    ulong currentEndTime = mp.end_point;

                    // 开始时刻和结束时刻为0的情况，即第一个匹配点
                    if (lastEndTime == 0 && realEndTime == 0)
                    {
                        lastEndTime = mp.start_point;
                        realEndTime = mp.end_point;
                        startTime = mp.start_point;
                        continue;
                    }
                    else if (currentStartTime < realEndTime + 6000) // 两段匹配点距离小于六秒则将后一段匹配点的开始结束时间保存给变量，用于和下一次匹配点的时间做比较
                    {
                        lastEndTime = currentStartTime;
                        realEndTime = currentEndTime;
                    }
                    else   // 距离大于六秒则展示前一次的结果
                    {
                        jsMatchPoint.StartPoint = startTime;
                        jsMatchPoint.EndPoint = realEndTime;
                        mp_results.Add(jsMatchPoint);
                        lastEndTime = currentStartTime;
                        realEndTime = currentEndTime;
                        startTime = currentStartTime;
                    }

                }
                // 最后一次没有下一次匹配点的开始结束时间进行比较，重新对realEndTime进行赋值，如果不为空展示最后一段的匹配结果
                if (realEndTime != 0)
                {
                    JSMatchPoint jsMatchPoint = new JSMatchPoint();
                    jsMatchPoint.StartPoint = startTime;
                    jsMatchPoint.EndPoint = realEndTime;
                    mp_results.Add(jsMatchPoint);
                }
            }

            // file_id is echoed so the page can attach the ranges to the right file.
            JsonObject data_content = new JsonObject
            {
                ["file_id"] = res.file_id,
                ["match_points"] = mp_results
            };
            string jsonMsg = JsonHelper.GenerateJsResponseJsonText(res.query_id, data_content);
            IocHelper.Services?.GetService<IWebViewService>()?.PostWebMessageAsJson(jsonMsg);
            return;
        }
    }
}
