/*
 * Handles the settings page's file-transfer requests: choosing and reading the download folder,
 * and switching device discovery from either the settings page or the control center. A lazily
 * created singleton dispatches by method name. The discovery handlers share two flags,
 * setting_page_status and control_center_status, and pass them as a pair to
 * HandleSwitchDeviceDiscoveryStatus. A page calls register_lanvira_status_change so its query id
 * is stored. After that, every discovery change from either source pushes the current discovery
 * status to that id.
 */
using System;
using System.Text.Json;
using System.Resources;

using Windows.Foundation;
using System.IO;
using System.Text.Json.Nodes;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Controls;
using WinRT.Interop;
using PcManagerSharedLib;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using Windows.ApplicationModel;
using MivoLia.Services;

namespace MivoLia.WebView.Setting {
  public class JsSetSmartShareFileTransferHandler {
    /// <summary>
    /// Values reported as "status" in the folder picker reply: 1 when a folder was picked, 0 when
    /// the picker was cancelled.
    /// </summary>
    private readonly int kNoChoose = 0;
    private readonly int kChoose = 1;
    /// <summary>
    /// Discovery flags shared by the setting-page and control-center handlers; each handler updates
    /// one or both and then passes the pair to the native wrapper.
    /// </summary>
    private bool setting_page_status = true;
    private bool control_center_status = false;

    static private Lazy<JsSetSmartShareFileTransferHandler> _instance = new Lazy<JsSetSmartShareFileTransferHandler>(() =>
    {
      return new JsSetSmartShareFileTransferHandler();
    });

    /// <summary>
    /// Query id saved by register_lanvira_status_change; status-change pushes are sent with it, and
    /// it stays 0 until the page registers.
    /// </summary>
    private long RegisterLanviRaStatusChangeQueryId = 0;
    private int setting_page_status_from_js = 0; // 1:true 0:false 2:control_center_status

    public static JsSetSmartShareFileTransferHandler GetInstance()
    {
      return _instance.Value;
    }

    /// <summary>
    /// Returns true for a recognised name whose handler did not throw synchronously. The folder
    /// picker handler is async void, so this try/catch only covers its code before the first await.
    /// </summary>
    public bool HandlSmartShareFileTransferBussiness(string method, JsonElement json_element, long query_id)
    {
      try
      {
        if (method == "set_download_path_btn")
        {
          SetDownloadPathBtn(method, json_element, query_id);
        }
        else if (method == "get_download_path")
        {
          GetDownloadPath(method, query_id);
        }
        else if (method == "register_download_path")
        {
        }
        else if (method == "set_lanvira_control_center_status")
        {
          kSetLanviRaStatusFromControlCenter(method, json_element);
        }
        else if (method == "set_lanvira_status")
        {
          kSetMidDropStatusFromSettingPage(method, json_element);
        }
        else if (method == "get_lanvira_status")
        {
          kGetLanviRaStatus(method, json_element, query_id);
        }
        else if (method == "register_lanvira_status_change")
        {
          RegisterLanviRaStatusChangeQueryId = query_id;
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
    /// Shows a folder picker starting at Downloads, stores the chosen path through the native
    /// wrapper and replies with {"status", "path"}.
    /// </summary>
    private async void SetDownloadPathBtn(string method, JsonElement json_element, long query_id)
    {
      var window = new Windows.Storage.Pickers.FolderPicker
      {
        SuggestedStartLocation = Windows.Storage.Pickers.PickerLocationId.Downloads,
      };
      // A picker created from a desktop WinUI app must be tied to an owner window handle before it
      // is shown; the startup window is used here.
      nint handle = WindowNative.GetWindowHandle(App.Current.StartupWindow);
      InitializeWithWindow.Initialize(window, handle);

      var result = await window.PickSingleFolderAsync();

      string folderPath = "";
      JsonObject dat = new JsonObject();
      // PickSingleFolderAsync returns null when the user cancels. In that case the stored folder
      // is left unchanged and the reply has status 0 and an empty path.
      if (result != null) {
        folderPath = result.Path;
        dat["status"] = kChoose;
        SolleRa.LanviRaBusinessCLRWrapper.GetInstance().HandleSetDownloadFolder(folderPath);
      } else
      {
        dat["status"] = kNoChoose;
      }

      dat["path"] = folderPath;
      string ret = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext {
        Code = 0,
        Data = dat,
        Message = ""
      });
      WebViewService.PostResponse(method, ret, query_id);
    }

    /// <summary>
    /// Reads the stored folder from the native wrapper and replies with {"path"} under the
    /// request's method and query id.
    /// </summary>
    private void GetDownloadPath(string method, long query_id)
    {
      string dir_path = SolleRa.LanviRaBusinessCLRWrapper.GetInstance().GetDownloadFolder();
      LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, path: {dir_path}");
      JsonObject dat = new JsonObject();
      dat["path"] = dir_path;
      string ret = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext {
        Code = 0,
        Data = dat,
        Message = ""
      });
      WebViewService.PostResponse(method, ret, query_id);
    }

    private void RegisterDownloadPath(string param, string method)
    {
    }

    /// <summary>
    /// Maps the page's status into both flags: 0 gives setting false and control false, 1 gives
    /// setting true and control false, and 2 gives both true. Any other non-zero value acts like 1.
    /// </summary>
    private void kSetMidDropStatusFromSettingPage(string method, JsonElement json_element)
    {
      setting_page_status_from_js = json_element.GetProperty("status").GetInt32();

      setting_page_status = (setting_page_status_from_js != 0);
      control_center_status = (setting_page_status_from_js == 2);
      // For value 1 the ILanviRaService state is left as it was, even though control_center_status
      // is now false.
      if (setting_page_status_from_js == 0 ||
          setting_page_status_from_js == 2) {
        var lanvira_service = IocHelper.Services.GetService<ILanviRaService>();
        lanvira_service.UpdateLanviRaStatus(control_center_status);
      }

      // The native call receives both flags, and the resulting discovery state is then read back
      // from the wrapper rather than worked out here.
      SolleRa.LanviRaBusinessCLRWrapper.GetInstance().HandleSwitchDeviceDiscoveryStatus(control_center_status, setting_page_status);

      LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, control_center_status: {control_center_status},setting_page_status:{setting_page_status}");

      JsonObject dat = new JsonObject();
      dat["status"] = SolleRa.LanviRaBusinessCLRWrapper.GetInstance().GetDeviceDiscoveryStatus();
      string ret = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext {
        Code = 0,
        Data = dat,
        Message = ""
      });
      // The update is pushed as a register_lanvira_status_change reply to the registered query id,
      // not as a reply to this request, which gets no response of its own.
      WebViewService.PostResponse("register_lanvira_status_change", ret, RegisterLanviRaStatusChangeQueryId);
    }

    /// <summary>
    /// Switching on from the control center forces the setting-page flag on as well. Switching off
    /// leaves that flag as it was, and ILanviRaService is not updated on this path.
    /// </summary>
    private void kSetLanviRaStatusFromControlCenter(string method, JsonElement json_element)
    {
      control_center_status = json_element.GetProperty("control_center_status").GetBoolean();
      if (control_center_status) {
        setting_page_status = true;
      }
      SolleRa.LanviRaBusinessCLRWrapper.GetInstance().HandleSwitchDeviceDiscoveryStatus(control_center_status, setting_page_status);
      LogHelper.Debug(LogConsts.AppTag, $"SetPageManage, method:{method}, control_center_status: {control_center_status},setting_page_status:{setting_page_status}");

      JsonObject dat = new JsonObject();
      dat["status"] = SolleRa.LanviRaBusinessCLRWrapper.GetInstance().GetDeviceDiscoveryStatus();
      string ret = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext {
        Code = 0,
        Data = dat,
        Message = ""
      });
      WebViewService.PostResponse("register_lanvira_status_change", ret, RegisterLanviRaStatusChangeQueryId);
    }

    /// <summary>
    /// Replies with the current discovery status read from the native wrapper; json_element is not
    /// read.
    /// </summary>
    private void kGetLanviRaStatus(string method, JsonElement json_element, long query_id)
    {
      JsonObject dat = new JsonObject();
      dat["status"] = SolleRa.LanviRaBusinessCLRWrapper.GetInstance().GetDeviceDiscoveryStatus();
      string ret = JsonSerializer.Serialize<JsResponseContext>(new JsResponseContext {
        Code = 0,
        Data = dat,
        Message = ""
      });
      WebViewService.PostResponse("get_lanvira_status", ret, query_id);
    }
  }
}
