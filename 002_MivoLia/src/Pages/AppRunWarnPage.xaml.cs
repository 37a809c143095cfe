/*
 * Page whose XAML bindings resolve against the shared warning view model from GetInstance.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using MivoLia.ViewModels;

namespace MivoLia.Pages;

public sealed partial class AppRunWarnPage: Page
{
    private AppRunWarnViewModel _vm = AppRunWarnViewModel.GetInstance();
    
    public AppRunWarnPage()
    {
        InitializeComponent();
        DataContext = _vm;
    }
}
