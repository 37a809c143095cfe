/*
 * Shows one phone device's details. On navigation it takes the device model from the navigation
 * argument, resizes the sub window, requests the battery level and fills the connect-failure
 * control. While the page is loaded, device-model changes drive it: a disconnect navigates back, a
 * reconnect requests the battery level again, and a battery change swaps the battery icon. A
 * non-empty error text starts a storyboard. Removal of the shown device from the device service
 * also navigates back.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using SolleRa;
using PcManagerSharedLib;
using Microsoft.UI.Xaml.Navigation;
using System.Diagnostics;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Markup;

namespace PcControlCenter.Views.SubViews;

public sealed partial class PhoneDevicePage : Page
{
    private PhoneDeviceViewModel _vm;
    private IDeviceService _deviceService;

    public PhoneDevicePage()
    {
        this.InitializeComponent();
        // One view model per page instance, set as DataContext, so the XAML bindings and the
        // handlers below share the same object.
        this._vm = new PhoneDeviceViewModel();
        this.DataContext = this._vm;
        this._deviceService = IocHelper.Services.GetService<IDeviceService>();
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        // If the parameter is not a wrapped DevicePhoneModel, DeviceVm keeps its value from the
        // new view model, and the IdHash reads below require it to be set.
        if(e.Parameter is NavigationRootPageArgs model)
        {
            if(model.Parameter is DevicePhoneModel deviceModel)
            {
                _vm.DeviceVm = deviceModel;
            }
        }
        IocHelper.Services.GetService<IMainControlService>().SubWindow.ModifyWindowSize(322, 529, 20,20);
        // Added on every navigation here and removed in OnNavigatedFrom, so repeated visits keep a
        // single subscription.
        _deviceService.OnDevicesChanged += OnDevicesChanged;

        LogHelper.Debug(GetType().Name, "-->" + MethodBase.GetCurrentMethod()!.Name + ", HandleGetDeviceBatteryLevel, id: " + _vm.DeviceVm.IdHash);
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
        LogHelper.Debug(LogConsts.ControlCenter, $"OnNavigatedFrom, {GetType().Name}");
    }

    private void OnDevicesChanged(DeviceModel arg1, NotifyCollectionChangedAction arg2)
    {
        // The check and GoBack are queued to the UI thread, where Frame navigation happens. Only a
        // Remove of the device whose IdHash matches the shown one goes back, and only when the
        // frame has history.
        UIDispathHelper.TryEnqueue(() =>
        {
            if (arg2 == NotifyCollectionChangedAction.Remove)
            {
                if (arg1.IdHash == _vm?.DeviceVm?.IdHash)
                {
                    if (Frame?.CanGoBack ?? false)
                    {
                        LogHelper.Debug(LogConsts.ControlCenter, "PhoneDevicePage Goback");
                        this.Frame.GoBack();
                    }
                }
            }
        });
    }

    private void OnDeviceVmPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // nameof yields just the final member name, so this compares against
        // "CurDeviceConnectState".
        if (e.PropertyName == nameof(_vm.DeviceVm.CurDeviceConnectState)) 
        {
            LogHelper.Debug(GetType().Name, $"-->{MethodBase.GetCurrentMethod()!.Name}, name: {e.PropertyName}, state: {_vm.DeviceVm.CurDeviceConnectState}");
            if (_vm.DeviceVm.CurDeviceConnectState == DeviceConnectState.Disconnected)
            {
                // 页面返回的代码最终提取到IMainControlService中
                IocHelper.Services.GetService<IMainControlService>().GoBack();
                return;
            }

            // Connect states other than Disconnected and Connected fall through with no action.
            if (_vm.DeviceVm.CurDeviceConnectState == DeviceConnectState.Connected)
            {
                LogHelper.Debug(GetType().Name, "-->" + MethodBase.GetCurrentMethod()!.Name + ", HandleGetDeviceBatteryLevel on connected, id: " + _vm.DeviceVm.IdHash);
                DeviceInfoBusinessCLRWrapper.GetInstance().HandleGetDeviceBatteryLevel(_vm.DeviceVm.IdHash);
                return;
            }
        }
        else if (e.PropertyName == nameof(_vm.DeviceVm.BatteryPercent))
        {
            double percent = _vm.DeviceVm.BatteryPercent;
            string batteryState = _vm.DeviceVm.CurDeviceBatteryState == DeviceBatteryState.Charging ? "charging" : "normal";
            // The cast truncates, so a percent of 47.8 passes 47 to GetNearestTenMultiple. The
            // file name joins that result with "charging" or "normal", taken from the current
            // battery state.
            string source = $"ms-appx:///PcControlCenter/Assets/Images/Battery/battery{UtilsHelper.GetNearestTenMultiple((int)percent)}_{batteryState}.svg";
            BatteryImage.Source = new SvgImageSource(new Uri(source));
        }
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        LogHelper.Debug(GetType().Name, $"-->{MethodBase.GetCurrentMethod()!.Name}, name: {e.PropertyName}");
        // The storyboard starts only when ErrorText becomes non-empty. Clearing it triggers
        // nothing here.
        if (e.PropertyName == "ErrorText" && !string.IsNullOrEmpty(_vm.ErrorText))
        {
            ErrorTipStoryboard.Begin();
        }
    }

    private void OnPageLoaded(object sender, RoutedEventArgs e)
    {
        if(_vm != null)
        {
            // DeviceVm is read at load time, after OnNavigatedTo has assigned the navigated
            // device. The detach in OnPageUnloaded only works if DeviceVm still refers to this
            // same object.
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
