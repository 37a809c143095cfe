/*
 * Backs the tray menu with three commands, each exposed by the RelayCommand source generator as a
 * command property such as OpenMainClientCommand. Every command first asks PrivacyService whether
 * privacy is agreed and sends a click tracking event only in that case. OpenMainClient and
 * OpenSetting show the startup window with that agreement flag, and OpenSetting also posts a
 * register_open_set_page response. ExitApplication either shows an exit prompt or calls
 * ExitApplicationFunc, which closes the main panel before exiting the app.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using SolleRa.event_track_wrapper;
using PcControlCenter;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using PipeClrWrapper;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Nodes;
using Windows.Storage;
using Windows.System;
using MivoLia.Helper;
using MivoLia.PopWindows;
using MivoLia.Services;
using MivoLia.Services.Interfaces;
using MivoLia.UserControls;
using MivoLia.WebView;
using static System.Net.WebRequestMethods;
using Windows.ApplicationModel.Store.Preview.InstallControl;


namespace MivoLia.UserControls;

public sealed partial class TrayControl : UserControl
{
    ITrayService _trayService;
    public TrayControl()
    {
        InitializeComponent();
    }

    [RelayCommand]
    public void OpenMainClient()
    {
        LogHelper.Info(LogConsts.AppTag, "OpenMainClient.");
        bool isAgreed = PrivacyService.GetInstance().IsAgreePrivacy();
        if (isAgreed)
        {
            TrackEventPropertiesWrapper trackEventPropertiesWrapper = new TrackEventPropertiesWrapper();
            trackEventPropertiesWrapper.AddProperty("tip", "1262.1.0.1.29697");
            trackEventPropertiesWrapper.AddProperty("click_content", "打开客户端");
            OneTrackWrapper.GetInstance().TrackEvent("click", trackEventPropertiesWrapper);
        }
        
        // The window is shown whether or not privacy is agreed, with isAgreed passed along. The
        // null-conditional operator makes this a no-op when no startup window exists.
        App.Current.StartupWindow?.ShowActivated(true, isAgreed);
    }

    [RelayCommand]
    public void OpenSetting()
    {
        bool isAgreed = PrivacyService.GetInstance().IsAgreePrivacy();
        LogHelper.Info(LogConsts.AppTag, "OpenSetting.");
        // The window is shown before the checks below, so it stays shown on the early return for a
        // forced update and on the not-agreed path.
        App.Current.StartupWindow.ShowActivated(true, isAgreed);
        if (isAgreed)
        {
            // When an update is both available and enforced, neither the tracking event nor the
            // settings response is sent.
            if (OTAService.GetInstance().IsHasUpdata && OTAService.GetInstance().IsEnforceUpdate)
            {
                LogHelper.Debug(LogConsts.AppTag, " OTA  OpenSetPage() ShowActivated Show Client Update Windows ");
                return;
            }
            TrackEventPropertiesWrapper trackEventPropertiesWrapper = new TrackEventPropertiesWrapper();
            trackEventPropertiesWrapper.AddProperty("tip", "1262.1.0.1.29697");
            trackEventPropertiesWrapper.AddProperty("click_content", "设置");
            OneTrackWrapper.GetInstance().TrackEvent("click", trackEventPropertiesWrapper);
            JsonObject data = new JsonObject();
            JsResponseContext jsResponseContext = new JsResponseContext
            {
                Code = 0,
                Data = data,
                Message = ""
            };
            string response = JsonSerializer.Serialize(jsResponseContext, (JsonSerializerOptions?)null);
            // The response carries an empty data object and the fixed RegisterOpenSetPageId.
            WebViewService.PostResponse("register_open_set_page", response, JsMethodDefine.RegisterOpenSetPageId);
        }
        else
        {
            LogHelper.Debug(LogConsts.AppTag, " OTA  OpenSetPage() ShowActivated Show privacy Windows ");
        }
        
    }

    [RelayCommand]
    public void ExitApplication()
    {
        if (PrivacyService.GetInstance().IsAgreePrivacy())
        {
            TrackEventPropertiesWrapper trackEventPropertiesWrapper = new TrackEventPropertiesWrapper();
            trackEventPropertiesWrapper.AddProperty("tip", "1262.1.0.1.29697");
            trackEventPropertiesWrapper.AddProperty("click_content", "退出");
            OneTrackWrapper.GetInstance().TrackEvent("click", trackEventPropertiesWrapper);

            // When the notice setting is open, the prompt window takes over; otherwise the app
            // exits at once.
            if (LocalSettingsHelper.ExitApplicationNoticeWindow == ButtonStatus.Open)
            {
                PopWindow.GetInstance().ExitPromptWindows();
            }
            else
            {
                ExitApplicationFunc();
            }
        }
        else
        {
            // Without agreement the app exits directly, with no tracking and no prompt, whatever
            // the notice setting is.
            ExitApplicationFunc();
        }
    }

    public void ExitApplicationFunc()
    {
        LogHelper.Info(LogConsts.AppTag, "[Test ExitApp Start]");
        PcControlCenter.PcControlCenter.CloseMainPanel();
        App.Current.ExitApp();
    }
}
