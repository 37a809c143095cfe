/*
 * Starts the app as a single instance per session and builds its main window and background
 * services. OnLaunched parses the command line and tries to take a named mutex. If another process
 * already holds it, OnLaunched forwards the arguments to that process and exits. Otherwise it
 * listens on a named pipe and either starts the pin-only path or calls HandleLaunchedBusiness. The
 * StartupWindow getter, HandleLaunchedBusiness and InitMainBusiness share the _isMainBusinessInit
 * guard, so the window is built once. ExitApp sets ExitSignal before closing, so the close handler
 * stops hiding the window. WindowHelper keeps the list of open windows that GetWindowForElement
 * searches.
 */
using CommunityToolkit.Mvvm.Messaging;
using H.NotifyIcon;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media.Animation;
using Windows.ApplicationModel;
using Windows.Services.Maps;
using PcControlCenter;
using PcControlCenter.Helper;
using PcControlCenter.Services.UI;
using PcControlCenter.Services.UI.IxveLin;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using Windows.Foundation;
using System.Diagnostics;
using System.Runtime.Versioning;
using System.Text.Json;
using Microsoft.Windows.ApplicationModel.DynamicDependency;
using Microsoft.Windows.AppLifecycle;
using Windows.ApplicationModel.Activation;
using Windows.System.Diagnostics;
using System.Net.Mail;
using MivoLia.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Services.Business.MainBusiness;
using PcControlCenter.Services.UI.MainView;
using PcManagerSharedLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.Serialization.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Security.AccessControl;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using SolleRa;
using SolleRa.event_track_wrapper;
using PcControlCenter.Services.Business.MainBusiness;
using PcControlCenter.Services.UI.MainView;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using MivoLia.Services;
using MivoLia.Services.Interfaces;
using Windows.Globalization;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using MCCH = PcControlCenter.Helper;
using PcControlCenter.Services.UI.IxveLin;

namespace MivoLia;

/// <summary>
/// Provides application-specific behavior to supplement the default Application class.
/// </summary>
public partial class App : Application, IXamlMetadataProvider
{
    private const string cmdScanDriver = "scan_driver";

    /// <summary>
    /// The "Local\" prefix puts the mutex in the per-session kernel namespace, so one instance can
    /// run in each logged-on session.
    /// </summary>
    private static readonly string MutexName = "Local\\MivoLia_SingleInstance";

    /// <summary>
    /// Only ExitApp sets this. Until then, closing the startup window hides it instead of closing
    /// it.
    /// </summary>
    public bool ExitSignal { get; private set; }

    /// <summary>
    /// The mutex stays held for the life of the first instance. ExitApp disposes it so that a later
    /// launch can become the first instance again.
    /// </summary>
    private static Mutex? s_mutex;
    private static MainWindow? _startupWindow;
    private bool _isMainBusinessInit;
    /// <summary>
    /// The recipients are static so the pin path in OnLaunched and InitMainBusiness share one
    /// instance of each. InitMainBusiness uses ??= and creates them only if the pin path did not.
    /// </summary>
    private static CommonBusinessRecipient? s_recipient;
    private static SubtitleBusinessRecipient? s_subtitleRecipient;
    /// <summary>
    /// Reading this property builds the main business and window on first use.
    /// </summary>
    public MainWindow StartupWindow
    {
        get
        {
            if (_startupWindow == null)
            {
                InitMainBusiness();
            }
            return _startupWindow!;
        }
    }

    public static new App Current => (App)Application.Current;
    public IServiceProvider Services { get; }

    private readonly MainHelper _mainHelper = MainHelper.GetInstance();

    /// <summary>
    /// Initializes the singleton application object.  This is the first line of authored code
    /// executed, and as such is the logical equivalent of main() or WinMain().
    /// </summary>
    public App()
    {
        this.InitializeComponent();
        // 初始化 UI 线程调度器（必须早于任何服务初始化，且必须在主线程调用）
        UIDispathHelper.Init();
        // Logging starts before the services are built and the handlers are attached, so their
        // startup can be logged.
        MainHelper.InitLogger();

        Services = ConfigureServices();


        this.UnhandledException += PcManagerSharedLib.ExceptionHelper.OnUnhandledException;
        // 订阅应用激活事件
        Microsoft.Windows.AppLifecycle.AppInstance.GetCurrent().Activated += OnAppActivated;

        PcManagerSharedLib.LogHelper.Info(PcManagerSharedLib.LogConsts.AppTag, "[Test StartApp Start]");
    }

    /// <summary>
    /// The four UI services are registered as singletons in the App-level provider.
    /// IocHelper.Services is a separate provider that the pin path and ExitApp query.
    /// </summary>
    private static IServiceProvider ConfigureServices()
    {
        var services = new ServiceCollection();
        services.AddSingleton<IWebViewService, WebViewService>();
        services.AddSingleton<ITrayService, TrayService>();
        services.AddSingleton<ICmmWrapperUIService, CmmWrapperUIService>();
        services.AddSingleton<IApplicationSideActionService, ApplicationSideActionService>();
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// Invoked when the application is launched.
    /// </summary>
    /// <param name="args">Details about the launch request and process.</param>
    protected override async void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
    {

        LogHelper.Info(LogConsts.AppTag, "Enter OnLaunched");
        // By .NET convention, element 0 is the executable path and the remaining elements are the
        // user arguments.
        string[] argv = Environment.GetCommandLineArgs();
        _mainHelper.ProcessCommandLine(argv);


        bool isFromMenu = _mainHelper.Args.IsFromDropMenu;
        bool isAutoRun = _mainHelper.Args.IsAutoRun;
        string pinAppInfo = _mainHelper.Args.PinAppInfo;
        LogHelper.Info(LogConsts.AppTag,
            $"OnLaunched, isFromMenu: {isFromMenu}, isAutoRun: {isAutoRun}, pinAppInfo: {pinAppInfo}");

        // For example, argv ["app.exe", "-a", "x"] gives "-a x". If there are no extra arguments,
        // the executable path itself is stored.
        string arg0 = argv[0];
        if (argv.Length > 1)
        {
            arg0 = string.Join(" ", argv, 1, argv.Length - 1); // 从第二个元素开始拼接
        }
        GlobalHelper.InitSmartShareJoinedString = arg0;


        LogHelper.Info(LogConsts.AppTag, "OnLaunched, try create Mutex: " + MutexName);

        // initiallyOwned is true. createdNew is false when another process in this session already
        // holds the name, which makes this launch a secondary instance.
        s_mutex = new Mutex(true, MutexName, out bool createdNew);
        LogHelper.Info(LogConsts.AppTag, $"OnLaunched, createdNew: {createdNew}");
        if (!createdNew)
        {
            LogHelper.Info(LogConsts.AppTag, "OnLaunched, another instance exists, forward args");
            // Forwarding priority: first the files from the drop menu, then the pin app info, and
            // otherwise the full argv serialized as a JSON array over the named pipe.
            if (isFromMenu && MainHelper.GetLanviRaFileMapping(out var lanviRaFiles))
            {
                LogHelper.Info(LogConsts.AppTag, "OnLaunched, SendLanviRaFilesCopyData and kill this process, files: " + lanviRaFiles);
                MainHelper.SendLanviRaFilesCopyData(lanviRaFiles);
            }
            else if (!string.IsNullOrEmpty(pinAppInfo))
            {
                LogHelper.Info(LogConsts.AppTag, "OnLaunched, SendRunPinAppCopyData and kill this process, pinAppInfo: " + pinAppInfo);
                MainHelper.SendRunPinAppCopyData(pinAppInfo);
            }
            else
            {
                string argsJson = System.Text.Json.JsonSerializer.Serialize(argv);
                LogHelper.Info(LogConsts.AppTag, "OnLaunched, SendToNamePipe and kill this process, args: " + argsJson);
                await NamePipeHelper.SendToNamePipeAsync(argsJson);
            }
            // The handle is released before Environment.Exit, which ends the process at once and
            // skips the rest of OnLaunched.
            s_mutex.Dispose();
            s_mutex = null;
            LogHelper.Info(LogConsts.AppTag, $"OnLaunched, shutdown second instance, pid: {Process.GetCurrentProcess().Id}");
            Environment.Exit(0);
        }
        else
        {
            LogHelper.Info(LogConsts.AppTag, "OnLaunched, first instance confirmed, starting pipe listener");
            // Each pipe message is a JSON string array from a secondary instance. It is handled on
            // the UI dispatcher because ProcessActivateCommandLine may touch UI. Only JSON errors
            // are caught and logged.
            NamePipeHelper.ListenFromNamePipe(message =>
            {
                LogHelper.Info(LogConsts.AppTag, "NamePipe received: " + message);

                PcControlCenter.Helper.UIDispathHelper.TryEnqueue(() =>
                {
                    try
                    {
                        LogHelper.Info(LogConsts.AppTag, "NamePipe ProcessActivateCommandLine, args: " + message);
                        string[] args = System.Text.Json.JsonSerializer.Deserialize<string[]>(message)!;
                        _mainHelper.ProcessActivateCommandLine(args);
                    }
                    catch (System.Text.Json.JsonException ex)
                    {
                        LogHelper.Error(LogConsts.AppTag, "NamePipe deserialize failed: " + ex.Message + ", raw: " + message);
                    }
                });
            });

            // The pin path skips the tray and the main window. It sets up only IocHelper, the
            // toast and the recipients. A later StartupWindow read still runs InitMainBusiness.
            if (!string.IsNullOrEmpty(pinAppInfo))
            {
                // 创建订阅者并初始化 SmartShareWrapper（仅供 pin 快速抢占集线器使用）
                MiSmartShareWrapper.GetInstance().InitLog();
                PcControlCenter.Helper.IocHelper.Init();
                var mirrorService = PcControlCenter.Helper.IocHelper.Services.GetService<PcControlCenter.Services.Business.MainBusiness.Interfaces.IMirrorServices>();
                mirrorService?.ShowRunPcManagerToast();

                s_recipient = new CommonBusinessRecipient();
                s_subtitleRecipient = new SubtitleBusinessRecipient();
            }
            else
            {
                HandleLaunchedBusiness();
            }
        }
    }

    /// <summary>
    /// The tray is always set up. An auto-run launch before privacy consent stops there, so the
    /// window is created only when something later reads StartupWindow.
    /// </summary>
    public void HandleLaunchedBusiness()
    {
        MainHelper.InitTray();
        if (!PrivacyService.GetInstance().IsAgreePrivacy() && _mainHelper.Args.IsAutoRun)
        {
            LogHelper.Info(LogConsts.AppTag, "Auto run");
            return;
        }
        InitMainBusiness();
    }

    private void InitMainBusiness()
    {
        // The flag is set before the window is created, so a StartupWindow read during creation
        // does not start a second init.
        if (_isMainBusinessInit)
        {
            LogHelper.Info(LogConsts.AppTag, "MainWindow has inited.");
            return;
        }
        LogHelper.Info(LogConsts.AppTag, "InitMainWindow");
        _isMainBusinessInit = true;

        MainHelper.Init();

        bool isFromMenu = _mainHelper.Args.IsFromDropMenu;
        bool isAutoRun = _mainHelper.Args.IsAutoRun;

        _startupWindow = WindowHelper.CreateWindow(typeof(MainWindow)) as MainWindow;
        // The getter is safe here because _startupWindow has just been assigned.
        StartupWindow.Closed += OnStartupWindowClosed;

        // 创建订阅者
        s_recipient ??= new CommonBusinessRecipient();
        s_subtitleRecipient ??= new SubtitleBusinessRecipient();

        // For example, an auto-run, drop-menu or open-control-center launch creates the window but
        // passes false, so ShowContent does not activate it.
        bool show = !isAutoRun && !isFromMenu && !_mainHelper.Args.IsOpenControlCenter;
        EnsureWindow(show);
    }
    /// <summary>
    /// While ExitSignal is false, the close is cancelled through args.Handled, and the window and
    /// the OTA dialog are hidden. WindowHelper sees Handled and keeps the window in its list.
    /// </summary>
    private void OnStartupWindowClosed(object sender, WindowEventArgs args)
    {
        if (!ExitSignal)
        {
            StartupWindow.Hide(true);
            args.Handled = true;
            PcManagerSharedLib.LogHelper.Debug(LogConsts.AppTag, @" OTA OnStartupWindowClosed OTAContentDialog.Hide()");
            GlobalHelper.OTAContentDialog.Hide();
        }
    }

    private void OnAppActivated(object sender, AppActivationArguments e)
    {
        // 当实例被重新激活时处理
        LogHelper.Info(LogConsts.AppTag, $"OnAppActivated, kind: {e.Kind}");
        // Only Launch activations carry arguments here. Their single argument string is split on
        // spaces and run on the UI dispatcher, as the pipe path does.
        if (e.Kind == ExtendedActivationKind.Launch)
        {
            var launchArgs = e.Data as Windows.ApplicationModel.Activation.ILaunchActivatedEventArgs;
            if (launchArgs != null)
            {
                UIDispathHelper.TryEnqueue(() => {
                    _mainHelper.ProcessActivateCommandLine(launchArgs.Arguments.Split(" "));
                });
            }
        }
    }

    private void EnsureWindow(bool activate)
    {
        if (StartupWindow != null)
        {
            StartupWindow.ShowContent(activate);
        }
    }

    /// <summary>
    /// The clipboard helper is killed only in this session, so other users' copies keep running.
    /// Every Process object returned is disposed, including those in other sessions.
    /// </summary>
    public void ExitApp()
    {
        LogHelper.Info(LogConsts.AppTag, "[PcClipboard]Kill PcClipboard");
        int currentSessionId = Process.GetCurrentProcess().SessionId;
        var processes = Process.GetProcessesByName("PcClipboard");
        try
        {
            // 筛选出与当前进程在同一会话的剪贴板同步进程
            foreach (var process in processes.Where(p => p.SessionId == currentSessionId))
            {
                LogHelper.Info(LogConsts.AppTag, "[PcClipboard]Killed");
                process.Kill(); // 结束进程
            }
        }
        finally
        {
            // 释放所有 Process 对象，防止资源泄漏
            foreach (var proc in processes)
            {
                proc.Dispose();
            }
        }

        MainHelper.UnInitTray();
        NamePipeHelper.StopListen();

        // The mutex is released before shutdown, so a new launch can become the first instance.
        s_mutex?.Dispose();
        s_mutex = null;

        bool hadAgree = PrivacyService.GetInstance().IsAgreePrivacy();
        LogHelper.Info(LogConsts.AppTag, $"ExitApp, privacy: {hadAgree}");
        // The stop event is tracked only after privacy consent, the same gate that
        // HandleLaunchedBusiness uses.
        if (hadAgree)
        {

            var eventProps = new TrackEventPropertiesWrapper();
            eventProps.AddProperty("tip", "1262.0.0.0.29694");
            OneTrackWrapper.GetInstance().TrackEvent("stop_process", eventProps);

            LogHelper.Debug(LogConsts.AppTag, $"ExitApp, TrackEvent(stop_process)");
        }

        PopWindows.PopWindow.GetInstance().FinishRecord();

        // ExitSignal must be true before Exit, so OnStartupWindowClosed lets the window close
        // instead of hiding it.
        ExitSignal = true;
        Current.Exit();
        PcControlCenter.PcControlCenter.UnInitSmartShare();
        PluginService.GetInstance().UnInitPlugins();
        Singleton<OneTrackDeviceMonitor>.Instance.StopWatcher();
        IocHelper.Services.GetService<IClipboardSyncService>().PcClipboardServer?.DisposeAsync();
        ((IDisposable?)this.Services.GetService<IApplicationSideActionService>())?.Dispose();


        LogHelper.Info(LogConsts.AppTag, "[Test ExitApp End]");

        //先关小爱搜索的子进程
        MainHelper.CloseBratelixAttachedProcess("BratelixAISearch");
        //先关小爱亮度调节的子进程
        MainHelper.CloseBratelixAttachedProcess("IxveLinBrightness");

        // The process ends here, so any code placed after this line never runs.
        Process.GetCurrentProcess().Kill();
    }

}

/// <summary>
/// Keeps a static list of the windows it creates or tracks, for mapping a UI element back to its
/// window. The list is not locked, so callers are expected to use it from the UI thread.
/// </summary>
public class WindowHelper
{
    private static List<Window> _activeWindows = new List<Window>();

    /// <summary>
    /// Activator needs a public parameterless constructor on windowType.
    /// </summary>
    public static Window CreateWindow(Type windowType)
    {
        Window newWindow = Activator.CreateInstance(windowType) as Window;
        // 注册 Closed 事件以自动清除引用
        TrackWindow(newWindow);
        return newWindow;
    }

    /// <summary>
    /// A window is added once per call, so calling this twice for the same window adds it twice,
    /// and each close handler removes only one entry.
    /// </summary>
    public static void TrackWindow(Window window)
    {
        // 窗口关闭时自动从列表中移除
        window.Closed += (sender, args) =>
        {
            // Later Closed handlers may cancel the close, so the removal waits until they have run.
            if (!window.DispatcherQueue.TryEnqueue(() =>
                {
                    // Handled is true when a later Closed handler cancelled the close, such as App
                    // hiding the startup window, so the window stays in the list.
                    if (!args.Handled)
                    {
                        _activeWindows.Remove(window);
                    }
                }))
            {
                // If the dispatcher no longer accepts work, the window is removed at once rather
                // than left in the list.
                _activeWindows.Remove(window);
            }
        };
        _activeWindows.Add(window);
    }

    /// <summary>
    /// The element's XamlRoot is compared with each tracked window's content root. The method
    /// returns null if the element is not in a live tree or its window was not tracked.
    /// </summary>
    public static Window GetWindowForElement(UIElement element)
    {
        if (element.XamlRoot != null)
        {
            foreach (Window window in _activeWindows)
            {
                if (element.XamlRoot == window.Content.XamlRoot)
                {
                    return window;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// This returns the live list itself, so changes made by callers affect the tracking.
    /// </summary>
    public static List<Window> ActiveWindows { get { return _activeWindows; } }
}
