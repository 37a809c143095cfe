/*
 * Shows a floating, click-through copy of a given element. When loaded it paints a rectangle with
 * a VisualBrush of that element, which renders the element live instead of copying it. It sizes a
 * mask to the element, or to the element's first child Border, including that border's corner
 * radius. Once the window handle exists, layered and transparent extended styles are added so
 * mouse input passes to the windows beneath.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using PcClipboard.Helper;

namespace PcClipboard.Views;
/// <summary>
/// DragWindow.xaml 的交互逻辑
/// </summary>
public partial class DragWindow : Window
{
    private FrameworkElement _dragElement;
    public DragWindow(FrameworkElement frameworkElement)
    {
        InitializeComponent();
        _dragElement = frameworkElement;
        this.Loaded += DragWindow_Loaded;
    }

    private void DragWindow_Loaded(object sender, RoutedEventArgs e)
    {
        // The grid is 20 DIP taller than the element. Stretch.None draws the element at its own
        // size instead of scaling it to the rectangle.
        gridMain.Height = _dragElement.ActualHeight + 20;
        gridMain.Width = _dragElement.ActualWidth;
        var brush = new VisualBrush(_dragElement);
        brush.Stretch = Stretch.None;
        rectMain.Fill = brush;


        borderMask.Height = _dragElement.ActualHeight;
        borderMask.Width = _dragElement.ActualWidth;
        // If the element's first visual child is a Border, that border's size and corner radius
        // replace the element's values, so the mask matches its outline.
        if (VisualTreeHelper.GetChildrenCount(_dragElement) > 0)
        {
            var children = VisualTreeHelper.GetChild(_dragElement, 0) as Border;
            if (children != null)
            {
                borderMask.Height = children.ActualHeight;
                borderMask.Width = children.ActualWidth;
                borderMask.CornerRadius = children.CornerRadius;

            }
        }
    }

    /// <summary>
    /// SourceInitialized is the first point where the window handle exists. The existing extended
    /// styles are kept, and the two flags are ORed in.
    /// </summary>
    private void Window_SourceInitialized(object sender, EventArgs e)
    {
        // 获取窗口的HWND
        var hwnd = ((HwndSource)HwndSource.FromVisual(this)).Handle;

        // 设置窗口为分层窗口和透明窗口
        int exStyle = WindowExtends.GetWindowLong(hwnd, WindowExtends.GWL_EXSTYLE);
        WindowExtends.SetWindowLong(hwnd, WindowExtends.GWL_EXSTYLE,
            exStyle | WindowExtends.WS_EX_LAYERED | WindowExtends.WS_EX_TRANSPARENT);
    }
}
