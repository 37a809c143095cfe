/*
 * Shows the device list for one cluster type (Miracast, hotspot, keyboard-mouse share, smartshare
 * desktop or camera synthetic) and switches among four panels: a searching indicator, a
 * Wi-Fi/Bluetooth-off prompt, a no-data panel and the device list. OnNavigatedTo sets the cluster
 * type on the view model, reads both radio states and subscribes to radio and collection events.
 * Those handlers, plus a one-minute timer that ends a search with no results, decide which panel
 * is visible. Tapping a device starts or stops the matching collaboration through native wrappers
 * and updates the device's sub-work state. OnNavigatedFrom unsubscribes, sends a tracking event
 * and disposes the view model.
 */
using CommunityToolkit.Mvvm.Input;
using SolleRa;
using SolleRa.CommonSpace;
using SolleRa.event_track_wrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using PcControlCenter.AnimatedVisuals;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Instances;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using Windows.System;

namespace PcControlCenter.Views.SubViews
{
    public sealed partial class DevicesListPage : Page
    {
        /// <summary>
        /// Raises Wi-Fi and Bluetooth state-change events; handlers are attached in OnNavigatedTo
        /// and detached in OnNavigatedFrom.
        /// </summary>
        private IHwRadioUIService _radioUIService;
        private DeviceListViewModel _viewModel;
        /// <summary>
        /// Last known radio states, set by CheckWiFiAndBluetoothState or by the radio events.
        /// UpdateWiFiBluetoothControl reads both and searches only when both are true.
        /// </summary>
        private bool _wifiOpened;
        private bool _bluetoothOpened;
        /// <summary>
        /// One-minute search timeout. It starts when a search begins and stops when devices appear
        /// or a radio is off. When it fires, the no-data panel replaces the searching panel.
        /// Unloaded sets it to null.
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// Holds the cluster type and the action mode. Mode chooses the source value sent in
        /// tracking events and the open source passed to OpenScreenShare.
        /// </summary>
        private DeviceListPageNavArgs _navArg;
        private IDeviceService _deviceService;
        /// <summary>
        /// Gives access to the shared camera ball, which DisConnected resets when camera synthesis
        /// ends.
        /// </summary>
        private ISynergyUIService _synergyUIService;

        /// <summary>
        /// The timer is created here but not started; it runs only after UpdateWiFiBluetoothControl
        /// finds an empty list with both radios on. Services are resolved from the app container
        /// with GetService, which returns null for an unregistered service.
        /// </summary>
        public DevicesListPage()
        {
            InitializeComponent();
            if (_viewModel == null)
            {
                _viewModel = new DeviceListViewModel();
            }

            _timer = new DispatcherTimer();
            _timer.Interval = TimeSpan.FromMinutes(1);
            _timer.Tick += OnTimerTick;

            this.DataContext = _viewModel;

            _radioUIService = IocHelper.Services.GetService<IHwRadioUIService>();
            _deviceService = IocHelper.Services.GetService<IDeviceService>();
            _synergyUIService = IocHelper.Services.GetService<ISynergyUIService>();

            InitWiFiBluetoothControl();
            InitNoDataGrid();

            // The link and the no-data panel's button open the same help address. Clicking the
            // link also records a tracking event for the current cluster type.
            CannotFindDeviceHyper.NavigateUri = new Uri("https://support.vendor.example/pc-manager-help");
            CannotFindDeviceHyper.Click += (s, e) =>
            {
                Singleton<OneTrackControlCenter>.Instance.OnCannotFindDeviceClick(_viewModel.DeviceListClusterType);
            };
        }

        /// <summary>
        /// Releases page resources: stops the Lottie player and its animated visual, stops and
        /// detaches the timer, then stops compiled-binding tracking. After this call _timer is
        /// null.
        /// </summary>
        private void DevicesListPage_Unloaded(object sender, RoutedEventArgs e)
        {
            LottiePlayer.Stop();
            (LottiePlayer.Source as Search)?.StopAnimatedVisual();
            _timer.Stop();
            _timer.Tick -= OnTimerTick;
            _timer = null;
            Bindings.StopTracking();
        }

        /// <summary>
        /// Fills the no-data panel's texts from localized resources. Its button command opens the
        /// help page and records the click; an exception is logged under the page name and does not
        /// leave the command.
        /// </summary>
        private void InitNoDataGrid()
        {
            NoDataGrid.Title = ResourcesHelper.Resources("NoDevices/Text");
            NoDataGrid.Description = ResourcesHelper.Resources("NoDevicesDes/Text");
            NoDataGrid.ButtonText = ResourcesHelper.Resources("ViewHelp");
            NoDataGrid.ButtonCommand = new RelayCommand(() =>
            {
                try
                {
                    Launcher.LaunchUriAsync(new Uri("https://support.vendor.example/pc-manager-help"));
                    Singleton<OneTrackControlCenter>.Instance.OnDeviceListHelpClick(_viewModel.DeviceListClusterType);
                }
                catch (global::System.Exception ex)
                {
                    LogHelper.Error(nameof(DevicesListPage), ex.Message);
                }
            });
        }

        /// <summary>
        /// Fires once a minute of searching has passed with no device added. Stopping the timer
        /// makes it fire once per search. The searching panel then gives way to the no-data panel,
        /// and a no-data exposure is tracked.
        /// </summary>
        private void OnTimerTick(object sender, object e)
        {
            _timer.Stop();
            SearchingGrid.Visibility = Visibility.Collapsed;
            NoDataGrid.Visibility = Visibility.Visible;
            Singleton<OneTrackControlCenter>.Instance.OnDeviceListNoDataExpose(_viewModel.DeviceListClusterType);
        }

        /// <summary>
        /// Both radio handlers store the new state and then recompute which panel shows.
        /// </summary>
        private void OnBluetoothStateChanged(bool obj)
        {
            _bluetoothOpened = obj;
            UpdateWiFiBluetoothControl();
        }

        private void OnWiFiStateChanged(bool obj)
        {
            _wifiOpened = obj;
            UpdateWiFiBluetoothControl();
        }

        /// <summary>
        /// The prompt starts hidden and UpdateWiFiBluetoothControl shows it when either radio is
        /// off. For ForMiracast, OnNavigatedTo later replaces its description.
        /// </summary>
        private void InitWiFiBluetoothControl()
        {
            WifiBluetoothCtrl.Title = ResourcesHelper.Resources("WiFiOrBluetoothClosed");
            WifiBluetoothCtrl.ButtonText = ResourcesHelper.Resources("OpenButton/Text");
            WifiBluetoothCtrl.Description = ResourcesHelper.Resources("WifiBtDes");

            WifiBluetoothCtrl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Chooses a panel only while the list is empty; once devices exist,
        /// Devices_CollectionChanged controls the layout, so this method returns early. For
        /// example, with Wi-Fi on and Bluetooth off, the prompt shows and the timer stops. With
        /// both radios on, searching shows, the timer starts and a searching exposure is tracked.
        /// </summary>
        private void UpdateWiFiBluetoothControl()
        {
            if (_viewModel.Devices.Count > 0)
            {
                return;
            }

            // A search needs both radios on. If either is off, the prompt shows and every other
            // panel is hidden, including the list.
            if (!_wifiOpened || !_bluetoothOpened)
            {
                WifiBluetoothCtrl.Visibility = Visibility.Visible;
                SearchingGrid.Visibility = Visibility.Collapsed;
                _timer.Stop();
                NoDataGrid.Visibility = Visibility.Collapsed;
                deviceList.Visibility = Visibility.Collapsed;
            }
            else
            {
                SearchingGrid.Visibility = Visibility.Visible;
                _timer.Start();
                Singleton<OneTrackControlCenter>.Instance.DeviceSearchingExpose(_viewModel.DeviceListClusterType);
                WifiBluetoothCtrl.Visibility = Visibility.Collapsed;
                NoDataGrid.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Acts only on a NavigationRootPageArgs whose root view model is a SubViewModel and whose
        /// Parameter is a DeviceListPageNavArgs. In any other case no handler is attached and no
        /// radio check runs.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if (e.Parameter is NavigationRootPageArgs args)
            {
                if (args.NavigationRootViewModel is SubViewModel viewModel)
                {
                    _navArg = args.Parameter as DeviceListPageNavArgs;
                    if (_navArg == null)
                    {
                        LogHelper.Error(LogConsts.ControlCenter, "DeviceListPageNavArgs null");
                        return;
                    }


                    if (_navArg != null)
                    {
                        var clusterType = _navArg.ClusterType;
                        // The title resource key is built from the enum name: ForHotSpot gives
                        // DeviceSelectTitleTxt_ForHotSpot.
                        viewModel.SubViewTitle = ResourcesHelper.Resources($"DeviceSelectTitleTxt_{clusterType}");
                        _viewModel.SetDeviceClusterType(clusterType);

                        // The cluster type is set on the view model before this count check runs.
                        // Only an empty list gets the search texts and the initial radio check.
                        if (_viewModel.Devices.Count == 0)
                        {
                            // For ForMiracast, the radio prompt gets a different description
                            // resource and this method leaves the cannot-find link as it was.
                            // Every other type shows the cannot-find link with its localized text.
                            if (clusterType == EnumDefinition.DeviceListClusterType.ForMiracast)
                            {
                                DiscoveryDes.Text = ResourcesHelper.Resources("DiscoveryDes/Text");
                                WifiBluetoothCtrl.Description = ResourcesHelper.Resources("TvNeedWiFiAndBluetoothDes");
                            }
                            else
                            {
                                DiscoveryDes.Text = ResourcesHelper.Resources("FindingDeviceText");
                                CannotFindDeviceHyper.Content = ResourcesHelper.Resources("CanNotFindDeviceText");
                                CannotFindDeviceHyper.Visibility = Visibility.Visible;
                            }
                            // Reads the radios directly, so the correct panel shows before any
                            // radio event arrives.
                            CheckWiFiAndBluetoothState();
                        }

                        // From this point, radio changes update the panels; both handlers are
                        // removed in OnNavigatedFrom.
                        _radioUIService.OnWiFiStateChanged += OnWiFiStateChanged;
                        _radioUIService.OnBluetoothStateChanged += OnBluetoothStateChanged;
                    }

                    // Collection changes switch between the list and the empty-state panels. This
                    // is reached only when a navigation argument was found.
                    _viewModel.Devices.CollectionChanged += Devices_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Detaches all three handlers before building the tracking event, so no panel update can
        /// run while the page is leaving.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            _radioUIService.OnWiFiStateChanged -= OnWiFiStateChanged;
            _radioUIService.OnBluetoothStateChanged -= OnBluetoothStateChanged;
            _viewModel.Devices.CollectionChanged -= Devices_CollectionChanged;

            // Each known cluster type maps to a fixed tip identifier. Any other type gets an empty
            // tip and sends no event.
            string tip;
            switch (_viewModel.DeviceListClusterType)
            {
                case EnumDefinition.DeviceListClusterType.ForMiracast:
                    tip = "1262.4.2.1.29718";
                    break;
                case EnumDefinition.DeviceListClusterType.ForHotSpot:
                    tip = "1262.5.1.1.29721";
                    break;
                case EnumDefinition.DeviceListClusterType.ForKeyboardMouseShare:
                    tip = "1262.7.1.1.29725";
                    break;
                case EnumDefinition.DeviceListClusterType.ForSmartshareDesktop:
                    tip = "1262.3.3.1.29713";
                    break;
                case EnumDefinition.DeviceListClusterType.ForCameraSynthetic:
                    tip = "1262.1.0.1.36041";
                    break;
                default:
                    tip = string.Empty;
                    break;
            }

            if (string.IsNullOrEmpty(tip))
            {
                return;
            }

            var value = new TrackEventPropertiesWrapper();
            value.AddProperty("tip", tip);
            // The device count is sent as long, as the property wrapper receives it here.
            value.AddProperty("total_device_number", (long)_viewModel.Devices.Count);

            // The event name is leave. ForCameraSynthetic instead sends expose, with the
            // third-party app package name and no source field.
            var click = "leave";
            if (_viewModel.DeviceListClusterType == EnumDefinition.DeviceListClusterType.ForCameraSynthetic)
            {
                click = "expose";
                value.AddProperty("app_package_name", Singleton<OneTrackDevicePage>.Instance.ThirdAppName);
            }
            else if (_viewModel.DeviceListClusterType != EnumDefinition.DeviceListClusterType.ForMiracast)
            {
                // For types other than Miracast and camera, the source property uses one label
                // when the page was opened in Trigger mode and the other label otherwise.
                if (_navArg != null)
                {
                    value.AddProperty("source", _navArg.Mode == EnumDefinition.SynergeyActionMode.Trigger ? "客户端" : "控制中心");
                }

                // Smartshare desktop also records the local and peer device types and the peer
                // model, which the desktop wrapper supplies.
                if (_viewModel.DeviceListClusterType == EnumDefinition.DeviceListClusterType.ForSmartshareDesktop)
                {
                    value.AddProperty("model_type", "电脑");
                    value.AddProperty("peer_device_type", "手机");
                    value.AddProperty("peer_device_model", CLRDesktopManagerWrapper.GetInstance().GetPeerDeviceModel());
                }
            }

            OneTrackWrapper.GetInstance().TrackEvent(click, value);

            _viewModel.Dispose();
        }

        /// <summary>
        /// Queries the native radio wrapper for the current states. It runs on first display and
        /// again whenever the list becomes empty.
        /// </summary>
        private void CheckWiFiAndBluetoothState()
        {
            _wifiOpened = HwRadioWrapper.GetInstance().GetRadioState(HWRadioTypeWrapper.WIFI);
            _bluetoothOpened = HwRadioWrapper.GetInstance().GetRadioState(HWRadioTypeWrapper.BLUETOOTH);

            UpdateWiFiBluetoothControl();
        }

        /// <summary>
        /// Marks the tap handled so it does not bubble. The tapped element's DataContext must be a
        /// DeviceModel; a tap on anything else returns without action.
        /// </summary>
        private void OnItemClicked(object sender, TappedRoutedEventArgs e)
        {
            e.Handled = true;
            var tappedItem = (e.OriginalSource as FrameworkElement).DataContext;
            if (tappedItem == null)
            {
                return;
            }

            if (tappedItem is not DeviceModel item)
            {
                return;
            }

            var tipStr = string.Empty;
            LogHelper.Debug(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, id: {item.IdHash}, stage: {item.CurDeviceSynergyStage}, list type: {_viewModel.DeviceListClusterType}");
            // Every connecting branch follows one pattern: it starts from Normal, stops from
            // Openned, and ignores any other state. Starting sets Openning and RequestConnect, and
            // stopping goes through DisConnected. Branches that set tipStr lead to a click event
            // below.
            switch (_viewModel.DeviceListClusterType)
            {
                case EnumDefinition.DeviceListClusterType.ForHotSpot:
                    // A tap toggles the link. It starts only from Normal and stops only from
                    // Openned, so taps while opening, or in any other state, do nothing here.
                    if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.NetCollab) == DeviceSubWorkState.Normal)
                    {
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, NetCollabBusinessCLRWrapper HandleConnect from list, id: {item.IdHash}");
                        NetCollabBusinessCLRWrapper.GetInstance().HandleConnect(item.IdHash, PhoneAutoConnWrapper.MANUAL);
                        if (_navArg != null)
                        {
                            NetCollabCallOneTrack.Source sourceType = _navArg.Mode == EnumDefinition.SynergeyActionMode.Trigger ? NetCollabCallOneTrack.Source.kClient : NetCollabCallOneTrack.Source.kControlCenter;
                            // The result is kSingle when exactly one device from the device
                            // service has the Hotspot feature flag. For example, two hotspot
                            // phones give kMulti, and so do zero.
                            var isMultiPhone = _deviceService.GetAllDevices().Where(d => (d.CurDeviceFeature & DeviceFeatureType.Hotspot) == DeviceFeatureType.Hotspot).ToList().Count == 1 ? NetCollabCallOneTrack.DeviceEnableType.kSingle : NetCollabCallOneTrack.DeviceEnableType.kMulti;
                            NetCollabCallOneTrack.NetCollabCallOneTrackForFunctionStart(item.CurDeviceType, sourceType, isMultiPhone);
                            // The position sent is the item's index in this page's list, not in
                            // the device service.
                            NetCollabCallOneTrack.NetCollabCallOneTrackForClick(sourceType, _viewModel.Devices.IndexOf(item));
                        }

                        item.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.NetCollab, DeviceSubWorkState.Openning);
                        item.CurDeviceSynergyConnectState = DeviceConnectState.RequestConnect;
                    }
                    else if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.NetCollab) == DeviceSubWorkState.Openned)
                    {
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, NetCollabBusinessCLRWrapper HandleDisconnect from list, id: {item.IdHash}");
                        NetCollabCallOneTrack.NetCollabCallOneTrackSetUserDisconnect();
                        NetCollabBusinessCLRWrapper.GetInstance().HandleDisconnect(item.IdHash);
                        DisConnected(item, DeviceSynergyState.NetCollab);
                    }

                    break;
                // Only the start path sets tipStr, so closing a screen share sends no click event.
                case EnumDefinition.DeviceListClusterType.ForSmartshareDesktop:
                    if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.PhoneScreen) == DeviceSubWorkState.Normal)
                    {
                        tipStr = "1262.3.3.1.29714";
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, OpenScreenShare from list, id: {item.IdHash}");
                        // Trigger mode passes FROM_PHONE; any other mode passes FROM_PC.
                        CLRDesktopManagerWrapper.GetInstance().OpenScreenShare(item.IdHash, _navArg.Mode == EnumDefinition.SynergeyActionMode.Trigger ? MirrorOpenSourceWrapper.FROM_PHONE : MirrorOpenSourceWrapper.FROM_PC);
                        item.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PhoneScreen, DeviceSubWorkState.Openning);
                        item.CurDeviceSynergyConnectState = DeviceConnectState.RequestConnect;
                    }
                    else if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.PhoneScreen) == DeviceSubWorkState.Openned)
                    {
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, OpenScreenShare from list, id: {item.IdHash}");
                        CLRDesktopManagerWrapper.GetInstance().CloseScreenShare(item.IdHash);
                        DisConnected(item, DeviceSynergyState.PhoneScreen);
                    }

                    break;
                case EnumDefinition.DeviceListClusterType.ForKeyboardMouseShare:
                    // tipStr is set before the state check, so every tap on a keyboard-mouse item
                    // is tracked, even one in a state that neither starts nor stops sharing.
                    tipStr = "1262.7.1.1.29726";
                    if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.PadShare) == DeviceSubWorkState.Normal)
                    {
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleStartShare from list, id: {item.IdHash}");
                        // The start is tracked before the native start call is made.
                        OneTrackPadShareChild.Instance.OnStartShare(PadShareSource.kControlCenter);
                        PadShareWrapper.GetInstance().HandleStartShare(item.IdHash, true);
                        item.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadShare, DeviceSubWorkState.Openning);
                        item.CurDeviceSynergyConnectState = DeviceConnectState.RequestConnect;
                    }
                    else if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.PadShare) == DeviceSubWorkState.Openned)
                    {
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleShareExit from list, id: {item.IdHash}");
                        PadShareWrapper.GetInstance().HandleShareExit(item.IdHash);
                        DisConnected(item, DeviceSynergyState.PadShare);
                    }

                    break;
                case EnumDefinition.DeviceListClusterType.ForMiracast:
                    // A Miracast tap only records a click event; this page starts no connection
                    // for it.
                    tipStr = "1262.4.2.1.29719";
                    break;
                case EnumDefinition.DeviceListClusterType.ForCameraSynthetic:
                    if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.CameraSynthesis) == DeviceSubWorkState.Normal)
                    {
                        tipStr = "1262.1.0.1.36042";
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleSelectCombinedCamera true, id: {item.IdHash}");
                        // Before a new camera is selected, every non-ball camera whose synthesis
                        // state has the Failed bit is deselected and cleared.
                        ResetAllItem();
                        // The third argument is true when selecting here and false when
                        // deselecting. The fourth argument is false in both branches and true in
                        // ResetAllItem.
                        CameraCooperationWrapper.GetInstance().HandleSelectCombinedCamera(item.GetCameraId(item), item.GetCameraFacing(item), true, false);
                        item.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.CameraSynthesis, DeviceSubWorkState.Openning);
                        item.CurDeviceSynergyConnectState = DeviceConnectState.RequestConnect;
                    }
                    else if (item.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.CameraSynthesis) == DeviceSubWorkState.Openned)
                    {
                        LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, HandleSelectCombinedCamera false, id: {item.IdHash}");
                        CameraCooperationWrapper.GetInstance().HandleSelectCombinedCamera(item.GetCameraId(item), item.GetCameraFacing(item), false, false);
                        DisConnected(item, DeviceSynergyState.CameraSynthesis);
                    }

                    break;
            }

            // A click event goes out only for Miracast, keyboard-mouse share, and the start paths
            // of smartshare desktop and camera synthetic. The hotspot branch never sets tipStr.
            if (string.IsNullOrEmpty(tipStr))
            {
                return;
            }

            var eventProperty = new TrackEventPropertiesWrapper();

            eventProperty.AddProperty("tip", tipStr);

            // Camera events carry the app package name in place of the device count.
            if (_viewModel.DeviceListClusterType == EnumDefinition.DeviceListClusterType.ForCameraSynthetic)
            {
                eventProperty.AddProperty("app_package_name", Singleton<OneTrackDevicePage>.Instance.ThirdAppName);
            }
            else
            {
                eventProperty.AddProperty("total_device_number", (long)_viewModel.Devices.Count);
            }

            if (_viewModel.DeviceListClusterType == EnumDefinition.DeviceListClusterType.ForSmartshareDesktop)
            {
                eventProperty.AddProperty("source", _navArg.Mode == EnumDefinition.SynergeyActionMode.Trigger ? "客户端" : "控制中心");
                // The position is the item's index in this page's list, sent as long.
                eventProperty.AddProperty("position", (long)_viewModel.Devices.IndexOf(item));
                eventProperty.AddProperty("model_type", "电脑");
                eventProperty.AddProperty("peer_device_type", "手机");
                eventProperty.AddProperty("peer_device_model", CLRDesktopManagerWrapper.GetInstance().GetPeerDeviceModel());
            }

            OneTrackWrapper.GetInstance().TrackEvent("click", eventProperty);
        }

        /// <summary>
        /// Clears one synergy flag. The item becomes Disconnected only when no flag remains, so a
        /// device with two flags set keeps its connect state after one is cleared. Ending camera
        /// synthesis also resets the shared camera ball, if one exists: it is marked not combined,
        /// its flag is cleared and its connect state becomes None.
        /// </summary>
        private void DisConnected(DeviceModel item, DeviceSynergyState synergyState)
        {
            if (item.CurDeviceSynergyStage.HasState(synergyState))
            {
                item.CurDeviceSynergyStage.ClearState(synergyState);
            }

            if (item.CurDeviceSynergyStage.State == 0)
            {
                item.CurDeviceSynergyConnectState = DeviceConnectState.Disconnected;
            }

            if (synergyState == DeviceSynergyState.CameraSynthesis && _synergyUIService.CameraBall != null)
            {
                _synergyUIService.CameraBall.IsCombined = false;
                _synergyUIService.CameraBall.CurDeviceSynergyStage.ClearState(DeviceSynergyState.CameraSynthesis);
                _synergyUIService.CameraBall.CurDeviceConnectState = DeviceConnectState.None;
            }
        }

        /// <summary>
        /// A non-empty list stops the search timer, hides every other panel and shows the list. An
        /// empty list hides searching and rechecks the radios, which shows either the radio prompt
        /// or a new search.
        /// </summary>
        private void Devices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_viewModel.Devices.Count > 0)
            {
                _timer.Stop();
                SearchingGrid.Visibility = Visibility.Collapsed;
                NoDataGrid.Visibility = Visibility.Collapsed;
                WifiBluetoothCtrl.Visibility = Visibility.Collapsed;
                deviceList.Visibility = Visibility.Visible;
                LogDebug("ShowDeviceList-->Devices.Count:" + _viewModel.Devices.Count);
            }
            else if (_viewModel.Devices.Count == 0)
            {
                SearchingGrid.Visibility = Visibility.Collapsed;
                CheckWiFiAndBluetoothState();
            }
        }

        /// <summary>
        /// Selects cameras of type Camera that are not the camera ball and whose CameraSynthesis
        /// sub-state contains the Failed bit; the bitwise test matches any state that includes
        /// Failed. Each match is deselected through the native wrapper and cleared through
        /// DisConnected.
        /// </summary>
        private void ResetAllItem()
        {
            var allCameras = _deviceService.GetSubClass<DeviceCameraModel>().Where(d => d.CurDeviceType == DeviceType.Camera && (d.IsCameraBall == false));
            var failedCameras = allCameras.Where(d => (d.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.CameraSynthesis) & DeviceSubWorkState.Failed) != 0);
            foreach (var item in failedCameras)
            {
                LogHelper.Info(GetType().Name, $"-->{MethodBase.GetCurrentMethod().Name}, ResetAllItem HandleSelectCombinedCamera false, id: {item.IdHash}");
                CameraCooperationWrapper.GetInstance().HandleSelectCombinedCamera(item.GetCameraId(item), item.GetCameraFacing(item), false, true);
                DisConnected(item, DeviceSynergyState.CameraSynthesis);
            }
        }

        /// <summary>
        /// Writes debug messages tagged with the page name; used when the list first becomes
        /// non-empty and on later changes.
        /// </summary>
        private void LogDebug(string message)
        {
            LogHelper.Debug(nameof(DevicesListPage), message);
        }
    }
}
