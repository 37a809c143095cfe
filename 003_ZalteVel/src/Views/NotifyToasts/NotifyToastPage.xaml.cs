using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using ZalteVel.Helper;
using ZalteVel.Services.UI.Interface;
using ZalteVel.ViewModels.NotifyToasts;

namespace ZalteVel.Views.NotifyToasts;

/// <summary>
/// The stack of toasts of the toast service's view model.
/// </summary>
public partial class NotifyToastPage : Page
{
    private readonly NotifyToastViewModel _viewModel;

    public NotifyToastPage()
    {
        InitializeComponent();
        _viewModel = IocHelper.Services.GetService<INotifyToastUIService>().GetNotifyToastViewModel();
        DataContext = _viewModel;
    }

    /// <summary>
    /// The window takes the widest toast's width and the height of the whole stack.
    /// </summary>
    private void ItemsControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        int width = _viewModel.ToastModels.Select(m => m.PopupPageWidth).DefaultIfEmpty(0).Max();
        IocHelper.Services.GetService<INotifyToastUIService>().RecalcToastPosition(width, (int)e.NewSize.Height);
    }
}
