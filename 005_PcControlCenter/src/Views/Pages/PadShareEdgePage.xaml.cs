/*
 * Drives the pad-share edge-trigger page: it creates its own DeviceListViewModel and disposes it
 * on unload. On load it scopes the device list to the edge-trigger cluster and then shows either a
 * loading animation or the device list. The caller sets TriggerMode before the page loads. A
 * default mode hides both panels. With exactly one device, sharing is confirmed at once through
 * MouseTriggerPadShareWrapper. With several devices, the list appears, and choosing a device
 * starts sharing through PadShareWrapper after recording the start with OneTrackPadShareChild.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using SolleRa;
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using System.Linq;
using System.Reflection;
using Windows.Foundation;
using Windows.Foundation.Collections;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Views.Pages;

public sealed partial class PadShareEdgePage : Page
{
    private DeviceListViewModel _viewModel;
    public IAiotService.EdgeTriggerMode TriggerMode;
    public bool IsFromLeft;

    public PadShareEdgePage()
    {
        InitializeComponent();
        // The field is always null at this point, so every page instance builds a fresh view
        // model.
        _viewModel ??= new DeviceListViewModel();
        DataContext = _viewModel;
        Unloaded += OnPageUnload;
    }

    private void OnPageUnload(object sender, RoutedEventArgs e)
    {
        _viewModel.Dispose();
    }

    private void OnPageLoaded(object sender, RoutedEventArgs e)
    {
        LogHelper.Debug(GetType().Name, $"OnPageLoaded, mode: {this.TriggerMode}");

        _viewModel.SetDeviceClusterType(DeviceListClusterType.ForPadShareEdgeTrigger);

        // TriggerMode still holds the enum's zero value when the caller never set it; then both
        // panels collapse and no share starts.
        if (this.TriggerMode == default)
        {
            LoadingPlayer.Visibility = Visibility.Collapsed;
            DevicesList.Visibility = Visibility.Collapsed;
            return;
        }
        //   如果只有一个M or P设备，立马建立链接；否则展示列表
        if (_viewModel.Devices.Count == 1)
        {
            LogHelper.Debug(GetType().Name, $"-->HandleConfirmShare from count 1, id: {_viewModel.Devices.First().IdHash}");
            var device = _viewModel.Devices.First();
            MouseTriggerPadShareWrapper.GetInstance().HandleConfirmShare(device.IdHash);
            LoadingPlayer.Visibility = Visibility.Visible;
            DevicesList.Visibility = Visibility.Collapsed;
        }
        else if (_viewModel.Devices.Count > 1)
        {
            LoadingPlayer.Visibility = Visibility.Collapsed;
            DevicesList.Visibility = Visibility.Visible;
        }
    }

    private void OnItemSelected(object sender, SelectionChangedEventArgs e)
    {
        // This yields null when the sender is not a ListView, when the selection is cleared, or
        // when the item is not a DevicePadModel; the check below ignores those cases.
        var devicePadModel = (sender as ListView)?.SelectedItem as DevicePadModel;
        LogHelper.Debug(GetType().Name, $"-->{MethodInfo.GetCurrentMethod().Name}, id: {devicePadModel?.IdHash}");
        if (devicePadModel != null)
        {
            LogHelper.Debug(GetType().Name, $"-->HandleStartShare, id: {devicePadModel.IdHash}");
            OneTrackPadShareChild.Instance
                .OnStartShare(PadShareSource.kEdgeTrigger);
            PadShareWrapper.GetInstance().HandleStartShare(devicePadModel.IdHash);
            LoadingPlayer.Visibility = Visibility.Visible;
            // Zero margin and centring set the loader's layout for this list-selection path,
            // unlike the single-device path above.
            LoadingPlayer.Margin = new Thickness(0, 0, 0, 0);
            LoadingPlayer.HorizontalAlignment = HorizontalAlignment.Center;
            DevicesList.Visibility = Visibility.Collapsed;
        }
    }
}
