/*
 * Borderless, always-on-top WinUI window that sizes itself by the display scale factor and docks
 * to the bottom-right of the primary work area, unless given a position or told to center. The
 * first constructor stores the layout fields, hooks Activated and Closed, and sets up the
 * presenter and backdrop. The second chains to it for standalone windows. SetWindowSize is the
 * only place the window rectangle is computed; with autoResize on, it reruns on code activation
 * and on every move or resize, so the window snaps back. Root windows hide instead of closing
 * unless CloseWindow is forced.
 */
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using PcManagerSharedLib;
using System;
using Windows.System;
using WinRT.Interop;

namespace PcControlCenter.Helper {
    public class WindowBase : Window {
        private AppWindow _appWindow;
        private int _baseWidth;
        private int _baseHeight;
        private int _basePosX;
        private int _basePosY;
        private bool _isRootWindow;
        private int _marginBottom;
        private bool _centerWindow;
        private int _marginRight;
        private bool _autoClose;
        private bool _autoResize;
        private LightAcrylicBackdropHelper _backdropHelper;
        public bool _istopmost = false;

        /// <summary>
        /// Width and height are base sizes before scaling. A posx or posy of 0 means the coordinate
        /// is computed from the work area in SetWindowSize; a nonzero value is used as given,
        /// without scaling.
        /// </summary>
        public WindowBase(int posx = 0, int posy = 0, int width = 400, int height = 600,
            bool isRoot = true, Action<object, WindowActivatedEventArgs> activedAction = null, bool autoClose = true,
            bool autoResize = true, SystemBackdrop backdrop = null, bool enableBackdrop = true, bool rounded = true) {
            _baseWidth = width;
            _baseHeight = height;
            _basePosX = posx;
            _basePosY = posy;
            _isRootWindow = isRoot;
            _autoClose = autoClose;
            _autoResize = autoResize;
            _appWindow = this.AppWindow;
            this.Title = "MivoLiaBaseWindow";

            // The caller's action runs before the built-in handler, so it still sees a
            // deactivation before auto-close closes or hides the window.
            this.Activated += (s, e) => {
                activedAction?.Invoke(this, e);
                ActivatedHandler(s, e);
            };
            if (_appWindow != null) {
                if (rounded) Win32Helper.EnableWindowRoundCorner(this);
                _appWindow.IsShownInSwitchers = false;
                var presenter = _appWindow.Presenter as OverlappedPresenter;
                presenter.IsMinimizable = false;
                presenter.IsMaximizable = false;
                presenter.IsResizable = false;
                presenter.SetBorderAndTitleBar(false, false);
                presenter.IsAlwaysOnTop = true;

                // With enableBackdrop set and no backdrop given, the window creates and owns a
                // light acrylic helper, which CloseHandler disposes for non-root windows. A given
                // backdrop is assigned as-is. With enableBackdrop false there is no backdrop.
                if (enableBackdrop && backdrop == null) {
                    _backdropHelper = new LightAcrylicBackdropHelper(this);
                    _backdropHelper.ApplyLightAcrylicBackdrop();
                } else if (enableBackdrop) {
                    this.SystemBackdrop = backdrop;
                }
            }

            this.Closed += CloseHandler;
            // The handler is only attached when autoResize is set, and CloseHandler detaches it
            // under the same flag, so the two must stay in step.
            if (autoResize) {
                this.AppWindow.Changed += OnAppWindowChanged;
            }
        }

        /// <summary>
        /// A window of its own (not the root panel) that stays open when it loses focus and is placed
        /// once here; a movable or fixed-size one is not snapped back to its place afterwards.
        /// </summary>
        public WindowBase(int nWidth = 400, int nHeight = 600, bool rounded = true, UIElement rightTitleBar = null,
            bool isSizeable = false, bool isMoveable = false, Action setMiniSetting = null, bool isOffsizePosition = false,
            bool isAlwaysOnTop = false, SystemBackdrop backdropType = null, bool fixSize = false)
            : this(0, 0, nWidth, nHeight, false, null, false, !isMoveable && !fixSize, backdropType, true, rounded) {
            // These override the base constructor's presenter settings. Resizing is allowed only
            // when isSizeable is set and fixSize is not, and always-on-top defaults to false here
            // although the base sets it true.
            if (_appWindow?.Presenter is OverlappedPresenter presenter) {
                presenter.IsResizable = isSizeable && !fixSize;
                presenter.IsAlwaysOnTop = isAlwaysOnTop;
            }
            SetWindowSize();
        }

        public nint CurrentWindowHwnd => WindowNative.GetWindowHandle(this);

        /// <summary>
        /// Moves the Escape KeyUp handler from the old content to the new, so it is attached only
        /// once. Escape-to-close works only for content set through this method.
        /// </summary>
        public void SetContent(UIElement content) {
            if (this.Content != null) {
                this.Content.KeyUp -= KeyUpHandler;
            }
            this.Content = content;
            this.Content.KeyUp += KeyUpHandler;
        }

        public void ModifyWindowSize(int width, int height, int marginRight = 0, int marginBottom = 0, bool centerWindow = false, bool istopmost = false) {
            _baseWidth = width;
            _baseHeight = height;
            _marginRight = marginRight;
            _marginBottom = marginBottom;
            _centerWindow = centerWindow;
            _istopmost = istopmost;
            SetWindowSize();
        }

        /// <summary>
        /// Forcing clears the root flag for good, so CloseHandler lets the close go through instead
        /// of hiding the window.
        /// </summary>
        public void CloseWindow(bool force = false) {
            if (force) {
                _isRootWindow = false;
            }
            this.Close();
        }

        /// <summary>
        /// For a root window, marking the event handled cancels the close and only hides it, so the
        /// same instance can be shown again. Other windows release the Changed subscription and the
        /// backdrop helper as they close.
        /// </summary>
        private void CloseHandler(object o, WindowEventArgs e) {
            if (this._isRootWindow) {
                this._appWindow.Hide();
                e.Handled = true;
            } else {
                if (_autoResize) {
                    this.AppWindow.Changed -= OnAppWindowChanged;
                }
                if (_backdropHelper != null) {
                    _backdropHelper.Dispose();
                    _backdropHelper = null;
                }
            }
        }

        /// <summary>
        /// A Deactivated state with autoClose closes the window; for a root window that means
        /// hiding it. CodeActivated with autoResize brings a visible window to the front and
        /// recomputes its rectangle, so a window shown again follows scale or work-area changes.
        /// Other states do nothing, and errors are only logged.
        /// </summary>
        private void ActivatedHandler(object sender, WindowActivatedEventArgs args) {
            LogHelper.Debug(LogConsts.ControlCenter, $"---ActivatedHandler, state: {args.WindowActivationState}");
            try {
                if (args.WindowActivationState == WindowActivationState.Deactivated) {
                    if (_autoClose) {
                        if (this != null) {
                            this.Close();
                        }
                    }
                } else if (args.WindowActivationState == WindowActivationState.CodeActivated) {
                    if (_autoResize) {
                        bool visible = this.Visible;
                        if (visible == true) {
                            Win32Helper.SetWindowActive(WindowNative.GetWindowHandle(this));
                            SetWindowSize();
                        }
                    }
                }
            } catch (Exception ex) {
                LogHelper.Error("WindowBase", ex.Message);
            }
        }

        private void KeyUpHandler(object sender, KeyRoutedEventArgs e) {
            if (e.Key == VirtualKey.Escape) {
                this.Close();
            }
        }

        /// <summary>
        /// Example: scale 1.5 and a 400x600 base give 600x900. With a 1920x1040 work area at (0,0)
        /// and zero margins, the position is (1320,140). Centering overrides both coordinates, and
        /// a nonzero base position ignores the margins. The primary display is used, not the
        /// window's own monitor.
        /// </summary>
        private void SetWindowSize() {
            float scalingFactor = Win32Helper.GetWindowScaleFactor(this);
            var workArea = DisplayArea.Primary.WorkArea;
            var width = (int)(_baseWidth * scalingFactor);
            var height = (int)(_baseHeight * scalingFactor);
            var internalPosX = workArea.Width - width - _marginRight;
            var internalPosY = workArea.Height - height - _marginBottom;
            int posX = _basePosX == 0 ? workArea.X + internalPosX : _basePosX;
            int posY = _basePosY == 0 ? workArea.Y + internalPosY : _basePosY;
            if (_centerWindow) {
                posX = workArea.X + (workArea.Width - width) / 2;
                posY = workArea.Y + (workArea.Height - height) / 2;
            }
            this.AppWindow.MoveAndResize(new Windows.Graphics.RectInt32(posX, posY, width, height));
            this.AppWindow.MoveInZOrderAtTop();
            LogHelper.Debug(LogConsts.ControlCenter, $"--SetWindowSize, scalingFactor:{scalingFactor} _baseWidth:{_baseWidth} _baseHeight:{_baseHeight}");
        }

        /// <summary>
        /// Only size or position changes trigger repositioning; a change to z-order alone is just
        /// logged.
        /// </summary>
        private void OnAppWindowChanged(AppWindow sender, AppWindowChangedEventArgs args) {
            LogHelper.Debug(LogConsts.ControlCenter, $"---OnAppWindowChanged, " +
                $"DidSizeChange: {args.DidSizeChange} DidPositionChange:{args.DidPositionChange} DidZOrderChange:{args.DidZOrderChange}");
            if (args.DidSizeChange || args.DidPositionChange) {
                SetWindowSize();
            }
        }
    }
}
