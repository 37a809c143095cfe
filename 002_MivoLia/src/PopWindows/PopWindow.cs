/*
 * Turns popup requests, identified by a method name and a parameter string, into toast
 * notifications and standalone WinUI windows, and reports the user's button choices back as JSON
 * messages. One lazily created instance keeps every toast model and window in a field, so a later
 * call can close, replace or reactivate what is already on screen instead of stacking copies. Many
 * handlers queue their UI work through UIDispathHelper.TryEnqueue. Button callbacks either post a
 * register_intent response or send a set_workLoad_mode or stop request through IWebViewService.
 * The flag _isShowedFirstPowerSaveToastModel makes "first_popup_powersave" act differently on its
 * first and second arrival.
 */
using CommandLine;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using SolleRa.event_track_wrapper;
using NativeApiWrapper;
using PcControlCenter.Helper;
using PcControlCenter.Models.ToastModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Windows.UI.Notifications;
using WinRT.Interop;
using MivoLia.Pages;
using MivoLia.Services;
using MivoLia.Services.Interfaces;
using MivoLia.ViewModels;

namespace MivoLia.PopWindows;

/// <summary>
/// Holds the single set of popup state; every toast and window field below is read and replaced by
/// the handlers, so all popup work goes through the instance from GetInstance.
/// </summary>
public class PopWindow
{
    /// <summary>
    /// Used as the id of every register_intent response posted by DriverPopUpWindowButtonCallback;
    /// the query_id that callers pass does not reach the posted message.
    /// </summary>
    private readonly long _defaultQueryId = -1;

    /// <summary>
    /// Lazy&lt;T&gt; with the default thread-safety mode builds exactly one PopWindow even if
    /// several threads call GetInstance first. The field initializers below resolve
    /// INotifyToastUIService, so IocHelper.Services must already be populated before the first
    /// call.
    /// </summary>
    private static Lazy<PopWindow> _instance = new Lazy<PopWindow>(() =>
    {
        return new PopWindow();
    });

    /// <summary>
    /// A non-null window field means that window is open; the show methods reactivate it instead of
    /// creating a second one, and only the matching close path sets it back to null.
    /// </summary>
    Window? _exitPromptWindows = null;
    Window? _appsListWindows = null;
    Window? _voiceprintRecordingWindows = null;

    Window? _appStartFailedWindow = null;


    /// <summary>
    /// Created once when the instance is built and reused for every show; each handler closes the
    /// previous display of the same model before reconfiguring it.
    /// </summary>
    IToastModel _driverNotifyToastModel = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
    
    IToastModel _feedbackSuccessNotifyToastModel = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);

    IToastModel _feedbackFailNotifyToastModel = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);

    /// <summary>
    /// Nullable toast fields follow a different rule: a fresh model is generated per show, and null
    /// means nothing of that kind is currently displayed.
    /// </summary>
    IToastModel? _resetComputerToastModel = null;

    /// <summary>
    /// Public, unlike the other toast fields; PowerRemovePopUp replaces it on each call after
    /// closing the previous one.
    /// </summary>
    public IToastModel? _powerRemoveToastModel = null;

    /// <summary>
    /// Typed as SetPowerToastModel rather than IToastModel because FirstPopupPowerSave creates it
    /// directly and calls InitSetLeftButtonContentTimer on it.
    /// </summary>
    SetPowerToastModel? _firstSetPowerSaveToastModel = null;

    IToastModel? _openedPowerSaveToastModel = null;

    /// <summary>
    /// Starts with a generated model, but Battery2070PopUp closes and replaces it on its first run,
    /// so this initial model is never shown with battery content.
    /// </summary>
    IToastModel? _batteryNotifyToastModel = IocHelper.Services.GetService<INotifyToastUIService>().GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);

    IToastModel? _openInterconnectPowerSaveModePopUp = null;

    IToastModel? _openStartupOptionPopUp = null;

    IToastModel? _openRubbishGradientNotifyPopUp = null;

    IToastModel? _openDiskSpacePercentageNotifyPopUp = null;

    IToastModel? _batteryNoOriginalPopup = null;

    /// <summary>
    /// Passed to SetToastTimeout by both feedback toasts.
    /// </summary>
    private readonly int _popWindowFiveSecondsTimeout = 5;

    /// <summary>
    /// Set when the online service window opens and cleared by NewWindow_Closed, so at most one
    /// such window exists at a time.
    /// </summary>
    private bool _isShowedOnlineServiceWindow = false;
    /// <summary>
    /// Becomes true only after the first power-save toast is actually shown inside its queued
    /// delegate. The close-toast action, "close_first_popup_powersave" and the second
    /// "first_popup_powersave" call clear it.
    /// </summary>
    private bool _isShowedFirstPowerSaveToastModel = false;

    /// <summary>
    /// Model codes compared with GlobalHelper's PcModel. A second "first_popup_powersave" sends
    /// mode 10 for models in this list and mode 1 for models in _speedToBalance. Models in neither
    /// list get no mode change, only the flag reset.
    /// </summary>
    private List<string> _speedToIntelligent = new List<string> { "TM2409", "TM2411", "TM2422", "TM2423", "TM2424", "TM2425", "TM2426", "TM2427", "TM2428" };
    private List<string> _speedToBalance = new List<string> { "TM2420", "TM2421" };
    /// <summary>
    /// Models in this list get the alternate PowerRemove content and the extra tracking events in
    /// the battery toast.
    /// </summary>
    private List<string> _battery30PopUp = new List<string> { "TM2409", "TM2411", "TM2424", "TM2425", "TM2426", "TM2427","TM2428" };

    /// <summary>
    /// Returns the Lazy value; the first call constructs the instance and runs all field
    /// initializers.
    /// </summary>
    public static PopWindow GetInstance()
    {
        return _instance.Value;
    }

    /// <summary>
    /// Returns at once while a previous window is still open. Otherwise it builds a fixed-size
    /// window showing uri in a WebOnlineServicePage and marks the window as shown.
    /// </summary>
    public void PopUpOnlineServiceWindow(string uri)
    {
        if (_isShowedOnlineServiceWindow)
        {
            return;
        }
        Window newWindow = new Window();
        AppWindow appWindow = newWindow.AppWindow;
        newWindow.Title = ResourcesHelper.MainResources("AppProductName");
        appWindow.SetIcon("Assets/NotifyIcon.ico");
        var intptrHwnd = WindowNative.GetWindowHandle(newWindow);
        var winId = Win32Interop.GetWindowIdFromWindow(intptrHwnd);
        if (appWindow != null && appWindow.Presenter is OverlappedPresenter presenter)
        {
            // With resizing and maximizing disabled the scaled size set below stays as the only
            // size.
            presenter.IsMaximizable = false;
            presenter.IsResizable = false;
            
            // 缩放倍率    
            var scaleFactor = Win32Helper.GetWindowScaleFactor(newWindow);

            // 设置窗口大小
            appWindow.Resize(new Windows.Graphics.SizeInt32(appWindow.Size.Width, (int)(390 * scaleFactor)));
            appWindow.Resize(new Windows.Graphics.SizeInt32(appWindow.Size.Height, (int)(600 * scaleFactor)));
        }
        // uri is already a string, so ToString returns the same text passed to SetSource.
        var page = new WebOnlineServicePage();
        string source = uri.ToString();
        page.SetSource(source);
        newWindow.Content = page;
        // The handler is attached before Activate, so closing the window always clears the shown
        // flag and closes the page.
        newWindow.Closed += NewWindow_Closed;
        newWindow.Activate();
        // Set only after Activate; if anything above throws, the flag stays false and a later call
        // can try again.
        _isShowedOnlineServiceWindow = true;
    }

    /// <summary>
    /// Only attached to windows built by PopUpOnlineServiceWindow, so the Content cast always finds
    /// a WebOnlineServicePage. Clearing the flag first lets a new window open even if page.Close
    /// fails.
    /// </summary>
    private void NewWindow_Closed(object sender, WindowEventArgs args)
    {
        _isShowedOnlineServiceWindow = false;
        var page = (WebOnlineServicePage)((Window)sender).Content;
        page.Close();
    }

    /// <summary>
    /// Dispatches by exact, case-sensitive comparison of method. It returns false only for names
    /// not listed, so the caller can route them elsewhere. True means a handler ran, not that
    /// anything appeared, since several handlers return early on their param value.
    /// </summary>
    public bool HandlePopWindowBusiness(string method, string param, long query_id)
    {
        if (method == "feedback_success_popup")
        {
            FeedbackSuccessPopUp(param);
        }
        else if (method == "feedback_fail_popup")
        {
            FeedbackFailPopUp(param);
        }
        else if (method == "popup_driver_manager")
        {
            DriverPopUp(method, param, query_id);
            LogHelper.Debug(LogConsts.AppTag, "[PopWindow] PopupDriver", "HandlePopWindowBusiness");
        }
        else if (method == "popup_PowerRemove_manager")
        {
            PowerRemovePopUp(method, param, query_id);
            LogHelper.Debug(LogConsts.AppTag, "[PopWindow] PowerRemovePopUp", "HandlePopWindowBusiness");
        }
        else if (method == "popup_battery_2070")
        {
            Battery2070PopUp(method, param, query_id);
            LogHelper.Debug(LogConsts.AppTag, "[PopWindow] Battery2070PopUp", "HandlePopWindowBusiness");
        }
        else if (method == "open_other_app_list_popup")
        {
            AppsListWindow(param);
        }
        else if (method == "first_popup_powersave")
        {
            // First arrival shows the toast. Because the flag is set inside the queued delegate,
            // and only when param is "2", a second arrival before that delegate runs still takes
            // this branch.
            if (!_isShowedFirstPowerSaveToastModel)
            {
                FirstPopupPowerSave(method, param, query_id);
            }
            else
            {
                // The model code is read at call time, so the mode chosen here follows the current
                // PcModel. Example: a model in _speedToBalance sends mode 1 through
                // OpenPowerSaveWorkLoadMode.
                var pcModel = GlobalHelper.GetInstance().PcModel;
                if (_speedToIntelligent.Contains(pcModel))
                {
                    // 开启智能模式
                    OpenPowerSaveWorkLoadMode(10);
                }
                else if (_speedToBalance.Contains(pcModel))
                {
                    // 开启平衡模式
                    OpenPowerSaveWorkLoadMode(1);
                }
                // 重置
                _isShowedFirstPowerSaveToastModel = false;
            }
            // Logged for both branches, whether the toast was shown or a mode was applied.
            LogHelper.Debug(LogConsts.AppTag, "[PopWindow] FirstPopupPowerSave", "HandlePopWindowBusiness");

        }
        else if (method == "close_first_popup_powersave")
        {
            // The toast close is queued, but the flag is reset right away on the calling thread.
            CloseFirstPopUpPowerSave(method, param, query_id);
            _isShowedFirstPowerSaveToastModel = false;
        }
        else if (method == "open_powersave")
        {
            OpenedPowerSavePopUp(method, param, query_id);
        }
        else if (method == "interconnect_power_save_mode_popup")
        {
            OpneInterconnectPowerSaveModePopUp(method, param, query_id);
        }
        else if (method == "startup_option_popup")
        {
            OpenStartupOptionPopUp(method, param, query_id);
        }
        else if (method == "rubbish_gradient_notify")
        {
            OpneRubbishGradientNotifyPopUp(method, param, query_id);
        }
        else if (method == "disk_space_percentage_notify")
        {
            OpneDiskSpacePercentageNotifyPopUp(method, param, query_id);
        }
        else if (method == "battery_no_original_popup")
        {
            BatteryNoOriginalPopUp(method, param, query_id);
        }
        else if (method == "close_disk_space_percentage_notify_popup")
        {
            CloseDiskSpacePercentageNotifyPopUp(method, param, query_id);
        }
        else
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Always closes any current toast first, so "false" works as a close-only request and any
    /// other value shows a fresh toast. This runs on the caller's thread, not through the
    /// dispatcher.
    /// </summary>
    private void BatteryNoOriginalPopUp(string method, string param, long query_id)
    {
        var uiService = IocHelper.Services.GetService<INotifyToastUIService>();

        if (_batteryNoOriginalPopup != null)
        {
            uiService.CloseToast(_batteryNoOriginalPopup);
            _batteryNoOriginalPopup = null;
        }

        if (param == "false")
        {
            return;
        }
        _batteryNoOriginalPopup = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
        _batteryNoOriginalPopup.SetToastMain(ResourcesHelper.MainResources("batteryNoOriginalTitle"), ResourcesHelper.MainResources("batteryNoOriginalContent"), null);
        // Only the right-hand slot gets text and a callback; its callback closes the toast and
        // clears the field, so the next call starts from null.
        _batteryNoOriginalPopup.SetToastButton(null, ResourcesHelper.MainResources("OpenedPowerSavePopUp/know"), null, () =>
        {
            uiService.CloseToast(_batteryNoOriginalPopup);
            _batteryNoOriginalPopup = null;
        });
        _batteryNoOriginalPopup.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
        uiService.ShowCommonToast(_batteryNoOriginalPopup);
        // Persisted right after the toast is shown, regardless of whether the user presses the
        // button.
        LocalSettingsHelper.BatteryOriginal = 1;
    }

    private void FeedbackSuccessPopUp(string param)
    {
        // Closing before reconfiguring keeps one success toast on screen when two results arrive
        // in a row, because the same model object is reused.
        var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
        // 如果已经存在则将其关闭
        uiService.CloseToast(_feedbackSuccessNotifyToastModel);

        // The response data must contain a tag_string property; its value is inserted into the
        // message text.
        var dataJson = WebViewService.GetDataFromResponse(param).GetProperty("tag_string");
        var tag_string = dataJson.GetString();
        Uri appIcon = new ("ms-appx:///PcControlCenter/Assets/Images/check_mark.svg");
        // Message is the front resource, then the tag, then the behind resource, with no
        // separators added. Example: tag "Audio" sits directly between the two resource strings.
        string response = ResourcesHelper.MainResources("FeedbackSuccessedPopUpWindowFrontContent") + tag_string + 
                                   ResourcesHelper.MainResources("FeedbackSuccessedPopUpWindowBehindContent");
        string title = ResourcesHelper.MainResources("FeedbackSuccessedPopUpWindowTitle");
        _feedbackSuccessNotifyToastModel.SetToastMain(title, response, appIcon);
        _feedbackSuccessNotifyToastModel.SetToastTimeout(_popWindowFiveSecondsTimeout);
        uiService.ShowCommonToast(_feedbackSuccessNotifyToastModel);
        LogHelper.Debug(LogConsts.AppTag, "[PopWindow] feedbackSuccessPopUp", "FeedbackSuccessPopUp");
        // The expose event is recorded after the toast is shown, with a fixed tip value per toast
        // kind.
        var tmptrack = new TrackEventPropertiesWrapper();
        tmptrack.AddProperty("tip", "1262.13.0.1.29765");
        OneTrackWrapper.GetInstance().TrackEvent("expose", tmptrack);
    }

    private void FeedbackFailPopUp(string param)
    {
        // Same close-then-reuse pattern as the success toast, on its own model, so a success and a
        // failure toast can be visible together.
        var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
        // 如果已经存在则将其关闭
        uiService.CloseToast(_feedbackFailNotifyToastModel);

        var dataJson = WebViewService.GetDataFromResponse(param).GetProperty("tag_string");
        var tag_string = dataJson.GetString();
        Uri appIcon = new Uri("ms-appx:///PcControlCenter/Assets/Images/exclamation_mark.svg");
        // Here the tag comes first and is prefixed directly to the title resource.
        string titleText = tag_string + ResourcesHelper.MainResources("FeedbackFailedPopUpWindowTitle");
        string content = ResourcesHelper.MainResources("FeedbackFailedPopUpWindowContent");
        _feedbackFailNotifyToastModel.SetToastMain(titleText, content, appIcon);

        _feedbackFailNotifyToastModel.SetToastTimeout(_popWindowFiveSecondsTimeout);
        uiService.ShowCommonToast(_feedbackFailNotifyToastModel);
        LogHelper.Debug(LogConsts.AppTag, "[PopWindow] feedbackFailPopUp", "FeedbackFailPopUp");
        var tmptrack = new TrackEventPropertiesWrapper();
        tmptrack.AddProperty("tip", "1262.13.0.1.29768");
        OneTrackWrapper.GetInstance().TrackEvent("expose", tmptrack);
    }

    private void DriverPopUp(string method, string param, long query_id)
    {
        // Uses the shared driver model, so a new driver popup replaces the one already shown.
        var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
        // 如果已经存在则将其关闭
        uiService.CloseToast(_driverNotifyToastModel);

        // Stays null for icon codes other than 0, 1 and 2, and the toast is then shown without an
        // icon.
        Uri? appIcon = null;

        // Example: icon 1 selects check_mark.svg, and icon 2 selects up_date.svg.
        var icon = WebViewService.GetDataFromResponse(param).GetProperty("icon").GetInt32();

        switch (icon)
        {
            case 0:
                appIcon = new Uri("ms-appx:///PcControlCenter/Assets/Images/exclamation_mark.svg");
                break;
            case 1:
                appIcon = new Uri("ms-appx:///PcControlCenter/Assets/Images/check_mark.svg");
                break;
            case 2:
                appIcon = new Uri("ms-appx:///PcControlCenter/Assets/Images/up_date.svg");
                break;
        }

        // title, content, left_btn_content and left_btn_intent are all required; the right-hand
        // button data is optional.
        var titleText = WebViewService.GetDataFromResponse(param).GetProperty("title").GetString();
        var content = WebViewService.GetDataFromResponse(param).GetProperty("content").GetString();
        var leftBtnText = WebViewService.GetDataFromResponse(param).GetProperty("left_btn_content").GetString();
        var left_btn_intent = WebViewService.GetDataFromResponse(param).GetProperty("left_btn_intent").GetInt32();
        string right_btn = "";
        int right_btn_intent = -1;
        // Intent 16 hands control to AutoUpdateDriversModel's restart popup and returns. The
        // driver toast stays closed, no buttons are set, and no expose event is recorded.
        if (left_btn_intent == 16) // 立即重启
        {
            AutoUpdateDriversModel.GetInstance().ShowRestartMachinePopUp();
            return;
        }
        // Both right_btn_content and right_btn_intent must be present; if either is missing the
        // single-button branch is used.
        if (WebViewService.GetDataFromResponse(param).TryGetProperty("right_btn_content", out var _) &&
            WebViewService.GetDataFromResponse(param).TryGetProperty("right_btn_intent", out var _))
        {
            right_btn_intent = WebViewService.GetDataFromResponse(param).GetProperty("right_btn_intent").GetInt32();
            right_btn = WebViewService.GetDataFromResponse(param).GetProperty("right_btn_content").GetString();
            _driverNotifyToastModel.SetToastMain(titleText, content, appIcon);
            // The payload's right button text fills the first slot and fires right_btn_intent. The
            // left text fills the second slot and fires left_btn_intent. Each click also records a
            // click event with a fixed label.
            _driverNotifyToastModel.SetToastButton(right_btn, leftBtnText, () =>
            {
                DriverPopUpWindowButtonCallback(right_btn_intent, query_id);
                var trackMessage = new TrackEventPropertiesWrapper();
                trackMessage.AddProperty("tip", "1262.13.0.1.29773");
                trackMessage.AddProperty("click_content", "忽略");
                OneTrackWrapper.GetInstance().TrackEvent("click", trackMessage);
            },
            () =>
            {
                DriverPopUpWindowButtonCallback(left_btn_intent, query_id);
                var trackMessage = new TrackEventPropertiesWrapper();
                trackMessage.AddProperty("tip", "1262.13.0.1.29773");
                trackMessage.AddProperty("click_content", "立即重启");
                OneTrackWrapper.GetInstance().TrackEvent("click", trackMessage);
            }
            );
            uiService.ShowCommonToast(_driverNotifyToastModel);
        }
        else
        {
            _driverNotifyToastModel.SetToastMain(titleText, content, appIcon);
            // Single-button layout: the left text goes into the first slot and reports
            // left_btn_intent.
            _driverNotifyToastModel.SetToastButton(leftBtnText, null, () =>
            {
                DriverPopUpWindowButtonCallback(left_btn_intent, query_id);
                var trackMessage = new TrackEventPropertiesWrapper();
                trackMessage.AddProperty("tip", "1262.13.0.1.29773");
                trackMessage.AddProperty("click_content", "重新检测");
                OneTrackWrapper.GetInstance().TrackEvent("click", trackMessage);
            });
            uiService.ShowCommonToast(_driverNotifyToastModel);
        }
        // Reached by both button layouts but never by the intent 16 path.
        var tmptrack = new TrackEventPropertiesWrapper();
        tmptrack.AddProperty("tip", "1262.13.0.1.29772");
        OneTrackWrapper.GetInstance().TrackEvent("expose", tmptrack);
    }

    /// <summary>
    /// Shared reply path for toast buttons. It wraps the intent in a JsResponseContext with code 0
    /// and posts it as register_intent. Callers pass 18 for power-save details, 21 for the cleaning
    /// toasts and 23 for startup management, besides the driver intents.
    /// </summary>
    private void DriverPopUpWindowButtonCallback(int intent, long query_id)
    {
        var result = new JsonObject();
        // Example: intent 23 gives a Data object with intent 23 and an empty msg.
        result["intent"] = intent;
        result["msg"] = "";
        var jsResponseContext = new WebView.JsResponseContext
        {
            Code = 0,
            Data = result,
            Message = ""
        };
        LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] DriverPopUpWindowButtonCallback intent is {intent}", "DriverPopUpWindowButtonCallback");
        var jsResponseContextJson = JsonSerializer.Serialize<WebView.JsResponseContext>(jsResponseContext);
        // The query id posted is always _defaultQueryId (-1), not the query_id argument.
        WebViewService.PostResponse("register_intent", jsResponseContextJson, _defaultQueryId);
    }

    private void PowerRemovePopUp(string method, string param, long query_id)
    {
        // All toast work is queued onto the UI dispatcher, so this method returns before the toast
        // appears.
        DispatcherQueueHandler popUpDriverManagerWindow = delegate
        {
            Uri appIcon = new("ms-appx:///PcControlCenter/Assets/Images/check_mark.svg");
            string content = ResourcesHelper.MainResources("PowerRemovePopUp/content");
            string title = ResourcesHelper.MainResources("PowerRemovePopUp/title");
            var pcModel = GlobalHelper.GetInstance().PcModel;
            // Only the content changes for listed models; the title and icon stay the same.
            if (_battery30PopUp.Contains(pcModel)){
                content = ResourcesHelper.MainResources("PowerRemovePopUpToIntelligence/content");
            }
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();

            // Each call generates a new model after closing the previous one, so repeated
            // power-removal events leave only the latest toast.
            if (_powerRemoveToastModel != null)
            {
                uiService.CloseToast(_powerRemoveToastModel);
                _powerRemoveToastModel = null;
            }

            _powerRemoveToastModel = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
            _powerRemoveToastModel.SetToastMain(title, content, appIcon);
            // Shorter timeout (3) than the feedback toasts (5).
            _powerRemoveToastModel.SetToastTimeout(3);
            uiService.ShowCommonToast(_powerRemoveToastModel);
            var tmptrack = new TrackEventPropertiesWrapper();
            tmptrack.AddProperty("tip", "1262.11.3.1.29750");
            OneTrackWrapper.GetInstance().TrackEvent("expose", tmptrack);
        };
        UIDispathHelper.TryEnqueue(popUpDriverManagerWindow);
    }

    private void Battery2070PopUp(string method, string param, long query_id)
    {
        // The param is parsed inside the queued delegate, so a malformed payload fails on the UI
        // thread rather than in HandlePopWindowBusiness.
        DispatcherQueueHandler popUpDriverManagerWindow = delegate
        {
            var battery = WebViewService.GetDataFromResponse(param).GetProperty("battery").GetInt32();
            LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] Battery2070PopUp: {battery}", "Battery2070PopUp");

            // Only levels 20, 30 and 70 show a toast; any other value is logged and ignored.
            if (battery != 20 && battery != 70 && battery != 30)
            {
                return;
            }

            string title = ResourcesHelper.MainResources("BatteryPopUp/title");
            string keepUsingText = ResourcesHelper.MainResources("BatteryPopUp/keepUsing");

            var pcModel = GlobalHelper.GetInstance().PcModel;
            // Model TM2307 gets the speed-mode button text; every other model gets the
            // intelligence-mode text. OpenSpeedWorkLoadMode makes the same split when the button
            // is pressed.
            string openOtherMode = pcModel == "TM2307" ? 
                ResourcesHelper.MainResources("BatteryPopUp/openSpeed"):
                ResourcesHelper.MainResources("BatteryPopUp/openIntelligence");
            // Starts as the 20-level text and is overwritten for 30 or 70, so exactly one of the
            // three texts is used.
            string? content = ResourcesHelper.MainResources("Battery20PopUp/context");

            if (battery == 30)
            {
                content = ResourcesHelper.MainResources("Battery30PopUp/context");
            }

            if (battery == 70)
            {
                content = ResourcesHelper.MainResources("Battery70PopUp/context");
            }

            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            if (_batteryNotifyToastModel != null)
            {
                // 开了开机启动以后报错死锁，信封逻辑会重复弹窗，弹窗与报错，此处判空  
                uiService.CloseToast(_batteryNotifyToastModel);
                _batteryNotifyToastModel = null;
            }
            // The callbacks capture pcModel at show time, so a click reports and applies the mode
            // for that model even if PcModel changes later.
            Action? leftCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] select keepUsing", "Battery2070PopUp");
                if (_battery30PopUp.Contains(pcModel))
                {
                    var trackMessage = new TrackEventPropertiesWrapper();
                    trackMessage.AddProperty("tip", "1262.1.0.1.38462");
                    trackMessage.AddProperty("click_content", "坚持使用");
                    OneTrackWrapper.GetInstance().TrackEvent("click", trackMessage);
                }
            };

            // Example: model TM2307 sends mode 2, and other models send mode 10. Tracking runs
            // only for models in _battery30PopUp.
            Action? rightCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] select openSpeed", "Battery2070PopUp");
                OpenSpeedWorkLoadMode(pcModel);
                if (_battery30PopUp.Contains(pcModel))
                {
                    var trackMessage = new TrackEventPropertiesWrapper();
                    trackMessage.AddProperty("tip", "1262.1.0.1.38462");
                    trackMessage.AddProperty("click_content", "开启智能模式");
                    OneTrackWrapper.GetInstance().TrackEvent("click", trackMessage);
                }
            };

            _batteryNotifyToastModel = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
            _batteryNotifyToastModel.SetToastMain(title, content, null);
            _batteryNotifyToastModel.SetToastButton(keepUsingText, openOtherMode, leftCallback, rightCallback, null);
            _batteryNotifyToastModel.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            // At 30 and 70 the keep-using button is gray, which leaves the right-hand mode button
            // as the only blue one. At 20 both buttons are blue.
            if (battery == 70 || battery == 30)
            {
                _batteryNotifyToastModel.SetLeftToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kGrayBlackButton);
            }
            else 
            {
                _batteryNotifyToastModel.SetLeftToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            }
            uiService.ShowCommonToast(_batteryNotifyToastModel);
            // Expose tracking, like the click tracking, is limited to models in _battery30PopUp.
            if (_battery30PopUp.Contains(pcModel))
            {
                var trackMessage = new TrackEventPropertiesWrapper();
                trackMessage.AddProperty("tip", "1262.1.0.1.38461");
                OneTrackWrapper.GetInstance().TrackEvent("expose", trackMessage);
            }
        };
        UIDispathHelper.TryEnqueue(popUpDriverManagerWindow);
    }

    /// <summary>
    /// Switches the workload mode based on the model: TM2307 gets mode 2 and every other model gets
    /// mode 10. The request goes through IWebViewService with the fixed id -1.
    /// </summary>
    private void OpenSpeedWorkLoadMode(string pcModel)
    {
        LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] openSpeedWorkLoadMode", "OpenSpeedWorkLoadMode");

        // Example: a model other than TM2307 serializes to {"mode":10}.
        var dict = new Dictionary<string, object>
        {
            ["mode"] = pcModel == "TM2307" ? 2 : 10
        };

        // The parameters are serialized to a string and then deserialized back into a dictionary,
        // so the values sent become JsonElement objects rather than the original int.
        var jsonStr = JsonSerializer.Serialize(dict);
        PcManagerSharedLib.JsPcControlMessage message = new PcManagerSharedLib.JsPcControlMessage
        {
            Id = -1,
            Method = "set_workLoad_mode",
            Params = jsonStr
        };
        MivoLia.WebView.JsRequest jsRequest = new MivoLia.WebView.JsRequest();
        if (message.Params != null)
        {
            jsRequest.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(message.Params.ToString(), (JsonSerializerOptions)null);
        }

        jsRequest.Method = message.Method;
        // Persistent is set to true on every workload and stop request built in this class.
        MivoLia.WebView.JsMessage jsMessage = new WebView.JsMessage()
        {
            Id = message.Id,
            Request = jsRequest,
            Persistent = true
        };
        // Resolved from App.Current.Services, a different container from IocHelper.Services used
        // for the toast service.
        var webViewService = App.Current.Services.GetService<IWebViewService>();
        webViewService.SendRequest(jsMessage);
    }

    public void ExitPromptWindows()
    {
        DispatcherQueueHandler exitPromptWindows = delegate
        {
            // An existing prompt is brought forward instead of opening a second one. The field is
            // only cleared by CloseExitPromptWindows, since no Closed handler is attached here.
            if (_exitPromptWindows != null)
            {
                _exitPromptWindows.Activate();
                // 顶层显示
                _exitPromptWindows.AppWindow.MoveInZOrderAtTop();
                return;
            }
            // create window
            _exitPromptWindows = new Window();
            Win32Helper.EnableWindowRoundCorner(_exitPromptWindows);
            AppWindow appWindow = _exitPromptWindows.AppWindow;
            _exitPromptWindows.Title = ResourcesHelper.MainResources("AppProductName");
            appWindow.SetIcon("Assets/NotifyIcon.ico");
            var intptrHwnd = WindowNative.GetWindowHandle(_exitPromptWindows);
            var winId = Win32Interop.GetWindowIdFromWindow(intptrHwnd);
            // The sizing below runs only for the overlapped presenter, which a new Window normally
            // has.
            if (appWindow != null && appWindow.Presenter is OverlappedPresenter presenter)
            {
                presenter.IsMaximizable = false;
                presenter.IsResizable = false;
                presenter.SetBorderAndTitleBar(false, false);
                //计算屏幕中心距离
                // 缩放倍率    
                float scaleFactor = Win32Helper.GetWindowScaleFactor(_exitPromptWindows);
                // Logical size 380×189 is multiplied by the window's scale factor to get pixels.
                float width = 380 * scaleFactor;
                float height = 189 * scaleFactor;
                DisplayArea displayArea = DisplayArea.Primary;
                int screenWidth = displayArea.WorkArea.Width;
                int screenHeight = displayArea.WorkArea.Height;

                // Centers using the primary work area's width and height. Example: scale 1.25
                // gives 475×236.25, and a 1920×1040 work area gives x = 722 and y = 401 after
                // truncation.
                int x = (int)((screenWidth - width) / 2);
                int y = (int)((screenHeight - height) / 2);
                appWindow.MoveAndResize(new Windows.Graphics.RectInt32(x, y, (int)width, (int)height));
            }
            //windows content
            var page = new CloseNotifyPage();
            // Content is assigned before Activate so the page is present when the window first
            // appears.
            _exitPromptWindows.Content = page;
            _exitPromptWindows.Activate();
        };
        UIDispathHelper.TryEnqueue(exitPromptWindows);
    }

    public void CloseExitPromptWindows()
    {
        // Runs directly on the calling thread, unlike most close methods here. The null-forgiving
        // operator means it must only be called while the prompt exists.
        _exitPromptWindows!.Close();
        _exitPromptWindows = null;
    }

    public void ShowVoiceprintRecordingWindows(int width, int height)
    {
        DispatcherQueueHandler showVoiceprintRecordingWindows = delegate
        {
            LogHelper.Debug(LogConsts.AppTag, $"ShowVoiceprintRecordingWindows--width:{width},height:{height}", "ShowVoiceprintRecordingWindows");
            // An existing window is only reactivated; the new width and height are not applied to
            // it.
            if (_voiceprintRecordingWindows != null)
            {
                _voiceprintRecordingWindows.Activate();
                return;
            }
            // create window
            _voiceprintRecordingWindows = new Window();
            Win32Helper.EnableWindowRoundCorner(_voiceprintRecordingWindows);
            AppWindow appWindow = _voiceprintRecordingWindows.AppWindow;
            var intptrHwnd = WindowNative.GetWindowHandle(_voiceprintRecordingWindows);
            var winId = Win32Interop.GetWindowIdFromWindow(intptrHwnd);
            if (appWindow != null && appWindow.Presenter is OverlappedPresenter presenter)
            {
                presenter.IsMaximizable = false;
                presenter.IsResizable = false;
                presenter.SetBorderAndTitleBar(false, false);
                // resize
                ResizeVoiceprintRecordingWindows(width, height);
            }
            //windows content
            var page = new VoiceprintRecordingPage();
            // The Closed handler is attached after Activate; it is the only hook that runs cleanup
            // when the user closes the window itself.
            _voiceprintRecordingWindows.Content = page;
            _voiceprintRecordingWindows.Activate();
            _voiceprintRecordingWindows.Closed += OnVoiceprintRecordingWindowsClosed;
        };
        UIDispathHelper.TryEnqueue(showVoiceprintRecordingWindows);
    }

    private void OnVoiceprintRecordingWindowsClosed(object sender, WindowEventArgs args)
    {
        LogHelper.Debug(LogConsts.AppTag, $"_voiceprintRecordingWindows_Closed:", "OnVoiceprintRecordingWindowsClosed");
        DispatcherQueueHandler window_Closed = delegate
        {
            // The check runs in a queued delegate. A close started by
            // CloseVoiceprintRecordingWindows has already nulled the field by then, so it skips
            // this cleanup. A close from the window itself still finds the field set and runs
            // FinishRecord first.
            if (_voiceprintRecordingWindows != null)
            {
                FinishRecord();
                CloseVoiceprintRecordingWindows();
            }
        };
        UIDispathHelper.TryEnqueue(window_Closed);
    }


    private void FirstPopupPowerSave(string method, string param, long query_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] FirstPopupPowerSave: {param}", "FirstPopupPowerSave");
            // Only the value "2" shows the toast; any other param is logged and dropped, and the
            // shown flag stays false.
            if (param != "2")
            {
                return;
            }
            string title = ResourcesHelper.MainResources("FirstPowerSavePopUp/title");
            string cancelText = ResourcesHelper.MainResources("FirstPowerSavePopUp/cancelText");
            string mainTextLeft = ResourcesHelper.MainResources("FirstPowerSavePopUp/keepOpen");
            string mainTextRight = ResourcesHelper.MainResources("FirstPowerSavePopUp/context");

            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            if (_firstSetPowerSaveToastModel != null)
            {
                // 如果已经存在则将其关闭
                uiService.CloseToast(_firstSetPowerSaveToastModel);
                _firstSetPowerSaveToastModel = null;
            }

            // The first (cancel) button sends workload mode 2, and the second (keep-open) button
            // sends mode 11.
            Action? leftCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[PopWindow] select cancel", "FirstPopupPowerSave");
                OpenPowerSaveWorkLoadMode(2);
            };

            Action? rightCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[PopWindow] select openPowerSave", "FirstPopupPowerSave");
                OpenPowerSaveWorkLoadMode(11);
            };

            _firstSetPowerSaveToastModel = new SetPowerToastModel();
            // The close action clears the shown flag but leaves the field set. The next show or
            // CloseFirstPopUpPowerSave closes and nulls it.
            _firstSetPowerSaveToastModel.SetToastCloseAction(() =>
            {
                uiService.CloseToast(_firstSetPowerSaveToastModel);
                _isShowedFirstPowerSaveToastModel = false;
            });
            _firstSetPowerSaveToastModel.SetToastMain(title, mainTextRight, null);
            _firstSetPowerSaveToastModel.SetToastButton(cancelText, mainTextLeft, leftCallback, rightCallback, null);
            _firstSetPowerSaveToastModel.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            _firstSetPowerSaveToastModel.SetLeftToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kGrayBlackButton);
            // The timeout is 11, longer than any other toast here, and
            // InitSetLeftButtonContentTimer is started before the toast is shown.
            _firstSetPowerSaveToastModel.SetToastTimeout(11);
            _firstSetPowerSaveToastModel.InitSetLeftButtonContentTimer();
            uiService.ShowCommonToast(_firstSetPowerSaveToastModel);
            _isShowedFirstPowerSaveToastModel = true;
        }));
    }

    private void CloseFirstPopUpPowerSave(string method, string param, long query_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            // Closes both the first power-save toast and the opened power-save toast, if present.
            // Either may be null, so each is checked on its own.
            if (_firstSetPowerSaveToastModel != null)
            {
                // 如果已经存在则将其关闭
                uiService.CloseToast(_firstSetPowerSaveToastModel);
                _firstSetPowerSaveToastModel = null;
            }
            if(_openedPowerSaveToastModel != null)
            {
                // 如果已经存在则将其关闭
                uiService.CloseToast(_openedPowerSaveToastModel);
                _openedPowerSaveToastModel = null;
            }
        }));
    }

    private void OpenedPowerSavePopUp(string method, string param, long query_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] OpenedPowerSavePopUp: {param}", "OpenedPowerSavePopUp");
            // Only the exact string "true" shows the toast; any other value returns without
            // closing an existing one.
            if (param != "true")
            {
                return;
            }

            var title = ResourcesHelper.MainResources("OpenedPowerSavePopUp/title");
            var detail = ResourcesHelper.MainResources("OpenedPowerSavePopUp/detail");
            var know = ResourcesHelper.MainResources("OpenedPowerSavePopUp/know");
            var context = ResourcesHelper.MainResources("OpenedPowerSavePopUp/context");
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            if (_openedPowerSaveToastModel != null)
            {
                // 如果已经存在则将其关闭
                uiService.CloseToast(_openedPowerSaveToastModel);
                _openedPowerSaveToastModel = null;
            }

            // Only the detail button has a callback, and it posts intent 18. The second button is
            // passed a null callback.
            Action? leftCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[PopWindow] select detail", "OpenedPowerSavePopUp");
                DriverPopUpWindowButtonCallback(18, query_id);
            };

            _openedPowerSaveToastModel = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
            _openedPowerSaveToastModel.SetToastMain(title, context, null);
            _openedPowerSaveToastModel.SetToastButton(detail, know, leftCallback, null, null);
            _openedPowerSaveToastModel.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            _openedPowerSaveToastModel.SetLeftToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            // Both buttons share the blue style, and the toast times out after 3.
            _openedPowerSaveToastModel.SetToastTimeout(3);
            uiService.ShowCommonToast(_openedPowerSaveToastModel);
        }));
    }

    
    private void OpneInterconnectPowerSaveModePopUp(string method, string param, long query_id)
    {
        var uiService = IocHelper.Services.GetService<INotifyToastUIService>();

        // Closes any current toast first, so "false" closes without showing, and any other value
        // replaces the toast. This runs on the caller's thread.
        if (_openInterconnectPowerSaveModePopUp != null)
        {
            // 避免重复弹
            uiService.CloseToast(_openInterconnectPowerSaveModePopUp);
            _openInterconnectPowerSaveModePopUp = null;
        }

        if (param == "false")
        {
            return;
        }

        _openInterconnectPowerSaveModePopUp = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
        _openInterconnectPowerSaveModePopUp.SetToastMain(ResourcesHelper.MainResources("InterconnectPowerSavingTitle"),
            ResourcesHelper.MainResources("InterconnectPowerSavingContent"), null);
        // Only the right-hand button is set. Its callback reads the field at click time, so it
        // acts on the toast currently stored there.
        _openInterconnectPowerSaveModePopUp.SetToastButton(null, ResourcesHelper.MainResources("OpenedPowerSavePopUp/know"),
            null,
            () => {
                // The checkbox state is persisted only when the user confirms with a check; an
                // unchecked confirm leaves InterconnectPowerSavingFlag untouched.
                if (_openInterconnectPowerSaveModePopUp.CheckboxChecked)
                {
                    LocalSettingsHelper.InterconnectPowerSavingFlag = 1;
                }
                uiService.CloseToast(_openInterconnectPowerSaveModePopUp);
                _openInterconnectPowerSaveModePopUp = null;
            });
        _openInterconnectPowerSaveModePopUp.SetToastCheckBox(ResourcesHelper.
            MainResources("InterconnectPowerSavingCheckbox"));
        _openInterconnectPowerSaveModePopUp.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
        uiService.ShowCommonToast(_openInterconnectPowerSaveModePopUp);
    }

    private void OpenStartupOptionPopUp(string method, string param, long query_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            // Unlike most handlers, an already visible startup toast is kept, not replaced. The
            // field is cleared only by its two buttons, so a toast dismissed some other way blocks
            // later calls.
            if (_openStartupOptionPopUp != null || param == "false")
            {
                return;
            }
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            _openStartupOptionPopUp = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);

            Action? ignoreCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[PopWindow] select ignore", "OpenStartupOptionPopUp");

                uiService.CloseToast(_openStartupOptionPopUp);
                _openStartupOptionPopUp = null;
            };

            // The manage button posts intent 23 before closing the toast; the ignore button only
            // closes it.
            Action? toManageCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[PopWindow] select toManage", "OpenStartupOptionPopUp");

                DriverPopUpWindowButtonCallback(23, query_id);
                uiService.CloseToast(_openStartupOptionPopUp);
                _openStartupOptionPopUp = null;
            };
            // The model assigned here is the one configured and shown, and it is what both
            // callbacks read at click time.
            _openStartupOptionPopUp = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
            _openStartupOptionPopUp.SetToastMain(ResourcesHelper.MainResources("StartOptionTitle"),
            ResourcesHelper.MainResources("StartOption/Text"), null);
            _openStartupOptionPopUp.SetToastButton(ResourcesHelper.MainResources("IgnoreButton/Text"),
            ResourcesHelper.MainResources("ToManageButton/Text"),
            ignoreCallback, toManageCallback);
            _openStartupOptionPopUp.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            _openStartupOptionPopUp.SetLeftToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kGrayBlackButton);
            uiService.ShowCommonToast(_openStartupOptionPopUp);
        }));
    }

    public void FinishRecord()
    {
        // Both checks can pass, and then the cancel request is sent before the clear and report
        // requests.
        if (VoiceprintRecordingViewModel.GetInstance().RecordCancelShow == true)
        {
            VoiceprintRecordingViewModel.GetInstance().SendRecordRequest("set_cancel_enroll");
        }

        // The report passes false to PostRegisterEnrollTrainDataToWeb after the training data is
        // cleared.
        if (VoiceprintRecordingViewModel.GetInstance().RecordFinishShow == true)
        {
            VoiceprintRecordingViewModel.GetInstance().SendRecordRequest("set_clear_enroll_train_data");
            // 页面销毁时，要上报一次，判断用户是否录制过数据，做统计
            VoiceprintRecordingViewModel.GetInstance().PostRegisterEnrollTrainDataToWeb(false);
        }
        // 恢复初始界面
        VoiceprintRecordingViewModel.GetInstance().RecordStartUpdateShow = true;
        // The view model flags are reset even when no request was sent, so the next opening starts
        // from the initial state.
        VoiceprintRecordingViewModel.GetInstance().RecordFinishShow = false;
        VoiceprintRecordingViewModel.GetInstance().RecordCancelShow = false;
    }

    public void CloseVoiceprintRecordingWindows()
    {
        DispatcherQueueHandler close = delegate
        {
            // A second call finds the field null and does nothing, so only the first close resets
            // the view model and the button.
            if (_voiceprintRecordingWindows != null)
            {
                _voiceprintRecordingWindows!.Close();
                _voiceprintRecordingWindows = null;
                // 重置弹窗状态
                VoiceprintRecordingViewModel.GetInstance().ShowType = RecordDialogType.None;
                // The global flag and the re-enabled NoiseReduction button are restored only when
                // a window was actually closed.
                GlobalHelper.IsVoiceprintRecordingPageShow = false;
                // 启用声纹识别按钮
                IocHelper.Services.GetService<IMainControlService>().SetFunctionButtonEnable(PcControlCenter.Helper.EnumDefinition.FunctionType.NoiseReduction, true);
            }
        };
        UIDispathHelper.TryEnqueue(close);
    }

    public void ResizeVoiceprintRecordingWindows(int width, int height)
    {
        LogHelper.Debug(LogConsts.AppTag, $"ResizeVoiceprintRecordingWindows--width:{width},height:{height}", "ResizeVoiceprintRecordingWindows");
        // The voiceprint window must already exist, because the field is dereferenced without a
        // check. ShowVoiceprintRecordingWindows assigns it before calling this.
        float scaleFactor = Win32Helper.GetWindowScaleFactor(_voiceprintRecordingWindows!);
        DisplayArea displayArea = DisplayArea.Primary;
        int screenWidth = displayArea.WorkArea.Width;
        int screenHeight = displayArea.WorkArea.Height;
        // Width and height are logical units. Example: 400×300 at scale 1.5 becomes 600×450, and a
        // 1920×1040 work area gives x = 660 and y = 295.
        int x = (int)((screenWidth - width * scaleFactor) / 2);
        int y = (int)((screenHeight - height * scaleFactor) / 2);
        _voiceprintRecordingWindows!.AppWindow.MoveAndResize(new Windows.Graphics.RectInt32(x, y, (int)(width * scaleFactor), (int)(height * scaleFactor)));
    }

    public void AppsListWindow(string resposne)
    {
        // Parsing happens on the calling thread before queueing, so a bad payload fails here and
        // no window is created.
        var data = WebViewService.GetDataFromResponse(resposne).ToString();
        var apps = JsonSerializer.Deserialize<List<MivoLia.ViewModels.AppModel>>(data);
        DispatcherQueueHandler appsListWindow = delegate
        {
            // If the window is already open, the newly parsed list is dropped and the existing
            // window is only activated.
            if (_appsListWindows != null)
            {
                _appsListWindows.Activate();
                return;
            }
            // create window
            _appsListWindows = new Window();
            Win32Helper.EnableWindowRoundCorner(_appsListWindows);
            AppWindow appWindow = _appsListWindows.AppWindow;
            _appsListWindows.Title = ResourcesHelper.MainResources("AppProductName");
            appWindow.SetIcon("Assets/NotifyIcon.ico");
            // Despite the name, this is the native window handle, and it is passed on to
            // AppsListPage.
            var winId = WindowNative.GetWindowHandle(_appsListWindows);
            if (appWindow != null && appWindow.Presenter is OverlappedPresenter presenter)
            {
                presenter.IsMaximizable = false;
                presenter.IsResizable = false;
                presenter.SetBorderAndTitleBar(false, false);
                //计算屏幕中心距离
                // 缩放倍率    
                float scaleFactor = Win32Helper.GetWindowScaleFactor(_appsListWindows);
                float width = 380 * scaleFactor;
                float height = 500 * scaleFactor;
                DisplayArea displayArea = DisplayArea.Primary;
                int screenWidth = displayArea.WorkArea.Width;
                int screenHeight = displayArea.WorkArea.Height;

                int x = (int)((screenWidth - width) / 2);
                int y = (int)((screenHeight - height) / 2);
                appWindow.MoveAndResize(new Windows.Graphics.RectInt32(x, y, (int)width, (int)height));
            }
            //windows content
            var page = new AppsListPage(apps, winId);
            // Clearing the field on Closed lets the next call create a new window after the user
            // closes this one.
            _appsListWindows.Closed += (object s, WindowEventArgs a) =>
            {
                _appsListWindows = null;
            };
            _appsListWindows.Content = page;
            _appsListWindows.Activate();
        };
        UIDispathHelper.TryEnqueue(appsListWindow);
    }

    public void CloseAppsListWindow()
    {
        DispatcherQueueHandler appListPage = delegate
        {
            // Queued and null-forgiving, so a window must exist when the delegate runs. Close also
            // raises Closed, whose handler nulls the field too.
            _appsListWindows!.Close();
            _appsListWindows = null;
        };
        UIDispathHelper.TryEnqueue(appListPage);
    }

    public void ShowAppStartFailedWindow()
    {
        DispatcherQueueHandler window_close = delegate
        {
            // Reactivated like the other windows. Only CloseAppStartFailedWindow clears the field,
            // since no Closed handler is attached.
            if (_appStartFailedWindow != null)
            {
                _appStartFailedWindow.Activate();
                return;
            }
            // create window
            _appStartFailedWindow = new Window();
            Win32Helper.EnableWindowRoundCorner(_appStartFailedWindow);
            AppWindow appWindow = _appStartFailedWindow!.AppWindow;
            _appStartFailedWindow.Title = ResourcesHelper.MainResources("AppProductName");
            appWindow.SetIcon("Assets/NotifyIcon.ico");
            if (appWindow != null && appWindow.Presenter is OverlappedPresenter presenter)
            {
                presenter.IsMaximizable = false;
                presenter.IsResizable = false;
                presenter.SetBorderAndTitleBar(false, false);
                // width  height
                float scaleFactor = Win32Helper.GetWindowScaleFactor(_appStartFailedWindow);
                // Logical size 380×165 scaled by the window's factor, then centered with the same
                // arithmetic as the exit prompt.
                float width = 380 * scaleFactor;
                float height = 165 * scaleFactor;
                //获取屏幕大小
                DisplayArea displayArea = DisplayArea.Primary;
                int screenWidth = displayArea.WorkArea.Width;
                int screenHeight = displayArea.WorkArea.Height;
                // 计算将窗口放置在屏幕中心所需的坐标
                int x = (int)((screenWidth - width) / 2);
                int y = (int)((screenHeight - height) / 2);
                // 设置窗口的位置和大小
                appWindow.MoveAndResize(new Windows.Graphics.RectInt32(x, y, (int)width, (int)height));
            }
            //windows content
            var page = new AppRunWarnPage();
            
            // After Activate, ForceActivateWindow is called with the handle cast to a 32-bit int
            // to bring the window to the foreground.
            _appStartFailedWindow.Content = page;
            _appStartFailedWindow.Activate();
            // 窗口置顶 防止其他窗口在上面
            NativeApiWrapper.WindowHelper.ForceActivateWindow(WindowNative.GetWindowHandle(_appStartFailedWindow).ToInt32());
        };
        UIDispathHelper.TryEnqueue(window_close);
    }

    public void CloseAppStartFailedWindow()
    {
        DispatcherQueueHandler window_close = delegate
        {
            // Queued on the dispatcher and null-forgiving, so the window must still exist when
            // this runs.
            _appStartFailedWindow!.Close();
            _appStartFailedWindow = null;
        };
        UIDispathHelper.TryEnqueue(window_close);
    }

    /// <summary>
    /// Same request building as OpenSpeedWorkLoadMode, but the caller chooses the mode. The values
    /// used here are 10 and 1 for the second first-power-save call, and 2 or 11 for that toast's
    /// buttons.
    /// </summary>
    private void OpenPowerSaveWorkLoadMode(int mode)
    {
        LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] OpenPowerSaveWorkLoadMode", "OpenPowerSaveWorkLoadMode");

        // Example: mode 11 serializes to {"mode":11} before the deserialize round trip.
        var dict = new Dictionary<string, object>
        {
            ["mode"] = mode
        };

        var jsonStr = JsonSerializer.Serialize(dict);
        PcManagerSharedLib.JsPcControlMessage message = new PcManagerSharedLib.JsPcControlMessage
        {
            Id = -1,
            Method = "set_workLoad_mode",
            Params = jsonStr
        };
        MivoLia.WebView.JsRequest jsRequest = new MivoLia.WebView.JsRequest();
        if (message.Params != null)
        {
            jsRequest.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(message.Params.ToString(), (JsonSerializerOptions)null);
        }

        jsRequest.Method = message.Method;
        MivoLia.WebView.JsMessage jsMessage = new WebView.JsMessage()
        {
            Id = message.Id,
            Request = jsRequest,
            Persistent = true
        };
        var webViewService = App.Current.Services.GetService<IWebViewService>();
        webViewService.SendRequest(jsMessage);
    }

    private void OpneRubbishGradientNotifyPopUp(string method, string param, long query_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] OpneRubbishGradientNotifyPopUp: {param}", "OpneRubbishGradientNotifyPopUp");

            var title = ResourcesHelper.MainResources("RubbishGradientNotify/title");
            var context = ResourcesHelper.MainResources("RubbishGradientNotify/context");
            var ignore = ResourcesHelper.MainResources("RubbishGradientNotify/ignore");
            var clean = ResourcesHelper.MainResources("RubbishGradientNotify/clean");
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            // The rubbish and disk-space toasts exclude each other: if either is visible, this
            // call returns without replacing it. The resource strings are still looked up first.
            if (_openRubbishGradientNotifyPopUp != null || _openDiskSpacePercentageNotifyPopUp != null)
            {
                // 避免重复弹
                return;
            }

            // Also registered as the close action, so dismissing the toast with its close control
            // closes it, clears the field and sends stop_space_cleaning_reminder.
            Action? ignoreCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[OpneRubbishGradientNotifyPopUp] select ignore or X", "OpneRubbishGradientNotifyPopUp");
                uiService.CloseToast(_openRubbishGradientNotifyPopUp);
                _openRubbishGradientNotifyPopUp = null;
                StopBackgroundScan("stop_space_cleaning_reminder");
            };

            // The clean button posts intent 21 and sends no stop request, unlike the disk-space
            // clean button.
            Action? cleanCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[OpneRubbishGradientNotifyPopUp] select clean", "OpneRubbishGradientNotifyPopUp");

                uiService.CloseToast(_openRubbishGradientNotifyPopUp);
                _openRubbishGradientNotifyPopUp = null;
                DriverPopUpWindowButtonCallback(21, query_id);
            };

            _openRubbishGradientNotifyPopUp = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
            _openRubbishGradientNotifyPopUp.SetToastMain(title, context);
            _openRubbishGradientNotifyPopUp.SetToastButton(ignore, clean, ignoreCallback, cleanCallback, null, false, false);
            _openRubbishGradientNotifyPopUp.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            _openRubbishGradientNotifyPopUp.SetLeftToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kGrayBlackButton);
            // The close action is the same delegate as the ignore button, so both dismissal paths
            // behave identically.
            _openRubbishGradientNotifyPopUp.SetToastCloseAction(ignoreCallback);
            uiService.ShowCommonToast(_openRubbishGradientNotifyPopUp);
        }));
    }

    private void OpneDiskSpacePercentageNotifyPopUp(string method, string param, long query_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] OpneDiskSpacePercentageNotifyPopUp: {param}", "OpneDiskSpacePercentageNotifyPopUp");

            // spacenum is required and read before the duplicate check, so a malformed param fails
            // even while a toast is already shown.
            var dataJson = WebViewService.GetDataFromResponse(param).GetProperty("spacenum");
            int spacenum = dataJson.GetInt32();
            LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] OpneDiskSpacePercentageNotifyPopUp: {spacenum}", "OpneDiskSpacePercentageNotifyPopUp");

            // string.Format inserts spacenum into the title resource. Example: spacenum 85
            // replaces {0} with 85.
            var title = string.Format(ResourcesHelper.MainResources("DiskSpacePercentageNotify/title"), spacenum);

            var context = ResourcesHelper.MainResources("DiskSpacePercentageNotify/context");
            var ignore = ResourcesHelper.MainResources("DiskSpacePercentageNotify/ignore");
            var clean = ResourcesHelper.MainResources("DiskSpacePercentageNotify/clean");
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            // The same mutual exclusion as the rubbish toast, checked in the opposite order.
            if (_openDiskSpacePercentageNotifyPopUp != null || _openRubbishGradientNotifyPopUp != null)
            {
                // 避免重复弹
                return;
            }

            LogHelper.Debug(LogConsts.AppTag, $"[PopWindow] OpneDiskSpacePercentageNotifyPopUp: once", "OpneDiskSpacePercentageNotifyPopUp");

            Action? ignoreCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[OpneDiskSpacePercentageNotifyPopUp] select ignore or X", "OpneDiskSpacePercentageNotifyPopUp");

                uiService.CloseToast(_openDiskSpacePercentageNotifyPopUp);
                _openDiskSpacePercentageNotifyPopUp = null;
                StopBackgroundScan("stop_insufficient_disk_space_reminder");
            };

            // Clean posts intent 21 and also sends stop_insufficient_disk_space_reminder, so both
            // buttons stop the reminder.
            Action? cleanCallback = () =>
            {
                LogHelper.Debug(LogConsts.AppTag, "[OpneDiskSpacePercentageNotifyPopUp] select clean", "OpneDiskSpacePercentageNotifyPopUp");


                uiService.CloseToast(_openDiskSpacePercentageNotifyPopUp);
                _openDiskSpacePercentageNotifyPopUp = null;
                DriverPopUpWindowButtonCallback(21, query_id);
                StopBackgroundScan("stop_insufficient_disk_space_reminder");
            };

            _openDiskSpacePercentageNotifyPopUp = uiService.GenerateToastModel(PcControlCenter.Helper.EnumDefinition.NotifyToastType.CommonNotifyType);
            _openDiskSpacePercentageNotifyPopUp.SetToastMain(title, context);
            _openDiskSpacePercentageNotifyPopUp.SetToastButton(ignore, clean, ignoreCallback, cleanCallback, null, false, false);
            _openDiskSpacePercentageNotifyPopUp.SetRightToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kBlueWhiteButton);
            _openDiskSpacePercentageNotifyPopUp.SetLeftToastButtonStyle(PcControlCenter.Helper.EnumDefinition.ToastButtonStyle.kGrayBlackButton);
            // Reuses ignoreCallback, so closing the toast also stops the reminder.
            _openDiskSpacePercentageNotifyPopUp.SetToastCloseAction(ignoreCallback);
            uiService.ShowCommonToast(_openDiskSpacePercentageNotifyPopUp);
        }));
    }

    /// <summary>
    /// Sends method with an empty parameter object through the same JsMessage path as the workload
    /// requests. It is used to stop the cleaning and disk-space reminders.
    /// </summary>
    private void StopBackgroundScan(string method)
    {
        LogHelper.Debug(LogConsts.AppTag, $"StopBackgroundScan: {method}", "StopBackgroundScan");

        // The empty dictionary serializes to {}, so the request carries an empty Params dictionary
        // rather than null.
        var dict = new Dictionary<string, object>
        {
        };

        var jsonStr = JsonSerializer.Serialize(dict);
        PcManagerSharedLib.JsPcControlMessage message = new PcManagerSharedLib.JsPcControlMessage
        {
            Id = -1,
            Method = method,
            Params = jsonStr
        };
        MivoLia.WebView.JsRequest jsRequest = new MivoLia.WebView.JsRequest();
        if (message.Params != null)
        {
            // Deserializing {} gives an empty dictionary, which is set as Params.
            jsRequest.Params = JsonSerializer.Deserialize<Dictionary<string, object>>(message.Params.ToString(), (JsonSerializerOptions)null);
        }

        jsRequest.Method = message.Method;
        MivoLia.WebView.JsMessage jsMessage = new WebView.JsMessage()
        {
            Id = message.Id,
            Request = jsRequest,
            Persistent = true
        };
        // Sent through the same App.Current service as the workload requests.
        var webViewService = App.Current.Services.GetService<IWebViewService>();
        webViewService.SendRequest(jsMessage);
    }

    private void CloseDiskSpacePercentageNotifyPopUp(string method, string param, long query_id)
    {
        UIDispathHelper.TryEnqueue(new DispatcherQueueHandler(() =>
        {
            var uiService = IocHelper.Services.GetService<INotifyToastUIService>();
            // Only the disk-space toast is closed, and the stop request is sent only if it was
            // visible; a rubbish toast is left alone.
            if (_openDiskSpacePercentageNotifyPopUp != null)
            {
                LogHelper.Debug(LogConsts.AppTag, "[CloseDiskSpacePercentageNotifyPopUp]", "CloseDiskSpacePercentageNotifyPopUp");
                uiService.CloseToast(_openDiskSpacePercentageNotifyPopUp);
                _openDiskSpacePercentageNotifyPopUp = null;
                StopBackgroundScan("stop_insufficient_disk_space_reminder");
            }
        }));
    }
}
