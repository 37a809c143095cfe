/*
 * Small always-on-top popup, styled as a context menu and hidden from switchers, that is placed
 * above a given screen point and hides itself once it loses activation.
 */
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using PcManagerSharedLib;
using PInvoke;
using Windows.Graphics;
using WinRT.Interop;

namespace MivoLia.PopWindows;

public sealed partial class TrayWindow : Window
{
    public TrayWindow()
    {
        InitializeComponent();
        InitWindow();
        Activated += OnTrayWindowActivated;
    }

    private void OnTrayWindowActivated(object sender, WindowActivatedEventArgs args)
    {
        if (args.WindowActivationState == WindowActivationState.Deactivated)
        {
            // Hiding on deactivation dismisses the popup when focus moves elsewhere.
            AppWindow.Hide();
        }
    }

    public void ResetWindowPos(int x, int y)
    {
        // The 118x88 base client size is scaled by the display factor, so at 1.5 it becomes
        // 177x132.
        float scale = Win32Helper.GetWindowScaleFactor();
        int width = (int)(scale * 118f);
        int height = (int)(scale * 88f);
        AppWindow.ResizeClient(new SizeInt32(width, height));
        PointInt32 position = new PointInt32(x, y);
        // Shifting up by the outer window height puts the window's bottom edge at the given y.
        position.Y -= AppWindow.Size.Height;
        AppWindow.Move(position);
        User32.SetForegroundWindow(WindowNative.GetWindowHandle(this));
        AppWindow.ResizeClient(new SizeInt32(width, height));
    }

    private void InitWindow()
    {
        Win32Helper.EnableWindowRoundCorner(this);
        OverlappedPresenter presenter = OverlappedPresenter.CreateForContextMenu();
        presenter.IsAlwaysOnTop = true;
        AppWindow.SetPresenter(presenter);
        AppWindow.IsShownInSwitchers = false;
    }
}
