using Microsoft.UI.Xaml.Controls;
using MivoLia.ViewModels;

namespace MivoLia.Pages;

/// <summary>
/// The privacy dialog's content: agree/reject, or withdraw with its countdown, by the privacy state.
/// </summary>
public sealed partial class PrivacyPage : Page
{
    private readonly PrivacyViewModel _vm = PrivacyViewModel.GetInstance();

    public PrivacyPage()
    {
        InitializeComponent();
        DataContext = _vm;
    }
}
