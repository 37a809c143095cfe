/*
 * Serves the settings page's screen-sharing and clipboard-shortcut requests. A singleton takes a
 * method name, its JSON parameters and a query id, and routes each known name to a handler. Each
 * handler reads or writes one setting through the SolleRa desktop-manager or clipboard-sync
 * wrapper. Hotkey setters split the "hot_key" string on "+" before passing the parts on. Hotkey
 * getters post the stored key back through WebViewService under the same method name and query id.
 * The two toggle pairs at the end leave parameter parsing and reply formatting to JsSetPageManage.
 */
using PcManagerSharedLib;
using System;
using System.Runtime.Intrinsics.Arm;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Windows.Foundation;
using MivoLia.Services;

namespace MivoLia.WebView.Setting
{
  public class JsSetShareDesktopHandler
  {
    /// <summary>
    /// Lazy&lt;T&gt; creates the single instance on the first GetInstance call, and its default
    /// mode is thread-safe, so concurrent first calls still get one shared object.
    /// </summary>
    static private Lazy<JsSetShareDesktopHandler> _instance = new Lazy<JsSetShareDesktopHandler>(() =>
    {
      return new JsSetShareDesktopHandler();
    });

    public static JsSetShareDesktopHandler GetInstance()
    {
      return _instance.Value;
    }

    /// <summary>
    /// Returns true when the name matched and its handler finished without throwing. It returns
    /// false for an unknown name or when a handler throws, for example when "hot_key" is missing or
    /// null, because the catch below swallows the exception.
    /// </summary>
    public bool HandlShareDesktopBussiness(string method, JsonElement json_element, long query_id)
    {
      try
      {
        if (method == "set_share_desktop_back_to_previous")
        {
          SetShareDesktopBackToPrevious(method, json_element, query_id);
        }
        else if (method == "get_share_desktop_back_to_previous")
        {
          GetShareDesktopBackToPrevious(method, query_id);
        }
        else if (method == "set_share_desktop_back_to_desktop")
        {
          SetShareDesktopBackToDesktop(method, json_element, query_id);
        }
        else if (method == "get_share_desktop_back_to_desktop")
        {
          GetShareDesktopBackToDesktop(method, query_id);
        }
        else if (method == "set_share_desktop_cutover_to_recent_tasks")
        {
          SetShareDesktopCutoverToRecentTasks(method, json_element, query_id);
        }
        else if (method == "get_share_desktop_cutover_to_recent_tasks")
        {
          GetShareDesktopCutoverToRecentTasks(method, query_id);
        }
        else if (method == "set_share_desktop_default_value")
        {
          SetShareDesktopDefaultValue(method, query_id);
        }
        else if (method == "check_shortcut_key_conflicts")
        {
          CheckShortcutKeyConflict(method, json_element, query_id);
        }
        // 拖放剪切板
        else if (method == "get_open_clipboard_key")
        {
          GetOpenClipboardKey(method, query_id);
        }
        else if (method == "set_open_clipboard_key")
        {
          SetOpenClipboardKey(method, json_element, query_id);
        }
        // 电脑投屏
        else if (method == "set_share_desktop_btn")
        {
          SetShareDesktopBtn(method, json_element, query_id);
        }
        else if (method == "get_share_desktop_btn")
        {
          GetShareDesktopBtn(method, query_id);
        }
        else if (method == "set_share_hide_titlebar_and_virtualnavi_btn")
        {
          SetShareHideTitlebarAndVirtualNaviBtn(method, json_element, query_id);
        }
        else if (method == "get_share_hide_titlebar_and_virtualnavi_btn")
        {
          GetShareHideTitlebarAndVirtualNaviBtn(method, query_id);
        }
        else
        {
          return false;
        }

        return true;
      }
      catch (Exception)
      { }
      return false;
    }

    /// <summary>
    /// Only resets the shortcuts through the desktop manager wrapper; no response is posted for
    /// this method.
    /// </summary>
    void SetShareDesktopDefaultValue(string method, long query_id)
    {
      SolleRa.CLRDesktopManagerWrapper.GetInstance().ResetShortcuts();
    }

    /// <summary>
    /// Reads the recent-tasks switch shortcut and replies with it as {"hot_key": ...}; the
    /// back-to-desktop and back-to-previous getters below follow the same pattern with their own
    /// state value.
    /// </summary>
    void GetShareDesktopCutoverToRecentTasks(string method, long query_id)
    {
      var hot_key = SolleRa.CLRDesktopManagerWrapper.GetInstance().GetShortCutKey(SolleRa.ShortCutKeyInputStatesWrapper.kSwitchRecentTaskState);
      PostShareDesktopResponse(method, query_id, hot_key);
      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} get hot_key is {hot_key}");
    }

    /// <summary>
    /// Writes the recent-tasks shortcut. "Ctrl+Tab" is split into "Ctrl" and "Tab", while a single
    /// key such as "F8" gives one part, so an empty string is passed as the second; parts after the
    /// second are not passed on. The log line re-reads "hot_key" from the JSON instead of using the
    /// split parts.
    /// </summary>
    void SetShareDesktopCutoverToRecentTasks(string method, JsonElement json_element, long query_id)
    {
      string[] key_value;
      AnalyzeHotKeyParams(json_element, out key_value);

      SolleRa.CLRDesktopManagerWrapper.GetInstance().UpdateShortCutKey(
        SolleRa.ShortCutKeyInputStatesWrapper.kSwitchRecentTaskState,
        key_value[0], 
        key_value.Length >1 ? key_value[1] : ""
        );

      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} set hot_key is {json_element.GetProperty("hot_key").GetString()}");
    }

    void GetShareDesktopBackToDesktop(string method, long query_id)
    {
      var hot_key = SolleRa.CLRDesktopManagerWrapper.GetInstance().GetShortCutKey(SolleRa.ShortCutKeyInputStatesWrapper.kSwitchDesktopState);
      PostShareDesktopResponse(method, query_id, hot_key);
      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} get hot_key is {hot_key}");
    }

    /// <summary>
    /// Same parsing and update as the recent-tasks setter, but against kSwitchDesktopState.
    /// </summary>
    void SetShareDesktopBackToDesktop(string method, JsonElement json_element, long query_id)
    {
      string[] key_value;
      AnalyzeHotKeyParams(json_element, out key_value);
      SolleRa.CLRDesktopManagerWrapper.GetInstance().UpdateShortCutKey(
        SolleRa.ShortCutKeyInputStatesWrapper.kSwitchDesktopState,
        key_value[0],
        key_value.Length > 1 ? key_value[1] : ""
        );

      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} set hot_key is {json_element.GetProperty("hot_key").GetString()}");
    }

    void GetShareDesktopBackToPrevious(string method, long query_id)
    {
      var hot_key = SolleRa.CLRDesktopManagerWrapper.GetInstance().GetShortCutKey(SolleRa.ShortCutKeyInputStatesWrapper.kBackToPreviousState);
      PostShareDesktopResponse(method, query_id, hot_key);
      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} get hot_key is {hot_key}");
    }

    /// <summary>
    /// Same pattern again, keyed by kBackToPreviousState.
    /// </summary>
    void SetShareDesktopBackToPrevious(string method, JsonElement json_element, long query_id)
    {
      string[] key_value;
      AnalyzeHotKeyParams(json_element, out key_value);
      SolleRa.CLRDesktopManagerWrapper.GetInstance().UpdateShortCutKey(
        SolleRa.ShortCutKeyInputStatesWrapper.kBackToPreviousState,
        key_value[0],
        key_value.Length > 1 ? key_value[1] : ""
        );

      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} set hot_key is {json_element.GetProperty("hot_key").GetString()}");
    }


    /// <summary>
    /// Uses the clipboard-sync wrapper and its own state enum instead of the desktop manager, but
    /// replies in the same {"hot_key": ...} shape.
    /// </summary>
    void GetOpenClipboardKey(string method, long query_id)
    {
      var hot_key = SolleRa.ClrClipboardSyncWrapper.GetInstance().HandleGetShortCutKey(SolleRa.ClipboardShortCutKeyInputStatesWrapper.kSwitchClipboardSyncState);
      PostShareDesktopResponse(method, query_id, hot_key);
      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} get hot_key is {hot_key}");
    }

    /// <summary>
    /// The clipboard shortcut is split and passed exactly like the desktop shortcuts, here to
    /// HandleUpdateShortCutKey on the clipboard-sync wrapper.
    /// </summary>
    void SetOpenClipboardKey(string method, JsonElement json_element, long query_id)
    {
      string[] key_value;
      AnalyzeHotKeyParams(json_element, out key_value);
      SolleRa.ClrClipboardSyncWrapper.GetInstance().HandleUpdateShortCutKey(
        SolleRa.ClipboardShortCutKeyInputStatesWrapper.kSwitchClipboardSyncState,
        key_value[0],
        key_value.Length > 1 ? key_value[1] : ""
        );

      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle] method is {method} set hot_key is {json_element.GetProperty("hot_key").GetString()}");
    }

    /// <summary>
    /// GetProperty throws KeyNotFoundException when "hot_key" is absent, and a JSON null makes
    /// Split throw; the dispatcher turns both into a false return. "A+B+C" yields three elements
    /// and an empty string yields one empty element, so key_value[0] always exists for callers.
    /// </summary>
    void AnalyzeHotKeyParams(JsonElement json_element, out string[] key_value)
    {
      string str = json_element.GetProperty("hot_key").GetString();
      key_value = str.Split("+");
    }

    /// <summary>
    /// Wraps the key in a JsResponseContext with Code 0 and an empty Message, and posts it keyed by
    /// the request's own method name and query_id.
    /// </summary>
    void PostShareDesktopResponse(string method, long query_id,string hot_key)
    {
      JsonObject dat = new JsonObject();
      dat["hot_key"] = hot_key;

      string ret = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext
      {
        Code = 0,
        Data = dat,
        Message = ""
      });
      WebViewService.PostResponse(method, ret, query_id);
    }

    /// <summary>
    /// Asks the desktop manager about a proposed shortcut for the given slot and replies with
    /// {"status": ...}. Up to three "+"-separated parts are passed, with missing ones as empty
    /// strings. For example, "Ctrl+Alt+K" gives "Ctrl", "Alt", "K" and "Ctrl+K" gives "Ctrl", "K",
    /// "". Parts beyond the third are not passed.
    /// </summary>
    private void CheckShortcutKeyConflict(string method, JsonElement json_element, long query_id)
    {
      string[] key_value;
      AnalyzeHotKeyParams(json_element, out key_value);

      // hot_key_name is the enum's numeric value sent by the page; the cast accepts any integer
      // without checking that it names a defined member.
      SolleRa.ShortCutKeyInputStatesWrapper hot_key_name = (SolleRa.ShortCutKeyInputStatesWrapper)(json_element.GetProperty("hot_key_name").GetInt32());
      string key_value_two = key_value.Length > 1 ? key_value[1] : "";
      string key_value_three = key_value.Length > 2 ? key_value[2] : "";

      LogHelper.Debug(LogConsts.AppTag, $"[CheckShortcutKeyConflict] hot_key_name_id={(int)hot_key_name },hot_key={json_element.GetProperty("hot_key").GetString()}");
      bool is_valid = SolleRa.CLRDesktopManagerWrapper.GetInstance().CheckShortcut(
        hot_key_name,
        key_value[0],
        key_value_two,
        key_value_three
        );

      JsonObject dat = new JsonObject();
      // The reply carries the negation of CheckShortcut's result, so status true means
      // CheckShortcut returned false.
      dat["status"] = !is_valid;

      string ret = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext
      {
        Code = 0,
        Data = dat,
        Message = ""
      });
      WebViewService.PostResponse(method, ret, query_id);

      LogHelper.Debug(LogConsts.AppTag, $"[SmartShareHandle]  method is {method} hot_key : {json_element.GetProperty("hot_key").GetString()}  is {dat["status"]}");
    }

    /// <summary>
    /// The bool parsed by JsSetPageManage goes straight to the taskbar screen-share switch, and no
    /// reply is posted.
    /// </summary>
    void SetShareDesktopBtn(string method, JsonElement json_element, long query_id)
    {
      bool status = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
      SolleRa.CLRDesktopManagerWrapper.GetInstance().SetScreenShareOnTaskbarSwitch(status);
    }

    void GetShareDesktopBtn(string method, long query_id)
    {
      bool status = SolleRa.CLRDesktopManagerWrapper.GetInstance().GetScreenShareOnTaskbarSwitch();
      JsSetPageManage.PostButtonStatusResponse(method, status, query_id);
    }

    /// <summary>
    /// The page's toggle means "hide", so the stored title state gets the opposite value: toggle on
    /// stores false.
    /// </summary>
    void SetShareHideTitlebarAndVirtualNaviBtn(string method, JsonElement json_element, long query_id)
    {
      bool status = JsSetPageManage.GetButtonStatusParamToBool(method, json_element);
      SolleRa.CLRDesktopManagerWrapper.GetInstance().SetScreenShareTitleState(!status);
    }

    /// <summary>
    /// Negates again on read, so the page sees the toggle it set: a stored false reports true.
    /// </summary>
    void GetShareHideTitlebarAndVirtualNaviBtn(string method, long query_id)
    {
      bool status = SolleRa.CLRDesktopManagerWrapper.GetInstance().GetScreenShareTitleState();
      JsSetPageManage.PostButtonStatusResponse(method, !status, query_id);
    }
  }
}
