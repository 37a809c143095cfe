/*
 * Teaching page that shows one of two arrows, chosen by a bool passed as the navigation parameter.
 */
using CommunityToolkit.Mvvm.Input;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;

using SolleRa.event_track_wrapper;

using PcControlCenter.Helper;
using PcControlCenter.Models.MiracastModels;
using PcControlCenter.ViewModels;

namespace PcControlCenter.Views.Pages;

public sealed partial class EdgeTeachingPage : Page
{
    public EdgeTeachingPage()
    {
        InitializeComponent();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        // Only a bool parameter changes the arrows. Any other or missing parameter leaves them as
        // the XAML declares. True shows the left arrow and hides the right one, and false does the
        // reverse.
        if (e.Parameter is bool isActiveNode)
        {
            LeftArrow.Visibility = isActiveNode ? Visibility.Visible : Visibility.Collapsed;
            RightArrow.Visibility = isActiveNode ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
