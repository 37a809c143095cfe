/*
 * Hosts the app's single fixed-size main window: it styles a custom title bar, subclasses the
 * native window procedure to swallow maximize commands and receive WM_COPYDATA from a second
 * start, and forwards close and activation changes to the web layer through JsWindowRequest.
 * ShowContent adds the WebContainerPage and centers the window, and InitWebViewAsync must be
 * called afterwards to start the web view. On DPI changes, OnAppWindowChanged re-applies the
 * scaled client size and drag region, and ShowActivated brings the window forward and then runs
 * the privacy, authorization and update checks.
 */
using Microsoft.UI.Windowing;

using Microsoft.UI.Xaml;

using PcManagerSharedLib;

using Microsoft.UI;

using PcControlCenter.Helper;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using MivoLia.Helper;
using MivoLia.Pages;
using MivoLia.ViewModels;
using MivoLia.Services;
using Windows.Graphics;

using static PcManagerSharedLib.Win32Helper;

using static PInvoke.User32;
using MivoLia.WebView;

using WinRT.Interop;

using NativeApiWrapper;
using Application = Microsoft.UI.Xaml.Application;

namespace MivoLia;

public sealed partial class MainWindow : Window
{
    private AppWindow _appWindow;

    /// <summary>
    /// Holds the window procedure that was in place before subclassing; every message WndProc does
    /// not handle is passed on to it.
    /// </summary>
    private nint _oldWndProc;
    private delegate nint WndProcDelegate(nint hwnd, uint msg, nuint wParam, nint lParam);
    /// <summary>
    /// Keeps the managed delegate reachable for the window's lifetime, because native code only
    /// holds the function pointer; if the delegate were collected, the next message would call
    /// freed memory.
    /// </summary>
    private Delegate _newWndProcDelegate;

    /// <summary>
    /// Returning 1 marks a message as handled, so the previous procedure never sees it; a maximize
    /// request is dropped this way, which matches IsMaximizable being false.
    /// </summary>
    private nint WndProc(nint hwnd, uint msg, nuint wParam, nint lParam)
    {
        if (msg == (uint)WindowMessage.WM_SYSCOMMAND && (uint)wParam == 0xF030) // SC_MAXIMIZE
        {
            return (nint)1;
        }
        // A second start's files or pinned app (WM_COPYDATA).
        if (msg == 0x004A && MainHelper.HandleCopyData(wParam, lParam))
        {
            return (nint)1;
        }
        return Win32Helper.CallWindowProc(_oldWndProc, hwnd, msg, wParam, lParam);
    }

    /// <summary>
    /// Starts at 0, so the first size change always counts as a scale change and triggers the
    /// relayout nudge once.
    /// </summary>
    private float previousDpi = 0;

    /// <summary>
    /// Toggles the WindowMask overlay; Collapsed also removes it from layout, not just from view.
    /// </summary>
    public void ShowMask(bool ismask)
    {
        if (ismask)
        {
            WindowMask.Visibility = Visibility.Visible;
            return;
        }
        WindowMask.Visibility = Visibility.Collapsed;
    }

    /// <summary>
    /// Order matters: the title bar is styled before the title is set, and subclassing is installed
    /// last, once the native handle exists.
    /// </summary>
    public MainWindow()
    {
        this.InitializeComponent();

        _appWindow = AppWindow;

        ApplyTitleBarSettings();

        _appWindow.Title = PcControlCenter.Helper.ResourcesHelper.MainResources("AppProductName");

        _appWindow.SetIcon("Assets/NotifyIcon.ico");

        _appWindow.Closing += OnAppWindowClosing;

        if (this.Content is FrameworkElement rootElement)
        {
            // Theme changes can reset title bar colors, so the same settings are re-applied each
            // time.
            rootElement.ActualThemeChanged += (s, e) =>
            {
                ApplyTitleBarSettings();
            };
        }

        SplashText.Text = _appWindow.Title;

        this.AppWindow.Changed += OnAppWindowChanged;

        Activated += OnWindowActived;

        _newWndProcDelegate = new WndProcDelegate(WndProc);
        IntPtr newWndProcPtr = Marshal.GetFunctionPointerForDelegate(_newWndProcDelegate);
        _oldWndProc = Win32Helper.SetWindowLongPtr(WindowNative.GetWindowHandle(this), (int)WindowLongIndexFlags.GWLP_WNDPROC, newWndProcPtr);
    }

    /// <summary>
    /// Does nothing unless the presenter is an OverlappedPresenter; the button colors use fixed
    /// dark foregrounds rather than theme-dependent ones.
    /// </summary>
    private void ApplyTitleBarSettings()
    {
        if (_appWindow.Presenter is OverlappedPresenter p)
        {
            p.IsMinimizable = true; //允许最小化
            p.IsMaximizable = false;//不允许最大化
            p.IsResizable = false;// 不允许调整窗口大小

            _appWindow.SetPresenter(p);

            _appWindow.TitleBar.ExtendsContentIntoTitleBar = true;

            _appWindow.TitleBar.IconShowOptions = IconShowOptions.HideIconAndSystemMenu;

            // 标题栏使用透明色
            _appWindow.TitleBar.ButtonBackgroundColor = Colors.Transparent;
            _appWindow.TitleBar.ButtonInactiveBackgroundColor = Colors.Transparent;

            // 悬停背景色
            _appWindow.TitleBar.ButtonHoverBackgroundColor = ColorHelper.FromArgb(16, 0, 0, 0);
            _appWindow.TitleBar.ButtonHoverForegroundColor = ColorHelper.FromArgb(229, 0, 0, 0);

            _appWindow.TitleBar.ButtonInactiveForegroundColor = ColorHelper.FromArgb(225, 200, 200, 200);
            _appWindow.TitleBar.ButtonForegroundColor = ColorHelper.FromArgb(229, 0, 0, 0);
        }
    }

    /// <summary>
    /// Expects ShowContent to have added the page first; First() on an empty Children collection
    /// throws.
    /// </summary>
    public async Task InitWebViewAsync()
    {
        if (ContentContainer.Children.First() is WebContainerPage webContainerPage)
        {
            await webContainerPage.InitWebViewAsync();
        }
    }

    /// <summary>
    /// The window is never closed here: the close is cancelled and only reported to the web side
    /// through RegisterCloseClientWindow, which decides what happens next.
    /// </summary>
    private void OnAppWindowClosing(AppWindow sender, AppWindowClosingEventArgs args)
    {
        JsWindowRequest.GetInstance().RegisterCloseClientWindow();
        args.Cancel = true; //阻止窗口关闭流程
        LogHelper.Debug(LogConsts.AppTag, $"OnClientClosing is closing ", nameof(OnAppWindowClosing));
    }

    private void OnWindowActived(object sender, WindowActivatedEventArgs args)
    {
        try
        {
            // Only code and pointer activation count as active; any other state is logged and
            // returns before the active-status message is posted.
            if (args.WindowActivationState == WindowActivationState.CodeActivated || args.WindowActivationState == WindowActivationState.PointerActivated)
            {
                LogHelper.Debug(LogConsts.AppTag, $"WindowActivationState is Activated", nameof(OnWindowActived));

                JsWindowRequest.GetInstance().SetWindowActived(true);
                string model = GlobalHelper.GetInstance().PcModel;
                // The voiceprint data request is sent only for models listed in
                // NoiseReduction_Support.
                if (PcControlCenter.Helper.GlobalConsts.NoiseReduction_Support.Contains(model))
                {
                    VoiceprintRecordingViewModel.GetInstance().SendRecordRequest("get_enroll_train_data");
                }
                PostMessage(WindowNative.GetWindowHandle(this), WindowMessage.WM_NCMOUSEMOVE, new IntPtr(2), IntPtr.Zero);
            }
            else if (args.WindowActivationState == WindowActivationState.Deactivated)
            {
                LogHelper.Debug(LogConsts.AppTag, $"WindowActivationState is Deactivated", nameof(OnWindowActived));
                JsWindowRequest.GetInstance().SetWindowActived(false);
            }
            else
            {
                LogHelper.Error(LogConsts.AppTag, $"WindowActivationState is not Exist", nameof(OnWindowActived));
                return;
            }
            JsWindowRequest.GetInstance().PostWebWindowActiveStatus("register_window_active_change", JsWindowRequest.GetInstance().GetRegisterWindowActiveChangeQueryId());
        }
        catch (Exception e)
        {

            LogHelper.Error(LogConsts.AppTag, $"WindowActivationState Exception is {e}", nameof(OnWindowActived));
        }
    }
    /// <summary>
    /// Async void handler: exceptions after the await are not seen by the caller, and the method
    /// may resume after later Changed events have started.
    /// </summary>
    private async void OnAppWindowChanged(AppWindow sender, AppWindowChangedEventArgs args)
    {
        LogHelper.Debug(LogConsts.AppTag, $"OnAppWindowChanged, pos: {args.DidPositionChange}, size: {args.DidSizeChange}, " +
            $"visibility: {args.DidVisibilityChange}", nameof(OnAppWindowChanged));

        if (args.DidPositionChange)
        {
            // When the window moves, the window found by FindChromeWidget is moved to the same
            // position; SWP_NOZORDER keeps its stacking order, so HWND_BOTTOM has no effect, and
            // SWP_NOSIZE leaves its size alone.
            long webviewHwnd = NativeApiWrapper.WindowHelper.FindChromeWidget();
            if (webviewHwnd != 0)
            {
                SetWindowPos(new IntPtr(webviewHwnd), SpecialWindowHandles.HWND_BOTTOM, _appWindow.Position.X, _appWindow.Position.Y, _appWindow.Size.Width, _appWindow.Size.Height, SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_NOZORDER | SetWindowPosFlags.SWP_NOACTIVATE);
            }
        }


        if (args.DidSizeChange)
        {
            //文字大小变化导致dpi变化，发生窗口变化事件
            float scaleFactor = GetWindowScaleFactor(this);
            // A changed scale factor means text or display scaling changed, so width is nudged +1
            // and, 10 ms later, back -1 to force a relayout; the nudge targets
            // App.Current.StartupWindow.
            if (previousDpi != scaleFactor)
            {
                previousDpi = scaleFactor;
                LogHelper.Debug(LogConsts.AppTag, $"OnAppWindowChanged, ResizeWindow", nameof(OnAppWindowChanged));

                Windows.Graphics.SizeInt32 testSize = App.Current.StartupWindow.AppWindow.Size;
                testSize.Width++;
                App.Current.StartupWindow.AppWindow.Resize(testSize);

                await Task.Delay(10);
                testSize.Width--;
                App.Current.StartupWindow.AppWindow.Resize(testSize);
            }
            string wStr = Application.Current.Resources["MainWindowWidth"].ToString();
            string hStr = Application.Current.Resources["MainWindowHeight"].ToString();
            // Size comes from the MainWindowWidth and MainWindowHeight resources times the scale:
            // e.g. 1000 at scale 1.5 gives 1500. The drag rectangle then starts at x=60, is 1440
            // wide and 54 high, leaving the left 40 logical pixels outside it.
            int width = (int)(Math.Round(double.Parse(wStr) * scaleFactor));
            int height = (int)(Math.Round(double.Parse(hStr) * scaleFactor));
            List<RectInt32> rectInt32List = new List<RectInt32>();
            RectInt32 pRectInt32First = new RectInt32((int)(40 * scaleFactor), 0, width - (int)(40 * scaleFactor), (int)(36 * scaleFactor));
            rectInt32List.Add(pRectInt32First);
            _appWindow.TitleBar.SetDragRectangles(rectInt32List.ToArray());

            // Forces the client back to the fixed design size; this can raise another size change,
            // but previousDpi then matches, so no second nudge occurs.
            AppWindow.ResizeClient(new Windows.Graphics.SizeInt32(width, height));
        }

        // 收到size change时，sender的size不能保证是最终大小
        if (sender.ClientSize.Width > 0 && sender.ClientSize.Height > 0 && sender.IsVisible)
        {
            Activate();
        }
    }

    public XamlRoot GetXamlRoot()
    {
        return ContentContainer.XamlRoot;
    }


    /// <summary>
    /// Defaults keep the plain path: no resize nudge, and the normal post-privacy checks run.
    /// </summary>
    public async void ShowActivated(bool forceResize = false, bool is_privacy_agree = true)//强制触发大小变化重新布局
    {
        if (forceResize)
        {
            LogHelper.Debug(LogConsts.AppTag, $"ShowActivated, ResizeWindow", nameof(ShowActivated));

            if (_appWindow != null)
            {
                Windows.Graphics.SizeInt32 testSize = _appWindow.Size;
                testSize.Width++;
                _appWindow.Resize(testSize);

                await Task.Delay(10);
                testSize.Width--;
                _appWindow.Resize(testSize);
            }
            else
            {
                LogHelper.Debug(LogConsts.AppTag, $"ShowActivated, _appWindow is null", nameof(ShowActivated));
            }
        }

        Activate();

        // Activate alone may not bring the window to the foreground, so ForceActivateWindow is
        // called with the same handle as well.
        NativeApiWrapper.WindowHelper.ForceActivateWindow((int)WindowNative.GetWindowHandle(this));
       
        LogHelper.Debug(LogConsts.AppTag, $"ShowActivated, ForceActivateWindow", nameof(ShowActivated));

        // Until privacy is agreed, only the privacy window is shown; authorization and update
        // checks wait for a later call with is_privacy_agree true.
        if (is_privacy_agree == false)
        {
            PrivacyService.GetInstance().ShowPrivacyWindowsAsync();
            LogHelper.Debug(LogConsts.AppTag, $"ShowActivated, ShowPrivacyWindowsAsync", nameof(ShowActivated));
        }
        else
        {
            FirstShowActivedCheckIsNeedShowMiServiceAuthorization();

            CheckIsEnforceUpdate();
        }
    }

    /// <summary>
    /// One-shot flag: it is cleared after the first check whether or not the authorization window
    /// was shown.
    /// </summary>
    private bool _isFirstShowActived = true;
    public void FirstShowActivedCheckIsNeedShowMiServiceAuthorization()
    {
        if (_isFirstShowActived)
        {
            if (PrivacyService.GetInstance().NeedShowMiServiceAuthorization())
            {
                LogHelper.Debug(LogConsts.AppTag, $" First ShowActivated ShowMiServiceAuthorizationWindowsAndCheckUpdate Only once", nameof(FirstShowActivedCheckIsNeedShowMiServiceAuthorization));
                OTAService.GetInstance().ShowMiServiceAuthorizationWindowsAndCheckUpdate();
            }
            _isFirstShowActived = false;
        }
    }

    /// <summary>
    /// Shows the update window only when both IsHasUpdata and IsEnforceUpdate are true; an optional
    /// update is left alone here.
    /// </summary>
    public void CheckIsEnforceUpdate()
    {
        if (OTAService.GetInstance().IsHasUpdata)
        {
            if (OTAService.GetInstance().IsEnforceUpdate)
            {
                //只有 IsHasUpdata == true 并且 IsEnforceUpdate=true 才需要强制显示
                LogHelper.Debug(LogConsts.AppTag, $" OTA ShowActivated Show Client Update Windows ", nameof(CheckIsEnforceUpdate));
                OTAService.GetInstance().ShowUpdateWindows();// 弹出更新对话框
                return;
            }
        }
    }

    public void HideSplash()
    {
        // The collapse is queued through UIDispathHelper.TryEnqueue instead of setting SplashGrid
        // directly, so it runs later and not inside this call.
        UIDispathHelper.TryEnqueue(() =>
        {
            LogHelper.Debug(LogConsts.AppTag, $"HideSplash, Visibility: {SplashGrid.Visibility}", nameof(HideSplash));
            SplashGrid.Visibility = Visibility.Collapsed;
        });
    }

    public void ShowContent(bool activate)
    {
        // The page is created only once; later calls reuse the existing children and only
        // re-center the window.
        if (ContentContainer.Children.Count == 0)
        {
            WebContainerPage webContainerPage = new WebContainerPage();
            ContentContainer.Children.Add(webContainerPage);
            //只负责加入ContentContainer不初始化WebView ，后面必须要呼叫 InitWebViewAsync
        }
        else
        {
            var webContainerPage = ContentContainer.Children.First() as WebContainerPage;
        }

        // 居中显示
        float scaleFactor = GetWindowScaleFactor(this);
        string wStr = Application.Current.Resources["MainWindowWidth"].ToString();
        string hStr = Application.Current.Resources["MainWindowHeight"].ToString();
        int width = (int)(Math.Round(double.Parse(wStr) * scaleFactor));
        int height = (int)(Math.Round(double.Parse(hStr) * scaleFactor));

        DisplayArea primaryDisplay = DisplayArea.Primary;
        int screenWidth = primaryDisplay.WorkArea.Width;  // x
        int screenHeight = primaryDisplay.WorkArea.Height; // y

        // 计算窗口左上角的坐标
        int posX = (screenWidth - width) / 2;
        int posY = (screenHeight - height) / 2;

        base.AppWindow.ResizeClient(new Windows.Graphics.SizeInt32(width, height));
        base.AppWindow.Move(new Windows.Graphics.PointInt32(posX, posY)); // 将窗口移动到屏幕中央

        if (activate == true)
        {
            ShowActivated();
        }
    }
}
