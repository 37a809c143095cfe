/*
 * Configures a PageStateControl for a page state. It picks the title, button text and description
 * from the control-center string resources, sets an icon, attaches a button command and shows the
 * control. The four radio cases all run the same hardware-radio repair and then record a page
 * click with a case-specific label. The service case runs the service repair, and the no-devices
 * case opens a help page. None, and any value not listed, only collapse the control.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using PcControlCenter.Controls.CustomControl;
using PcControlCenter.Helper.ontrack;
using SolleRa.CommonSpace;
using PcManagerSharedLib;
using System;
using Windows.System;

namespace PcControlCenter.Helper
{
    public static class PageStateControlHelper
    {
        /// <summary>
        /// Each visible case replaces all five display properties and creates a fresh command, so
        /// calling this again with another state fully rebinds the control. The collapsing branch
        /// leaves the previous text, icon and command on the hidden control.
        /// </summary>
        public static void SetPageStateControl(this PageStateControl control, EnumDefinition.PageState pageState)
        {
            switch (pageState)
            {
                case EnumDefinition.PageState.Service:
                    control.Title = ResourcesHelper.Resources("StartService");
                    control.ButtonText = ResourcesHelper.Resources("OpenButton/Text");
                    control.Description = ResourcesHelper.Resources("ServiceDescription");
                    control.ImagePath = new Uri("ms-appx:///PcControlCenter/Assets/Images/PageState/warning.svg");
                    // No page click is recorded here, unlike the radio cases.
                    control.ButtonCommand = new RelayCommand(() =>
                    {
                        // 未开启 连接【妙享服务开启配置】程序，开启妙享
                        ServiceCheckerCLrWrapper.GetInstance().HandleRepairService();
                    });
                    control.Visibility = Visibility.Visible;
                    break;
                case EnumDefinition.PageState.WiFi:
                    control.Title = ResourcesHelper.Resources("WifiNotOpen");
                    control.ButtonText = ResourcesHelper.Resources("OpenButton/Text");
                    control.Description = ResourcesHelper.Resources("WifiBtDes");
                    control.ImagePath = new Uri("ms-appx:///PcControlCenter/Assets/Images/PageState/wifi.svg");
                    // The command runs synchronously, with the repair before the click record, so
                    // an exception from the repair skips the record.
                    control.ButtonCommand = new RelayCommand(() =>
                    {
                        RepairHWRadio();
                        OneTrackDeviceCenter.Instance.OnPageClicked("开启WLAN");
                    });
                    control.Visibility = Visibility.Visible;
                    break;
                case EnumDefinition.PageState.Bluetooth:
                    control.Title = ResourcesHelper.Resources("BluetoothNotOpen");
                    control.ButtonText = ResourcesHelper.Resources("OpenButton/Text");
                    control.Description = ResourcesHelper.Resources("WifiBtDes");
                    control.ImagePath = new Uri("ms-appx:///PcControlCenter/Assets/Images/PageState/bluetooth.svg");
                    control.ButtonCommand = new RelayCommand(() =>
                    {
                        RepairHWRadio();
                        OneTrackDeviceCenter.Instance.OnPageClicked("开启蓝牙");
                    });
                    control.Visibility = Visibility.Visible;
                    break;
                case EnumDefinition.PageState.WiFiAndBluetooth:
                    control.Title = ResourcesHelper.Resources("WifiAndBtNotOpen");
                    control.ButtonText = ResourcesHelper.Resources("OpenButton/Text");
                    control.Description = ResourcesHelper.Resources("WifiBtDes");
                    control.ImagePath = new Uri("ms-appx:///PcControlCenter/Assets/Images/PageState/wifi_bluetooth.svg");
                    control.ButtonCommand = new RelayCommand(() =>
                    {
                        RepairHWRadio();
                        OneTrackDeviceCenter.Instance.OnPageClicked("开启蓝牙与WLAN");
                    });
                    control.Visibility = Visibility.Visible;
                    break;
                // Differs from the both-off case only in its title resource; it shares that case's
                // description, icon and click label.
                case EnumDefinition.PageState.WiFiOrBluetooth:
                    control.Title = ResourcesHelper.Resources("WiFiOrBluetoothClosed");
                    control.ButtonText = ResourcesHelper.Resources("OpenButton/Text");
                    control.Description = ResourcesHelper.Resources("WifiBtDes");
                    control.ImagePath = new Uri("ms-appx:///PcControlCenter/Assets/Images/PageState/wifi_bluetooth.svg");
                    control.ButtonCommand = new RelayCommand(() =>
                    {
                        RepairHWRadio();
                        OneTrackDeviceCenter.Instance.OnPageClicked("开启蓝牙与WLAN");
                    });
                    control.Visibility = Visibility.Visible;
                    break;
                case EnumDefinition.PageState.NoDevices:
                    control.Title = ResourcesHelper.Resources("NoDevices/Text");
                    control.ButtonText = ResourcesHelper.Resources("ViewHelp");
                    control.Description = ResourcesHelper.Resources("NoDevicesDes/Text");
                    control.ImagePath = new Uri("ms-appx:///PcControlCenter/Assets/Images/PageState/warning.svg");
                    control.ButtonCommand = new RelayCommand(() =>
                    {
                        try
                        {
                            // The launch is started but not awaited, so the catch below only sees
                            // exceptions raised before the call returns, and the click is recorded
                            // as soon as the launch starts.
                            _ = Launcher.LaunchUriAsync(new Uri("https://help.example/pc-manager-help"));
                            OneTrackDeviceCenter.Instance.OnPageClicked("无设备查看帮助");
                        }
                        catch (Exception ex)
                        {
                            // Only the message is logged; the click record is skipped when the
                            // launch throws.
                            LogHelper.Error("DeviceCenterList", ex.Message);
                        }
                    });
                    control.Visibility = Visibility.Visible;
                    break;
                case EnumDefinition.PageState.None:
                default:
                    // Also reached by any enum value not named above.
                    control.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Shared by all four radio cases so each one triggers the same repair.
        /// </summary>
        private static void RepairHWRadio()
        {
            HwRadioWrapper.GetInstance().HandleRepairHWRadio();
        }
    }
}
