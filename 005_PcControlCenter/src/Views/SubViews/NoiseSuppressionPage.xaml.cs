/*
 * Shows the noise reduction settings page. Its view model comes from the meeting assistant
 * service, which is resolved from the app's service container. On navigation it sets the parent
 * sub view's title. Speaker and microphone checkbox events reach the view model only when the
 * requested state differs from the shared global state.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;

namespace PcControlCenter.Views.SubViews;

public sealed partial class NoiseSuppressionPage : Page
{
    private readonly NoiseSuppressionViewModel _vm;
    private readonly IMeetingAssistantService _meetingAssistantService;

    public NoiseSuppressionPage()
    {
        InitializeComponent();
        _meetingAssistantService = IocHelper.Services.GetService<IMeetingAssistantService>()!;
        _vm = _meetingAssistantService.GetNoiseSuppressionViewModel();
        // Bindings in the page use the view model instance that the service returned.
        DataContext = _vm;
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        // The title is set only when the navigation parameter carries a SubViewModel root.
        if (e.Parameter is NavigationRootPageArgs args && args.NavigationRootViewModel is SubViewModel subView)
        {
            subView.SubViewTitle = ResourcesHelper.Resources("NoiseReductionTxt");
        }
    }

    private void OnSpeakerNsToggleSwitch(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        // A set flag makes this handler skip one event and clear the flag, so later clicks toggle
        // normally.
        if (GlobalHelper.UpdateSpeakerNoiseStatus)
        {
            GlobalHelper.UpdateSpeakerNoiseStatus = false;
            return;
        }
        
        var toggle = (sender as CheckBox)!.IsChecked.GetValueOrDefault();
        // This skips the call when the checkbox already matches the current global speaker state.
        if (toggle == GlobalHelper.IsSpeakerNoiseReduction) return;
        _vm.SpeakerNoiseToggle(toggle);
    }

    private void OnMicNsToggleSwitch(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        var toggle = (sender as CheckBox)!.IsChecked.GetValueOrDefault();
        // The microphone counts as on when its reduction type is nonzero. For example, a checked
        // box with type 2 returns early.
        if ((toggle && (int)GlobalHelper.MicrophoneNoiseReductionType != 0) ||
            (!toggle && (int)GlobalHelper.MicrophoneNoiseReductionType == 0)) return;
        _vm.MicrophoneNoiseToggle(toggle);
    }
}
