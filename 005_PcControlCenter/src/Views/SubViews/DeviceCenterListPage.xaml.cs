/*
 * Shows the device list and swaps it for a placeholder state control when there are no devices.
 * The placeholder depends on whether WiFi and Bluetooth are both on. The constructor subscribes to
 * radio state events and to changes in the view model's device collection, and each of them calls
 * CheckPageState. The unload handler removes those subscriptions and disposes the view model.
 * Navigating to the page reads the current radio states, sets the title, help command and window
 * size, and records where the visit came from. Navigating away reports the last page state and the
 * device list to the tracking singleton.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.Controls.CustomControl;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using static PcControlCenter.Helper.EnumDefinition;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using System;
using System.Collections.Specialized;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using SolleRa.CommonSpace;

namespace PcControlCenter.Views.SubViews;

public sealed partial class DeviceCenterListPage : Page
{
    #region 事件处理 => 界面

    /// <summary>
    /// 构造函数
    /// </summary>
    public DeviceCenterListPage()
    {
        this.InitializeComponent();
        // The radio service subscriptions added below are removed in the unload handler.
        this._radioUIService = IocHelper.Services.GetService<IHwRadioUIService>();

        this._radioUIService.OnBluetoothStateChanged += OnBluetoothStateChanged;
        this._radioUIService.OnWiFiStateChanged      += OnWiFiStateChanged;

        this._viewModel   = new DeviceCenterListViewModel();
        this.DataContext = this._viewModel;
        // Every collection change re-evaluates the page state, so the list and placeholder follow
        // the device count.
        this._viewModel.Devices.CollectionChanged += OnDevicesCollectionChanged;

        //设备中心该界面里的底部的设备列表，和设备管理-》添加设备-》管理设备底部的设备列表重复，
        //所以此处清空底部的设备列表，底部设备列表仅在设备管理界面中添加设备后展示
        this._viewModel.Devices
            .Where(d => d is DeviceTVModel)
            .Cast<DeviceTVModel>()
            .ToList()
            .ForEach(t => t.IsControlCenter = false);
    }

    /// <summary>
    /// 设备中心页面卸载
    /// </summary>
    private void DeviceCenterListPage_Unloaded(object sender, RoutedEventArgs e)
    {
        // Compiled bindings stop tracking before the view model is disposed and released below.
        Bindings.StopTracking();
        this._radioUIService.OnBluetoothStateChanged -= OnBluetoothStateChanged;
        this._radioUIService.OnWiFiStateChanged      -= OnWiFiStateChanged;
        this._viewModel.Devices.CollectionChanged      -= OnDevicesCollectionChanged;
        this._viewModel.Dispose();
        this._viewModel =   null;
    }

    /// <summary>
    /// 设备集合改变事件
    /// </summary>
    private void OnDevicesCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // This runs for every action (add, remove, reset), not only for adds.
        this.CheckPageState();
        
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            //控制中心关闭底部的设备列表
            foreach (var item in e.NewItems)
            {
                // Only TV models carry the flag; other device types are left unchanged.
                if (item is DeviceTVModel tvModel)
                {
                    tvModel.IsControlCenter = false;
                }
            }
        }
    }

    /// <summary>
    /// WiFi切换事件处理
    /// </summary>
    private void OnWiFiStateChanged(bool obj)
    {
        this._wifiOpened = obj;
        this.CheckPageState();
    }

    /// <summary>
    /// 蓝牙切换事件处理
    /// </summary>
    private void OnBluetoothStateChanged(bool obj)
    {
        this._bluetoothOpened = obj;
        this.CheckPageState();
    }

    /// <summary>
    /// 页面生命周期，Page加载完成时调用
    /// </summary>
    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);

        if (e.Parameter is NavigationRootPageArgs args)
        {
            if (args.NavigationRootViewModel is SubViewModel subViewModel)
            {
                subViewModel.SubViewTitle     = ResourcesHelper.Resources("DeviceCenterTxt/Text");
                subViewModel.HelpButtonCommand = this._viewModel.ViewHelpCommand;
            }

            // The radio events only report later changes, so the initial state is read directly
            // here before the first CheckPageState.
            this._wifiOpened      = HwRadioWrapper.GetInstance().GetRadioState(HWRadioTypeWrapper.HWRadioType_WiFi);
            this._bluetoothOpened = HwRadioWrapper.GetInstance().GetRadioState(HWRadioTypeWrapper.HWRadioType_BlueTooth);

            var subWindow = IocHelper.Services.GetService<IMainControlService>().SubWindow;
            // The sub window is resized with these fixed arguments on every navigation to this
            // page.
            subWindow.ModifyWindowSize(322, 529, 20, 20, false, false);

            this.CheckPageState();

            //记录进入设备中心的来源
            if (args.Parameter is MoreDeviceModel device)
            {
                // The source label depends only on whether the device's IconPath is null.
                Singleton<OneTrackDeviceCenter>.Instance.Source = device.IconPath is null ? "客户端" : "控制中心";
            }
        }
    }

    /// <summary>
    /// 页面生命周期
    /// </summary>
    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        // Reports _currentPageState, which is updated inside the dispatcher callback, so it
        // reflects the last state actually applied.
        Singleton<OneTrackDeviceCenter>.Instance.OnPageExpose(this._currentPageState);
        Singleton<OneTrackDeviceCenter>.Instance.OnDevicesExpose(this._viewModel.Devices.ToList());
    }

    /// <summary>
    /// 检查页面状态
    /// </summary>
    private void CheckPageState()
    {
        // For example, with no devices, WiFi on and Bluetooth off, the result is WiFiOrBluetooth.
        // With both radios on it is NoDevices. With one or more devices it is None whatever the
        // radios are.
        if (this._viewModel.Devices.Count == 0)
        {
            if (!this._wifiOpened || !this._bluetoothOpened)
            {
                this.ChangePageState(PageState.WiFiOrBluetooth);
            }
            else
            {
                this.ChangePageState(PageState.NoDevices);
            }
        }
        else
        {
            this.ChangePageState(PageState.None);
        }
    }

    /// <summary>
    /// 设备点击事件处理
    /// </summary>
    private void OnDeviceClick(object sender, RoutedEventArgs e)
    {
        if (sender is Button button && button.Content is DeviceModel device)
        {
            //此处解决TV设备的操作页面Button.Command ，赋值会执行setter方法，产生一些额外处理，影响正常使用。
            if (device.OperationPageCommand is CommandProxy commandProxy)
            {
                commandProxy.AfterExecute = null;
                // AfterExecute is cleared first so the proxy's post-execution callback is dropped,
                // then the proxy is replaced by the command it wraps.
                device.OperationPageCommand = commandProxy.GetOriginalCommand() as RelayCommand;
            }

            //Mvvm中的RelayCommand没有setter方法，不会产生额外的影响
            device.OperationPageCommand.Execute(null);
            // The index is the device's position in Devices at the time of the click.
            Singleton<OneTrackDeviceCenter>.Instance.OnDeviceClick(device, this._viewModel.Devices.IndexOf(device));
        }
    }

    #endregion

    #region 自定义方法

    private void ChangePageState(PageState pageState)
    {
        // The comparison and every update run on the UI dispatcher, so repeated requests for the
        // current state change nothing.
        UIDispathHelper.TryEnqueue(() =>
        {
            if (this._currentPageState == pageState)
                return;

            this._currentPageState = pageState;
            PageStateControlHelper.SetPageStateControl(this.PageStateCtrl, pageState);
            // The state control spans both grid rows from row 0 and covers the area while
            // DevicesView is collapsed; the list is visible only in the None state.
            Grid.SetRow(this.PageStateCtrl, 0);
            Grid.SetRowSpan(this.PageStateCtrl, 2);
            this.DevicesView.Visibility = pageState == PageState.None ? Visibility.Visible : Visibility.Collapsed;
        });
    }
    #endregion
    
    #region 私有字段

    /// <summary>
    /// 页面的ViewModel
    /// </summary>
    private DeviceCenterListViewModel   _viewModel;
    private IHwRadioUIService           _radioUIService;
    /// <summary>
    /// Set on navigation and by the radio events, then read by CheckPageState.
    /// </summary>
    private bool                        _wifiOpened;
    private bool                        _bluetoothOpened;
    /// <summary>
    /// Starts at the enum's default value, so a first request for that same value is ignored.
    /// </summary>
    private PageState                   _currentPageState;

    #endregion
}
