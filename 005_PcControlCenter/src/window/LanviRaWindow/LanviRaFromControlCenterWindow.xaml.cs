/*
 * Hosts a fixed-size, non-resizable window whose frame starts on LanviRaFromControlCenterPage and
 * receives the window itself as its navigation parameter. The constructor works in order: it
 * computes the client size from resources and the display scale, hides the title bar, sets a drag
 * strip, centers and sizes the window, then subclasses its window procedure so that close system
 * commands are swallowed. A static two-second timer asks the shared ILanviRaUIService to update
 * device visibility. It is switched on by code activation and switched off, with a visibility
 * reset, when the window is deactivated while hidden.
 */
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.Views.LanviRaPage;
using PInvoke;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.ViewModels.LanviRaViewModel;
using PcManagerSharedLib;
using Microsoft.UI;
using WinRT.Interop;
using NativeApiWrapper;

using Timer = System.Timers.Timer;

namespace PcControlCenter.window.LanviRaWindow
{
    public sealed partial class LanviRaFromControlCenterWindow : Window
    {
        private AppWindow _appWindow;
        /// <summary>
        /// Client width in physical pixels: the resource value times the scale factor, rounded. For
        /// example, 400 at a scale of 1.5 gives 600.
        /// </summary>
        private int _baseWidth;
        private int _baseHeight;
        /// <summary>
        /// Backing field for DropSendListPageVM, which fills it on first read.
        /// </summary>
        private LanviRaSendListPageViewModel _dropSendListPageVM;
        
        public CurPageType CurPage
        {
            get { return _curPage; }
            set
            {
                _curPage = value;
            }
        }

        /// <summary>
        /// The getter creates the view model on first use, so assigning null makes the next read
        /// create a fresh one.
        /// </summary>
        public LanviRaSendListPageViewModel DropSendListPageVM
        {
            get
            {
                if (_dropSendListPageVM == null)
                {
                    _dropSendListPageVM = new LanviRaSendListPageViewModel();
                }
                return _dropSendListPageVM;
            }
            set
            {
                _dropSendListPageVM = value;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the caption is resolved before
        /// SetWindowText reads it.
        /// </summary>
        private string WindowName = ResourcesHelper.Resources("LanviRa/Text");

        private ILanviRaUIService _lanviRaUIService =
            IocHelper.Services.GetService<ILanviRaUIService>();

        /// <summary>
        /// Static, so it holds the timer of the most recently constructed window; OnTimedEvent is
        /// static to match.
        /// </summary>
        private static Timer aTimer;

        private CurPageType _curPage;

        /// <summary>
        /// The procedure that SetWindowLongPtr replaced; every message that WndProc does not
        /// swallow is forwarded to it.
        /// </summary>
        private nint _oldWndProc;

        /// <summary>
        /// Kept in a field so the delegate stays reachable while native code holds its function
        /// pointer; a collected delegate would leave that pointer dangling.
        /// </summary>
        private WndProcDelegate _newWndProcDelegate;

        private delegate nint WndProcDelegate(nint hwnd, uint msg, nuint wParam, nint lParam);

        public LanviRaFromControlCenterWindow()
        {
            InitializeComponent();


            // A System.Timers.Timer starts disabled and raises Elapsed on a thread-pool thread
            // every 2000 ms until OnWindowActivated switches it off.
            aTimer = new Timer(2000);
            aTimer.Elapsed += OnTimedEvent;
            aTimer.AutoReset = true;

            // 获取高度宽度
            var widthStr = Microsoft.UI.Xaml.Application.Current.Resources["LanviRaFromControlCenterWindowsWidth"].ToString();
            var heightStr = Microsoft.UI.Xaml.Application.Current.Resources["LanviRaFromControlCenterWindowsHeight"].ToString();
            // Sizes and paddings below are multiplied by this factor to turn layout units into
            // physical pixels.
            var scaleFactor = PcManagerSharedLib.Win32Helper.GetWindowScaleFactor(this);
            _baseWidth = (int)Math.Round(double.Parse(widthStr) * scaleFactor);
            _baseHeight = (int)Math.Round(double.Parse(heightStr) * scaleFactor);


            _appWindow = AppWindow;

            _appWindow.SetIcon("Assets/NotifyIcon.ico");


            User32.SetWindowText(WinRT.Interop.WindowNative.GetWindowHandle(this), WindowName);

            if (_appWindow != null)
            {
                // With maximize, minimize and resize disabled, the sizes set below are the only
                // client size the user sees.
                var presenter = _appWindow.Presenter as OverlappedPresenter;

                // 控制窗口的行为或外观
                presenter.IsMaximizable = false;
                presenter.IsResizable = false;
                presenter.IsMinimizable = false;

                _appWindow.SetPresenter(presenter);

                // hide title bar
                var titleBar = _appWindow.TitleBar;
                titleBar.ExtendsContentIntoTitleBar = true;
                titleBar.ButtonBackgroundColor = Colors.Transparent;
                titleBar.ButtonInactiveBackgroundColor = Colors.Transparent;
                titleBar.ButtonForegroundColor = Colors.Black;


                // The drag strip starts 35 scaled pixels in and leaves 96 on the right for the
                // caption buttons. At scale 1.0 and width 400 it is x=35, width 269 and height 32.
                int buttonWidth = (int)(35 * scaleFactor);  // 按钮宽度
                int rightPadding = (int)(96 * scaleFactor);  // 右侧 padding
                int titleBarHeight = (int)(32 * scaleFactor);  // 标题栏高度
                int Width = _baseWidth;
                // 设置拖动矩形，避开左侧padding和右侧按钮区域
                titleBar.SetDragRectangles(new[]
                {
                    new Windows.Graphics.RectInt32(buttonWidth, 0,
                        Width - buttonWidth - rightPadding,
                        titleBarHeight) // 中间拖动区域
                });
                
            
                // Move to center
                var displayArea = DisplayArea.Primary;
                // Centered within the primary display's work-area size. For example, (1920 − 600)
                // / 2 gives an x of 660.
                var x = (displayArea.WorkArea.Width - _baseWidth) / 2;
                var y = (displayArea.WorkArea.Height - _baseHeight) / 2;
                AppWindow.ResizeClient(new Windows.Graphics.SizeInt32(
                    _baseWidth,
                    _baseHeight));

                AppWindow.Move(new Windows.Graphics.PointInt32(x, y));

                // Subscribed after the first resize, so the initial sizing does not trigger the
                // handler.
                _appWindow.Changed += OnAppWindowChanged;

                // 设置新的窗口过程
                _newWndProcDelegate = WndProc;
                // The function pointer stays valid only while _newWndProcDelegate is referenced.
                var newWndProc = Marshal.GetFunctionPointerForDelegate(_newWndProcDelegate);
                _oldWndProc = Win32Helper.SetWindowLongPtr(
                    WinRT.Interop.WindowNative.GetWindowHandle(this),
                    Win32Helper.GWL_WNDPROC,
                    newWndProc);
            }


            // Creates the shared menu view model before navigation so the first page finds it set.
            if (_lanviRaUIService.dropFromMenuPageVM == null)
            {
                _lanviRaUIService.dropFromMenuPageVM = new LanviRaFromMenuPageViewModel();
            }
            // Passes the window as the parameter so the page can call NavigateTo or
            // BackToMainPage.
            ContentFrame.Navigate(typeof(LanviRaFromControlCenterPage), this);
        }

        public void NavigateTo(Type type, object param)
        {
            this.ContentFrame.Navigate(type, param);
        }

        public void BackToMainPage()
        {
            this.ContentFrame.GoBack();
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            this.BackToMainPage();
        }

        /// <summary>
        /// Rebuilds the same title-bar colors and drag strip whenever the size changes, since the
        /// strip is fixed in pixels.
        /// </summary>
        private void OnAppWindowChanged(AppWindow sender, AppWindowChangedEventArgs args)
        {
            if (args.DidSizeChange)
            {
                // 获取高度宽度
                var widthStr = Microsoft.UI.Xaml.Application.Current.Resources["LanviRaFromControlCenterWindowsWidth"].ToString();
                var titleBar = _appWindow.TitleBar;
                var scaleFactor = PcManagerSharedLib.Win32Helper.GetWindowScaleFactor(this);
                // Truncates where the constructor rounds, so at fractional scales this width can
                // be one pixel less than _baseWidth.
                var Width = (int)(double.Parse(widthStr) * scaleFactor);

                int titleBarHeight = (int)(32 * scaleFactor);  // 标题栏高度
                var displayArea = DisplayArea.Primary;

                // hide title bar
                titleBar.ExtendsContentIntoTitleBar = true;
                titleBar.ButtonBackgroundColor = Colors.Transparent;
                titleBar.ButtonInactiveBackgroundColor = Colors.Transparent;
                titleBar.ButtonForegroundColor = Colors.Black;


                int leftPadding = (int)(35 * scaleFactor);  // 左侧 padding
                int rightPadding = (int)(96 * scaleFactor);  // 右侧 padding

                // 设置拖动矩形，避开左侧padding和右侧按钮区域
                titleBar.SetDragRectangles(new[]
                {
                    new Windows.Graphics.RectInt32(
                        leftPadding, 
                        0,
                        Width - leftPadding - rightPadding,
                        titleBarHeight) // 中间拖动区域
                });
            }
        }

        /// <summary>
        /// Uses async void, so its own catch is the only handler for failures. It nudges the window
        /// one pixel right and back after 10 ms before activating and force-activating it.
        /// </summary>
        public async void ShowActivated()
        {
            try
            {
                LogHelper.Debug(LogConsts.AppTag, "ShowActivated", "ShowActivated");
                if (_appWindow == null)
                {
                    LogHelper.Debug(LogConsts.AppTag, "ShowActivated, _appWindow is null", "ShowActivated");
                    return;
                }

                LogHelper.Debug(LogConsts.AppTag, "MoveWindow", "ShowActivated");

                // 窗口位置偏移一下
                var pos = this._appWindow.Position;
                // Restoring the saved position after the delay leaves the window where it was.
                this._appWindow.Move(new Windows.Graphics.PointInt32(pos.X + 1, pos.Y));
                await Task.Delay(10);
                this._appWindow.Move(pos);

                LogHelper.Debug(LogConsts.AppTag, "Activate()", "ShowActivated");

                this.Activate();
                WindowHelper.ForceActivateWindow(WindowNative.GetWindowHandle(this));
            }

            catch (Exception e)
            {
                LogHelper.Error(LogConsts.AppTag,$"ShowActivated error: {e.Message}");
            }
        }

        /// <summary>
        /// The timer runs only from a CodeActivated event until a deactivation while the window is
        /// hidden; a deactivation while still visible leaves it running.
        /// </summary>
        private void OnWindowActivated(object sender, WindowActivatedEventArgs args)
        {
            LogHelper.Debug(LogConsts.ControlCenter, $"---OnWindowActivated, state: {args.WindowActivationState}");
            try
            {
                if (args.WindowActivationState == WindowActivationState.Deactivated)
                {
                    if (!_appWindow.IsVisible)
                    {
                        aTimer.Enabled = false;
                        // Resets visibility so a later showing starts from the service's reset
                        // state rather than the last timer update.
                        IocHelper.Services.GetService<ILanviRaUIService>()
                            .ResetDeviceShowVisibilityProperty();
                    }
                }
                else if (args.WindowActivationState == WindowActivationState.CodeActivated)
                {
                    aTimer.Enabled = true;
                }
            }
            catch (Exception e)
            {
                LogHelper.Error("WindowBase", e.Message);
            }
        }

        /// <summary>
        /// Runs on a timer thread and resolves the service afresh on each tick.
        /// </summary>
        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            IocHelper.Services.GetService<ILanviRaUIService>().UpdateDeviceShowVisibilityProperty();
        }



        /*
         *
         * Doubt button.
         * 
         */
        private void DoubtButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute is required for a URL to open in the default browser instead of
                // being run as a program.
                Process.Start(new ProcessStartInfo
                {
                    FileName = "https://support.example/pc-manager-help",
                    UseShellExecute = true
                });
            }
            catch (Exception)
            {
                // A failure to launch is logged with the ControlCenter prefix and otherwise
                // ignored.
                this.LogError("[LanviRaFromControlCenterWindow] 无法打开浏览器");
            }
        }

        /// <summary>
        /// Replacement window procedure installed by the constructor.
        /// </summary>
        private nint WndProc(nint hwnd, uint msg, nuint wParam, nint lParam)
        {
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_CLOSE = 0xF060;


            // The wParam must equal SC_CLOSE exactly, so the title-bar close button and Alt+F4
            // both stop here.
            if (msg == WM_SYSCOMMAND && (uint)wParam == SC_CLOSE)
            {
                // Returning without forwarding means the default procedure never sees the close
                // request.
                return (IntPtr)1; // 阻止默认关闭操作
            }

            // All other messages go to the saved original procedure, which keeps normal window
            // behavior.
            return Win32Helper.CallWindowProc(_oldWndProc, hwnd, msg, wParam, lParam);
        }

        private void LogError(string message)
        {
            // Prefixes the ControlCenter log tag and an arrow before the message.
            LogHelper.LoggerInstance.Error(LogConsts.ControlCenter + "-->" + message);
        }
    }
}
