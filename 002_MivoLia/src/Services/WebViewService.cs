/*
 * Connects an embedded WebView2 page to native modules. Init configures the WebView, subscribes to
 * its events, and loads either a debug dev server or the local dist/index.html. It then creates
 * the native module controller and subscribes to its config events. Page messages become JsQuery
 * objects: requests are recorded in the callback manager under their method and id, then
 * serialized and passed to ModuleController.Execute, while cancels drop the id. Native replies
 * return through PostResponse and HandleJsResponse, which hand some methods to other services and
 * post the rest to the page as JsResponse messages on the UI thread. Icon resource requests are
 * answered from the config maps that OnConfigChangeEvent stores, and most instance members use
 * _coreWebView2, which only Init assigns.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Windows.AppNotifications;
using Microsoft.Web.WebView2.Core;
using NativeApiWrapper;
using PcControlCenter.Helper;
using PcManagerSharedLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.Json;
using SolleRa;
using SolleRa.event_track_wrapper;
using WinRT.Interop;
using Windows.Storage;
using System.Text.Json.Nodes;
using SvrCModuleClrWrapper;
using Microsoft.Extensions.DependencyInjection;
using MivoLia.WebView;
using MivoLia.Services.PcControlService;
using MivoLia.Services.Interfaces;
using System.Collections.Generic;

namespace MivoLia.Services
{
    internal class WebViewService : IWebViewService
    {
        /// <summary>
        /// Links page query ids to method names. HandleJsRequest adds entries, HandleJsCancel
        /// removes them by id, and HandleJsResponse looks them up by method when a native reply
        /// carries the default query id.
        /// </summary>
        private JsCallbackManager _jsCallbackManager = new JsCallbackManager();
        /// <summary>
        /// Init registers this wildcard pattern and Unint removes it. The removal only matches when
        /// both calls use the same pattern and context.
        /// </summary>
        private readonly string filterUrl = "mi*";
        readonly string _online_service_url = @"https://chat.support.example/page/index/v2?tag=cn&token=YOUR_CHAT_TOKEN&groupId=P0&closedshow=1";
        /// <summary>
        /// A query id of -1 marks a reply that belongs to no single request. HandleJsResponse sends
        /// such a reply to every id the callback manager holds for that method, and
        /// HandleScanDriverBusiness uses -1 for this reason.
        /// </summary>
        readonly long _defaultQueryId = -1;
        /// <summary>
        /// Both maps link an icon name to an executable path, and OnConfigChangeEvent replaces each
        /// one whole. Each stays null until its first config event, so an icon request that arrives
        /// earlier throws inside OnWebResourceRequested's try and is only logged.
        /// </summary>
        private Dictionary<string, string> _sysConfig;
        private Dictionary<string, string> _meetingConfig;
        private CoreWebView2 _coreWebView2;

        /// <summary>
        /// HandleCookiesEvent sets these from the login response and writes them into WebView
        /// cookies.
        /// </summary>
        private static string _serviceToken;
        private static string _cUserId;
        /// <summary>
        /// OnNavigationCompleted reads this flag. While it is true, every completed navigation
        /// posts the scan-driver intent.
        /// </summary>
        public static bool ScanDriver = false;

        public void Init(CoreWebView2 coreWebView2)
        {
            LogHelper.Debug(LogConsts.AppTag, "WebViewService, Enter Init.");

            _coreWebView2 = coreWebView2;

            // Turns off browser shortcuts, the status bar, swipe navigation and zoom, so the page
            // acts as application UI rather than as a browser tab.
            _coreWebView2.Settings.AreBrowserAcceleratorKeysEnabled = false;
            _coreWebView2.Settings.IsStatusBarEnabled = false;
            _coreWebView2.Settings.IsSwipeNavigationEnabled = false;
            _coreWebView2.Settings.IsPinchZoomEnabled = false;
            _coreWebView2.Settings.IsZoomControlEnabled = false;

            // js message
            _coreWebView2.WebMessageReceived += OnWebMessageReceived;

            // Cookie
            _coreWebView2.AddWebResourceRequestedFilter(filterUrl, CoreWebView2WebResourceContext.All);
            // Only requests whose URI matches filterUrl raise WebResourceRequested, so the icon
            // handling below never sees other requests.
            _coreWebView2.WebResourceRequested += OnWebResourceRequested;
            _coreWebView2.NewWindowRequested += OnNewWindowRequested;
            _coreWebView2.NavigationCompleted += OnNavigationCompleted;

            // Crash
            _coreWebView2.Environment.BrowserProcessExited += Environment_BrowserProcessExited;

            // Gives the folder of the running executable, which is the base of the local page
            // path.
            string url = Process.GetCurrentProcess().MainModule.FileName;
            url = Directory.GetParent(url).FullName;
            // In web debug mode the page comes from a dev server and dev tools and context menus
            // stay on. Otherwise both are turned off.
            if (PcControlCenter.Helper.LocalSettingsHelper.WebDebugMark == ButtonStatus.Open)
            {
                url = @"http://web-debug.example:3000";
                LogHelper.Debug(LogConsts.AppTag, "WebViewService, WebDebugMark path " + url);
            }
            else
            {
                _coreWebView2.Settings.AreDevToolsEnabled = false;
                _coreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                url = string.Format(@"file:///{0}" + "/dist/index.html", url);
                LogHelper.Debug(LogConsts.AppTag, "WebViewService, dist path " + url);
            }
            _coreWebView2.Navigate(url);

            // Creates the native module with the tracking manager. The config event subscription
            // follows, and that event is what fills _sysConfig and _meetingConfig.
            ModuleController.GetInstance().CreateSvrCModule(OneTrackWrapper.GetInstance().GetTrackManager());
            App.Current.Services.GetService<PcControlCenter.Services.UI.IxveLin.IApplicationSideActionService>()?.InitializeChargerStatus();

            // 监听webview和pipe的消息
            ModuleController.GetInstance().OnConfigChangeEvent += OnConfigChangeEvent;

            LogHelper.Debug(LogConsts.AppTag, "WebViewService, Leave Init.");

            // The OTA update check runs only after the privacy agreement has been accepted. The
            // started flag is set after CheckUpdate is called.
            if (PrivacyService.GetInstance().IsAgreeMiservicePrivacy())
            {
                OTAService.GetInstance().CheckUpdate();
                OTAService.GetInstance().IsStartCheckUpdate = true;
                LogHelper.Debug(LogConsts.AppTag, "OTA CheckUpdate _isStartCheckUpdate");
            }
        }

        /// <summary>
        /// Only logs the exit and tells a failed exit apart from other exit kinds. Nothing is
        /// restarted here.
        /// </summary>
        private void Environment_BrowserProcessExited(CoreWebView2Environment sender, CoreWebView2BrowserProcessExitedEventArgs args)
        {
            LogHelper.Debug(LogConsts.AppTag, "Environment_BrowserProcessExited");
            if (args.BrowserProcessExitKind == CoreWebView2BrowserProcessExitKind.Failed)
            {
                LogHelper.Debug(LogConsts.AppTag, "Webview 异常退出");
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, "Webview 正常退出");
            }
        }

        /// <summary>
        /// Undoes the event subscriptions and the resource filter that Init made. It dereferences
        /// _coreWebView2, so Init must have run first.
        /// </summary>
        public void Unint()
        {
            ModuleController.GetInstance().OnConfigChangeEvent-= OnConfigChangeEvent;
            _coreWebView2.WebMessageReceived-= OnWebMessageReceived;
            _coreWebView2.WebResourceRequested-= OnWebResourceRequested;
            _coreWebView2.NewWindowRequested -= OnNewWindowRequested;
            _coreWebView2.NavigationCompleted -= OnNavigationCompleted;
            _coreWebView2.RemoveWebResourceRequestedFilter(filterUrl, CoreWebView2WebResourceContext.All); ;
        }
        

        public void HandleJsQuery(JsQuery query)
        {
            // Modes other than Request and Cancel are ignored.
            switch (query.Mode)
            {
                case QueryMode.Request:
                    HandleJsRequest(query.Data);
                    break;
                case QueryMode.Cancel:
                    HandleJsCancel(query.Data);
                    break;
            }
        }

        /// <summary>
        /// Returns true when a special-case method handled the reply, or when a default-id reply
        /// reached at least one registered id. A reply posted straight to a specific query id still
        /// ends at return false, and so does any parse exception, which is only logged.
        /// </summary>
        public bool HandleJsResponse(string method, string response, long query_id, int error_code)
        {
            try
            {
                // The switch is an integer, and any non-zero value counts as enabled. Power save
                // mode is set to the opposite, so a switch of 1 calls
                // HandleSetPowerSaveMode(false).
                if (method == "enable_smart_share_blue_tooth")
                {
                    JsonElement responseJsonElement = GetDataFromResponse(response);
                    JsonElement jsonElement = responseJsonElement.GetProperty("smart_share_switch");
                    int smartShareSwitch = jsonElement.GetInt32();
                    LogHelper.Debug(LogConsts.AppTag, $"kEnableSmartShareBlueTooth, enable: {Convert.ToBoolean(smartShareSwitch)}");
                    _ = GlobalHelper.GetInstance().PcModel;

                    MiSmartShareWrapper.GetInstance().HandleSetPowerSaveMode(!Convert.ToBoolean(smartShareSwitch));
                    return true;
                }
                else if (method == "register_function_key_changed")
                {
                    // The reply goes to the id that JsSetCommon stored for function key
                    // registration, not to query_id.
                    JsResponse rsp = new JsResponse
                    {
                        Id = WebView.Setting.JsSetCommon.GetInstance().GetRegisterFunctionKeyQueryId(),
                        Status = 0,
                        Response = JsonSerializer.Deserialize<Object>(response)
                    };
                    PostJsResponse(rsp);
                    return true;
                }
                else if (query_id == ControlCenterMethodDefine.PcControlQueryId)
                {
                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: {method}, response: {PcManagerSharedLib.StringConverter.Utf8ToUtf16(response)}, id: {query_id}");

                    PcControlCenterService.GetInstance().HandleResponseToPcControlCenter(method, response, query_id, error_code);
                    return true;
                }
                else if (method == "register_ai_noise_canceling_mode_change")
                {
                    LogHelper.Debug(LogConsts.AppTag, $"MeetingAssistant, method: {method}, response: {PcManagerSharedLib.StringConverter.Utf8ToUtf16(response)}, id: {query_id}");

                    PcControlCenterService.GetInstance().HandleResponseToPcControlCenter(method, response, query_id, error_code);
                    return true;
                }
                else if (method == "scan_drivers")
                {
                    // For the three driver methods, only replies with data.is_auto set to true go
                    // to DriverService. A false value falls through to the generic posting below,
                    // and a missing is_auto throws and is logged.
                    JsonElement responseJsonElement = GetDataFromResponse(response);
                    JsonElement jsonElement = responseJsonElement.GetProperty("is_auto");
                    var isAuto = jsonElement.GetBoolean();
                    if (isAuto)
                    {
                        // 一键修复未检测异常的驱动，会走这个流程
                        DriverService.GetInstance().HandleDriverServiceResponse(method, response, query_id, error_code);
                        return true;
                    }
                }
                else if (method == "get_drivers_detail")
                {
                    JsonElement responseJsonElement = GetDataFromResponse(response);
                    JsonElement jsonElement = responseJsonElement.GetProperty("is_auto");
                    var isAuto = jsonElement.GetBoolean();
                    if (isAuto)
                    {
                        DriverService.GetInstance().HandleDriverServiceResponse(method, response, query_id, error_code);
                        return true;
                    }
                }
                else if (method == "repair_driver")
                {
                    JsonElement responseJsonElement = GetDataFromResponse(response);
                    JsonElement jsonElement = responseJsonElement.GetProperty("is_auto");
                    var isAuto = jsonElement.GetBoolean();
                    if (isAuto)
                    {
                        DriverService.GetInstance().HandleDriverServiceResponse(method, response, query_id, error_code);
                        return true;
                    }
                }

                LogHelper.Debug(LogConsts.AppTag, $"HandleJsResponse, method: {method}, response: {PcManagerSharedLib.StringConverter.Utf8ToUtf16(response)}, id: {query_id}");

                // Sends one reply to every id the callback manager returns for the method. If ids
                // 5 and 9 come back, two JsResponse messages are posted with Id 5 and Id 9, each
                // with its own deserialized copy of the response. Status is 0 whatever error_code
                // holds.
                if (query_id == _defaultQueryId)
                {
                    _jsCallbackManager.GetId(method, out long[] ids);
                    // A method with no registered ids produces no message and returns false.
                    if (ids == null)
                    {
                        return false;
                    }

                    foreach (var id in ids)
                    {
                        var rsp = new JsResponse
                        {
                            Id = id,
                            Status = 0,
                            Response = JsonSerializer.Deserialize<Object>(response)
                        };
                        PostJsResponse(rsp);
                    }

                    return true;
                }
                else
                {
                    var rsp = new JsResponse
                    {
                        Id = query_id,
                        Status = 0,
                        Response = JsonSerializer.Deserialize<Object>(response),
                    };
                    PostJsResponse(rsp);
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag, "HandleJsResponse:" + e.Message + e.StackTrace);
            }

            return false;

        }

        /// <summary>
        /// The serviceToken cookie is scoped to one host. The cUserId cookie uses a domain with a
        /// leading dot, so it also goes to subdomains. Deletion uses the same names and domains,
        /// and any other method is ignored.
        /// </summary>
        public void HandleCookiesEvent(string method, string response)
        {
            if (method == "set_login_cookies")
            {
                var cookieRsp = JsonSerializer.Deserialize<JsCookieResponse>(response);
                _cUserId = cookieRsp.CUserId;
                _serviceToken = cookieRsp.ServiceToken;

                CoreWebView2CookieManager cookie_manager = _coreWebView2.CookieManager;
                CoreWebView2Cookie cookie1 = cookie_manager.CreateCookie("serviceToken", _serviceToken, "chat.support.example", "/");
                cookie_manager.AddOrUpdateCookie(cookie1);
                CoreWebView2Cookie cookie2 = cookie_manager.CreateCookie("cUserId", _cUserId, ".support.example", "/");
                cookie_manager.AddOrUpdateCookie(cookie2);
            }
            else if (method == "delete_login_cookies")
            {
                _coreWebView2.CookieManager.DeleteCookies("serviceToken", "chat.support.example");
                _coreWebView2.CookieManager.DeleteCookies("cUserId", ".support.example");
            }
        }

        /* 供给独立work，兼顾传输格式 */
        public void SendRequest(JsMessage msg)
        {
            // Goes through the same path as page requests, including registration in the callback
            // manager and the internal-request shortcut.
            HandleJsRequest(msg);
        }

        /// <summary>
        /// Static entry point for native callbacks. It does nothing once the app has signalled
        /// exit, resolves the registered IWebViewService rather than using a particular instance,
        /// and always passes error code 0. Any exception is logged, not rethrown.
        /// </summary>
        public static void PostResponse(string method, string response, long query_id = 0)
        {
            try
            {
                if (App.Current.ExitSignal)
                {
                    return;
                }
                var _webviewService = App.Current.Services.GetService<IWebViewService>();
                _webviewService?.HandleJsResponse(method, response, query_id, 0);
            }
            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag, MethodBase.GetCurrentMethod().Name + ", exeption: " + e.Message);
            }
        }

        /// <summary>
        /// Returns the "data" property of a response object after parsing it again as a separate
        /// document. For {"code":0,"data":{"is_auto":true}} it returns {"is_auto":true}. Invalid
        /// JSON or a missing data property throws.
        /// </summary>
        public static JsonElement GetDataFromResponse(string response)
        {
            JsonElement root = JsonDocument.Parse(response).RootElement;
            JsonElement rootElementData = root.GetProperty("data");
            string DataStr = JsonSerializer.Serialize(rootElementData);

            return JsonDocument.Parse(DataStr).RootElement;
        }

        /// <summary>
        /// Builds a response shaped like native replies, with code, data and message, and places
        /// intent 3 in data.
        /// </summary>
        public static void HandleScanDriverBusiness()
        {
            JsonObject jsonObject = new()
            {
                ["intent"] = 3,
                ["msg"] = "",
            };

            JsResponseContext jsResponseContext = new()
            {
                Code = 0,
                Data = jsonObject,
                Message = "",
            };
            string response = JsonSerializer.Serialize(jsResponseContext);

            // Posted on the UI thread with query id -1, so HandleJsResponse sends it to every id
            // registered for register_intent.
            UIDispathHelper.TryEnqueue(
                () =>
                {
                    WebViewService.PostResponse(method: "register_intent", response: response, query_id: -1);
                });

        }

        void OnRasterizationScaleChanged(CoreWebView2Controller sender, object args)
        {
            // Passes the startup window's native handle to EnsureChromeWidgetShow.
            var hwnd = WindowNative.GetWindowHandle(App.Current.StartupWindow);
            NativeApiWrapper.WindowHelper.EnsureChromeWidgetShow(hwnd.ToInt64());
        }

        void OnNewWindowRequested(CoreWebView2 sender, CoreWebView2NewWindowRequestedEventArgs args)
        {
            // Setting Handled stops WebView from opening its own window. Only absolute http or
            // https URIs go to the system shell handler, and other schemes are logged and dropped.
            args.Handled = true;
            if (!Uri.TryCreate(args.Uri, UriKind.Absolute, out Uri target) ||
                (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps))
            {
                LogHelper.Error(LogConsts.AppTag, "OnNewWindowRequested, unsupported uri scheme.");
                return;
            }

            Process.Start(new ProcessStartInfo
            {
                FileName = target.AbsoluteUri,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Any mode other than these two is ignored. The casts throw InvalidCastException if the
        /// controller passes an IDictionary that is not a Dictionary.
        /// </summary>
        private void OnConfigChangeEvent(ConfigMode mode, System.Collections.Generic.IDictionary<string, string> config)
        {
            if (mode == ConfigMode.kConfigSystemAccelerate)
            {
                _sysConfig = (Dictionary<string, string>)config;
            }
            else if (mode == ConfigMode.kConfigMeetingAssistant)
            {
                _meetingConfig = (Dictionary<string, string>)config;
            }
        }

        private void HandleJsRequest(JsMessage msg)
        {
            // Persistent is nullable, so a message without it, or without a Request, is logged and
            // dropped before anything is registered.
            if (msg.Request == null || msg.Persistent == null)
            {
                LogHelper.Error(LogConsts.AppTag, $"HandleJsRequest, method is null Or persistent is null , id: {msg.Id}");
                return;
            }

            LogHelper.Debug(LogConsts.AppTag, $"HandleJsRequest, method: {msg.Request.Method}, persistent: {(bool)msg.Persistent}, id: {msg.Id}");

            string json;
            // 特殊功能，POC界面的intent会走这里
            if (JsRequestHandler.HandleInternalRequest(msg))
            {
                return;
            }

            // The id is registered before Execute, so a reply for this method can be matched to
            // it.
            _jsCallbackManager.Add(msg.Request.Method, msg.Id, (bool)msg.Persistent);

            json = JsonSerializer.Serialize(msg.Request);
            ModuleController.GetInstance().Execute(json, msg.Id);
        }

        private void HandleJsCancel(JsMessage msg)
        {
            // Removal goes by id alone. The method name is not needed.
            _jsCallbackManager.RemoveId(msg.Id);
        }

        private void OnWebMessageReceived(CoreWebView2 sender, CoreWebView2WebMessageReceivedEventArgs args)
        {
            // WebMessageAsJson holds the posted message as JSON text. Property names are matched
            // without regard to case when it is turned into a JsQuery.
            var jsStr = args.WebMessageAsJson;
            if (jsStr == null)
            {
                return;
            }

            var jsonOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = true
            };
            var query = JsonSerializer.Deserialize<JsQuery>(jsStr, jsonOptions);
            var _webviewService = App.Current.Services.GetService<IWebViewService>();
            _webviewService?.HandleJsQuery(query);
        }

        /// <summary>
        /// An async void handler. Only the rubbish_cleanup branch awaits, so only that branch takes
        /// a deferral. The other branches set the response before the handler returns. When an icon
        /// name is not in the map, no response is set and the request goes ahead as usual.
        /// </summary>
        async void OnWebResourceRequested(CoreWebView2 sender, CoreWebView2WebResourceRequestedEventArgs args)
        {
            // Completed on every way out, a missing file included, so no request hangs.
            Windows.Foundation.Deferral deferral = null;
            try
            {
                string uri = args.Request.Uri;
                // 如果请求的 URI 中包含 "icons"
                if (uri.Contains("/system_accelerate/icons/"))
                {
                    // The key is the last URI segment, so ".../system_accelerate/icons/foo.exe"
                    // looks up "foo.exe".
                    string iconName = uri.Substring(uri.LastIndexOf("/") + 1);
                    if (_sysConfig.TryGetValue(iconName, out string exePng))
                    {
                        GetExeIconAndSendResourceResponse(args, exePng);
                    }
                }
                else if (uri.Contains("/rubbish_cleanup/icons/"))
                {
                    deferral = args.GetDeferral();
                    string url = uri.Substring(uri.LastIndexOf("/") + 1);
                    // The file is read from a rubbish_cleanup folder next to the entry assembly
                    // and named after the last URI segment. A missing file throws, and the
                    // exception is logged while finally still completes the deferral.
                    var file = await StorageFile.GetFileFromPathAsync(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) +　"\\rubbish_cleanup\\"　+　url);
                    var stream = await file.OpenReadAsync();
                    var contentType = "Content-Type: image/jpeg";
                    args.Response = _coreWebView2.Environment.CreateWebResourceResponse(stream, 200, "OK", contentType);
                }
                else if (uri.Contains("/meeting/icons/"))
                {
                    string iconName = uri.Substring(uri.LastIndexOf("/") + 1);
                    if (_meetingConfig.TryGetValue(iconName, out string exePng))
                    {
                        GetExeIconAndSendResourceResponse(args, exePng);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag, MethodBase.GetCurrentMethod().Name + ", exeption: " + e.Message);

            }
            finally
            {
                deferral?.Complete();
            }
        }

        /// <summary>
        /// Extracts the icon associated with the executable path and serves it as PNG bytes, the
        /// stream rewound after Save so that the response carries them.
        /// </summary>
        private void GetExeIconAndSendResourceResponse(CoreWebView2WebResourceRequestedEventArgs args, string png)
        {
            // The path comes from a config map value. Any failure here propagates to
            // OnWebResourceRequested's catch.
            System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(png);
            var stream = new MemoryStream();
            icon.ToBitmap().Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;
            // CreateWebResourceResponse takes headers as "Name: value" lines in a single string.
            var contentType = "Content-Type: image/jpeg";

            args.Response = _coreWebView2.Environment.CreateWebResourceResponse(stream.AsRandomAccessStream(), 200, "OK", contentType);
            args.GetDeferral().Complete();
        }

        private void PostJsResponse(JsResponse rsp)
        {
            try
            {
                // The try covers only the enqueue. Serialization and posting run later on the UI
                // thread, outside this catch.
                UIDispathHelper.TryEnqueue(
                    () =>
                    {
                        string responseJson = JsonSerializer.Serialize(rsp);
                        _coreWebView2.PostWebMessageAsJson(responseJson);
                    });
            }
            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag, "PostJsResponse:" + e.Message + e.StackTrace+e.HResult);
            }
        }

        /// <summary>
        /// Runs after every completed navigation, reloads included. It hides the splash, posts the
        /// scan intent if ScanDriver is set, and starts feedback handling.
        /// </summary>
        private void OnNavigationCompleted(CoreWebView2 sender, CoreWebView2NavigationCompletedEventArgs args)
        {
            LogHelper.Info(LogConsts.AppTag, "[Test StartApp End]");
            App.Current.StartupWindow.HideSplash();

            if (ScanDriver)
            {
                HandleScanDriverBusiness();
            }

            App.Current.Services.GetService<ICmmWrapperUIService>().HandleFeedback();
        }

        public void Reload()
        {
            LogHelper.Info(LogConsts.AppTag, "WebViewService Reload.");
            // Does nothing if Init has not set _coreWebView2.
            _coreWebView2?.Reload();
        }
    }
}
