/*
 * Page for choosing a Miracast mode. Each tapped border hands its bound model to the injected view
 * model. On unload the page disposes that view model and drops it.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

using PcControlCenter.Models.MiracastModels;
using PcControlCenter.ViewModels;

namespace PcControlCenter.Views.Pages;

public sealed partial class MiracastModePage : Page
{
    private MiracastModeViewModel _viewModel;

    public MiracastModePage(MiracastModeViewModel viewModel)
    {
        InitializeComponent();
        _viewModel = viewModel;
        DataContext = _viewModel;

        Unloaded += OnPageUnloaded;
    }

    private void Border_Tapped(object sender, TappedRoutedEventArgs e)
    {
        // Each tapped Border carries its MiracastModel as its DataContext.
        var border = sender as Border;
        var model = border.DataContext as MiracastModel;
        _viewModel.CheckBorder(model);
    }

    private void OnPageUnloaded(object sender, RoutedEventArgs e)
    {
        // Compiled bindings stop listening before the view model is disposed and released, so no
        // later change notification reaches the unloaded page.
        Bindings.StopTracking();
        _viewModel.Dispose();
        _viewModel = null;
    }
}
