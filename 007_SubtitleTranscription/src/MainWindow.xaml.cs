/*
 * Hosts the subtitle transcription window: it styles the window, keeps its size limits and drag
 * area in step with the screens, starts the subtitle work and runs an orderly shutdown. The
 * constructor gets the native handle and the AppWindow and publishes them, with the XamlRoot, on
 * the shared UIManager. It then sets up the custom title bar and the acrylic backdrop, registers
 * the minimum size and sends StartSubtitle. When the title bar loads, it works out the maximum
 * size over all displays, sets the drag region and starts the view model's work on a background
 * task. The first close request is cancelled and goes through an exit notice or straight to
 * ExitAndRelease, which tears everything down and then closes the window for real.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.UI;
using Microsoft.UI.Composition;
using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SubtitleTranscription.DialogManager;
using SubtitleTranscription.UIManager;
using SubtitleTranscription.Utils;
using SubtitleTranscriptor.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WinRT;
using Color = Windows.UI.Color;

namespace SubtitleTranscription
{
    public sealed partial class MainWindow : Window
    {

        #region [Member]
        /// <summary>
        /// Invoked at the end of ExitAndRelease right after Close is enqueued, so subscribers can
        /// run before the queued Close has executed.
        /// </summary>
        public Action WindowCloseCompleted { get; set; }
        private AppWindow m_AppWindow;
        private string tag = nameof(MainWindow);
        private WindowsSystemDispatcherQueueHelper wsdqHelper;
        private DesktopAcrylicController acrylicController;
        private SystemBackdropConfiguration configurationSource;
        /// <summary>
        /// Starts empty and is replaced with the current display list on every UpdateMaxSize call.
        /// </summary>
        private IReadOnlyList<DisplayArea> displays = new List<DisplayArea>();
        private IntPtr curHWnd = IntPtr.Zero;
        /// <summary>
        /// Stays true until ExitAndRelease runs; Window_ClosedAsync uses it to cancel the first
        /// close request and let the later programmatic Close through.
        /// </summary>
        private bool firstExit = true;
        #endregion

        #region  [Constructor]
        public MainWindow()
        {
            this.InitializeComponent();
            // A shared singleton that ExitAndRelease destroys just before the window closes.
            this.ViewModel = UIManager.MainViewModel.GetInstance();

            // The handle must be read first, because GetAppWindowForCurrentWindow, the DPI math
            // and the size helper all work from curHWnd.
            curHWnd = WinRT.Interop.WindowNative.GetWindowHandle(this);
            m_AppWindow = GetAppWindowForCurrentWindow();
            if (m_AppWindow != null)
            {
                // The handle, AppWindow and XamlRoot are published only when an AppWindow was
                // found, and the title bar is customised only in that case as well.
                UIManager.UIManager.GetInstance().MainWindowHandle = curHWnd;
                UIManager.UIManager.GetInstance().CurAppWindow = m_AppWindow;
                UIManager.UIManager.GetInstance().CurXamlRoot = Content.XamlRoot;

                var presenter = m_AppWindow.Presenter as OverlappedPresenter;

                #region [Window Setting]
                // Turns off the caption minimize and maximize buttons for this window.
                presenter.IsMinimizable = false;
                presenter.IsMaximizable = false;
                #endregion

                if (AppWindowTitleBar.IsCustomizationSupported())
                {
                    var titleBar = m_AppWindow.TitleBar;
                    // Extending content into the title bar lets the AppTitleBar element stand in
                    // for the system bar, with the tall option giving room for its controls.
                    titleBar.ExtendsContentIntoTitleBar = true;
                    titleBar.PreferredHeightOption = TitleBarHeightOption.Tall;
                    SetTitleBar(AppTitleBar);

                    Color TitleButtonBackgroundColor = Colors.Transparent;
                    // White caption-button glyphs at alpha 153 of 255 (about 60%) over a
                    // transparent background, the same whether the window is active or inactive.
                    Color TitleButtonForegroundColor = Color.FromArgb(153, 255, 255, 255);
                    titleBar.ButtonBackgroundColor = TitleButtonBackgroundColor;
                    titleBar.ButtonForegroundColor = TitleButtonForegroundColor;
                    titleBar.ButtonInactiveBackgroundColor = TitleButtonBackgroundColor;
                    titleBar.ButtonInactiveForegroundColor = TitleButtonForegroundColor;

                    // A size change rebuilds the drag region, and gaining focus recomputes the
                    // maximum size in case displays have changed.
                    AppTitleBar.SizeChanged += AppTitleBar_SizeChanged;
                    AppTitleBar.GotFocus += AppTitleBar_GotFocus;
                }
                else
                {
                    // Without customization support the system title bar is used, so the custom
                    // bar is hidden.
                    AppTitleBar.Visibility = Visibility.Collapsed;
                }
                m_AppWindow.Changed += M_AppWindow_Changed;
            }
            wsdqHelper = new WindowsSystemDispatcherQueueHelper();
            // DesktopAcrylicController needs a Windows.System DispatcherQueue on this thread, so
            // this must run before TrySetAcrylicBackdrop.
            wsdqHelper.EnsureWindowsSystemDispatcherQueueController();

            TrySetAcrylicBackdrop();
            // Registers the minimum width and height for this handle; AppTitleBar_Loaded later
            // refreshes these details.
            WindowSizeControlHelper.CreateWindowDetails(curHWnd, AppGlobalConsts.MinWidth, AppGlobalConsts.MinHeight);

            SubtitleBusinessMessage businessMessage = new SubtitleBusinessMessage
            {
                CurBusinessType = SubtitleBusinessMessage.BusinessType.StartSubtitle
            };
            // Announces the subtitle window to the message subscribers. ExitAndRelease sends the
            // matching CloseSubtitle.
            WeakReferenceMessenger.Default.Send(businessMessage, SubtitleBusinessMessage.MessageToke);
        }

        /// <summary>
        /// Returns false and leaves the default background when acrylic is not supported; the
        /// constructor ignores the result.
        /// </summary>
        private bool TrySetAcrylicBackdrop()
        {
            if (DesktopAcrylicController.IsSupported())
            {

                configurationSource = new SystemBackdropConfiguration();

                // Input is set to active once and not changed by any shown handler, so the
                // backdrop keeps its active look.
                configurationSource.IsInputActive = true;


                acrylicController = new DesktopAcrylicController();
                // Near-black tint at 0.9 opacity gives a dark, mostly opaque backdrop for subtitle
                // text.
                acrylicController.TintColor = Color.FromArgb(255, 5, 5, 5);
                acrylicController.TintOpacity = 0.9f;
                acrylicController.LuminosityOpacity = 0.7f;
                // The window itself is the backdrop target, reached through its
                // ICompositionSupportsSystemBackdrop interface.
                acrylicController.AddSystemBackdropTarget(this.As<ICompositionSupportsSystemBackdrop>());
                acrylicController.SetSystemBackdropConfiguration(configurationSource);


                return true;
            }

            return false;
        }


        /// <summary>
        /// 切换窗口呈现器变化时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void M_AppWindow_Changed(AppWindow sender, AppWindowChangedEventArgs args)
        {
            // Only presenter switches are handled, and only when the title bar can be customised.
            if (args.DidPresenterChange && AppWindowTitleBar.IsCustomizationSupported())
            {
                switch (sender.Presenter.Kind)
                {
                    case AppWindowPresenterKind.CompactOverlay:
                        AppTitleBar.Visibility = Visibility.Collapsed;
                        // Compact overlay hides the custom bar and gives back the system title
                        // bar.
                        sender.TitleBar.ResetToDefault();
                        break;
                    case AppWindowPresenterKind.FullScreen:
                        AppTitleBar.Visibility = Visibility.Collapsed;

                        // Full screen - hide custom title bar
                        // and the default system title bar.
                        sender.TitleBar.ExtendsContentIntoTitleBar = true;
                        break;
                    case AppWindowPresenterKind.Overlapped:
                        // Back in the overlapped state, the custom bar returns and its drag
                        // rectangles must be rebuilt.
                        AppTitleBar.Visibility = Visibility.Visible;
                        sender.TitleBar.ExtendsContentIntoTitleBar = true;
                        SetDragRegionForCustomTitleBar(sender);
                        break;
                    default:
                        // Any other presenter kind falls back to the system title bar.
                        sender.TitleBar.ResetToDefault();
                        break;
                }
            }
        }

        #endregion

        #region [Method]


        /// <summary>
        /// Focus on the title bar is used as a moment to recompute the maximum size.
        /// </summary>
        private void AppTitleBar_GotFocus(object sender, RoutedEventArgs e)
        {
            UpdateMaxSize();
        }
        private void AppTitleBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (AppWindowTitleBar.IsCustomizationSupported()
                && m_AppWindow.TitleBar.ExtendsContentIntoTitleBar)
            {
                // Update drag region if the size of the title bar changes.
                SetDragRegionForCustomTitleBar(m_AppWindow);
            }
        }

        /// <summary>
        /// The menus sit beside the drag column, so resizing either one moves or resizes the drag
        /// rectangle.
        /// </summary>
        private void RightMenu_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (AppWindowTitleBar.IsCustomizationSupported()
            && m_AppWindow.TitleBar.ExtendsContentIntoTitleBar)
            {
                // Update drag region if the size of the title bar changes.
                SetDragRegionForCustomTitleBar(m_AppWindow);
            }
        }

        private void LeftMenu_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (AppWindowTitleBar.IsCustomizationSupported()
           && m_AppWindow.TitleBar.ExtendsContentIntoTitleBar)
            {
                // Update drag region if the size of the title bar changes.
                SetDragRegionForCustomTitleBar(m_AppWindow);
            }
        }

        private void SetDragRegionForCustomTitleBar(AppWindow appWindow)
        {
            if (AppWindowTitleBar.IsCustomizationSupported()
                && appWindow.TitleBar.ExtendsContentIntoTitleBar)
            {
                //按钮不可拖拽，虽然能够通过鼠标拖拽虚线区域生成ui.element区域，但是鼠标还是不可点击了
                var scaleAdjustment = (PinvokeHelper.GetDpiForWindow(curHWnd)) / 96f;
                // Title bar insets are in physical pixels, and dividing by the scale turns them
                // into XAML units; at DPI 144 the scale is 1.5, so a 138 px inset becomes a
                // 92-unit column.
                RightPaddingColumn.Width = new GridLength(appWindow.TitleBar.RightInset / scaleAdjustment);
                LeftPaddingColumn.Width = new GridLength(appWindow.TitleBar.LeftInset / scaleAdjustment);

                List<Windows.Graphics.RectInt32> dragRects = new();
                // Only DragColumn can be dragged, so the menu buttons stay clickable. The
                // rectangle is converted back to physical pixels; with no left inset, a 100-unit
                // left menu and scale 1.5, X is 150.
                var dragRectsList = new Windows.Graphics.RectInt32
                {
                    X = (int)((LeftPaddingColumn.ActualWidth + LeftMenuColumn.ActualWidth) * scaleAdjustment),
                    Y = 0,
                    Height = (int)(AppTitleBar.ActualHeight * scaleAdjustment),
                    Width = (int)(DragColumn.ActualWidth * scaleAdjustment)
                };
                dragRects.Add(dragRectsList);
                Windows.Graphics.RectInt32[] rectArray = dragRects.ToArray();
                // The array replaces any drag rectangles set before, so one rectangle is active at
                // a time.
                appWindow.TitleBar.SetDragRectangles(rectArray);
            }
        }

        /// <summary>
        /// Builds the bounding box of all displays' outer bounds. The minima start at 0 and can
        /// only move negative; the maxima start at 0 and can only grow.
        /// </summary>
        private void UpdateMaxSize()
        {
            displays = DisplayArea.FindAll();
            int curMinX = 0;
            int curMinY = 0;
            int curMaxX = 0;
            int curMaxY = 0;
            // Example: a 1920x1080 screen at 0,0 and a 1280x1024 screen at -1280,0 give min X
            // -1280, min Y 0, max X 1920 and max Y 1080. No displays give all zeros.
            for (int i = 0; i < displays.Count; i++)
            {
                var display = displays[i];
                var curMaxXTemp = display.OuterBounds.Width + display.OuterBounds.X;
                var curMaxYTemp = display.OuterBounds.Height + display.OuterBounds.Y;

                curMinX = curMinX < display.OuterBounds.X ? curMinX : display.OuterBounds.X;
                curMinY = curMinY < display.OuterBounds.Y ? curMinY : display.OuterBounds.Y;
                curMaxX = curMaxX > curMaxXTemp ? curMaxX : curMaxXTemp;
                curMaxY = curMaxY > curMaxYTemp ? curMaxY : curMaxYTemp;
            }
            // Arguments go in the order maxima then minima.
            WindowSizeControlHelper.SetMaxSize(curMaxX, curMaxY, curMinX, curMinY);
            LogHelper.Info(tag, $"maxPositionX:{curMaxX},maxPositionY:{curMaxY}", nameof(UpdateMaxSize));
        }

        private void AppTitleBar_Loaded(object sender, RoutedEventArgs e)
        {
            //获取最大窗口尺寸
            UpdateMaxSize();

            // Refreshes the size details now that the window content has loaded.
            WindowSizeControlHelper.UpdateWindowDetails(curHWnd, AppGlobalConsts.MinWidth, AppGlobalConsts.MinHeight
                , false, false);

            // The returned task is discarded, so the clear runs without being awaited.
            _ = ContentDialogManager.GetInstance().ClearDialogRecord(ContentDialogManager.ContentDialogType.MiLoginInfo);

            if (AppWindowTitleBar.IsCustomizationSupported()
                && m_AppWindow.TitleBar.ExtendsContentIntoTitleBar)
            {
                // Update drag region if the size of the title bar changes.
                SetDragRegionForCustomTitleBar(m_AppWindow);
            }
            ToolTipService.SetToolTip(ExportBtn, AppGlobalConsts.SubtitleContentTitle);
            // The title, icon, min/max registration and StartSubtitleWork run on a thread-pool
            // task that is started and not awaited, so Loaded returns at once.
            Task task = new Task(() =>
            {
                LogHelper.Info(tag, $"AppTitleBar_Loaded", nameof(AppTitleBar_Loaded));
                m_AppWindow.Title = AppGlobalConsts.SubtitleWindowTitle;
                WindowSizeControlHelper.LoadIcon(curHWnd, AppGlobalConsts.IconPath);
                WindowSizeControlHelper.RegisterWindowMinMax();

                ViewModel.StartSubtitleWork();
            });

            task.Start();
        }

        /// <summary>
        /// Maps curHWnd to a WindowId and then to its AppWindow, so curHWnd must already be set.
        /// </summary>
        AppWindow GetAppWindowForCurrentWindow()
        {
            WindowId wndId = Win32Interop.GetWindowIdFromWindow(curHWnd);
            return AppWindow.GetFromWindowId(wndId);
        }


        /// <summary>
        /// Turning translation on grows the window only when it sits exactly at the single-language
        /// minimum; every other size is left alone.
        /// </summary>
        private void TranslationToggle_Checked(object sender, RoutedEventArgs e)
        {
            LogHelper.Info(tag, nameof(TranslationToggle_Checked), nameof(TranslationToggle_Checked));
            var curDpi = PInvoke.User32.GetDpiForWindow(curHWnd);
            var scaleAdjustment = curDpi / 96.0f;
            // Minimums are scaled to physical pixels so they match AppWindow.Size; at DPI 120 the
            // scale is 1.25, so a 400-unit width becomes 500 px.
            var minWidth = (int)(AppGlobalConsts.MinWidth * scaleAdjustment);
            var minHeight = (int)(AppGlobalConsts.MinHeight * scaleAdjustment);
            var twoMinHeight = (int)(AppGlobalConsts.TwoLanguageMinHeight * scaleAdjustment);
            //最小化状态尺寸
            if (m_AppWindow.Size.Width == minWidth && m_AppWindow.Size.Height == minHeight)
            {
                m_AppWindow.Resize(new Windows.Graphics.SizeInt32(Convert.ToInt32(minWidth), Convert.ToInt32(twoMinHeight)));
            }
        }

        /// <summary>
        /// The reverse case: the window shrinks back to the single-language minimum height only if
        /// it is exactly at the two-language minimum.
        /// </summary>
        private void TranslationToggle_Unchecked(object sender, RoutedEventArgs e)
        {
            LogHelper.Info(tag, $"UnTranslationToggle_Checked", nameof(TranslationToggle_Unchecked));
            var curDpi = PInvoke.User32.GetDpiForWindow(curHWnd);
            var scaleAdjustment = curDpi / 96.0f;
            var minWidth = (int)(AppGlobalConsts.MinWidth * scaleAdjustment);
            var minHeight = (int)(AppGlobalConsts.MinHeight * scaleAdjustment);
            var twoMinHeight = (int)(AppGlobalConsts.TwoLanguageMinHeight * scaleAdjustment);
            //最小化状态尺寸2语言
            if (m_AppWindow.Size.Width == minWidth && m_AppWindow.Size.Height == twoMinHeight)
            {
                m_AppWindow.Resize(new Windows.Graphics.SizeInt32(Convert.ToInt32(minWidth), Convert.ToInt32(minHeight)));
            }
        }


        #endregion

        #region [Property]
        public MainViewModel ViewModel { get; set; }
        #endregion

        #region [Event]

        private void Window_ClosedAsync(object sender, WindowEventArgs args)
        {
            LogHelper.Info(tag, $"Window_ClosedAsync,first?{firstExit}", nameof(Window_ClosedAsync));
            // Marking the first close as handled cancels it; after ExitAndRelease clears
            // firstExit, the queued Close goes through.
            args.Handled = firstExit;
            if (firstExit)
            {
                LogHelper.Info(tag, $"LocalSettingsHelper.NotNoticeExiting?{LocalSettingsHelper.NotNoticeExiting}", nameof(Window_ClosedAsync));
                if (!LocalSettingsHelper.NotNoticeExiting)
                {
                    LogHelper.Info(tag, $"ShowContentDialogAsync:{nameof(ContentDialogManager.ContentDialogType.ExitingNotice)}", nameof(Window_ClosedAsync));
                    // Cancel only stores the "don't ask again" checkbox state; the window stays
                    // open, and firstExit stays true so a later close is intercepted again.
                    Action CancelCallback = new Action(() =>
                    {
                        LogHelper.Info(tag, $"{nameof(ContentDialogManager.ContentDialogType.ExitingNotice)}Cancel", nameof(Window_ClosedAsync));
                        LocalSettingsHelper.NotNoticeExiting = ContentDialogViewModel.GetInstance().ControlContentChecked;
                    });

                    // Stop stores the checkbox state and then runs the real shutdown.
                    Action StopCallback = new Action(() =>
                    {
                        LogHelper.Info(tag, $"{nameof(ContentDialogManager.ContentDialogType.ExitingNotice)}Stop", nameof(Window_ClosedAsync));
                        LocalSettingsHelper.NotNoticeExiting = ContentDialogViewModel.GetInstance().ControlContentChecked;

                        //继续关闭窗口逻辑
                        ExitAndRelease();
                    });

                    // The same cancel callback fills two of the three callback slots, so both of
                    // those outcomes leave the window open.
                    InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.ExitingNotice, CancelCallback, StopCallback, CancelCallback);
                }
                else
                {
                    // When the user has chosen not to be asked, closing goes straight to shutdown.
                    LogHelper.Info(tag, $"Exit without Notice", nameof(Window_ClosedAsync));
                    ExitAndRelease();
                }
            }
        }

        public void ExitAndRelease()
        {
            // Cleared first so that the Close queued below is not intercepted again.
            firstExit = false;
            ViewModel.UnRegisterHandler();
            // Unregisters from the view model and the DLL callbacks and stops capture before
            // CloseSubtitle is sent, so no more subtitle events arrive while the window is
            // closing.
            DllHelper.UnRegBusinessEventCallback(DllHelper.OnBusinessEventInvokeDelegate);
            InterfaceManager.GetInstance().BusinessFunction.CaptureStop();

            // Undoes RegisterWindowMinMax from the title bar's Loaded task.
            WindowSizeControlHelper.UnRegisterWindowMinMax();
            SubtitleBusinessMessage businessMessage = new SubtitleBusinessMessage
            {
                CurBusinessType = SubtitleBusinessMessage.BusinessType.CloseSubtitle
            };
            WeakReferenceMessenger.Default.Send(businessMessage, SubtitleBusinessMessage.MessageToke);

            // Destroying the view model instance and closing the window are queued on the UI
            // dispatcher, so they run there whichever thread calls this method.
            UIManager.UIManager.GetInstance().UIDispatcherQueue.TryEnqueue(() =>
            {
                MainViewModel.DestoryInstance();
                this.Close();
            });
            WindowCloseCompleted?.Invoke();
        }

        /// <summary>
        /// Opens the subtitle export dialog; the button's tooltip is set in AppTitleBar_Loaded.
        /// </summary>
        private void ExportBtn_Click(object sender, RoutedEventArgs e)
        {
            LogHelper.Info(tag, $"ExportBtn_Click, ShowContentDialogAsync:{nameof(ContentDialogManager.ContentDialogType.SubtitleExportMain)}", nameof(ExportBtn_Click));
            InterfaceManager.GetInstance().UIFunction.ShowContentDialog(ContentDialogManager.ContentDialogType.SubtitleExportMain);
        }

        #endregion

    }
}
