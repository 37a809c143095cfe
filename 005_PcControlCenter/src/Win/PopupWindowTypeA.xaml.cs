/*
 * Shows a borderless, non-resizable acrylic popup that hosts a page in its frame, placed near the
 * bottom-right of the primary display's work area and raised above the bottom by a stack offset
 * from its caller. The constructor records the requested size and offset, configures the window,
 * then sizes and positions it in physical pixels. A later move or resize onto a display with
 * another DPI repeats that placement. An optional one-shot timer reports a timeout to the
 * WindowManager singleton, which closes the window at once, or, when pointer tracking is on and
 * the pointer is over it, after the pointer leaves.
 */
using System;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using static PcControlCenter.Helper.EnumDefinition;
using PInvoke;
using System.Diagnostics;
using System.Runtime.InteropServices;
using WinRT.Interop;
using PcManagerSharedLib;
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Controls;
using Windows.Graphics;
using PcControlCenter.Views.Pages;
using Windows.Foundation;

namespace PcControlCenter.Win
{
    public sealed partial class PopupWindowTypeA : Window
    {
        private readonly int _windowId;
        private readonly AppWindow _appWindow;
        private readonly nint _curHwnd;
        private int _currentDPI;
        private int _windowWidth;
        private int _windowHeight;
        private PointInt32 _windowLocation;
        private PopUpWindowType _windowType;
        private Microsoft.UI.Dispatching.DispatcherQueueTimer? _timer;
        /// <summary>
        /// Set when the timer fires, so PointerExited can close the window when the pointer leaves.
        /// </summary>
        private bool _isTimeout;
        private const int kRightMargin = 30;
        private const int kBottomMargin = 30;
        public PopupWindowTypeA(PopUpWindowType type, Type page, object parameter, SizeInt32 size, PointInt32 point, int timeout, bool mouse_detect)
        {
            InitializeComponent();

            _curHwnd = WindowNative.GetWindowHandle(this);
            _appWindow = AppWindow;
            _windowType = type;

            // Size, placement and timer are set up only when an AppWindow exists; the page is
            // navigated either way.
            if (_appWindow is not null)
            {
                _windowWidth = size.Width;
                _windowHeight = size.Height;
                _windowLocation = point;
                Win32Helper.EnableWindowRoundCorner(this);
                InitWindow(timeout, mouse_detect);
            }

            SetForegroundWindow(_curHwnd);
            ContentFrame.Navigate(page, parameter);
        }

        void InitWindow(int timeout, bool mouse_detect)
        {

            _appWindow.Changed += OnAppWindowChanged;
            // The DPI is read before the first placement so SetWindowSizeAndPosition can convert
            // the requested size to physical pixels.
            _currentDPI = User32.GetDpiForWindow(_curHwnd);

            // Disable title bar
            var presenter = _appWindow.Presenter as Microsoft.UI.Windowing.OverlappedPresenter;
            presenter.IsMinimizable = false;
            presenter.IsMaximizable = false;
            presenter.IsResizable = false;
            presenter.SetBorderAndTitleBar(false, false);

            mouseDetect = mouse_detect;

            this.SystemBackdrop = new DesktopAcrylicBackdrop();

            SetWindowSizeAndPosition();
            presenter.IsAlwaysOnTop = false;
            _timer = this.DispatcherQueue.CreateTimer();
            _timer.IsRepeating = false;
            _timer.Tick += (s, e) =>
            {
                _isTimeout = true;
                _timer.Stop();
                // With the pointer inside, the timeout is reported with false and the window stays
                // open until PointerExited sees _isTimeout; otherwise it is reported with true and
                // every popup of this type is closed.
                if (!pointerEntered)
                {
                    WindowManager.Instance.OnTypeAWindowTimeout(_windowType, true);
                    WindowManager.Instance.HandleCloseTypeAWindow(_windowType);
                }
                else
                {
                    WindowManager.Instance.OnTypeAWindowTimeout(_windowType, false);
                }

            };
            // Int32.MaxValue means no auto-close, so the timer is created but never started; other
            // values are seconds, so 5 gives 5 * 10,000,000 ticks.
            if (timeout != Int32.MaxValue)
            {
                TimeSpan timeSpan = new TimeSpan(timeout * TimeSpan.TicksPerSecond);
                _timer.Interval = timeSpan;
                _timer.Start();
            }
        }

        private void OnAppWindowChanged(AppWindow sender, AppWindowChangedEventArgs args)
        {
            if (args.DidSizeChange || args.DidPositionChange)
            {
                var newDpi = User32.GetDpiForWindow(_curHwnd);
                // Placement is redone only when the DPI differs, not on every move.
                if (newDpi != _currentDPI)
                {
                    _currentDPI = newDpi;
                    SetWindowSizeAndPosition();
                }
            }
        }

        private void SetWindowSizeAndPosition()
        {
            // Scales the stored width and height in place and adds 2 pixels to each; at 144 DPI
            // the factor is 1.5, so a width of 400 becomes 602.
            float scalingFactor = _currentDPI / 96f;
            _windowWidth = (int)(_windowWidth * scalingFactor) + 2;
            _windowHeight = (int)(_windowHeight * scalingFactor) + 2;
            User32.SetWindowPosFlags flags = User32.SetWindowPosFlags.SWP_SHOWWINDOW;

            var primaryDisplay = Microsoft.UI.Windowing.DisplayArea.Primary;
            var workArea = primaryDisplay.WorkArea;

            // X of 0 requests right alignment: with a 1920-pixel work area and width 602, X is
            // 1920 - 602 - 30 = 1288, clamped to 0 if negative.
            if (_windowLocation.X == 0)
            {
                _windowLocation.X = Math.Max(
                    workArea.Width - _windowWidth - kRightMargin, 0
                );
            }

            // The incoming Y is an offset above the bottom, turned into a top coordinate: work
            // area height 1040, window height 302 and offset 0 give 708; offset 322 gives 386.
            _windowLocation.Y = Math.Max(workArea.Height - (_windowHeight + _windowLocation.Y) - kBottomMargin, 0);

            User32.SetWindowPos(
                _curHwnd,
                User32.SpecialWindowHandles.HWND_TOPMOST,
                _windowLocation.X,
                _windowLocation.Y,
                _windowWidth,
                _windowHeight,
                flags
            );

            return;
        }


        internal int GetWindowId()
        {
            return _windowId;
        }

        private bool mouseDetect;
        private bool pointerEntered = false;
        /// <summary>
        /// The pointer is recorded only when mouse detection was requested, so without it a timeout
        /// closes the window at once.
        /// </summary>
        private void PointerEntered(object sender, PointerRoutedEventArgs e)
        {
            if (mouseDetect)
            {
                pointerEntered = true;
            }
        }

        /// <summary>
        /// Leaving after the timer has fired closes the window; leaving before that only clears the
        /// flag.
        /// </summary>
        private void PointerExited(object sender, PointerRoutedEventArgs e)
        {
            pointerEntered = false;
            if (_isTimeout)
            {
                WindowManager.Instance.HandleCloseTypeAWindow(_windowType);
            }

        }

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(nint hWnd);

        internal PopUpWindowType GetWindowType()
        {
            return _windowType;
        }

        internal void ClosePopupWindow()
        {
            // Stopping the timer first keeps its tick from reporting a timeout for a window that
            // is closing.
            if (_timer != null)
            {
                _timer.Stop();
            }
            this.Close();
        }

        internal async Task CloseWindowAsync()
        {
            LogHelper.Debug("PopupWindowTypeA", "CloseWindowAsync:begin");
            if (_timer != null)
            {
                _timer.Stop();
            }
            // The timer stops at once but the close waits 100 ms, so callers that do not await see
            // the window close later.
            await Task.Delay(100);
            this.Close();
            LogHelper.Debug("PopupWindowTypeA", "CloseWindowAsync:end");
        }

        /// <summary>
        /// Client height in physical pixels, summed by WindowManager to stack the next popup.
        /// </summary>
        internal int GetWindowHeight()
        {
            return _appWindow.ClientSize.Height;
        }
    }

}
