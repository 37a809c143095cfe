/*
 * Code-behind for the cross-device sharing install page that binds its XAML to the supplied
 * HandoffViewModel.
 */
using PcControlCenter.ViewModels;

namespace PcControlCenter.Views.Dialogs;

/// <summary>
/// 跨端共享安装引导页
/// </summary>
public sealed partial class HandoffInstallPage : Microsoft.UI.Xaml.Controls.Page
{
    public HandoffInstallPage(HandoffViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;
    }
}
