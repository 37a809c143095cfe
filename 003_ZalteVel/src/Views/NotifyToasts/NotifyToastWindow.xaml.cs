using System.Windows;

namespace ZalteVel.Views.NotifyToasts;

/// <summary>
/// A borderless window in the bottom right corner of the work area that holds the toast page.
/// </summary>
public partial class NotifyToastWindow : Window
{
    /// <summary>
    /// Gap to the right and bottom edges of the work area.
    /// </summary>
    private const int EdgeMargin = 20;

    public NotifyToastWindow(Type pageType)
    {
        InitializeComponent();
        ToastFrame.Navigate(Activator.CreateInstance(pageType));
    }

    /// <summary>
    /// Gives the page the whole work area to lay out in before it reports its size.
    /// </summary>
    public void PreShowToastWindow()
    {
        var area = SystemParameters.WorkArea;
        Left = area.Left;
        Top = area.Top;
        Width = area.Width;
        Height = area.Height;
    }

    /// <summary>
    /// Fits the window to the page; a width of 0 (no toasts) hides it.
    /// </summary>
    public void ResetWindowPosition(int pageWidth, int pageHeight)
    {
        if (pageWidth == 0)
        {
            Hide();
            return;
        }
        var area = SystemParameters.WorkArea;
        Width = pageWidth;
        Height = pageHeight;
        Left = area.Right - pageWidth - EdgeMargin;
        Top = area.Bottom - pageHeight - EdgeMargin;
    }
}
