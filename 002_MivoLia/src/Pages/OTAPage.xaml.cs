using Microsoft.UI.Xaml.Controls;
using MivoLia.ViewModels;

namespace MivoLia.Pages;

/// <summary>
/// The update dialog's content: the new version, its notes and the buttons of the OTA state.
/// </summary>
public sealed partial class OTAPage : Page
{
    private readonly OTAViewModel _vm = OTAViewModel.GetInstance();

    public OTAPage()
    {
        InitializeComponent();
        DataContext = _vm;
    }
}
