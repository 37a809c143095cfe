/*
 * Singleton view model for the software-update dialog and the lower-right update toast. Its
 * commands report the user's choice to the web page through WebViewService.PostResponse, using
 * query ids held in public fields that callers set, then hide the shared update dialog. The update
 * command requests the package, clears the service's pending-update flag, picks which reply to
 * post from _isToSettingPage, records a click event and closes the toast. _isToSettingPage is
 * reset to true after every update click, so a toast-started update needs it set to false
 * beforehand.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics;
using MivoLia.ViewModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using MivoLia.WebView;
using MivoLia.Services;
using System.Text.Json.Nodes;
using System.Text.Json;

namespace MivoLia.ViewModels;
public partial class OTAViewModel : ObservableObject
{
    private static Lazy<OTAViewModel> _instance = new Lazy<OTAViewModel>(() =>
    {
        return new OTAViewModel();
    });

    public static OTAViewModel GetInstance()
    {
        return _instance.Value;
    }
    /// <summary>
    /// Query id for check_update_state replies; PostResponseToWeb and PostManualCheckUpdateResponse
    /// both send under it, and it is 0 until a caller sets it.
    /// </summary>
    public long _queryId = 0;

    /// <summary>
    /// Query id used only for register_app_update_status_change replies.
    /// </summary>
    public long _queryIdForAppStatusChange = 0;

    /// <summary>
    /// Version echoed in the confirm and cancel replies.
    /// </summary>
    public string _currentVersion;
    private string _updateVersion;
    public int _updateStatus;

    private OTAState _otaState;
    public OTAState OTAState
    {
        get => _otaState;
        set => SetProperty(ref _otaState, value);
    }

    private string _otaUpdateContent;
    public string OTAUpdateContent
    {
        get => _otaUpdateContent;
        set => SetProperty(ref _otaUpdateContent, value);
    }


    public string UpdateVersion
    {
        get => _updateVersion;
        // Version sent by the manual-check and app-status replies and written to the log.
        set => SetProperty(ref _updateVersion, value);
    }

    #region command action 

    [RelayCommand]
    private void OTAUpdateButton()
    {
        UpdateBusinessCLRWrapper.GetInstance().HandleRequestPackege();
        // The logged update_status is the constant 1, the same status
        // PostManualCheckUpdateResponse sends.
        LogHelper.Debug(LogConsts.AppTag, $" OTA  OTAUpdateButton And updated version :{OTAViewModel.GetInstance().UpdateVersion} update_status:{1}");
        OTAService.GetInstance().IsHasUpdata = false;

        //_isToSettingPage可判断升级接口是设置页发起的或者是右下角弹窗发起的

        if (_isToSettingPage)
        {

            PostAutoInstallUpdateAndStartUpCheckUpdateResponse(3);
        }
        else
        {
            PostManualCheckUpdateResponse();
        }
        // Restores the default so the next click takes the settings-page path unless a caller
        // clears it again.
        _isToSettingPage = true;

        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper properties = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
        properties.AddProperty("tip", "1262.13.0.1.29777");
        properties.AddProperty("click_content", "立即更新");
        properties.AddProperty("app_name", "示例应用");
        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("click", properties);
        // The dialog is hidden after the reply and the tracking event are sent.
        GlobalHelper.OTAContentDialog.Hide();
        //点击右下角弹窗按钮应该关掉右下角弹窗
        IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(OTAService.GetInstance().UpdateWindowOnLowerRightCornerModel);
    }
    [RelayCommand]
    private void OTAPromptConfirmButton()
    {
        // Confirm and the prompt's cancel both post update_status 2, while declining the update
        // posts 0.
        PostResponseToWeb(2, _currentVersion);
        GlobalHelper.OTAContentDialog.Hide();
        LogHelper.Debug(LogConsts.AppTag, " OTA  OTAPromptConfirmButton CurrentVersion is " + _currentVersion);
    }

    [RelayCommand]
    private void OTACancelUpdateButton()
    {
        PostResponseToWeb(0, _currentVersion);
        GlobalHelper.OTAContentDialog.Hide();
        LogHelper.Debug(LogConsts.AppTag, " OTA  OTACancelUpdateButton  CurrentVersion is " + _currentVersion);
        SolleRa.event_track_wrapper.TrackEventPropertiesWrapper properties = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
        properties.AddProperty("tip", "1262.13.0.1.29777");
        properties.AddProperty("click_content", "暂不更新");
        properties.AddProperty("app_name", "示例应用");
        SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("click", properties);
        IocHelper.Services.GetService<INotifyToastUIService>().CloseToast(OTAService.GetInstance().UpdateWindowOnLowerRightCornerModel);
    }
    [RelayCommand]
    private void OTAPromptCancelButton()
    {
        PostResponseToWeb(2, _currentVersion);
        GlobalHelper.OTAContentDialog.Hide();
        LogHelper.Debug(LogConsts.AppTag, " OTA  OTAPromptCancelButton CurrentVersion is " + _currentVersion);
    }
    #endregion


    #region  网页回调消息
    /// <summary>
    /// Builds for example {"update_status":2,"version":current}, wraps it with Code 0 and an empty
    /// Message, serializes it, and posts it under _queryId.
    /// </summary>
    public void PostResponseToWeb(int update_status, string version)
    {
        JsonObject resp = new JsonObject();
        resp["update_status"] = update_status;
        resp["version"] = version;
        var jsonResp = JsonSerializer.Serialize(new JsResponseContext
        {
            Code = 0L,
            Data = resp,
            Message = "",
        });
        WebViewService.PostResponse("check_update_state", jsonResp, _queryId);
    }
    /// <summary>
    /// Always reports update_status 1 with UpdateVersion rather than the current version.
    /// </summary>
    public void PostManualCheckUpdateResponse()
    {
        JsonObject resp = new JsonObject();
        resp["update_status"] = 1;
        resp["version"] = UpdateVersion;
        var jsonResp = JsonSerializer.Serialize(new JsResponseContext
        {
            Code = 0L,
            Data = resp,
            Message = "",
        });
        WebViewService.PostResponse("check_update_state", jsonResp, _queryId);
    }
    /// <summary>
    /// Differs from the other replies in key name (app_status), the fixed to_setting_page flag, the
    /// channel and the query id.
    /// </summary>
    public void PostAutoInstallUpdateAndStartUpCheckUpdateResponse(int status)
    {
        JsonObject resp = new JsonObject();
        resp["app_status"] = status;
        resp["version"] = UpdateVersion;
        resp["to_setting_page"] = true;
        var jsonResp = JsonSerializer.Serialize(new JsResponseContext
        {
            Code = 0L,
            Data = resp,
            Message = "",
        });
        WebViewService.PostResponse("register_app_update_status_change", jsonResp, _queryIdForAppStatusChange);
    }

    #endregion
    /// <summary>
    /// Starts true, so an update click is treated as coming from the settings page unless set
    /// otherwise.
    /// </summary>
    public bool _isToSettingPage = true;



}
