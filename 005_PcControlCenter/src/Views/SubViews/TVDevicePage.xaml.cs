/*
 * Shows one TV device on a sub-window page. Navigation hands over a DeviceTVModel, which becomes
 * the view model's TVModel and is watched for connection errors. Device-service removal events
 * send the page back and cancel Miracast if a connection was loading or live. OnNavigatedTo makes
 * the subscriptions and OnNavigatedFrom drops the device-list one, so the handlers assume TVModel
 * was set first.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Controls.CustomControl;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using System.Collections.Specialized;
using System.ComponentModel;

namespace PcControlCenter.Views.SubViews;

public sealed partial class TVDevicePage : Page
{
    /// <summary>
    /// Created once per page in the constructor and set as the DataContext that the bindings read.
    /// </summary>
    private TVDeviceViewModel _viewModel;

    public TVDevicePage()
    {
        InitializeComponent();
        _viewModel = new TVDeviceViewModel();
        DataContext = _viewModel;
    }

    /// <summary>
    /// Reacts only to CurDeviceConnectState changes; on Error it shows a localized message and
    /// plays the error tip storyboard.
    /// </summary>
    private void OnTVModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if(e.PropertyName == nameof(_viewModel.TVModel.CurDeviceConnectState))
        {
            if(_viewModel.TVModel.CurDeviceConnectState == DeviceConnectState.Error)
            {
                PcManagerSharedLib.LogHelper.Debug(nameof(TVDevicePage), "OnTVModelPropertyChanged:Error");
                ErrorText.Text = ResourcesHelper.Resources("ConnectingError/Text");
                ErrorTipStoryboard.Begin();
            }
        }
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        // Resizes the sub window for this page before the device is wired up.
        IocHelper.Services.GetService<IMainControlService>().SubWindow.ModifyWindowSize(322, 529, 20, 20, false, false);
        var data = e.Parameter as NavigationRootPageArgs;
        var devTvModel = data.Parameter as DeviceTVModel;
        // Only a DeviceTVModel parameter wires up the page; any other parameter leaves it with no
        // subscriptions.
        if (devTvModel != null)
        {
            _viewModel.TVModel = devTvModel;
            _viewModel.TVModel.PropertyChanged += OnTVModelPropertyChanged;

            var tvVm = data.NavigationRootViewModel as SubViewModel;
            if (tvVm != null)
            {
                // Blanks the title shown by the hosting sub view.
                tvVm.SubViewTitle = "";
            }
            IocHelper.Services.GetService<IDeviceService>().OnDevicesChanged += OnDevicesChanged;

            Singleton<OneTrackDevicePage>.Instance.OnPageExpose(devTvModel);
        }
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);

        IocHelper.Services.GetService<IDeviceService>().OnDevicesChanged -= OnDevicesChanged;
        PcManagerSharedLib.LogHelper.Debug(nameof(TVDevicePage), "OnNavigatedFrom");
    }

    private void OnDevicesChanged(DeviceModel arg1, NotifyCollectionChangedAction arg2)
    {
        // Acts only on a Remove whose device matches the shown one by IdHash.
        if (arg2 == NotifyCollectionChangedAction.Remove && arg1.IdHash == _viewModel.TVModel.IdHash)
        {
            // Queues the back navigation on the UI dispatcher instead of running it inside the
            // event handler.
            UIDispathHelper.TryEnqueue(NavigateBack);

            // Cancels Miracast while loading or connected, so a removed device does not keep a
            // cast running.
            if (_viewModel.IsLoading || _viewModel.TVModel.CurDeviceConnectState == DeviceConnectState.Connected)
            {
                PcManagerSharedLib.LogHelper.Debug(nameof(TVDeviceViewModel), $"当前设备被移除->id:{arg1.IdHash},state:{_viewModel.TVModel.CurDeviceConnectState};{nameof(SolleRa.MiracastWrapper.HandleCancelMiracast)}");

                SolleRa.MiracastWrapper.GetInstance().HandleCancelMiracast();
            }
        }
    }

    private void NavigateBack()
    {
        // Goes back only when a frame exists and has history; otherwise does nothing.
        if (Frame?.CanGoBack ?? false)
            Frame.GoBack();
    }
}
