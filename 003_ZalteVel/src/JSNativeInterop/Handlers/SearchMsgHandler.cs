/*
 * Turns search-related web messages into calls on the search and search UI services.
 * OnMessageReceived compares the request's method name against a fixed list and calls one handler;
 * unmatched or request-less messages are ignored. The handlers pull string fields out of params
 * with small lookup helpers and convert numeric ones with Convert.ToUInt64. They then fill a
 * parameter object keyed by the message id and hand it to the service. No reply is posted to the
 * page from this class.
 */
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.Services.Business.Interface;
using ZalteVel.Services.UI.Interface;
using MidaNor;
using ZalteVelSharedLib;

namespace ZalteVel.JSNativeInterop.Handlers;

class SearchMsgHandler : WebMsgHandler
{
    public void OnMessageReceived(JsMessage msg)
    {
        // Method names are matched exactly and case-sensitively, and a null request fails every
        // comparison.
        if (msg.Request?.Method == "search")
        {
            OnSearch(msg);
        }
        else if (msg.Request?.Method == "get_search_history")
        {
            OnGetSearchHistory(msg);
        }
        else if (msg.Request?.Method == "clear_history")
        {
            OnClearHistory(msg.Request);
        }
        else if (msg.Request?.Method == "remove_record")
        {
            OnRemoveRecord(msg.Request);
        }
        else if (msg.Request?.Method == "search_by_file_type")
        {
            OnTargetSearch(msg);
        }
        else if (msg.Request?.Method == "register_indexing_files_count")
        {
            OnRegisterIndexFilesCountChange(msg);
        }
        else if (msg.Request?.Method == "get_filecontent_matchpoints")
        {
            OnGetMatchPoints(msg);
        }
    }

    /// <summary>
    /// Builds a plain search from text and device_id. A null request is logged as an error and
    /// dropped.
    /// </summary>
    private void OnSearch(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");
        if (msg.Request == null)
        {
            LogHelper.Error(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, msg.Request is null");
            return;
        }

        // Both start empty. GetKeyWordAndExtraData resets them anyway and leaves them empty when
        // text is absent.
        string strKeyWord = "";
        string strExtraData = "";
        GetKeyWordAndExtraData(msg.Request, ref strKeyWord, ref strExtraData);

        var searchSvr = IocHelper.Services?.GetService(typeof(ISearchService)) as ISearchService;
        SearchParam param = new();
        param.query_id = msg.Id;
        param.key_word = strKeyWord;
        // A plain search fixes file_type, drive_type and search_target at 1. OnTargetSearch
        // instead reads file_type and paging from params and uses search_target 2.
        param.file_type = 1;
        param.drive_type = 1;
        param.extra_data = strExtraData;
        param.search_target = 1;
        // Null when params has no device_id.
        param.device_id=GetDeviceId(msg.Request);         

        var tag = GetType().Name;
        LogHelper.Info(tag, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}," +
            $"query_id: {param.query_id}, key_word: {param.key_word}, device_id: {param.device_id},extra_data:{param.extra_data}");
        searchSvr?.OnSearch(param);
    }

    /// <summary>
    /// Asks for the match points of one file, using the keyword, file_id and file_type taken from
    /// params.
    /// </summary>
    private void OnGetMatchPoints(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");
        if (msg.Request == null)
        {
            LogHelper.Error(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, msg.Request is null");
            return;
        }

        // Null when text is missing; it is passed on unchanged.
        var keyWord = GetKeyWord(msg.Request);
        string fileID = GetSubNode(msg.Request, "file_id");
        string fileType = GetSubNode(msg.Request, "file_type");
        var param = new MatchPointsSearchParam();
        param.query_id = msg.Id;
        param.key_word = keyWord;
        // Convert.ToUInt64 gives 0 for a missing (null) field and throws on non-numeric or
        // negative text such as "abc" or "-1".
        param.file_type = Convert.ToUInt64(fileType);
        param.file_id = Convert.ToUInt64(fileID);
        
        var tag = GetType().Name;
        LogHelper.Info(tag, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}," +
            $"query_id: {param.query_id}, key_word: {param.key_word}");

        var searchSvr = IocHelper.Services?.GetService(typeof(ISearchService)) as ISearchService;
        searchSvr?.SearchMatchPoints(param);
    }

    /// <summary>
    /// Typed, paged search: the same keyword split as OnSearch, plus file_type, current_page and
    /// page_size from params.
    /// </summary>
    private void OnTargetSearch(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");
        if (msg.Request == null)
        {
            LogHelper.Error(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, msg.Request is null");
            return;
        }

        string strKeyWord = "";
        string strExtraData = "";
        GetKeyWordAndExtraData(msg.Request, ref strKeyWord, ref strExtraData);

        string fileType = GetSubNode(msg.Request, "file_type");
        string currentPage = GetSubNode(msg.Request, "current_page");
        string pageSize = GetSubNode(msg.Request, "page_size");
        var searchSvr = IocHelper.Services?.GetService(typeof(ISearchService)) as ISearchService;
        SearchParam param = new();
        param.query_id = msg.Id;
        param.key_word = strKeyWord;
        // Each numeric field missing from params becomes 0; for example, a request without
        // page_size sends page_size 0.
        param.file_type = Convert.ToUInt64(fileType);
        param.current_page = Convert.ToUInt64(currentPage);
        param.page_size = Convert.ToUInt64(pageSize);
        param.drive_type = 1;
        param.extra_data = strExtraData;
        param.search_target = 2;
        param.device_id = GetDeviceId(msg.Request);
        var tag = GetType().Name;
        LogHelper.Info(tag, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}," +
            $"query_id: {param.query_id}, key_word: {param.key_word}, device_id: {param.device_id},extra_data:{param.extra_data}");
        searchSvr?.OnSearch(param);
    }

    /// <summary>
    /// A null request is tolerated here because GetDeviceId returns null for it.
    /// </summary>
    private void OnGetSearchHistory(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");

        var device_id = GetDeviceId(msg.Request);

        var searchSvr = IocHelper.Services?.GetService(typeof(ISearchService)) as ISearchService;
        searchSvr?.OnGetSearchHistories(msg.Id, device_id);
    }

    private void OnClearHistory(JsRequest request)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");
        var device_id = GetDeviceId(request);

        var searchSvr = IocHelper.Services?.GetService(typeof(ISearchService)) as ISearchService;
        searchSvr?.ClearSearchHistory(device_id);
    }

    /// <summary>
    /// Needs a non-empty text, otherwise it returns without contacting the service. device_id may
    /// be null.
    /// </summary>
    private void OnRemoveRecord(JsRequest request)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}");
        var device_id = GetDeviceId(request);

        var key_word = GetKeyWord(request);

        if (string.IsNullOrEmpty(key_word))
        {
            return;
        }

        var searchSvr = IocHelper.Services?.GetService(typeof(ISearchService)) as ISearchService;
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}, key_word: " + key_word);
        searchSvr?.RemoveRecord(key_word, device_id);
    }

    /// <summary>
    /// Returns the raw params.text, including any appended condition; GetKeyWordAndExtraData is the
    /// method that splits it.
    /// </summary>
    static private string GetKeyWord(JsRequest request)
    {
        if (request?.Params != null && request.Params.TryGetPropertyValue("text", out var path))
        {
            if (path == null) return null;
            return path.ToString();
        }
        return null;
    }

    /// <summary>
    /// Splits params.text at the first occurrence of a space followed by {"condition". For example,
    /// text report {"condition":{"a":1}} has the marker at index 6, so the keyword is "report" and
    /// the extra data is {"condition":{"a":1}}, with the +1 dropping the space. Without the marker,
    /// the whole text is the keyword and the extra data stays empty. Returns false only when text
    /// is present but JSON null.
    /// </summary>
    static private bool GetKeyWordAndExtraData(JsRequest request, ref string strKeyWord, ref string strExtraData)
    {
        strKeyWord = "";
        strExtraData = "";
        bool retStatus = true;
        if (request?.Params != null && request.Params.TryGetPropertyValue("text", out var path))
        {
            if (path == null)
            {
                retStatus = false;
            }
            else
            {
                var wholedata = path.ToString();
                // The command line's search appends its condition as " {\"condition\":{...}}".
                var searchStr = " {\"condition\"";
                var index = wholedata.IndexOf(searchStr);
                if (-1 == index)
                {
                    strKeyWord = wholedata;
                }
                else
                {
                    strKeyWord = wholedata.Substring(0, index);
                    strExtraData = wholedata.Substring(index + 1);
                    LogHelper.Info(LogConsts.AppTag, "GetKeyWordAndExtraData() ,strKeyWord=" + strKeyWord + ",strExtraData=" + strExtraData);
                }
            }
        }
        return retStatus;
    }

    /// <summary>
    /// General form of the other lookups: the text of params[subNode], or null when params, the key
    /// or its value is absent.
    /// </summary>
    static private string GetSubNode(JsRequest request, string subNode)
    {
        if (request?.Params != null && request.Params.TryGetPropertyValue(subNode, out var path))
        {
            if (path == null) return null;
            return path.ToString();
        }
        return null;
    }

    /// <summary>
    /// Only records the message id with the search UI service; nothing is searched or replied here.
    /// </summary>
    public void OnRegisterIndexFilesCountChange(JsMessage msg)
    {
        LogHelper.Info(GetType().Name, $"-->{System.Reflection.MethodBase.GetCurrentMethod().Name},msg.Id:{msg.Id}");
        var searchUISvr = IocHelper.Services?.GetService(typeof(ISearchUIService)) as ISearchUIService;
        searchUISvr?.SetRegisterIndexFilesCountID(msg.Id);
    }

    static private string GetDeviceId(JsRequest request)
    {
        if (request?.Params != null && request.Params.TryGetPropertyValue("device_id", out var path))
        {
            if (path == null) return null;
            return path.ToString();
        }
        return null;
    }
}
