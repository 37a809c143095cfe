/*
 * Hosts the main WebView2 view and links it to the native module's callbacks. When the page loads,
 * it sets the WebView2 environment variables and, if privacy is agreed, initialises services and
 * the WebView. It then subscribes to the module's events, and each event is queued onto the page's
 * dispatcher and handed to the web view service or the pop-up window. A browser-process crash
 * re-runs the WebView initialisation, while other process failures reload the page. Unloading
 * removes the subscriptions and the injected script and releases the web view service.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.Web.WebView2.Core;
using PcManagerSharedLib;
using System;
using System.Reflection;
using System.Threading.Tasks;
using PcControlCenter;
using MivoLia.Services;
using MivoLia.PopWindows;
using PcControlCenter.Services.UI;
using Microsoft.UI.Xaml.Navigation;
using Windows.Storage.Pickers;
using MivoLia.Helper;
using SvrCModuleClrWrapper;
using SolleRa;
using MivoLia.Services.Interfaces;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Services.UI.MainView.Interfaces;
using SolleRa.event_track_wrapper;
using System.Text.Encodings.Web;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using PcControlCenter.Helper;
using Windows.Graphics;

namespace MivoLia.Pages
{
    public sealed partial class WebContainerPage : Page
    {
        /// <summary>
        /// Shared module instance. Its four events are subscribed in OnPageLoaded and removed in
        /// OnPageUnloaded.
        /// </summary>
        private SvrCModuleClrWrapper.ModuleController _module;

        /// <summary>
        /// Guards against registering the modifier-click script twice; cleared when the browser
        /// process, and the script with it, is lost.
        /// </summary>
        private bool _scriptAdded = false;

        /// <summary>
        /// Id returned when the click script was added; OnPageUnloaded needs it to remove that
        /// script.
        /// </summary>
        private string _scriptId;

        public WebContainerPage()
        {
            this.InitializeComponent();
            _module = ModuleController.GetInstance();
        }

        /// <summary>
        /// 初始化WebView
        /// </summary>
        /// <returns></returns>
        public async Task InitWebViewAsync()
        {
            // This call creates the browser environment, so the environment variables set in
            // OnPageLoaded must already be in place by now.
            await WebView2Container.EnsureCoreWebView2Async();
            if (WebView2Container.CoreWebView2 == null)
            {
                LogHelper.Warn(LogConsts.AppTag, "EnsureCoreWebView2Async failed retry.");
                await WebView2Container.EnsureCoreWebView2Async();
            }
            if (!_scriptAdded && WebView2Container.CoreWebView2 != null)
            {
                // Runs in the capture phase of every document. A left click with Ctrl, Shift, Alt
                // or Meta held is cancelled before the page sees it. It is replaced by a click at
                // the same coordinates with no modifier keys, dispatched on the nearest link,
                // button, input or area, or on the target itself. The replacement carries no
                // modifiers, so it does not re-enter this branch. Content-editable and disabled
                // targets are left alone.
                string csript = @"
                                    (function() {
                                        document.addEventListener('click', function(e) {
                                            if ((e.ctrlKey || e.shiftKey || e.altKey || e.metaKey) && e.button === 0) {
                                                // Avoid interfering with disabled/readonly or editable content
                                                var t = e.target.closest('a,button,input,area,[role*=button]') || e.target;
                                                if (!t || t.isContentEditable || t.disabled === true) return;

                                                e.preventDefault();
                                                e.stopImmediatePropagation();

                                                var clean = new MouseEvent('click', {
                                                    bubbles: true,
                                                    cancelable: true,
                                                    view: window,
                                                    button: 0,
                                                    buttons: 1,
                                                    clientX: e.clientX,
                                                    clientY: e.clientY,
                                                    screenX: e.screenX,
                                                    screenY: e.screenY
                                                });
                                                t.dispatchEvent(clean);
                                            }
                                        }, true);
                                    })();
                                ";
                // Scripts added this way run in each new document, so this one applies from the
                // next navigation onward, not to a page already loaded.
                _scriptId = await WebView2Container.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync(csript);
                _scriptAdded = true;
            }

            // Re-init after a crash runs this again: the handler is taken off first so that it
            // is subscribed once.
            WebView2Container.CoreWebView2.ProcessFailed -= CoreWebView2_ProcessFailed;
            WebView2Container.CoreWebView2.ProcessFailed += CoreWebView2_ProcessFailed;

            // Each call hands the current CoreWebView2 to the service, so after a browser-process
            // re-init it is given the new instance.
            Services.Interfaces.IWebViewService webViewService = App.Current.Services.GetService<Services.Interfaces.IWebViewService>();
            webViewService.Init(WebView2Container.CoreWebView2);
            
        }

        /// <summary>
        /// This is an async void handler, so its body sits in try/catch. An exception escaping it
        /// would reach the synchronization context, not a caller.
        /// </summary>
        private async void CoreWebView2_ProcessFailed(CoreWebView2 sender, CoreWebView2ProcessFailedEventArgs args)
        {
            // The mapped text is only used in the log line below; recovery switches on the kind
            // itself.
            string error = args.ProcessFailedKind switch
            {
                CoreWebView2ProcessFailedKind.BrowserProcessExited => "浏览器进程退出",
                CoreWebView2ProcessFailedKind.RenderProcessExited => "渲染进程退出",
                CoreWebView2ProcessFailedKind.RenderProcessUnresponsive => "渲染进程无响应",
                CoreWebView2ProcessFailedKind.FrameRenderProcessExited => "渲染进程意外退出",
                CoreWebView2ProcessFailedKind.UtilityProcessExited => "实用程序意外退出",
                _ => $"其他进程意外退出:{args.ProcessFailedKind}"
            };

            LogHelper.Debug(LogConsts.AppTag, $"_coreWebView2_ProcessFailed,进程失败类型：{error},失败原因：{args.Reason}, ExitCode:{args.ExitCode}");
            try
            {
                switch (args.ProcessFailedKind)
                {
                    case CoreWebView2ProcessFailedKind.BrowserProcessExited:
                        LogHelper.Debug(LogConsts.AppTag, "BrowserProcessExited, Reinit WebView2.");
                        
                        // init接口内部实现决定了调用init时 webview2实例比为空，需要将WebView2Container.Source设置为null
                        WebView2Container.Source = null;
                        // The script went with the browser process: it is added again on re-init.
                        _scriptAdded = false;
                        _scriptId = null;
                        // Awaiting re-init here means the script, the ProcessFailed subscription
                        // and the service all move to the fresh CoreWebView2.
                        await InitWebViewAsync();
                        break;
                    // After a render process failure the CoreWebView2 object survives, so
                    // reloading the current page is enough. The default case does the same for
                    // every other kind.
                    case CoreWebView2ProcessFailedKind.RenderProcessUnresponsive:
                    case CoreWebView2ProcessFailedKind.RenderProcessExited:
                        if(WebView2Container.CoreWebView2 != null)
                        {
                            WebView2Container.CoreWebView2.Reload();
                        }
                        break;
                    default:
                        if (WebView2Container.CoreWebView2 != null)
                        {
                            WebView2Container.CoreWebView2.Reload();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogConsts.AppTag, $"WebView2恢复失败: {ex}");
            }
        }


        private async void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            LogHelper.Info(LogConsts.AppTag, $"Enter OnPageLoaded");

            await Task.Delay(20);

            // WebView2 reads these variables when its environment is created, so they must be set
            // before InitWebViewAsync below. The first enables extra browser features, and the
            // second puts the user data under LocalApplicationData\MI\ followed by the app name.
            var features_msEdgeDevToolsWdpRemoteDebugging = "--enable-features=\"msEdgeDevToolsWdpRemoteDebugging, msWebView2EnableDraggableRegions\"";
            Environment.SetEnvironmentVariable("WEBVIEW2_ADDITIONAL_BROWSER_ARGUMENTS", features_msEdgeDevToolsWdpRemoteDebugging);
            string user_data_folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\MI\\" + AppConsts.AppName;
            Environment.SetEnvironmentVariable("WEBVIEW2_USER_DATA_FOLDER", user_data_folder);

            // Without privacy consent none of the services, tracking or the WebView are
            // initialised, and only the startup window is shown. With consent the steps below run
            // in this order.
            bool ret = PrivacyService.GetInstance().IsAgreePrivacy();
            if (ret)
            {
                //让主页显示必须在开机自启事件之前调用，因为开机自启事件的命令会影响主页显示逻辑
                LogHelper.Debug(LogConsts.AppTag, "OnPageLoaded, Before InitSmartShare.");
                PcControlCenter.PcControlCenter.InitSmartShare(GlobalHelper.InitSmartShareJoinedString);
                LogHelper.Debug(LogConsts.AppTag, "OnPageLoaded, After InitSmartShare.");
                PluginService.GetInstance().InitPlugins();

                SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().SetEnableTrack(true);
                LogHelper.Debug(LogConsts.AppTag, "OnPageLoaded, After SetEnableTrack.");

                SolleRa.event_track_wrapper.TrackEventPropertiesWrapper properties = new SolleRa.event_track_wrapper.TrackEventPropertiesWrapper();
                properties.AddProperty("tip", "1262.0.0.0.29693");
                SolleRa.event_track_wrapper.OneTrackWrapper.GetInstance().TrackEvent("start_process", properties);
                LogHelper.Debug(LogConsts.AppTag, "OnPageLoaded, After TrackEvent(start_process)");

                // This is awaited, so command-line processing and the clipboard guide start only
                // after the WebView and the web view service are initialised.
                await InitWebViewAsync();
                MainHelper.GetInstance().ProcessCommandLineAfterStartup();
                var cilpboardSyncService = PcControlCenter.Helper.IocHelper.Services.GetService<IClipboardSyncService>();
                cilpboardSyncService.ShowPcClipboardGuid();
            }
            else
            {
                // ret is always false in this branch, so the window is shown with both flags
                // false.
                App.Current.StartupWindow.ShowActivated(false, ret);
            }

            // These subscriptions are made whether or not privacy was agreed, so module callbacks
            // are handled in both cases.
            _module.OnSuccessEvent += OnSuccessEvent;
            _module.OnCookiesEvent += OnCookiesEvent;
            _module.OnFailureEvent += OnFailureEvent;
            _module.OnPopUpWindowsEvent += OnPopUpWindowsEvent;

            // 修复首次开机弹窗后点击主页打开的的主窗口崩溃的DirectX异常问题
            // 解决方法：在page窗口加载完成后resize一次窗口
            LogHelper.Debug(LogConsts.AppTag, "OnPageLoaded, ResizeWindow");
            // Grows the width by one pixel, then after 10 ms shrinks it back, so the final size
            // equals the starting one, e.g. 1200 to 1201 to 1200.
            var winSize = App.Current.StartupWindow.AppWindow.Size;
            winSize.Width++;
            App.Current.StartupWindow.AppWindow.Resize(winSize);
            await Task.Delay(10);
            winSize.Width--;
            App.Current.StartupWindow.AppWindow.Resize(winSize);
        }

        //FE执行Js代码成功返回
        private void OnSuccessEvent(string method, string response, long query_id)
        {
            // The handling is queued onto the page's dispatcher queue, so the web view service
            // runs on the UI thread whatever thread raised the event. If the queue no longer
            // accepts work, TryEnqueue returns false and the response is not handled.
            DispatcherQueue.TryEnqueue(() =>
            {
                try
                {
                    Services.Interfaces.IWebViewService webViewService = App.Current.Services.GetService<Services.Interfaces.IWebViewService>();
                    // If no service is registered nothing happens. A failure is only logged and
                    // never rethrown.
                    webViewService?.HandleJsResponse(method, response, (long)query_id);
                }
                catch (Exception e)
                {
                    LogHelper.Error(LogConsts.AppTag, MethodBase.GetCurrentMethod().Name + ", exeption: " + e.Message);
                }
            });
        }

        //FE执行Js代码失败返回
        private void OnFailureEvent(string method, int error_code, string error_msg, long query_id)
        {
            DispatcherQueue.TryEnqueue(() =>
            {
                try
                {
                    Services.Interfaces.IWebViewService webViewService = App.Current.Services.GetService<Services.Interfaces.IWebViewService>();
                    // Failures go through the same handler as successes, with the error message in
                    // place of the response and the error code as an extra argument.
                    webViewService?.HandleJsResponse(method, error_msg, query_id, error_code);
                }
                catch (Exception e)
                {
                    LogHelper.Error(LogConsts.AppTag, MethodBase.GetCurrentMethod().Name + ", exeption: " + e.Message);
                }
            });
        }

        private void OnCookiesEvent(string method, string response)
        {
            DispatcherQueue.TryEnqueue(() =>
            {
                try
                {
                    Services.Interfaces.IWebViewService webViewService = App.Current.Services.GetService<Services.Interfaces.IWebViewService>();
                    webViewService.HandleCookiesEvent(method, response);
                }
                catch (Exception e)
                {
                    LogHelper.Error(LogConsts.AppTag, MethodBase.GetCurrentMethod().Name + ", exeption: " + e.Message);
                }
            });
        }

        private void OnPopUpWindowsEvent(string method, string response, long query_id)
        {
            DispatcherQueue.TryEnqueue(() =>
            {
                try
                {
                    // 尝试弹窗
                    PopWindow.GetInstance().HandlePopWindowBusiness(method, response, (long)query_id);
                    // 日志记录
                    string response_utf16 = StringConverter.Utf8ToUtf16(response);
                    // The length is measured after UTF-16 conversion and capped at 500 characters
                    // plus "...". For example, a 1,200-character response logs its first 500
                    // characters followed by "...", while shorter ones are logged whole.
                    string responseSubstring = response_utf16.Length > 500 ? response_utf16.Substring(0, 500) + "..." : response_utf16;
                    string log_msg = $"PopWindowBusiness, method: {method}, response: {responseSubstring}, id: {query_id}";
                    LogHelper.Debug(LogConsts.AppTag, log_msg);
                }
                catch (Exception e)
                {
                    LogHelper.Error(LogConsts.AppTag, MethodBase.GetCurrentMethod().Name + ", exeption: " + e.Message);
                }
            });
        }

        private void OnPageUnloaded(object sender, RoutedEventArgs e)
        {
            // Handlers are detached first, so module callbacks stop queuing new work for a page
            // that is going away.
            _module.OnSuccessEvent -= OnSuccessEvent;
            _module.OnCookiesEvent -= OnCookiesEvent;
            _module.OnFailureEvent -= OnFailureEvent;
            _module.OnPopUpWindowsEvent -= OnPopUpWindowsEvent;
            // The script is removed only while the CoreWebView2 still exists; otherwise the id and
            // flag stay as they are.
            if (_scriptId != null && _scriptAdded)
            {
                var coreWebView2 = WebView2Container.CoreWebView2;
                if (coreWebView2 != null)
                {
                    coreWebView2.RemoveScriptToExecuteOnDocumentCreated(_scriptId);
                    _scriptId = null;
                    _scriptAdded = false;
                }
            }

            IWebViewService webViewService = App.Current.Services.GetService<IWebViewService>();
            // The service's own cleanup runs last, after the module callbacks and the script are
            // gone.
            webViewService?.Unint();
        }
    }
}
