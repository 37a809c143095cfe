/*
 * WinUI page that loads its XAML layout and binds it to CloseNotifyViewModel.
 */
using Microsoft.UI.Xaml.Controls;
using MivoLia.ViewModels;

namespace MivoLia.Pages;

/// <summary>
///     Close方法的页面
/// </summary>
public sealed partial class CloseNotifyPage : Page
{
    private readonly CloseNotifyViewModel _vm = CloseNotifyViewModel.GetInstance();

    public CloseNotifyPage()
    {
        InitializeComponent();
        // Bindings declared in the XAML resolve against this view model.
        DataContext = _vm;
    }
}
