/*
 * Code-behind for the earphone pop-up page. On each navigation it takes an earphone view model
 * from the navigation parameter as its binding source and sends an "expose" tracking event. Its
 * unpair button closes the pop-up through the shared window manager.
 */
using CommunityToolkit.Mvvm.Input;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;

using SolleRa.event_track_wrapper;

using PcControlCenter.Helper;
using PcControlCenter.Models.MiracastModels;
using PcControlCenter.ViewModels;
using PcControlCenter.Win;

namespace PcControlCenter.Views.Pages;

public sealed partial class EarphonePopupPage : Page
{
    private EarphoneDeviceViewModel _viewModel;

    public EarphonePopupPage() => InitializeComponent();

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        if (e.Parameter is not null)
        {
            // A non-null parameter of another type becomes null here, so the page is left with no
            // binding source.
            _viewModel = e.Parameter as EarphoneDeviceViewModel;
            DataContext = _viewModel;
        }

        // This runs on every navigation to the page, with or without a parameter, so each showing
        // is counted once.
        var trackEventProperties = new TrackEventPropertiesWrapper();
        trackEventProperties.AddProperty("tip", "1262.13.0.1.29755");
        trackEventProperties.AddProperty("model_type", "电脑");
        trackEventProperties.AddProperty("peer_device_type", "耳机");
        trackEventProperties.AddProperty("peer_device_model", "");
        OneTrackWrapper.GetInstance().TrackEvent("expose", trackEventProperties);
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
    }

    private void OnUnppairButtonClick(object sender, RoutedEventArgs e)
    {
        // Closes the earphone pop-up window through the window manager rather than the page
        // itself.
        WindowManager.Instance.HandleCloseTypeAWindow(EnumDefinition.PopUpWindowType.Earphone, 0);
    }
}
