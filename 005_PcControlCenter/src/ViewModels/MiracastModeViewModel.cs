/*
 * Drives the dialog where the user picks how a TV device is cast: clone, window or extend. The
 * constructor builds three entries from localized resources, putting the device name, cut to 14
 * characters, into each description. It then pre-checks the entry for the device's current state,
 * or its last state when the device is idle. HandleCommand closes the dialog first and then runs
 * the device command that matches the checked entry. A device PropertyChanged subscription closes
 * the dialog when the connection drops, and Dispose removes that subscription.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Models.MiracastModels;
using PcControlCenter.Services.Business.MainBusiness.Interfaces;
using PcManagerSharedLib;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace PcControlCenter.ViewModels
{
    /// <summary>
    /// 无线显示投屏模式viewModel
    /// </summary>
    public class MiracastModeViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// The device whose mirror, extend and window commands are run, and whose PropertyChanged
        /// events this view model listens to until Dispose.
        /// </summary>
        private DeviceTVModel _device;
        /// <summary>
        /// Holds exactly three entries, one per cast state; SetMiracastModeCheck keeps at most one
        /// of them checked.
        /// </summary>
        private ObservableCollection<MiracastModel> _miracastModeCollection;
        private string _description;
        private string _title;
        /// <summary>
        /// 判断是否是控制中心的投屏模式
        /// </summary>
        private bool _isControlCenter;
        /// <summary>
        ///  设备TV模型
        /// </summary>
        public DeviceTVModel Device { get => _device; set => _device = value; }
        /// <summary>
        /// 模式列表   TVCastClone  镜像投屏   新增TVCastWindow  窗口投屏
        /// </summary>
        public ObservableCollection<MiracastModel> MiracastModeCollection { get => _miracastModeCollection; set => SetProperty(ref _miracastModeCollection, value); }
        /// <summary>
        /// 模式描述
        /// </summary>
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        /// <summary>
        /// 窗口标题
        /// </summary>
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        /// <summary>
        /// Confirms the dialog with the checked mode; whether it can run follows
        /// CloseWindowCommand's CanExecute.
        /// </summary>
        public ICommand HandleCommand { get; }
        /// <summary>
        /// 关闭投屏弹框Command
        /// </summary>
        public ICommand CloseWindowCommand { get; set; }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="deviceTVModel">DeviceTVModel</param>
        public MiracastModeViewModel(DeviceTVModel deviceTVModel, bool isControlCenter)
        {
            _isControlCenter = isControlCenter;
            _device = deviceTVModel;
            // Long names are shortened for the descriptions, for example a 20-character name
            // becomes its first 14 characters plus "...".
            string deviceName = SubDeviceName(_device.Name, 14);
            // Subscribed for the lifetime of the dialog; Dispose unsubscribes so the device does
            // not keep this view model alive.
            _device.PropertyChanged += OnDeviceTVModelPropertyCahnged;
            Title = ResourcesHelper.Resources("MiracastModeTitleTxT");
            string TVCastCloneTitleText = ResourcesHelper.Resources("MiracastModeTVCastCloneTitleTxt");
            string TVCastWindowTitleText = ResourcesHelper.Resources("MiracastModeTVCastWindowTitleTxt");
            string TVCastExtendTitleText = ResourcesHelper.Resources("MiracastModeTVCastExtendTitleTxt");
            string TVCastCloneDescriptionText = ResourcesHelper.Resources("MiracastModeTVCastCloneDescriptionTxt");
            string TVCastWindowDescriptionText = ResourcesHelper.Resources("MiracastModeTVCastWindowDescriptionTxt");
            string TVCastExtendDescriptionText = ResourcesHelper.Resources("MiracastModeTVCastExtendDescriptionTxt");
            // Each description resource is used as a format string with the shortened device name
            // as its argument.
            TVCastCloneDescriptionText = string.Format(TVCastCloneDescriptionText, deviceName);
            TVCastWindowDescriptionText = string.Format(TVCastWindowDescriptionText, deviceName);
            TVCastExtendDescriptionText = string.Format(TVCastExtendDescriptionText, deviceName);


            var TVCloneModeImagePath = "ms-appx:///PcControlCenter/Assets/Images/Miracast/TVCastClone.png";
            var TVWindowImagePath = "ms-appx:///PcControlCenter/Assets/Images/Miracast/TVCastWindow.png";
            var TVExtendImagePath = "ms-appx:///PcControlCenter/Assets/Images/Miracast/TVCastExtend.png";

            // Assigned to the field directly, so no change notification is raised during
            // construction. All entries start unchecked, and SetMiracastModeCheck below picks one.
            _miracastModeCollection = new ObservableCollection<MiracastModel>()
            {
                new MiracastModel(TVCastCloneTitleText, TVCastCloneDescriptionText,TVCloneModeImagePath,false,Model.DeviceModels.DeviceSynergyState.TVCastClone),
                new MiracastModel(TVCastWindowTitleText,TVCastWindowDescriptionText,TVWindowImagePath,false,Model.DeviceModels.DeviceSynergyState.TVCastWindow),
                new MiracastModel(TVCastExtendTitleText,TVCastExtendDescriptionText,TVExtendImagePath,false,Model.DeviceModels.DeviceSynergyState.TVCastExtend)
            };
            HandleCommand = new RelayCommand(async () =>
            {
                // Read before the dialog closes, so the selection made in the dialog is kept.
                var checkedMiracastModel = _miracastModeCollection.Where(t => t.IsChecked).FirstOrDefault();

                // The close runs on the thread pool and is awaited, so the dialog is gone before
                // any cast command starts.
                await Task.Run(() =>
                {
                    //先关闭无线显示弹框在进行投屏
                    if (CloseWindowCommand != null && CloseWindowCommand.CanExecute(null))
                    {
                        CloseWindowCommand.Execute(null);
                    }
                });
                // With nothing checked, the command only closes the dialog.
                if (checkedMiracastModel != null)
                {
                    ICommand miracastCommand = null;
                    // Maps the chosen state to the device command; any other state leaves the
                    // command null, and nothing runs.
                    switch (checkedMiracastModel.SynergyState)
                    {
                        case DeviceSynergyState.TVCastClone:
                            miracastCommand = _device?.MirrorCommand;
                            break;
                        case DeviceSynergyState.TVCastExtend:
                            miracastCommand = _device?.ExtendCommand;
                            break;
                        case DeviceSynergyState.TVCastWindow:
                            miracastCommand = _device?.WindowCommand;
                            break;
                    }
                    // Skips re-sending the mode the device is already in, but always re-sends
                    // window mode. For example, current TVCastClone with TVCastClone checked does
                    // nothing, while current TVCastWindow with TVCastWindow checked executes
                    // again.
                    if (_device.CurDeviceSynergyStage.State != checkedMiracastModel.SynergyState || _device.CurDeviceSynergyStage.State == DeviceSynergyState.TVCastWindow)
                    {
                        // The tuple passes the control-center flag, and true marks the request as
                        // coming from this dialog, as the log line records.
                        if (miracastCommand != null && miracastCommand.CanExecute((_isControlCenter, true)))
                        {
                            miracastCommand?.Execute((_isControlCenter, true));
                            LogHelper.Debug("MiracastModeViewModel", $"-->Execute Check SynergyState{checkedMiracastModel.SynergyState} IsControlCenter:{_isControlCenter} IsFromMiracastModeWindow: true");
                        }
                    }
                }
            }, () => CloseWindowCommand.CanExecute(null));
            #region ---按钮选中逻辑---
            // If the device is idle but has a previous state, that state is preselected; for
            // example None with last TVCastExtend checks the extend entry.
            var curDeviceSynergyState = _device.CurDeviceSynergyStage.State;
            if (curDeviceSynergyState == DeviceSynergyState.None && _device.LastDeviceSynergyState != DeviceSynergyState.None)
            {
                curDeviceSynergyState = _device.LastDeviceSynergyState;
            }
            SetMiracastModeCheck(curDeviceSynergyState);
            #endregion
            LogHelper.Debug("MiracastModeViewModel", $"--->Get Last DeviceSynergyState:{curDeviceSynergyState} By DeviceId:{deviceTVModel.IdHash}");

        }
        /// <summary>
        /// 设置投屏按钮的check逻辑
        /// </summary>
        /// <param name="deviceSynergyState">当前此设备正在进行的投屏状态</param>
        private void SetMiracastModeCheck(DeviceSynergyState deviceSynergyState)
        {
            // Guard against an empty or null list, because the fallback below would have nothing
            // to check.
            if (_miracastModeCollection == null || _miracastModeCollection.Count == 0) return;

            //根据投屏的状态查找对应的投屏按钮 如没有默认第一个
            MiracastModel matchMiracastMode = _miracastModeCollection.FirstOrDefault(miracastMode => miracastMode.SynergyState == deviceSynergyState) ?? _miracastModeCollection.FirstOrDefault();
            // Walks a copy of the list and checks only the matched entry; Description takes the
            // matched entry's text and is left unchanged for the others.
            _miracastModeCollection.ToList().ForEach(miracastMode =>
            {
                bool isCheck = matchMiracastMode == miracastMode;
                miracastMode.IsChecked = isCheck;
                Description = isCheck ? miracastMode.Description : Description;//选中状态下 需要将投屏的详情记录到描述中
            });
        }
        /// <summary>
        /// 截取DeviceName的长度
        /// </summary>
        /// <param name="deviceName">DeviceName</param>
        /// <param name="len">长度</param>
        /// <returns></returns>
        private string SubDeviceName(string deviceName, int len)
        {
            // Names at or under the limit are returned unchanged, so the ellipsis is added only
            // when text is actually cut.
            if (deviceName.Length <= len)
                return deviceName;
            return deviceName.Substring(0, len) + "...";
        }

        /// <summary>
        /// 项的选中与非选中状态设置
        /// </summary>
        /// <param name="miracastModel"></param>
        public void CheckBorder(MiracastModel miracastModel)
        {
            // Each state appears once in the list, so the clicked item becomes the only checked
            // one and its description is shown.
            SetMiracastModeCheck(miracastModel.SynergyState);
        }
        /// <summary>
        /// TVndeviceTVModel发生属性改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeviceTVModelPropertyCahnged(object sender, PropertyChangedEventArgs e)
        {

            // Only connection state changes matter here; None, Error or Disconnected close the
            // dialog, and other states leave it open.
            if (e.PropertyName == nameof(DeviceTVModel.CurDeviceConnectState))
            {
                if (_device.CurDeviceConnectState == DeviceConnectState.None || _device.CurDeviceConnectState == DeviceConnectState.Error || _device.CurDeviceConnectState == DeviceConnectState.Disconnected)
                {
                    CloseWindowCommand?.Execute(null);
                }
            }
        }

        public void Dispose()
        {
            // Empties the list and detaches from the device; the view model is not meant to be
            // reused afterward.
            _miracastModeCollection.Clear();
            _device.PropertyChanged -= OnDeviceTVModelPropertyCahnged;
        }
    }
}
