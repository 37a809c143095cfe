/*
 * Hosts the application's web front end in a WebView2 control and connects it to native code. Init
 * configures the control, subscribes the handlers, registers a request filter and navigates either
 * to a debug server or to the bundled dist/index.html beside the executable; Unint removes the
 * handlers and the filter. Messages posted by the page go to a WebMsgRouter, and messages to the
 * page are marshalled onto the UI dispatcher. Intercepted requests whose URI contains one of the
 * /search/... path segments are answered locally with icons, video preview frames, file bytes,
 * audio durations or thumbnails.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.Storage.Streams;
using ZalteVel.Helper;
using ZalteVel.JSNativeInterop;
using ZalteVel.Services.UI.Interface;
using MidaNor;
using ZalteVelSharedLib;
using static ZalteVel.Helper.LocalSettingsHelper;

namespace ZalteVel.Services.UI.Instance
{
    internal class WebViewService : IWebViewService
    {
        /// <summary>
        /// Creates and initialises the message router before subscribing WebMessageReceived, so the
        /// first message from the page already has a router. The order matters elsewhere too: the
        /// handlers and the resource filter must be in place before Navigate, or early requests
        /// from the page would reach the network unanswered.
        /// </summary>
        public void Init(CoreWebView2 coreWebView2)
        {
            LogHelper.Info(LogConsts.AppTag, "WebViewService, Enter Init.");
            web_msg_router_ = new WebMsgRouter();
            web_msg_router_.Init();

            core_webview2_ = coreWebView2;

            // Turns off browser shortcuts, the status bar, swipe navigation and zooming so the
            // page behaves like a fixed application surface rather than a browser tab.
            core_webview2_.Settings.AreBrowserAcceleratorKeysEnabled = false;
            core_webview2_.Settings.IsStatusBarEnabled = false;
            core_webview2_.Settings.IsSwipeNavigationEnabled = false;
            core_webview2_.Settings.IsPinchZoomEnabled = false;
            core_webview2_.Settings.IsZoomControlEnabled = false;

            core_webview2_.WebMessageReceived += OnWebMessageReceived;
            // The wildcard pattern makes every URI that begins with http, across all resource
            // contexts, raise WebResourceRequested. OnWebResourceRequested then answers only the
            // URIs containing one of the /search/... segments.
            core_webview2_.AddWebResourceRequestedFilter(filter_url_, CoreWebView2WebResourceContext.All);
            core_webview2_.WebResourceRequested += OnWebResourceRequested;
            core_webview2_.NewWindowRequested += OnNewWindowRequested;
            core_webview2_.NavigationStarting += OnNavigationStarting;
            core_webview2_.NavigationCompleted += OnNavigationCompleted;

            // The main module's file name is the full path of the executable, and its parent
            // directory is the install folder that holds dist.
            string appFolder = Process.GetCurrentProcess().MainModule?.FileName;
            appFolder = Directory.GetParent(appFolder).FullName;

            // Debug模式从网页路径读取，否则从编译路径读取
            if (WebDebugMark == DebugSwitchState.On)
            {
                appFolder = "http://aisearch.example:9988";
                LogHelper.Debug(LogConsts.AppTag, "WebViewService, WebDebugMark path " + appFolder);
            }
            else
            {
                // Dev tools and the default context menus are disabled only in this branch, so in
                // debug mode they keep their defaults for inspecting the page.
                core_webview2_.Settings.AreDevToolsEnabled = false;
                core_webview2_.Settings.AreDefaultContextMenusEnabled = false;
                appFolder = string.Format(@"file:///" + appFolder + @"/dist/index.html");
                LogHelper.Info(LogConsts.AppTag, "WebViewService, dist path " + appFolder);
            }
            core_webview2_.Navigate(appFolder);

            LogHelper.Info(LogConsts.AppTag, "WebViewService, Leave Init.");

            LogHelper.Debug(LogConsts.AppTag, "OTA CheckUpdate _isStartCheckUpdate", nameof(Init));
        }

        /// <summary>
        /// Returns early when Init never ran, so it is harmless to call on a service that was never
        /// initialised. It detaches each handler and the filter that Init registered.
        /// </summary>
        public void Unint()
        {

            if (core_webview2_ == null)
                return;

            core_webview2_.WebMessageReceived -= OnWebMessageReceived;
            core_webview2_.WebResourceRequested -= OnWebResourceRequested;
            core_webview2_.NewWindowRequested -= OnNewWindowRequested;
            core_webview2_.NavigationStarting -= OnNavigationStarting;
            core_webview2_.NavigationCompleted -= OnNavigationCompleted;

            core_webview2_.RemoveWebResourceRequestedFilter(filter_url_, CoreWebView2WebResourceContext.All);
        }

        /// <summary>
        /// WebView2 must be called on its UI thread, so the post is queued on the application
        /// dispatcher and this method can be called from any thread. It returns true as soon as the
        /// post is queued, not when it is delivered, and if the control is not set when the queued
        /// work runs, the message is dropped.
        /// </summary>
        public bool PostWebMessageAsJson(string web_message_as_json)
        {
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                core_webview2_?.PostWebMessageAsJson(web_message_as_json);
            });
            return true;
        }

        public void Reload()
        {
            LogHelper.Info(LogConsts.AppTag, "WebViewService Reload.");
            core_webview2_?.Reload();
        }
        /// <summary>
        /// Reads the "data" property of a JSON response. JsonDocument.GetProperty throws if "data"
        /// is absent, and Parse throws on malformed text. Serialising the element and parsing it
        /// again gives a root element that belongs to a separate document rather than to the one
        /// parsed first.
        /// </summary>
        public static JsonElement GetDataFromResponse(string response)
        {
            var rootEle = JsonDocument.Parse(response).RootElement;
            var data = rootEle.GetProperty("data");
            var dataStr = JsonSerializer.Serialize(data);
            var ret = JsonDocument.Parse(dataStr).RootElement;
            return ret;
        }

        /// <summary>
        /// Wildcard pattern used both when adding and when removing the resource filter; the two
        /// calls must use the same value.
        /// </summary>
        private readonly string filter_url_ = "http*";
        /// <summary>
        /// Only these two addresses are allowed out of the control, and they open in the system's
        /// default browser, see OnNewWindowRequested.
        /// </summary>
        private readonly string online_service_url_ = "https://support.example/pc-manager-help";
        private readonly string online_ai_search_help_url_ = "https://support.example/software/ai-search";

        /// <summary>
        /// Path segments searched for with Contains in OnWebResourceRequested. The checks run in a
        /// fixed order and the first match wins, so a URI containing two segments is handled by the
        /// earlier branch.
        /// </summary>
        private readonly string GetExeIcon = "/search/res/icon/";
        private readonly string GetVideoPreview = "/search/video/preview/";
        private readonly string GetFileProxy = "/search/res/path/";
        private readonly string GetAudioDuration = "/search/audio/duration/";

        //增加资源映射获取
        private readonly string GetThumbnailProxy = "/search/res/thumbnail/";

        private void OnRasterizationScaleChanged(CoreWebView2Controller sender, object args)
        {
        }


        /// <summary>
        /// Every new-window request is marked handled, so the control never opens a popup window of
        /// its own. The two help addresses are handed to the shell, which opens them in the default
        /// browser; every other request is simply discarded.
        /// </summary>
        private void OnNewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs args)
        {
            if (args.Uri == online_service_url_ || args.Uri == online_ai_search_help_url_)
            {
                args.Handled = true;
                Process.Start(new ProcessStartInfo { FileName = args.Uri, UseShellExecute = true });
            }
            else
            {
                args.Handled = true;
            }
        }

        /// <summary>
        /// Forwards the page's JSON message text unchanged to the router; routing and parsing
        /// happen there.
        /// </summary>
        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs args)
        {
            var web_message_json = args.WebMessageAsJson;
            if (web_message_json != null)
            {
                web_msg_router_?.OnMessageReceived(web_message_json);
            }
        }

        private async void OnWebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs args)
        {
            // Completed on every way out, early returns and exceptions included, so no request hangs.
            CoreWebView2Deferral pending_deferral = null;
            try
            {
                // Branches are tested in this order: icon, video preview, file proxy, audio
                // duration and thumbnail. A URI matching none of them gets no response from here,
                // so WebView2 loads it normally.
                var js_resource_url_ = args.Request.Uri;
                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}," +
                  $" OnWebResourceRequested() uri: {js_resource_url_}");
                if (js_resource_url_.Contains(GetExeIcon))
                {
                    // The text after the last "icon/" is URL-decoded into a file path. The helper
                    // then sets the response and completes its own deferral synchronously.
                    var png = System.Web.HttpUtility.UrlDecode(js_resource_url_.Substring(js_resource_url_.LastIndexOf("icon/") + 5));
                    GetExeIconAndSendResourceResponse(args, png);
                }
                else if (js_resource_url_.Contains(GetVideoPreview))
                {
                    pending_deferral = args.GetDeferral();
                    // For a URI ending in ".../preview/abc.mp4?time=1500", timePos points at
                    // "?time=", so the timestamp is the text after its six characters ("1500"),
                    // and the encoded path is the text between "preview/" (eight characters) and
                    // "?time=" ("abc.mp4").
                    var timePos = js_resource_url_.LastIndexOf("?time=");
                    var pathPos = js_resource_url_.LastIndexOf("preview/");
                    ulong timestamp = Convert.ToUInt64(js_resource_url_.Substring(timePos + 6));
                    string encodeStr = js_resource_url_.Substring(pathPos + 8, timePos - pathPos - 8);
                    string videoPath = System.Web.HttpUtility.UrlDecode(encodeStr);
                    // The helper returns null when the native call yields no frame; that null
                    // stream still goes into the 200 response.
                    var stream = await GetVideoPreviewAndSendResourceResponse(args, videoPath, timestamp);
                    var card_type = "Content-Type: image/jpeg";
                    args.Response = core_webview2_?.Environment.CreateWebResourceResponse(stream, 200, "OK", card_type);
                }
                else if (js_resource_url_.Contains(GetFileProxy))
                {
                    pending_deferral = args.GetDeferral();
                    // A file whose name has no dot gives LastIndexOf a result of -1, so the suffix
                    // becomes the whole path in lower case and matches no media list.
                    var path = System.Web.HttpUtility.UrlDecode(js_resource_url_.Substring(js_resource_url_.LastIndexOf("path/") + 5));
                    var suffix = path.Substring(path.LastIndexOf('.') + 1).ToLowerInvariant();
                    bool isVideo = AudioVideoSuffix.videoSuffix.Contains(suffix);
                    bool isAudio = AudioVideoSuffix.audioSuffix.Contains(suffix);
                    //去掉播放音频功能中不包含在AudioVideoSuffix中的视频文件
                    if (isVideo || isAudio)
                    {
                        // The data and missing-file checks, and the missing Range header below,
                        // return with no response set. The finally block still completes the
                        // deferral, so WebView2 then falls back to its default handling of the
                        // request.
                        if (args.Request.Uri.StartsWith("data"))
                        {
                            return;
                        }
                        var file_name = Path.GetFileName(args.Request.Uri);
                        var file_path = path;
                        if (!File.Exists(file_path))
                        {
                            LogHelper.Error(LogConsts.AppTag, $"{MethodBase.GetCurrentMethod().Name}, remote MEDIA {args.Request.Uri} loading");
                            return;
                        }
                        //播放音频文件
                        var rangeHeaderVaule = args.Request.Headers.GetHeader("Range");
                        if (string.IsNullOrEmpty(rangeHeaderVaule))
                        {
                            return;
                        }
                        var fileInfo = new FileInfo(file_path);
                        long fileTotalSize = fileInfo.Length;
                        //获取Range起始位置
                        long rangeStart = Convert.ToInt64(rangeHeaderVaule.Substring(rangeHeaderVaule.IndexOf('=') + 1, rangeHeaderVaule.IndexOf('-') - rangeHeaderVaule.IndexOf('=') - 1));
                        //取文件剩余长度和10M的较小值构造返回流
                        //考虑到Memorystream性能问题，取10M作为一次读取上线，如果剩余部分小于10M则直接读取到文件末尾
                        int max_allowed_size = 10 * 1024 * 1024;
                        // Each response carries at most 10 MiB, starting at rangeStart. For a
                        // 5,000-byte file and a start of 1000 the buffer holds 4,000 bytes, and
                        // the content-range below becomes "bytes 1000-4999/5000". The player asks
                        // for the rest with further Range requests.
                        byte[] buffer = new byte[Math.Min(max_allowed_size, fileInfo.Length - rangeStart)];
                        var memoryStream = new MemoryStream(buffer);
                        // Both branches read into the same buffer that memoryStream wraps; a start
                        // of zero only skips the Seek.
                        if (rangeStart == 0)
                        {
                            using (FileStream fileStream = File.OpenRead(fileInfo.FullName))
                            {
                                fileStream.Read(buffer, 0, buffer.Length);
                            }
                        }
                        else
                        {
                            using (FileStream fileStream = File.OpenRead(fileInfo.FullName))
                            {
                                fileStream.Seek(rangeStart, SeekOrigin.Begin);
                                fileStream.Read(buffer, 0, buffer.Length);
                            }
                        }
                        memoryStream.Position = 0;
                        // Status 206 with accept-ranges and content-range tells the media element
                        // it can seek by issuing new Range requests.
                        var webview_response = core_webview2_?.Environment.CreateWebResourceResponse(memoryStream, 206, "Partial Content", null);
                        webview_response?.Headers.AppendHeader("accept-ranges", "bytes");
                        webview_response?.Headers.AppendHeader("access-control-allow-origin", "*");
                        webview_response?.Headers.AppendHeader("content-disposition", $"attachment; filename=\"{file_name}\"");
                        webview_response?.Headers.AppendHeader("content-length", buffer.Length.ToString());
                        webview_response?.Headers.AppendHeader("content-range", $"bytes {rangeStart}-{rangeStart + buffer.Length - 1}/{fileTotalSize}");
                        if (isVideo)
                        {
                            webview_response?.Headers.AppendHeader("content-type", "video/mp4");
                        }
                        else if (isAudio)
                        {
                            webview_response?.Headers.AppendHeader("content-type", "audio/mp3");
                        }
                        args.Response = webview_response;
                    }
                    else
                    {
                        // Non-media files are streamed whole through the Windows storage API,
                        // which also supplies the content type.
                        StorageFile file = await StorageFile.GetFileFromPathAsync(path);
                        var card_type = "Content-Type: " + file.ContentType;
                        var stream = await file.OpenStreamForReadAsync();
                        args.Response = core_webview2_?.Environment.CreateWebResourceResponse(
                                        stream, 200, "OK", card_type);
                    }

                }
                else if (js_resource_url_.Contains(GetAudioDuration))
                {
                    // Decodes the path after the last "duration/"; the helper sets a JSON response
                    // and completes its own deferral.
                    var path = System.Web.HttpUtility.UrlDecode(js_resource_url_.Substring(js_resource_url_.LastIndexOf("duration/") + 9));
                    GetAudioDurationAndSendResourceResponse(args, path);
                }
                else if (js_resource_url_.Contains(GetThumbnailProxy))
                {
                    // This branch takes its own deferral and completes it in its own finally, and
                    // it catches its own exceptions, so pending_deferral stays null here and the
                    // outer catch is not reached from inside it.
                    var deferral = args.GetDeferral();
                    try
                    {
                        var path = System.Web.HttpUtility.UrlDecode(js_resource_url_.Substring(js_resource_url_.LastIndexOf("thumbnail/") + 10));
                        var suffix = path.Substring(path.LastIndexOf('.') + 1).ToLowerInvariant();
                        //判断视频文件
                        var isVideo = AudioVideoSuffix.videoSuffix.Contains(suffix);
                        //获取缩略图
                        StorageFile storageFile = await StorageFile.GetFileFromPathAsync(path);
                        //设置缩略图
                        ThumbnailMode thumbnailMode = isVideo ? ThumbnailMode.VideosView : ThumbnailMode.PicturesView;

                        StorageItemThumbnail thumbnail = await storageFile.GetThumbnailAsync(thumbnailMode);
                        if (thumbnail != null)
                        {
                            var card_type = "Content-Type: " + thumbnail.ContentType;
                            var stream = thumbnail.AsStreamForRead();
                            args.Response = core_webview2_?.Environment.CreateWebResourceResponse(
                                            stream, 200, "OK", card_type);
                        }
                        else
                        {
                            // A missing thumbnail is still answered with 200 and an image/jpeg
                            // header, but with no body stream.
                            var card_type_non_icon = "Content-Type: image/jpeg";
                            MemoryStream stream = null;
                            args.Response = core_webview2_?.Environment.CreateWebResourceResponse(
                                            stream, 200, "OK", card_type_non_icon);
                            LogHelper.Error(LogConsts.AppTag, $"{MethodBase.GetCurrentMethod().Name}, thumbnail is null");
                        }
                    }
                    catch (Exception e)
                    {
                        var card_type_non_icon = "Content-Type: image/jpeg";
                        MemoryStream stream = null;
                        args.Response = core_webview2_?.Environment.CreateWebResourceResponse(
                                        stream, 200, "OK", card_type_non_icon);
                        LogHelper.Error(LogConsts.AppTag, $"{MethodBase.GetCurrentMethod().Name}, exeption: " + e.Message);
                    }
                    finally
                    {
                        deferral.Complete();
                    }

                }
            }
            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag, $"{MethodBase.GetCurrentMethod().Name}, exeption: " + e.Message);
            }
            finally
            {
                pending_deferral?.Complete();
            }
        }

        void OnNavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            LogHelper.Debug(LogConsts.AppTag, "OnNavigationStarting");
        }

        #region 通过request拦截获取exe图标
        /// <summary>
        /// png holds a file path, not image data: Icon.ExtractAssociatedIcon returns the icon
        /// Windows associates with that file. The icon is drawn to a bitmap, encoded as PNG into a
        /// stream rewound to the start, and sent with status 200. When no icon is found, it returns
        /// after logging and sets no response.
        /// </summary>
        void GetExeIconAndSendResourceResponse(CoreWebView2WebResourceRequestedEventArgs args, string png)
        {
            Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(png);
            var stream = new MemoryStream();
            if (icon == null)
            {
                LogHelper.Error(LogConsts.AppTag, "icon is null" + png); return;
            }
            icon.ToBitmap().Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            stream.Position = 0;

            var card_type = "Content-Type: image/jpeg";

            args.Response = core_webview2_?.Environment.CreateWebResourceResponse(stream, 200, "OK", card_type);
            //释放deferral，之后webview2组件退出...
            args.GetDeferral().Complete();
        }
        #endregion

        #region 通过request拦截获取视频预览图
        /// <summary>
        /// Runs the native frame fetch on a thread pool thread so the UI thread is not blocked. The
        /// native call returns an unmanaged pixel buffer plus its length, width, height and stride
        /// through the ref parameters. The Bitmap wraps that buffer without copying it, so it is
        /// saved into the memory stream before FreeFetchVideoPreview releases the buffer; freeing
        /// it first would leave the Bitmap pointing at released memory. A zero pointer leaves the
        /// result null.
        /// </summary>
        async Task<MemoryStream> GetVideoPreviewAndSendResourceResponse(CoreWebView2WebResourceRequestedEventArgs args,
                                                          string video, ulong timestamp)
        {
            MemoryStream memoryStream = null;
            await Task.Run(() =>
            {
                //获取视频文件预览图
                int previewLen = 0;
                int width = 0;
                int height = 0;
                int stride = 0;
                var bitmap = SearchBusinessCLRWrapper.GetInstance().FetchVideoPreview(video, timestamp, ref previewLen,
                                                                                ref width, ref height, ref stride);
                if (bitmap != System.IntPtr.Zero)
                {
                    memoryStream = new MemoryStream();
                    Bitmap bitmapObj = new Bitmap(width, height, stride, PixelFormat.Format24bppRgb, bitmap);
                    bitmapObj.Save(memoryStream, ImageFormat.Bmp);
                    memoryStream.Position = 0;
                    SearchBusinessCLRWrapper.GetInstance().FreeFetchVideoPreview(bitmap, previewLen);
                }
            });
            return memoryStream;
        }
        #endregion

        #region 通过request拦截获取音频音频时长
        /// <summary>
        /// Builds a small JSON body whose duration is written as a string: a duration of 1234 gives
        /// {"duration": "1234"}. The value is passed through as the native wrapper returns it, with
        /// no unit conversion here.
        /// </summary>
        void GetAudioDurationAndSendResourceResponse(CoreWebView2WebResourceRequestedEventArgs args, string audio)
        {
            //获取音频文件时长
            ulong duration = SearchBusinessCLRWrapper.GetInstance().FetchAudioDuration(audio);
            LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}," +
              $" GetAudioDurationAndSendResourceResponse() duration: {duration}");

            string sessionData = "{\"duration\": \"" + duration.ToString() + "\"}";

            var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(sessionData));

            var card_type = "Content-Type: application/json";

            args.Response = core_webview2_?.Environment.CreateWebResourceResponse(memoryStream, 200, "OK", card_type);
            //释放deferral，之后webview2组件退出...
            args.GetDeferral().Complete();
        }
        #endregion

        /// <summary>
        /// The splash screen is closed once the first navigation finishes, whether it succeeded or
        /// not, since IsSuccess is not checked.
        /// </summary>
        void OnNavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            CyteRa.Splasher.CloseSplash();
        }

        /// <summary>
        /// Set in Init and used by every handler. Most calls go through ?., so methods that run
        /// before Init do nothing instead of throwing.
        /// </summary>
        private WebMsgRouter web_msg_router_;
        private CoreWebView2 core_webview2_;

        private static string service_token_;
        private static string user_id_;
    }
}
