/*
 * Shows and controls an earphone's sound mode (transparent, noise reduction, off) and its
 * wearing-error tips in a sub-window. Navigation supplies the device model. The page subscribes to
 * that model's property changes and to the device service's list changes, and unsubscribes when it
 * is left. Radio clicks send the chosen mode to the earphone business wrapper, while the checked
 * radio follows the model's SoundMode. The page navigates back when the device disconnects or is
 * removed from the device list.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcControlCenter.ViewModels;
using PcManagerSharedLib;
using System;
using System.Collections.Specialized;
using static PcControlCenter.Helper.EnumDefinition;

namespace PcControlCenter.Views.SubViews
{
    public sealed partial class EarphoneDevicePage : Page
    {
        /// <summary>
        /// 设备信息
        /// </summary>
        private Model.DeviceModels.DeviceEarphoneModel _device;
        /// <summary>
        /// 设备服务
        /// </summary>
        private IDeviceService _deviceService;
        /// <summary>
        /// 主界面服务
        /// </summary>
        private IMainControlService _mainControlService;
        /// <summary>
        /// Services come from the shared IoC container. Radio text and icons are set here, before
        /// any navigation, so they are in place when the page first renders.
        /// </summary>
        public EarphoneDevicePage()
        {
            this.InitializeComponent();
            _mainControlService = IocHelper.Services.GetService<IMainControlService>();
            _deviceService = IocHelper.Services.GetService<IDeviceService>();
            InitRadioButtons();
        }

        /// <summary>
        /// Each radio gets an anonymous object as its DataContext, carrying its unchecked and
        /// checked icon URIs, plus localized text as its content.
        /// </summary>
        private void InitRadioButtons()
        {
            transRadio.DataContext = new { UncheckImgPathUrl = GetImgFullPath("trans_uncheck.svg"), CheckImgPathUrl = GetImgFullPath("trans_check.svg") };
            transRadio.Content = ResourcesHelper.Resources("EarphoneTransparent/Text");

            reduceRadio.DataContext = new { UncheckImgPathUrl = GetImgFullPath("reduction_uncheck.svg"), CheckImgPathUrl = GetImgFullPath("reduction_check.svg") };
            reduceRadio.Content = ResourcesHelper.Resources("NoiseReduction/Text");

            closeRadio.DataContext = new { UncheckImgPathUrl = GetImgFullPath("close_uncheck.svg"), CheckImgPathUrl = GetImgFullPath("close_check.svg") };
            closeRadio.Content = ResourcesHelper.Resources("Close/Text");
        }

        /// <summary>
        /// 页面跳转
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            _mainControlService.SubWindow.ModifyWindowSize(322, 529, 20, 20);
            // The navigation parameter must be a NavigationRootPageArgs. Otherwise param is null
            // and the next line throws, because the null-forgiving operator only silences the
            // compiler warning.
            var param = e.Parameter as NavigationRootPageArgs;
            var device = param!.Parameter as Model.DeviceModels.DeviceEarphoneModel;
            // If the inner parameter is not an earphone model, nothing is subscribed or
            // initialized.
            if (device is not null)
            {
                _device = device;
                device.PropertyChanged += OnModelPropertyChanged;
                _deviceService.OnDevicesChanged += OnDevicesChanged;

                if (param.NavigationRootViewModel is SubViewModel subViewModel)
                {
                    subViewModel.SubViewTitle = "";
                }

                // Syncs the radios with the current mode before the first SoundMode change
                // notification arrives.
                UpdateButtonState();

                // The auto-flow switch is shown only for devices that support it, and enabled only
                // while the account service reports a login.
                if(_device.IsSupportAutoFlow)
                {
                    AutoFlowGrid.Visibility = Visibility.Visible;
                    AutoFlowSwitch.IsEnabled = IocHelper.Services.GetService<IMiAccountService>().IsLogin;
                }
                else
                {
                    AutoFlowGrid.Visibility = Visibility.Collapsed;
                }
                Singleton<Helper.ontrack.OneTrackDevicePage>.Instance.OnPageExpose(device);
            }
        }

        /// <summary>
        /// 退出页面
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Unsubscribing is queued through the UI dispatch helper rather than run inline.
            UIDispathHelper.TryEnqueue(() =>
            {
                _device.PropertyChanged -= OnModelPropertyChanged;
                _deviceService.OnDevicesChanged -= OnDevicesChanged;
            });
        }

        /// <summary>
        /// 监视Model属性变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ErrorCode, ConnectState and SoundMode are handled. Error codes other than the
            // two wearing errors leave the tip text unchanged and start no animation.
            if (e.PropertyName == nameof(_device.ErrorCode))
            {
                if (_device.ErrorCode == EarphoneError.NotWearing)
                {
                    ErrorText.Text = ResourcesHelper.Resources("PodsNotWearingErrorTxt");
                    ErrorTipStoryboard.Begin();
                }
                else if (_device.ErrorCode == EarphoneError.NotSingleWearing)
                {
                    ErrorText.Text = ResourcesHelper.Resources("PodsNotSingleWearingErrorTxt");
                    ErrorTipStoryboard.Begin();
                }
            }
            else if (e.PropertyName == nameof(_device.ConnectState))
            {
                // A disconnect returns to the previous page; other connect states are ignored.
                if (_device.ConnectState == ConnectStateWrapper.kDisconnected)
                {
                    _mainControlService.GoBack();
                }
            }
            else if (e.PropertyName == nameof(_device.SoundMode))
            {
                UpdateButtonState();
            }
        }

        /// <summary>
        /// 设备列表改变
        /// </summary>
        /// <param name="model">设备实体类</param>
        /// <param name="action">动作类型</param>
        private void OnDevicesChanged(Model.DeviceModels.DeviceModel model, NotifyCollectionChangedAction action)
        {
            // The check and the navigation are queued through the UI dispatch helper. Only a
            // Remove action whose IdHash equals this page's device triggers GoBack; other actions
            // and other devices are ignored.
            UIDispathHelper.TryEnqueue(() =>
            {
                if (action == NotifyCollectionChangedAction.Remove && model.IdHash == _device.IdHash)
                {
                    _mainControlService.GoBack();
                    LogHelper.Debug($"{LogConsts.ControlCenter}", "EarphoneDevicePage Goback", nameof(OnDevicesChanged));
                }
            });
        }

        /// <summary>
        /// 按钮选中状态
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool ButtonChecked(EarphoneModeWrapper mode, string type)
        {
            return mode.ToString().Equals(type, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 图片绑定地址
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetImgFullPath(string path) => $"ms-appx:///PcControlCenter/Assets/earphone/{path}";

        /// <summary>
        /// Each click handler follows the same order. It tracks the click, then resets the radios
        /// to the model's current SoundMode, which is still the old mode at this point, then sends
        /// the new mode. The radio moves to the new mode only when the model raises a SoundMode
        /// change.
        /// </summary>
        private void transRadio_Click(object sender, RoutedEventArgs e)
        {
            Singleton<Helper.ontrack.OneTrackDevicePage>.Instance.OnPageClick(_device, "通透模式");
            UpdateButtonState();
            // IdHash must parse as a decimal int, or int.Parse throws a FormatException. For
            // example, "12345" is sent as 12345.
            EarphoneBusinessWrapper.GetInstance().SetTransMode(int.Parse(_device.IdHash));
        }

        private void reduceRadio_Click(object sender, RoutedEventArgs e)
        {
            Singleton<Helper.ontrack.OneTrackDevicePage>.Instance.OnPageClick(_device, "降噪模式");
            UpdateButtonState();
            EarphoneBusinessWrapper.GetInstance().SetReduceNoiseMod(int.Parse(_device.IdHash));
        }

        private void closeRadio_Click(object sender, RoutedEventArgs e)
        {
            Singleton<Helper.ontrack.OneTrackDevicePage>.Instance.OnPageClick(_device, "关闭模式");
            UpdateButtonState();
            EarphoneBusinessWrapper.GetInstance().SetCloseMod(int.Parse(_device.IdHash));
        }
        /// <summary>
        /// Sets exactly one radio per call. Reduction checks reduceRadio and Transparent checks
        /// transRadio. Every other value, including the off mode, falls to closeRadio.
        /// </summary>
        private void UpdateButtonState()
        {
            switch(_device.SoundMode)
            {
                case EarphoneModeWrapper.Reduction:
                    reduceRadio.IsChecked = true;
                    break;
                case EarphoneModeWrapper.Transparent:
                    transRadio.IsChecked = true;
                    break;
                default:
                    closeRadio.IsChecked = true;
                    break;
            }
        }
    }
}
