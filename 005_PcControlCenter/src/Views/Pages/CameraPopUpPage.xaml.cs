/*
 * Code-behind for the camera pop-up page, whose close button asks the shared window manager to
 * close the camera windows.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace PcControlCenter.Views.Pages;

public sealed partial class CameraPopUpPage : Page
{
    public CameraPopUpPage()
    {
        InitializeComponent();
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        global::PcControlCenter.Win.WindowManager.Instance.CloseCameraWindows();
    }
}
