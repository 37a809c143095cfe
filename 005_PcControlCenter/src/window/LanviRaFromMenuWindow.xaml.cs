/*
 * Hosts a fixed-size, centered window opened from the file context menu for one file or folder,
 * and shows it by navigating ContentFrame to LanviRaFromMenuPage. The constructor reads the base
 * size from application resources, locks the presenter and sizes the window. It then builds a
 * DropTaskModel and stores it on the menu page view model held by ILanviRaUIService, creating that
 * view model only when the service has none. SetWindowSize scales the base size by the window DPI,
 * extends content into a transparent title bar and centers the window, and OnAppWindowChanged
 * reapplies it after any size change. Activation events start and stop a static two-second timer
 * that asks the service to refresh device visibility.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.Win32;
using PcManagerSharedLib;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.LanviRaViewModel;
using PcControlCenter.Views;
using PcControlCenter.Views.LanviRaPage;
using Windows.UI;
using WinRT;
using PInvoke;
using static PInvoke.User32;
using System;
using Windows.Storage;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.ViewModels;
using System.Diagnostics;

namespace PcControlCenter.window
{
    public sealed partial class LanviRaFromMenuWindow : Window
    {
        /// <summary>
        /// Window caption, written to the native window through SetWindowText every time
        /// SetWindowSize runs.
        /// </summary>
        private string WindowName = ResourcesHelper.Resources("LanviRa/Text");
        private ILanviRaUIService _lanviRaUIService = IocHelper.Services.GetService<ILanviRaUIService>();
        private FileSuffixHelper fileSuffixHelper = new FileSuffixHelper();


        AppWindow _appWindow = null;
        IntPtr _curHwnd;

        private int _baseWidth;
        private int _baseHeight;
        /// <summary>
        /// Static, so every instance of this window shares one field; each constructor replaces it
        /// with a new timer, and OnTimedEvent is static because of that.
        /// </summary>
        private static System.Timers.Timer aTimer;
        /// <summary>
        /// Opens from the file context menu for one file or folder. The page view models live on
        /// the shared ILanviRaUIService, so a second window reuses and overwrites the same menu
        /// page state instead of creating its own.
        /// </summary>
        public LanviRaFromMenuWindow(string filename, uint filecount,bool folder)
        {
            this.InitializeComponent();

            // A timer built with an interval starts disabled, so Elapsed fires every 2000 ms only
            // after OnWindowActivated enables it on CodeActivated; AutoReset keeps it repeating
            // until it is disabled.
            aTimer = new(2000);
            aTimer.Elapsed += OnTimedEvent;
            aTimer.AutoReset = true;

            string windowWidthStr = Microsoft.UI.Xaml.Application.Current.Resources["LanviRaFromMenuWindowsWidth"].ToString();
            string windowHeightStr = Microsoft.UI.Xaml.Application.Current.Resources["LanviRaFromMenuWindowsHeight"].ToString();
            // Both values are in unscaled pixels and are scaled by DPI in SetWindowSize; int.Parse
            // throws FormatException if a resource is not a whole number.
            _baseWidth = int.Parse(windowWidthStr);
            _baseHeight = int.Parse(windowHeightStr);

            _curHwnd = WinRT.Interop.WindowNative.GetWindowHandle(this);
            _appWindow = this.AppWindow;
            _appWindow.SetIcon("Assets/NotifyIcon.ico");
            if (_appWindow is not null)
            {
                // Turning off maximize, minimize and resize keeps the window at the base size
                // together with OnAppWindowChanged.
                OverlappedPresenter presenter = _appWindow.Presenter as OverlappedPresenter;
                presenter.IsMaximizable = false;
                presenter.IsResizable = false;
                presenter.IsMinimizable = false;
                _appWindow.SetPresenter(presenter);
                // 监听窗口变化
                _appWindow.Changed += OnAppWindowChanged;
            }
            // Must run after _curHwnd and _appWindow are set, because SetWindowSize reads the DPI
            // from the handle and the title bar from the AppWindow.
            ModifyWindowSize(_baseWidth, _baseHeight);

            LanviRaFromControlCenterViewModel pageViewModel = new LanviRaFromControlCenterViewModel();


            string imageurl = "ms-appx:///PcControlCenter/Assets/lanvira/drop_unknown.svg";
            // Folders get the folder icon; for files the icon path comes from FileSuffixHelper
            // based on the file name.
            if (folder)
            {
                imageurl = "ms-appx:///PcControlCenter/Assets/lanvira/drop_folder.svg";
            }
            else
            {
                imageurl = fileSuffixHelper.GetDropFileFromatFromFile(filename);
            }

            // Only the path, icon and count are known from the menu, so the total size is passed
            // as 0.
            DropTaskModel taskitem = new DropTaskModel(
                filePath: filename,
                imageUrl: imageurl,
                fileSumCount: filecount,
                fileSumSize: 0
            );

            // When the service already holds a menu page view model, it is updated in place, so
            // any page bound to it shows the new file.
            if (_lanviRaUIService.dropFromMenuPageVM is not null)
            {
                _lanviRaUIService.dropFromMenuPageVM.CurFileItem = taskitem;
                _lanviRaUIService.dropFromMenuPageVM.FileName = filename;
                // For example, a filecount of 3 gives "3" followed by the localized FileCount/Text
                // string.
                _lanviRaUIService.dropFromMenuPageVM.FileCountText = filecount.ToString() + ResourcesHelper.Resources("FileCount/Text").ToString();
            }
            else
            {
                LanviRaFromMenuPageViewModel menuPageViewModel = new LanviRaFromMenuPageViewModel();
                menuPageViewModel.CurFileItem = taskitem;
                menuPageViewModel.FileName = filename;
                menuPageViewModel.FileCountText = filecount.ToString() + ResourcesHelper.Resources("FileCount/Text").ToString();
                _lanviRaUIService.dropFromMenuPageVM = menuPageViewModel;
            }

            // An existing control-center page view model on the service is kept; the new one is
            // stored only when the slot is empty.
            if (_lanviRaUIService.dropContorlCenterPageVM is null)
            {
                _lanviRaUIService.dropContorlCenterPageVM = pageViewModel;
            }
            // The page receives the service's menu view model, not a private copy, so its bindings
            // follow the shared state set above.
            NavigationRootPageArgs page_param = new NavigationRootPageArgs { NavigationRootViewModel = _lanviRaUIService.dropFromMenuPageVM };

            ContentFrame.Navigate(typeof(LanviRaFromMenuPage), page_param);
        }

        /// <summary>
        /// 在ContentFrame中导航到指定类型的页面并传递参数.
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="param">参数</param>
        public void NavigateTo(Type type, object param)
        {
            // Lets other code replace the page shown in ContentFrame; the parameter is passed to
            // the target page unchanged.
            ContentFrame.Navigate(type, param);
        }

        /// <summary>
        /// 配置窗口大小
        /// 配置透明的标题栏
        /// </summary>
        private void SetWindowSize(int width, int height)
        {
            var titleBar = _appWindow.TitleBar;
            var dpi = GetDpiForWindow(this._curHwnd);
            // GetDpiForWindow returns 96 at 100% scaling, so 144 DPI gives a factor of 1.5.
            float scalingFactor = (float)dpi / 96;

            // The title bar width comes from _baseWidth, not from the width argument.
            int titleBarWidth = (int)(_baseWidth * scalingFactor);
            // 32 pixels scaled by DPI; at 1.5 this is 48.
            int titleBarHeight = (int)(32 * scalingFactor);
            DisplayArea displayArea = DisplayArea.Primary;
            titleBar.ExtendsContentIntoTitleBar = true;
            titleBar.ButtonBackgroundColor = Microsoft.UI.Colors.Transparent;
            titleBar.ButtonInactiveBackgroundColor = Microsoft.UI.Colors.Transparent;
            titleBar.ButtonForegroundColor = Microsoft.UI.Colors.Black;
            int rightWidth = (int)(96 * scalingFactor);
            // The drag region starts 35 pixels in from the left and stops 96 scaled pixels before
            // the title bar width, so the top-right area stays outside it.
            titleBar.SetDragRectangles(new Windows.Graphics.RectInt32[]
            {
            new Windows.Graphics.RectInt32(35,0, titleBarWidth - rightWidth,titleBarHeight )
            });
            // 计算窗口的宽度和高度
            int windowWidth = (int)(width * scalingFactor);
            int windowHeight = (int)(height * scalingFactor);

            // 计算居中偏移量
            int offsetX = displayArea.WorkArea.Width - windowWidth;
            // With a 1920 x 1040 work area and a 600 x 450 scaled window, the offsets are 1320 and
            // 590, giving a top-left corner of 660, 295.
            int offsetY = displayArea.WorkArea.Height - windowHeight;

            // 计算窗口居中的坐标
            int centerX = offsetX / 2;
            int centerY = offsetY / 2;
            // SWP_NOSIZE makes SetWindowPos ignore the width and height it is given, so it only
            // moves and shows the window; ResizeClient below sets the size.
            var flags = SetWindowPosFlags.SWP_NOSIZE | SetWindowPosFlags.SWP_SHOWWINDOW;
            SetWindowText(_curHwnd, WindowName);
            // 将窗口居中
            SetWindowPos(_curHwnd, SpecialWindowHandles.HWND_TOP, centerX, centerY, windowWidth, windowHeight, flags);
            // ResizeClient sizes the client area, not the outer frame, to the scaled dimensions.
            this.AppWindow.ResizeClient(new Windows.Graphics.SizeInt32(windowWidth, windowHeight));
        }

        public void ModifyWindowSize(int width, int height)
        {
            SetWindowSize(width, height);
        }
        /// <summary>
        /// 监听窗口变化事件
        /// </summary>
        private void OnAppWindowChanged(AppWindow sender, AppWindowChangedEventArgs args)
        {
            // Any size change is reset to the base size, which keeps the window at its configured
            // size.
            if (args.DidSizeChange == true)
            {
                ModifyWindowSize(_baseWidth, _baseHeight);
            }
        }
        private void OnWindowActivated(object sender, WindowActivatedEventArgs args)
        {
            LogHelper.Debug(LogConsts.ControlCenter, $"---OnWindowActivated, state: {args.WindowActivationState}");
            try
            {
                // The timer stops only when the window has lost focus and is also hidden; losing
                // focus while visible keeps it running.
                if (args.WindowActivationState == WindowActivationState.Deactivated) // 失去焦点
                {
                    if (_appWindow.IsVisible is false)
                    {
                        aTimer.Enabled = false;
                        // Resets device visibility on the shared service after the timer stops, so
                        // the periodic refresh is no longer running.
                        IocHelper.Services.GetService<ILanviRaUIService>()!.ResetDeviceShowVisibilityProperty();
                    }
                }
                else if (args.WindowActivationState == WindowActivationState.CodeActivated)
                {
                    // Only activation from code starts the refresh timer; PointerActivated leaves
                    // it unchanged.
                    aTimer.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("WindowBase", ex.Message);
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this call does not run on
        /// the UI thread.
        /// </summary>
        private static void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            IocHelper.Services.GetService<ILanviRaUIService>()!.UpdateDeviceShowVisibilityProperty();
        }
        private void DoubtButton_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the shell open the help address with the default browser; a
            // failure is logged and does not reach the caller.
            try
            {
                // 使用默认浏览器打开链接
                 Process.Start(new ProcessStartInfo
                 {
                     FileName = "https://help.example/pc-manager-help",
                     UseShellExecute = true
                 });
            }
            catch (Exception)
            {
                LogError("[LanviRaFromMenuWindow] 无法打开浏览器");
            }
        }
        private void LogError(string message)
        {
            // Prefixes every message with the ControlCenter log tag and an arrow.
            LogHelper.LoggerInstance.Error(LogConsts.ControlCenter + "-->" + message);
        }
    }
}
