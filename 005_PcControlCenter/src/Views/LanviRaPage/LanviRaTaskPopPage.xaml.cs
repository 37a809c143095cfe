/*
 * Code-behind for a popup page that acts on a LanviRa task dialog. The view model comes from the
 * navigation parameter, either wrapped in NavigationRootPageArgs or passed directly, and replaces
 * the one created in the constructor. The right button then dispatches on the view model's
 * DialogType to a call on the business wrapper singleton.
 */
using System;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Controls;

using PcControlCenter.Helper;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels.LanviRaViewModel;

namespace PcControlCenter.Views.LanviRaPage;

public sealed partial class LanviRaTaskPopPage : Page
{
    private LanviRaTaskPopPageViewModel _taskPopPageVM;
    /// <summary>
    /// Creates a view model on first read if none is set, so reads never return null; assigning
    /// through the setter does not update DataContext.
    /// </summary>
    public LanviRaTaskPopPageViewModel TaskPopPageVM
    {
        get
        {
            if (_taskPopPageVM is null)
            {
                _taskPopPageVM = new LanviRaTaskPopPageViewModel();
            }
            return _taskPopPageVM;
        }
        set
        {
            _taskPopPageVM = value;
        }
    }

    private readonly ILanviRaUIService lanviRaUIService = IocHelper.Services.GetService<ILanviRaUIService>();

    public LanviRaTaskPopPage()
    {
        this.InitializeComponent();

        // Gives bindings a default source before OnNavigatedTo can supply one.
        if (_taskPopPageVM is null)
        {
            _taskPopPageVM = new LanviRaTaskPopPageViewModel();
        }
        DataContext = _taskPopPageVM;
    }

    protected override void OnNavigatedTo(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        // The wrapped form is checked first; a null parameter leaves the current view model in
        // place.
        if (e.Parameter is NavigationRootPageArgs args && args.NavigationRootViewModel is LanviRaTaskPopPageViewModel taskPopPageVM)
        {
            this._taskPopPageVM = taskPopPageVM;
        }
        else if (e.Parameter is not null)
        {
            this._taskPopPageVM = e.Parameter as LanviRaTaskPopPageViewModel;
        }

        // DataContext is set again because changing the field alone does not rebind the page.
        DataContext = _taskPopPageVM;
    }

    private void RightButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        ((Button)sender).ReleasePointerCaptures();
        var deviceId = Convert.ToUInt32(((Button)sender).DataContext);

        // Dialog types other than these two do nothing when the right button is clicked.
        switch (_taskPopPageVM.DialogType)
        {
            case EnumDefinition.LanviRaPopDialogType.MiracastSet:
                SolleRa.LanviRaBusinessCLRWrapper.GetInstance().HandleOpenMiracastExplorer();
                break;
            case EnumDefinition.LanviRaPopDialogType.StopFileTransfer:
                SolleRa.LanviRaBusinessCLRWrapper.GetInstance().HandleCancelAllTaskOfAllDevice();
                break;
        }

    }
    
    private void LeftButton_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        
    }
}
