/*
 * Hosts a borderless, non-resizable toast window that a frame navigates to a given page type,
 * pinned to the bottom-right corner of the primary display's work area. PreShowToastWindow first
 * stretches the window to the full work-area size without moving it. ResetWindowPosition then
 * stores the page size in DIPs and places the window. For NotifyToastPage, the Changed handler
 * snaps any later move or resize back to that stored size and corner. Every placement passes the
 * InsertAfter z-order and never activates the window.
 */
using System;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using PcManagerSharedLib;
using Windows.Graphics;

namespace PcControlCenter.Views.NotifyToasts
{
    public sealed partial class NotifyToastWindow : Window
    {
        private const string TAG = "NotifyToastWindow";
        /// <summary>
        /// Gap in physical pixels between the window and the right and bottom edges of the work
        /// area; it is not DPI-scaled.
        /// </summary>
        private const int TabRadius = 20;

        private IntPtr _curHwnd;
        /// <summary>
        /// Page size in DIPs from the last ResetWindowPosition; a width of 0 means no placement is
        /// active.
        /// </summary>
        int _baseWidth = 0, _baseHeight = 0;
        /// <summary>
        /// Gates the snap-back handler so that deliberate sizing is not undone.
        /// </summary>
        bool _appWindowChangedAvailable = false;

        public NotifyToastWindow(Type type, object? param = null)
        {
            this.InitializeComponent();

            this._curHwnd = WinRT.Interop.WindowNative.GetWindowHandle(this);
            // Keeps the toast out of Alt+Tab and the taskbar switcher lists.
            this.AppWindow.IsShownInSwitchers = false;

            var presenter = this.AppWindow.Presenter as OverlappedPresenter;
            presenter.IsMinimizable = false;
            presenter.IsMaximizable = false;
            presenter.IsResizable = false;

            presenter.SetBorderAndTitleBar(false, false);

            // Hands the native handle and the swap-chain panel to the shared draw helper, so it
            // can render into this window.
            SubtitleTranscription.DrawManager.SwapChainPanelDrawHelper.GetInstance()
                .SetSwapChainPanel(_curHwnd, NotifyToastSwapChainPanel);

            ToastFrame.Navigate(type, param);

            // AppWindow.Changed只在页面导航后才能触发，导致只能在高度变更后才能修改大小，所以这里先挪过去了
            if (type == typeof(NotifyToastPage))
                AppWindow.Changed += AppWindow_Changed;

        }

        /// <summary>
        /// 有改动就改回来
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void AppWindow_Changed(Microsoft.UI.Windowing.AppWindow sender, Microsoft.UI.Windowing.AppWindowChangedEventArgs args)
        {
            // Stays false until ResetWindowPosition succeeds, so the work-area sizing done by
            // PreShowToastWindow is not reverted.
            if (!_appWindowChangedAvailable)
                return;
            if (args.DidSizeChange || args.DidPositionChange)
            {
                LogHelper.Debug(TAG, $"DidSizeChange||DidPositionChange,width:{_baseWidth},height:{_baseHeight}");
                SetWindowSize(_baseWidth, _baseHeight);
            }
        }

        /// <summary>
        /// 预先显示窗口
        /// </summary>
        public void PreShowToastWindow()
        {
            LogHelper.Debug(TAG, "PreShowToastWindow");
            // Turned off before resizing, because the resize raises Changed and would otherwise
            // snap back to the old base size.
            _appWindowChangedAvailable = false;
            var workArea = DisplayArea.Primary;
            PInvoke.User32.SetWindowPosFlags flag = PInvoke.User32.SetWindowPosFlags.SWP_NOACTIVATE
                | PInvoke.User32.SetWindowPosFlags.SWP_NOMOVE;
            // With SWP_NOMOVE, the 0,0 coordinates are ignored and only the size becomes the full
            // work-area size.
            PInvoke.User32.SetWindowPos(_curHwnd, this.InsertAfter,
                  0, 0, workArea.WorkArea.Width,
                  workArea.WorkArea.Height,
                  flag);
        }

        /// <summary>
        /// 重置窗口位置
        /// </summary>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        public void ResetWindowPosition(int pageWidth, int pageHeight)
        {
            LogHelper.Debug(TAG, $"ResetWindowPosition,width:{pageWidth},height:{pageHeight}");
            this._baseWidth = pageWidth;
            this._baseHeight = pageHeight;
            // A zero width hides the window instead of placing it, and SetWindowSize also refuses
            // to act in that case.
            if (this._baseWidth == 0)
            {
                this.AppWindow?.Hide();
                return;
            }
            SetWindowSize(_baseWidth, _baseHeight);
            // Enabled only after placement, so from here on, outside moves or resizes are
            // reverted.
            _appWindowChangedAvailable = true;
        }

        /// <summary>
        /// 设置窗口大小
        /// </summary>
        /// <param name="pageWidth"></param>
        /// <param name="pageHeight"></param>
        private void SetWindowSize(int pageWidth, int pageHeight)
        {
            LogHelper.Debug(TAG, $"SetWindowSize,width:{pageWidth},height:{pageHeight},_baseWidth:{this._baseWidth}");
            if (this._baseWidth == 0)
                return;
            // Converts the window DPI to a scale factor, for example 144 / 96 = 1.5.
            var dpi = PInvoke.User32.GetDpiForWindow(_curHwnd) / 96F;

            var workArea = DisplayArea.Primary;
            var width = (int)(pageWidth * dpi);
            var height = (int)(pageHeight * dpi);
            // Example: a 1920x1040 work area at 0,0 with a 360x120 page at scale 1.5 gives
            // 540x180, so x = 1920 - 540 - 20 = 1360 and y = 1040 - 180 - 20 = 840.
            var deltaX = workArea.WorkArea.Width - width - TabRadius;
            var deltaY = workArea.WorkArea.Height - height - TabRadius;
            var curX = workArea.WorkArea.X + deltaX;
            var curY = workArea.WorkArea.Y + deltaY;

            PInvoke.User32.SetWindowPosFlags flag = PInvoke.User32.SetWindowPosFlags.SWP_NOACTIVATE
                | PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW;
            PInvoke.User32.SetWindowPos(_curHwnd, this.InsertAfter,
                  curX, curY, width,
                  height, flag);
        }

        /// <summary>
        /// Places the window at raw physical coordinates without updating the base size. If the
        /// snap-back handler is attached and enabled, it resizes back to the base size.
        /// </summary>
        public void MoveAndResizeWindow(int x, int y, int width, int height)
        {
            PInvoke.User32.SetWindowPosFlags flag = PInvoke.User32.SetWindowPosFlags.SWP_NOACTIVATE
                | PInvoke.User32.SetWindowPosFlags.SWP_SHOWWINDOW;
            PInvoke.User32.SetWindowPos(_curHwnd, this.InsertAfter,
                  x, y, width,
                  height, flag);
        }

        private IntPtr InsertAfter
        {
            get
            {
                // The toast stays topmost unless the foreground window is fullscreen, in which
                // case it is placed as non-topmost.
                return !NativeApiWrapper.WindowHelper.IsForegroundFullscreen() ?
                    PInvoke.User32.SpecialWindowHandles.HWND_TOPMOST :
                    PInvoke.User32.SpecialWindowHandles.HWND_NOTOPMOST;
            }
        }
    }
}
