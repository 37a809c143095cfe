/*
 * Shows one pad device: navigation supplies the device model, the sub window is resized and the
 * native wrapper is asked for the battery level. While the page is navigated to, it watches the
 * device list and goes back when its own device is removed. While it is loaded, it watches the
 * device model and the view model to go back on disconnect, ask for the battery level again on
 * connect, swap the battery icon and play the error storyboard. Each subscription is paired with
 * an unsubscription in OnNavigatedFrom or OnPageUnloaded.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.Metrics;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Controls.CustomControl;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using SolleRa;
using PInvoke;
using PcCSharpIPC;
using PcCSharpIPC.Instances;
using PcCSharpIPC.Messages;
using Windows.ApplicationModel.Core;
using Windows.Graphics;
using CommunityToolkit.Mvvm.Messaging;

namespace PcControlCenter.Views.SubViews;

public sealed partial class PadDevicePage : Page
{
    /// <summary>
    /// Created once in the constructor and set as DataContext, so bindings and the handlers below
    /// share the same view model.
    /// </summary>
    PadDeviceViewModel _vm;
    IDeviceService _deviceService;
    
    public PadDevicePage()
    {
        this.InitializeComponent();
        _vm = new PadDeviceViewModel();
        this.DataContext = _vm;
        _deviceService = IocHelper.Services.GetService<IDeviceService>()!;
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        // Only a NavigationRootPageArgs wrapping a DevicePadModel replaces the device; any other
        // parameter leaves DeviceVm as it was.
        if (e.Parameter is NavigationRootPageArgs args)
        {
            if (args.Parameter is DevicePadModel deviceVm)
            {
                _vm.DeviceVm = deviceVm;
            }
        }

        IocHelper.Services.GetService<IMainControlService>()!.SubWindow.ModifyWindowSize(322, 529, 20, 20, false, false);
        
        // Removed again in OnNavigatedFrom, so a page that has been left no longer reacts to
        // device-list changes.
        _deviceService.OnDevicesChanged += OnDevicesChanged;

        LogHelper.Debug(GetType().Name, $"-->{MethodBase.GetCurrentMethod()!.Name}, HandleGetDeviceBatteryLevel, id: {_vm.DeviceVm.IdHash}");
        // No result is read here; the battery icon changes only when the device model raises
        // BatteryPercent.
        DeviceInfoBusinessCLRWrapper.GetInstance().HandleGetDeviceBatteryLevel(_vm.DeviceVm.IdHash);
        
        ConnectFailCtrl.Title = ResourcesHelper.Resources("DeviceConnectFailedTxt");
        ConnectFailCtrl.ButtonText = ResourcesHelper.Resources("RetryText");
        ConnectFailCtrl.ButtonCommand = _vm.RetryConnectCommand;
        ConnectFailCtrl.Description = ResourcesHelper.Resources("ConnectErrorTip");
        Singleton<OneTrackDevicePage>.Instance.OnPageExpose(_vm.DeviceVm);
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        
        _deviceService.OnDevicesChanged -= OnDevicesChanged;
        LogHelper.Debug(LogConsts.ControlCenter, "OnNavigatedFrom, PadDevicePage");
    }

    private void OnDevicesChanged(DeviceModel arg1, NotifyCollectionChangedAction arg2)
    {
        // The handler touches Frame, so its work is queued onto the UI dispatcher.
        UIDispathHelper.TryEnqueue(() =>
        {
            if (arg2 == NotifyCollectionChangedAction.Remove)
            {
                // Only the removal of this page's own device, matched by IdHash, leads back;
                // additions and other devices are ignored.
                if (arg1.IdHash == _vm?.DeviceVm?.IdHash)
                {
                    // With no back-stack entry, the page stays where it is.
                    if (Frame?.CanGoBack ?? false)
                    {
                        LogHelper.Debug(LogConsts.ControlCenter, "PadDevicePage Goback");
                        Frame!.GoBack();
                    }
                }
            }
        });
    }
    
    private void OnDeviceVmPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "CurDeviceConnectState")
        {
            LogHelper.Debug(GetType().Name, $"-->{MethodBase.GetCurrentMethod()!.Name}, name: {e.PropertyName}, state: {_vm.DeviceVm.CurDeviceConnectState}");
            // A disconnect leaves through the main control service, not Frame; a connect asks for
            // the battery level again so the icon refreshes after a reconnect; other states do
            // nothing.
            if (_vm.DeviceVm.CurDeviceConnectState == DeviceConnectState.Disconnected)
            {
                IocHelper.Services.GetService<IMainControlService>()!.GoBack();
            }
            else if(_vm.DeviceVm.CurDeviceConnectState == DeviceConnectState.Connected)
            {
                LogHelper.Debug(GetType().Name, $"-->{MethodBase.GetCurrentMethod()!.Name}, HandleGetDeviceBatteryLevel on connected, id: {_vm.DeviceVm.IdHash}");
                DeviceInfoBusinessCLRWrapper.GetInstance().HandleGetDeviceBatteryLevel(_vm.DeviceVm.IdHash);
            }
        }
        else if (e.PropertyName == "BatteryPercent")
        {
            var batteryPercent = _vm.DeviceVm.BatteryPercent;
            var state = _vm.DeviceVm.CurDeviceBatteryState == DeviceBatteryState.Charging ? "charging" : "normal";
            // BatteryPercent is cast to int before GetNearestTenMultiple, and the charging state
            // picks the suffix, giving a file name such as battery{n}_charging.svg.
            var iconPath =
                $"ms-appx:///PcControlCenter/Assets/Images/Battery/battery{(UtilsHelper.GetNearestTenMultiple((int)batteryPercent))}_{state}.svg";
            BatteryImage.Source = new SvgImageSource(new Uri(iconPath));
        }
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodBase.GetCurrentMethod()!.Name}, name: {e.PropertyName}");
        // The storyboard plays only when ErrorText becomes non-empty; clearing it plays nothing.
        if (e.PropertyName == "ErrorText" && !string.IsNullOrEmpty(_vm.ErrorText))
        {
            ErrorTipStoryboard.Begin();
        }
    }

    private void OnPageLoaded(object sender, RoutedEventArgs e)
    {
        if (_vm != null)
        {
            // Attached on Loaded, after OnNavigatedTo has set DeviceVm, so the handler goes on the
            // navigated device; Unloaded detaches the same pair.
            _vm.DeviceVm.PropertyChanged += OnDeviceVmPropertyChanged;
            _vm.PropertyChanged += OnPropertyChanged;
        }
    }

    private void OnPageUnloaded(object sender, RoutedEventArgs e)
    {
        if (_vm != null)
        {
            _vm.DeviceVm.PropertyChanged -= OnDeviceVmPropertyChanged;
            _vm.PropertyChanged -= OnPropertyChanged;
        }
    }
}
