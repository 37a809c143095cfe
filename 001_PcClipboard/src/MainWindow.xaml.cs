/*
 * Hosts the clipboard history popup, a window with no taskbar entry whose list binds to the shared
 * MainViewModel and which starts hidden. Each time it becomes visible after the first change, it
 * shows a loading spinner and asks the business service for the clipboard list. It also arms a
 * 30-second fallback that clears the loading flag. Hiding clears the flag and tells the service
 * the list is closed. A system resume sets flags that make the next showing reset the render mode
 * and refresh layout. Mouse handlers let the user drag the window, which is kept partly on screen,
 * and paste an item by clicking it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using PcClipboard.ViewModels;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

using PcClipboard.Models;
using PcClipboard.DataConverters;
using System.Drawing;
using System.Windows.Interop;
using PcClipboard.Helper;
using PcClipboard.Controls;
using NLog.Targets;
using WinForms = System.Windows.Forms;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;

using Drawing = System.Drawing;
using Windows = System.Windows;
using Controls = System.Windows.Controls;
namespace PcClipboard;

/// <summary>
/// MainWindow.xaml 的交互逻辑
/// </summary>
public partial class MainWindow : Window
{
    /// <summary>
    /// The application-wide view model is also the DataContext, so XAML bindings and this code work
    /// on one instance.
    /// </summary>
    private MainViewModel viewModel;
    /// <summary>
    /// Physical pixels of the window that must stay inside the monitor work area after a drag; used
    /// by ClampToScreenWithMargin on each side.
    /// </summary>
    private const int MinVisiblePixels = 150;
    private LoadingIndicator loadingAnim;
    /// <summary>
    /// False until the first visibility change has been seen. That change is only recorded by
    /// MainWindow_IsVisibleChanged, and MainWindow_Loaded sets this flag itself when a startup
    /// argument shows the window.
    /// </summary>
    private bool firstVisible = false;
    /// <summary>
    /// Set on resume while the window is hidden, so the layout refresh waits for the next showing.
    /// </summary>
    private bool needRefresh = false;
    /// <summary>
    /// Volatile because the power-mode handler writes it and the visibility handler reads it. It
    /// stays set until one showing consumes it.
    /// </summary>
    private volatile bool needResetRenderMode = false;
    private void LogDebug(string msg)
    {
        LogHelper.Debug(nameof(MainWindow), msg);
    }
    /// <summary>
    /// Wires lifetime and diagnostic events. The tray control and its menu get the notify view
    /// model as their own DataContext, separate from the window's.
    /// </summary>
    public MainWindow()
    {
        InitializeComponent();
        this.ShowInTaskbar = false;

        viewModel = App.MainViewModel;
        this.DataContext = viewModel;
        // SystemEvents is static and keeps this handler alive, which is why Current_Exit removes
        // it.
        Microsoft.Win32.SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
        this.Loaded += MainWindow_Loaded;
        this.IsVisibleChanged += MainWindow_IsVisibleChanged;

        trayControl.Menu.DataContext = trayControl.DataContext = App.NotifyViewModel;
        Application.Current.Exit += Current_Exit;

        // ItemsControl 调试事件
        if (itemCtrl != null)
        {
            itemCtrl.Loaded += OnItemsControlLoaded;
            itemCtrl.SizeChanged += OnItemsControlSizeChanged;
        }
    }

    /// <summary>
    /// Moves the window back only when a drag leaves less than MinVisiblePixels of it inside its
    /// monitor's work area on a side; otherwise the position is untouched. Checks run in physical
    /// pixels and results are converted back to DIPs. Example at 150% scaling: a 400 DIP wide
    /// window at Left -400 gives l=-600 and r=0, below leftLimit 150, so Left becomes (150-600)/1.5
    /// = -300 DIP and 150 px of its right side show.
    /// </summary>
    private void ClampToScreenWithMargin()
    {
        // 获取当前 MainWindow 的 HWND（确保已显示）
        IntPtr hWnd = new WindowInteropHelper(this).Handle;

        // 取到窗口所在显示器的「工作区」（已去掉任务栏）
        WinForms.Screen scr = WinForms.Screen.FromHandle(hWnd);
        System.Drawing.Rectangle work = scr.WorkingArea;  // 头文件：using System.Windows.Forms;

        // --- 用 DPI 缩放系数把 DIP ↔ Pixel 统一 ---
        // 标准 dpi = 96；缩放系数 = dpiX / 96
        Matrix dpi = HwndSource.FromHwnd(hWnd)?.CompositionTarget?.TransformToDevice ??
                   System.Windows.Media.Matrix.Identity;
        // M11 and M22 of TransformToDevice are the DPI scale factors, for example 1.25 at 120 DPI.
        // Without an HwndSource the identity matrix keeps both at 1.
        double scaleX = dpi.M11;   // 横向缩放
        double scaleY = dpi.M22;   // 纵向缩放

        // 把 WPF 的 DIP 尺寸换算成「物理像素」尺寸


        int w = (int)(Width * scaleX);
        int h = (int)(Height * scaleY);

        // The int casts truncate toward zero, so the computed edges can differ from the real ones
        // by up to one pixel.
        int l = (int)(Left * scaleX);
        int t = (int)(Top * scaleY);
        int r = l + w;
        int b = t + h;

        /* ---------- 四条边做收缩后的矩形 ---------- */
        int leftLimit = work.Left + MinVisiblePixels;
        int topLimit = work.Top + MinVisiblePixels;
        int rightLimit = work.Right - MinVisiblePixels;
        int bottomLimit = work.Bottom - MinVisiblePixels;

        /* 1) 左 / 右 留 150px */
        if (r < leftLimit)                       // 窗口完全跑到左侧外
            Left = (leftLimit - w) / scaleX;         // 右边贴进 150px

        if (l > rightLimit)                      // 窗口完全跑到右侧外
            Left = (rightLimit) / scaleX;           // 左边贴进 150px

        /* 2) 上 / 下 留 150px */
        if (b < topLimit)                        // 窗口完全跑到上方外
            Top = (topLimit - h) / scaleY;          // 底边贴进 150px

        if (t > bottomLimit)                     // 窗口完全跑到下方外
            Top = (bottomLimit) / scaleY;           // 顶边贴进 150px
    }


    /// <summary>
    /// The first change ever seen is only recorded, with no spinner and no service call.
    /// </summary>
    private void MainWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        LogDebug($"MainWindow_IsVisibleChanged-NewValue:{e.NewValue},OldValue:{e.OldValue}");
        if (!firstVisible)
        {
            firstVisible = true;
            LogDebug("First visible skip");
            return;
        }

        if (e.NewValue is true)
        {
            LogUIState("OnVisible");

            // 检测到休眠唤醒则先强制重置渲染模式，避免出现黑块
            if (needResetRenderMode)
            {
                ForceResetRenderMode();
                needResetRenderMode = false;
            }

            // 动态创建 LoadingIndicator 控件
            AddLoadingIndicator();

            // Set before the request so the bound spinner is active at once. This class clears it
            // on hiding, on a request error, or through the 30-second timeout below.
            viewModel.IsLoading = true;  // 设置加载状态为true
            LogDebug("Set IsLoading true");

            if (needRefresh) // RefreshUI
            {
                RefreshUI();
                needRefresh = false;
            }

            // 先让容器入树，再触发后续请求；再挂个 Background 注意力延迟日志
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // The window may have been hidden again before this queued callback runs; in that
                // case the request is skipped.
                if (!this.IsVisible) return;
                LogUIState("BeginInvoke-Loaded");
                try
                {
                    LogDebug("Calling HandleShowClipboardList(true)");
                    App.PcClipboardBusinessService?.HandleShowClipboardList(true);

                    // 添加超时机制，防止永久无数据
                    Task.Delay(30000).ContinueWith(_ =>
                    {
                        // The delay continuation runs on a thread-pool thread, so the check is
                        // sent back to the window's dispatcher before it touches the view model.
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (viewModel.IsLoading)
                            {
                                LogDebug("Data loading timeout (30s) - forcing IsLoading to false");
                                viewModel.IsLoading = false;
                            }
                        }));
                    });
                }
                catch (Exception ex)
                {

                    LogHelper.Error(nameof(MainWindow_IsVisibleChanged), ex.Message + ex.StackTrace);
                    viewModel.IsLoading = false;  // 防止加载状态永久存在
                }
            }), DispatcherPriority.Loaded);

            // Background priority is below Render, so this log runs after pending render work and
            // records the state once the frame has been processed.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.IsVisible) LogUIState("AfterRender");
            }), DispatcherPriority.Background);
        }
        else
        {
            // Hiding always clears the flag and tells the service the list is no longer shown,
            // even if a request is still pending.
            viewModel.IsLoading = false;  // 隐藏时重置加载状态
            LogDebug("Set IsLoading false");
            App.PcClipboardBusinessService?.HandleShowClipboardList(false);
        }
    }

    // 统一日志：记录关键指标，定位“黑块”
    private void LogUIState(string tag)
    {
        // SameRef shows whether the list control still displays the Models collection set in
        // itemCtrl_Loaded. Any failure is logged and not rethrown, so this diagnostic cannot break
        // showing the window.
        try
        {
            bool sameRef = ReferenceEquals(itemCtrl?.ItemsSource, viewModel?.Models);
            LogDebug($"[UIState][{tag}]" +
                         $" IsLoading={viewModel?.IsLoading}" +
                         $", Models.Count={viewModel?.Models?.Count}" +
                         $", mainGrid.Visibility={mainGrid?.Visibility}" +
                         $", mainGrid.ActualHeight={mainGrid?.ActualHeight}" +
                         $", itemCtrl.Items.Count={itemCtrl?.Items?.Count}" +
                         $", itemCtrl.HasItems={itemCtrl?.HasItems}" +
                         $", ItemsSource.SameRef={sameRef}");
        }
        catch (Exception ex)
        {
            LogDebug($"[UIState][{tag}] Exception: {ex.Message}");
        }
    }


    /// <summary>
    /// Only Resume is handled. The render-mode reset always waits for the next showing, while the
    /// layout refresh runs now if the window is visible or is deferred through needRefresh.
    /// </summary>
    private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
    {
        if (e.Mode == PowerModes.Resume)
        {
            LogDebug("SystemEvents_PowerModeChanged-Resume");
            needResetRenderMode = true;  // 标记需要在下一次可见时先重置渲染模式
            if (this.IsVisible)
            {
                LogDebug("Window is visible, refreshing UI");
                RefreshUI();
            }
            else
            {
                LogDebug("Window is not visible, setting needRefresh to true");
                needRefresh = true;
            }
        }
    }

    // 临时切换一次渲染模式，值完成相当于“重建一遍 HWND/合成路径”
    private void ForceResetRenderMode()
    {
        try
        {
            // Saves the current mode so it can be restored. The switch to SoftwareOnly and the
            // restore are split by a Render-priority dispatcher callback, so the restore happens
            // in a later dispatcher pass and not in the same call.
            var current = RenderOptions.ProcessRenderMode;
            LogDebug($"ForceResetRenderMode current={current}");
            // 确保切换一次，NVIDIA会重新计算,只能用dispatcher 才能重置成功
            RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                RenderOptions.ProcessRenderMode = current;
                LogDebug($"ForceResetRenderMode restored to {current}");
            }), DispatcherPriority.Render);
        }
        catch (Exception ex)
        {
            LogHelper.Error("MainWindow.ForceResetRenderMode", ex.Message + ex.StackTrace);
        }
    }
    /// <summary>
    /// Detaches handlers so a visibility change during shutdown makes no service call. It also
    /// releases the static SystemEvents reference and disposes the tray control.
    /// </summary>
    private void Current_Exit(object sender, ExitEventArgs e)
    {
        LogDebug("Current_Exit");
        this.IsVisibleChanged -= MainWindow_IsVisibleChanged;
        Microsoft.Win32.SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
        trayControl.Dispose();
    }

    private void RefreshUI()
    {
        LogDebug("RefreshUI called");
        // Dispatcher.Invoke runs synchronously and can be called from any thread. InvalidateVisual
        // then UpdateLayout forces a new render and an immediate layout pass.
        this.Dispatcher.Invoke(() =>
        {
            // 强制重新布局和渲染
            this.InvalidateVisual();
            this.UpdateLayout();
        });
    }

    private void SetDefaultLocation()
    {
        // Puts the window at the bottom-right of the primary work area with gaps of 6 and 5 DIP.
        // Math.Max uses the declared size while ActualWidth or ActualHeight is still 0. Example:
        // work-area right 1920 and width 360 give Left 1554.
        this.Left = System.Windows.SystemParameters.WorkArea.Right - Math.Max(this.ActualWidth, this.Width) - 6;
        this.Top = System.Windows.SystemParameters.WorkArea.Bottom - Math.Max(this.ActualHeight, this.Height) - 5;
        LogDebug($"SetDefaultLocation-top:{this.Top},left:{this.Left}");
    }

    private void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
        // The window starts hidden. A first command-line argument that parses to true shows it and
        // uses up the one-time skip in MainWindow_IsVisibleChanged. A missing, unparsable or false
        // argument keeps it hidden.
        this.Visibility = Visibility.Hidden;
        string[] args = Environment.GetCommandLineArgs();
        if (args.Length > 1)
        {
            if (bool.TryParse(args[1], out bool startMinimized) && startMinimized)
            {
                this.Visibility = Visibility.Visible;
                firstVisible = true;
            }
        }
        PcClipboard.Helper.WindowExtends.SetNoActive(this);
        WindowStartupLocation = WindowStartupLocation.Manual;
        SetDefaultLocation();
        App.SetTrayIconVisible();
        LogDebug("MainWindow_Loaded");
    }

    private void Window_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Ignore event if paste operation is in progress
        if (viewModel.IsPasting)
        {
            e.Handled = true;
            LogDebug("Window_MouseDown ignored because IsPasting");
            return;
        }

        // Check if click is within window bounds
        var mousePosition = e.GetPosition(this);
        // The position is relative to the window, so a point outside 0..ActualWidth by
        // 0..ActualHeight means the press happened outside it. Such presses are swallowed.
        if (mousePosition.X < 0 || mousePosition.X > this.ActualWidth ||
            mousePosition.Y < 0 || mousePosition.Y > this.ActualHeight)
        {
            e.Handled = true;
            LogDebug($"Window_MouseDown ignored - mouse outside window bounds. Position: ({mousePosition.X}, {mousePosition.Y}), Window: {this.ActualWidth}x{this.ActualHeight}");
            return;
        }

        PcClipboard.Helper.WindowExtends.BringWindowToTopmost(this);
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            try
            {

                // DragMove returns only after the button is released, so the clamp runs on the
                // final position. It throws if the left button is no longer down, which is why it
                // sits in the catch.
                this.DragMove();
                ClampToScreenWithMargin();
            }
            catch (Exception ex)
            {
                LogHelper.Error("MainWindow.Window_MouseDown DragMove", ex.Message + ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Clicking an item's radio button pastes the ClipDataModel in its DataContext. The button is
    /// then unchecked so no item stays selected and every click behaves the same. A sender with any
    /// other DataContext is ignored.
    /// </summary>
    private void RadioButton_Click(object sender, RoutedEventArgs e)
    {
        LogDebug($"RadioButton_Click");
        PcClipboard.Helper.WindowExtends.BringWindowToTopmost(this);
        RadioButton btn = sender as RadioButton;
        if (btn != null)
        {
            this.Topmost = true;
            ClipDataModel model = btn.DataContext as ClipDataModel;
            if (model != null)
            {
                viewModel.PasteCommand.Execute(model);
                LogDebug($"PasteCommand.Execute");
            }
            btn.IsChecked = false;
        }

    }

    /// <summary>
    /// Marks the press handled so routed MouseDown handlers on its ancestors do not receive it.
    /// </summary>
    private void Border_MouseDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }

    private void itemCtrl_Loaded(object sender, RoutedEventArgs e)
    {
        this.Dispatcher.Invoke(new Action(() =>
        {
            // SetCurrentValue replaces the items source while keeping any binding declared on
            // ItemsSource, which a plain assignment would remove.
            itemCtrl.SetCurrentValue(ItemsControl.ItemsSourceProperty, viewModel.Models);
        }));
    }

    private void AddLoadingIndicator()
    {
        LogDebug("AddLoadingIndicator");
        // The spinner is built only on the first showing and reused afterwards. Its binding Source
        // is the DataContext at that moment, the view model, so it follows IsLoading.
        if (loadingAnim == null)
        {
            LogDebug("Create loadingAnim");
            loadingAnim = new LoadingIndicator();
            loadingAnim.Name = "loadingAnim";
            loadingAnim.Width = 24;
            loadingAnim.Height = 24;
            loadingAnim.SetBinding(LoadingIndicator.IsActiveProperty, new Binding("IsLoading") { Mode = BindingMode.OneWay, Source = this.DataContext });
            LogDebug("Set binding for loadingAnim");
            LoadingBorder.Child = loadingAnim;
            LogDebug("Added loadingAnim to LoadingBorder");
        }
    }

    private void ItemsControlLog()
    {
        // Diagnostic dump run when the list control loads. The generator count includes only items
        // whose containers have been realized.
        try
        {
            if (itemCtrl == null)
            {
                LogHelper.Error(nameof(MainWindow), "itemCtrl is null!");
                return;
            }

            // 基础信息日志
            LogHelper.Info(nameof(MainWindow), $"=== ItemsControlLog ===");
            LogHelper.Info(nameof(MainWindow), $"ItemsSource: {itemCtrl.ItemsSource}");
            LogHelper.Info(nameof(MainWindow), $"Items count: {itemCtrl.Items?.Count}");
            LogHelper.Info(nameof(MainWindow), $"HasItems: {itemCtrl.HasItems}");
            LogHelper.Info(nameof(MainWindow), $"ItemTemplateSelector: {itemCtrl.ItemTemplateSelector?.GetType().Name}");

            // 容器生成器信息
            var generator = itemCtrl.ItemContainerGenerator;
            if (generator != null)
            {
                int containerCount = 0;
                foreach (var item in itemCtrl.Items)
                {
                    if (generator.ContainerFromItem(item) != null)
                        containerCount++;
                }
                LogHelper.Info(nameof(MainWindow), $"Generated containers count: {containerCount}");
            }

            // 可视树信息
            int childrenCount = VisualTreeHelper.GetChildrenCount(itemCtrl);
            LogHelper.Info(nameof(MainWindow), $"Visual children count: {childrenCount}");

            // 查找 ScrollViewer
            var scrollViewer = FindVisualChild<System.Windows.Controls.ScrollViewer>(itemCtrl);
            // Walks ScrollViewer, then ItemsPresenter, then the panel, each found with
            // FindVisualChild. If any of them is missing, the walk stops there.
            if (scrollViewer != null)
            {
                LogHelper.Info(nameof(MainWindow), $"ScrollViewer found, Content: {scrollViewer.Content?.GetType().Name}");

                // 查找 ItemsPresenter
                var itemsPresenter = FindVisualChild<System.Windows.Controls.ItemsPresenter>(scrollViewer);
                if (itemsPresenter != null)
                {
                    LogHelper.Info(nameof(MainWindow), $"ItemsPresenter found");

                    // 查找实际的 ItemsPanel
                    var panel = FindVisualChild<System.Windows.Controls.Panel>(itemsPresenter);
                    if (panel != null)
                    {
                        LogHelper.Info(nameof(MainWindow), $"ItemsPanel found: {panel.GetType().Name}, children count: {VisualTreeHelper.GetChildrenCount(panel)}");
                    }
                }
            }
            else
            {
                LogHelper.Warn(nameof(MainWindow), $"ScrollViewer not found!");
            }

            LogHelper.Info(nameof(MainWindow), $"=== End ItemsControlLog ===");
        }
        catch (Exception ex)
        {
            LogHelper.Error(nameof(MainWindow), $"Exception in ItemsControlLog: {ex.Message}{ex.StackTrace}");
        }
    }

    // 递归查找可视化树中的指定类型子元素
    private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
    {
        // Depth-first pre-order search: each child is tested before its own descendants, and the
        // first match of type T is returned. A null parent or no match returns null.
        if (parent == null) return null;

        int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < childrenCount; i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is T result)
                return result;

            var childResult = FindVisualChild<T>(child);
            if (childResult != null)
                return childResult;
        }
        return null;
    }

    // ItemsControl 事件处理
    private void OnItemsControlLoaded(object sender, RoutedEventArgs e)
    {
        LogHelper.Info(nameof(MainWindow), "ItemsControl loaded");
        ItemsControlLog();
    }

    private void OnItemsControlSizeChanged(object sender, SizeChangedEventArgs e)
    {
        LogHelper.Info(nameof(MainWindow), $"ItemsControl size changed: {e.NewSize}");
    }

    private struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
