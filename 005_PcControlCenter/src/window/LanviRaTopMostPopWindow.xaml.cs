/*
 * Shows a centered, non-resizable popup that hosts LanviRaTaskPopPage for one device and one
 * dialog type. InitWindow reads the base size from application resources, configures the presenter
 * and a transparent extended title bar, and sizes the window. It then navigates ContentFrame with
 * a new LanviRaTaskPopPageViewModel carrying the device ID and dialog type. SetWindowSize scales
 * the base size by the window DPI and centers it on the primary work area, and OnAppWindowChanged
 * reapplies that size whenever the window is resized.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Win32;
using PInvoke;
using static PInvoke.User32;
using PcManagerSharedLib;
using PcControlCenter.Helper;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Models.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcControlCenter.ViewModels.LanviRaViewModel;
using PcControlCenter.Views;
using PcControlCenter.Views.LanviRaPage;
using System;
using Windows.Storage;
using Windows.UI;
using WinRT;

namespace PcControlCenter.window
{
    public sealed partial class LanviRaTopMostPopWindow : Window
    {
        private AppWindow _appwindow = null;

        private int _baseWidth ;
        private int _baseHeight;

        private IntPtr _curHwnd = IntPtr.Zero;
        private uint currentdpi = 96;

        /// <summary>
        /// Resolved once when the window is created.
        /// </summary>
        private ILanviRaUIService _lanviRaUIService = IocHelper.Services.GetService<ILanviRaUIService>();
        public LanviRaTopMostPopWindow(LanviRaPopDialogType dialogType, uint device_id)
        {
            this.InitializeComponent();
            InitWindow(dialogType, device_id);
        }

        public void InitWindow(LanviRaPopDialogType dialogType, uint device_id)
        {
            // The handle is taken first because SetWindowSize reads the DPI from it.
            _curHwnd = WinRT.Interop.WindowNative.GetWindowHandle(this);
            _appwindow = this.AppWindow;

            string windowWidthStr = Microsoft.UI.Xaml.Application.Current.Resources["LanviRaTopMostPopWindowsWidth"].ToString();
            string windowHeightStr = Microsoft.UI.Xaml.Application.Current.Resources["LanviRaTopMostPopWindowsHeight"].ToString();
            _baseWidth = int.Parse(windowWidthStr);
            _baseHeight = int.Parse(windowHeightStr);

            if (_appwindow is not null)
            {
                OverlappedPresenter presenter = _appwindow.Presenter as OverlappedPresenter;
                presenter!.IsResizable = false;
                presenter.IsMaximizable = false;
                presenter.IsMinimizable = false;
                _appwindow.SetPresenter(presenter);
                // Raises the popup above other windows in z-order when it is set up.
                _appwindow.MoveInZOrderAtTop();
                _appwindow.TitleBar.ExtendsContentIntoTitleBar = true;

                Color buttonBackgroundColor = Microsoft.UI.Colors.Transparent;
                // Black at alpha 229 out of 255, so the caption button glyphs are slightly
                // transparent.
                Color buttonForegroundColor = Windows.UI.Color.FromArgb(229, 0, 0, 0);

                _appwindow.TitleBar.ButtonBackgroundColor = buttonBackgroundColor;
                _appwindow.TitleBar.ButtonForegroundColor = buttonForegroundColor;
                _appwindow.TitleBar.ButtonInactiveBackgroundColor = buttonBackgroundColor;
                _appwindow.TitleBar.ButtonInactiveForegroundColor = buttonForegroundColor;

                // 监听窗口变化
                _appwindow.Changed += OnAppWindowChanged;
                // Sizing runs only inside this block, so the window is sized and centered only
                // when an AppWindow exists.
                ModifyWindowSize(_baseWidth, _baseHeight);
            }

            // Each popup gets its own view model; unlike the menu window, nothing is stored on the
            // UI service.
            LanviRaTaskPopPageViewModel pageViewModel = new LanviRaTaskPopPageViewModel();


            pageViewModel.CurDeviceID = device_id;
            pageViewModel.DialogType = dialogType;
            // The popup source is always set to Unknown here, whatever the dialog type.
            pageViewModel.DialogPopupSource = PopupSource.Unknown;
            NavigationRootPageArgs page_param = new NavigationRootPageArgs { NavigationRootViewModel = pageViewModel };

            ContentFrame.Navigate(typeof(LanviRaTaskPopPage), page_param);
        }


        /// <summary>
        /// 配置窗口大小并居中
        /// </summary>
        private void SetWindowSize(int width, int height)
        {
            var dpi = GetDpiForWindow(this._curHwnd);
            // 120 DPI gives 1.25, so a base width of 400 becomes 500 pixels.
            float scalingFactor = (float)dpi / 96;

            // 计算窗口的宽度和高度
            int windowWidth = (int)(width * scalingFactor);
            int windowHeight = (int)(height * scalingFactor);

            DisplayArea displayArea = DisplayArea.Primary;
            // 计算居中偏移量
            int offsetX = displayArea.WorkArea.Width - windowWidth;
            // Offsets use only the work area size; half of each becomes the top-left corner, for
            // example (1920 - 500) / 2 = 710.
            int offsetY = displayArea.WorkArea.Height - windowHeight;

            // 计算窗口居中的坐标
            int centerX = offsetX / 2;
            int centerY = offsetY / 2;
            // SWP_NOSIZE means SetWindowPos only moves and shows the window; the size is applied
            // by ResizeClient below.
            var flags = PInvoke.User32.SetWindowPosFlags.SWP_NOSIZE | PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW;

            // 将窗口居中
            SetWindowPos(_curHwnd, SpecialWindowHandles.HWND_TOP, centerX, centerY, windowWidth, windowHeight, flags);
            // Sets the client area, not the outer frame, to the scaled size.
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
            // Any size change is reset to the base size, so the popup cannot stay at another size.
            if (args.DidSizeChange == true)
            {
                ModifyWindowSize(_baseWidth, _baseHeight);
            }
        }
    }
}
