/*
 * Receives raw JSON queries from the page and routes them. Each query is deserialized into a
 * JsQuery; Request mode goes to the handler whose method list contains the request's method, and
 * Cancel mode goes to the cancel path. The handler table is filled only by Init, so Init must run
 * before any message arrives. Otherwise every request finds no handler and is logged as failed.
 */
using System.Collections;
using ZalteVel.JSNativeInterop.Defines;
using ZalteVel.JSNativeInterop.Handlers;
using ZalteVelSharedLib;
using CommonDefines = ZalteVel.JSNativeInterop.Defines;
using LogHelper = ZalteVelSharedLib.LogHelper;
using System.Text.Json;
using CommonHandlers = ZalteVel.JSNativeInterop.Handlers;

namespace ZalteVel.JSNativeInterop;

internal class WebMsgRouter
{
    /// <summary>
    /// Creates one instance of each handler. That same instance then serves every message whose
    /// method appears in its list.
    /// </summary>
    public void Init()
    {
        handlers_.Add(new WindowMsgHandler(), new()
        {
            JsMethod.kWindowMinimize, JsMethod.kWindowClose, JsMethod.kSetWindowActive,
            JsMethod.kRegisterIntent, JsMethod.kRegisterSessionNotify
        });

        handlers_.Add(new SearchMsgHandler(), new()
        {
            JsMethod.kSearch, JsMethod.kClearHistory, JsMethod.kRemoveRecord, JsMethod.kGetSearchHistory,
            JsMethod.kSearchByFileType, JsMethod.kRegisterIndexingFilesCount, "get_filecontent_matchpoints",
            JsMethod.kSearchByFileType, JsMethod.kRegisterIndexingFilesCount
        });

        handlers_.Add(new DistSearchMsgHandler(), new()
        {
            JsMethod.kRegisterDevicesList, JsMethod.kConnectDevice, JsMethod.kDisconnectDevice,
            JsMethod.kRegisterSearchStatus
        });

        handlers_.Add(new FileOperationMsgHandler(), new()
        {
            JsMethod.kOpenFile, JsMethod.kOpenFileWith, JsMethod.kRunExeAsAdministrator,
            JsMethod.kOpenFileFolder, JsMethod.kCopyToClipboard, JsMethod.kOpenFileProperty,
            JsMethod.kSaveAs, JsMethod.kGetAudioVideoDuration,
            JsMethod.kCopyFilePathToClipboard, JsMethod.kCheckFileExist, JsMethod.kStartLocalDrag
        });

        handlers_.Add(new ServiceStateMsgHandler(), new()
        {
            "register_aiservice_state_change", "repair_aiservice"
        });

        handlers_.Add(new CommonMsgHandler(), new()
        {
            JsMethod.kFeedback, "open_pcmanager_setting", JsMethod.kTrackEvent, "request_get_device_info"
        });
    }

    /// <summary>
    /// Each handler maps to its list of method names. ArrayList.Contains compares with string
    /// equality, so matching is exact and case-sensitive.
    /// </summary>
    private Dictionary<WebMsgHandler, ArrayList> handlers_ = new();

    /// <summary>
    /// A linear scan over every handler's list. It returns the first handler whose list holds the
    /// method, or null when none does.
    /// </summary>
    private WebMsgHandler? GetHandler(string method)
    {
        foreach (var handler in handlers_)
        {
            if (handler.Value.Contains(method))
                return handler.Key;
        }

        return null;
    }

    /// <summary>
    /// Property-name matching is case-insensitive, so "mode" and "Mode" in the JSON both bind to
    /// the same member.
    /// </summary>
    public void OnMessageReceived(string query)
    {
        //parse js query
        var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = true };
        JsQuery jsQuery = default;
        try
        {
            jsQuery = JsonSerializer.Deserialize<JsQuery>(query, options);
        }
        catch (JsonException exception)
        {
            // A malformed query is only logged. The exception is not rethrown, and the code then
            // goes on to check the mode.
            string strClassName = GetType().Name;
            LogHelper.Error(strClassName, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name}," +
                                           $"JsonSerializer.Deserialize failed, query: {query}, exception:{exception.Message}");
        }

        // Modes other than Request and Cancel fall through both branches and are ignored.
        if (jsQuery.Mode == QueryMode.Request)
        {
            HandleJsRequestMessage(jsQuery.Data);
        }
        else if (CommonDefines.QueryMode.Cancel == jsQuery.Mode)
        {
            HandleJsCancelMessage(jsQuery.Data);
        }
    }

    //handle query
    private void HandleJsRequestMessage(JsMessage msg)
    {
        string strClassName = GetType().Name;
        // A null Request and an unregistered method end in the same logged error.
        var handler = msg.Request != null ? GetHandler(msg.Request.Method) : null;
        if (msg.Request != null && handler != null)
        {
            // The handler runs synchronously on the caller's thread. Handlers that need the UI
            // thread dispatch on their own.
            handler.OnMessageReceived(msg);
        }
        else
        {
            LogHelper.Error(strClassName, $"-->{System.Reflection.MethodBase.GetCurrentMethod()?.Name},HandleJsRequestMessage failed");
        }
    }

    //handle Js cancel
    private void HandleJsCancelMessage(JsMessage data)
    {

    }
}
