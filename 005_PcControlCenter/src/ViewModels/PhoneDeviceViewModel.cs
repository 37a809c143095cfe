/*
 * Drives a phone's device page with two bars, ring search and mirroring the phone screen. It turns
 * clicks into calls on the native wrappers and repaints the bars from the device model. Setting
 * DeviceVm refreshes both bars. After a mirror click, TriggerDeviceStateChange marks the pending
 * state in the model and refreshes the mirror bar. Unlike the pad page, there is no exclusive
 * group, so the mirror bar's state is copied straight from the model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.UI.Xaml;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using SolleRa;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;

using WinRT;
using Microsoft.UI.Dispatching;


namespace PcControlCenter.ViewModels
{
    public partial class PhoneDeviceViewModel : ObservableObject
    {
        /// <summary>
        /// Backing field of DeviceVm; assigning it directly skips the refreshes that the property
        /// setter runs.
        /// </summary>
        public DevicePhoneModel _deviceVm;

        ObservableCollection<ItemBarViewModel> _itemBarList;
        public PhoneDeviceViewModel()
        {
            // Registration happens before AssignBarList, so at this moment RingItemBarVm and
            // ItemBarList are still null.
            IocHelper.Services.GetService<IPhoneUIService>().SetViewModel(this);
            AssignBarList();
        }

        public DevicePhoneModel DeviceVm
        {
            get => _deviceVm;
            set
            {
                SetProperty(ref _deviceVm, value);
                // Both refreshes read the new model, so a null value throws; the ring state is
                // applied without forceUpdate.
                UpdateDeviceItemData(DeviceVm.CurDeviceRingState);
                UpdateDeviceItemData();
            }
        }
        public ItemBarViewModel RingItemBarVm { get; set; }

        public string DeviceSynergyText => ResourcesHelper.Resources("DeviceSynergy/Text");
        public ObservableCollection<ItemBarViewModel> ItemBarList { get => _itemBarList; private set => SetProperty(ref _itemBarList, value); }

        string _errorText = "text";
        public string ErrorText { get => _errorText; set => SetProperty(ref _errorText, value); }

        void AssignBarList()
        {
            // The ring bar is kept outside ItemBarList and is only changed by the ring paths
            // below.
            RingItemBarVm = new(this)
            {
                FuncType = FuncItemType.RingSearch,
            };
            ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Normal, true);

            ItemBarList = new ObservableCollection<ItemBarViewModel>();
            List<FuncItemType> SynergyList = new()
            {
                FuncItemType.MirrorFromPhone,
            };

            SynergyList.ForEach((FuncItemType itemType) =>
            {
                ItemBarViewModel itemBarVm = new(this);
                itemBarVm.FuncType = itemType;
                ItemBarViewModel.UpdateItemData(itemBarVm, FuncItemState.Normal, true);
                // The mirror bar starts collapsed; UpdateDeviceItemData shows it when the device
                // reports the Mirror feature.
                itemBarVm.Visible = Visibility.Collapsed;
                ItemBarList.Add(itemBarVm);
            });
        }

        /// <summary>
        /// Sets the given bar's state with the flag true and does nothing for a null bar.
        /// </summary>
        void UpdateSynergyItemStateExclusive(ItemBarViewModel item, FuncItemState state)
        {
            if (item != null)
            {
                ItemBarViewModel.UpdateItemData(item, state, true);
            };
        }

        /// <summary>
        /// The toolkit generates RetryConnectCommand from this method, dropping the On prefix from
        /// the name.
        /// </summary>
        [RelayCommand]
        void OnRetryConnect()
        {
            LogHelper.Debug(GetType().Name, "-->OnRetryConnect, HandleConnectDevice, id:" + DeviceVm.IdHash);
            DeviceVm.CurDeviceConnectState = DeviceConnectState.RequestConnect;
            ConnectionClrWrapper.GetInstance().HandleConnectDevice(DeviceVm.IdHash);
        }

        /// <summary>
        /// 更改 Device 下所有工具条显示状态
        /// </summary>
        public void UpdateDeviceItemData()
        {
            // Visibility is set on the calling thread, while the state update below is queued.
            var item = ItemBarList.FirstOrDefault(a => a.FuncType == FuncItemType.MirrorFromPhone);
            if (DeviceVm.CurDeviceFeature.HasFlag(DeviceFeatureType.Mirror))
            {
                item.Visible = Visibility.Visible;
            }
            else
            {
                // Without the Mirror feature the bar is hidden and its state is left untouched.
                item.Visible = Visibility.Collapsed;
                return;
            }

            DeviceSynergyStage stage = DeviceVm.CurDeviceSynergyStage;
            LogHelper.Debug(GetType().Name, $"UpdateDeviceItemData, stage: {stage}");
            UIDispathHelper.TryEnqueue(() =>
            {
                // The PhoneScreen sub-work state is cast to FuncItemState by numeric value, so the
                // two enums must keep matching values.
                UpdateSynergyItemStateExclusive(item, (FuncItemState)stage.GetSubWorkState(DeviceSynergyState.PhoneScreen));
            });
        }

        /// <summary>
        /// On the UI queue, stores the ring state on the model and maps it onto the ring bar.
        /// Ringing always shows Opened.
        /// </summary>
        public void UpdateDeviceItemData(DeviceRingState state, bool forceUpdate = false)
        {
            LogHelper.Debug(GetType().Name, $"UpdateDeviceItemData, state: {state}, forceUpdate: {forceUpdate}");
            UIDispathHelper.TryEnqueue(() =>
            {
                DeviceVm.CurDeviceRingState = state;
                switch (DeviceVm.CurDeviceRingState)
                {
                    case DeviceRingState.Normal:
                        // A Normal report is ignored while the bar shows Opening after a start
                        // click, unless forceUpdate is set, so the bar does not fall back before
                        // ringing begins.
                        if (forceUpdate || RingItemBarVm.FuncState != FuncItemState.Opening)
                        {
                            ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Normal, true);
                        }
                        break;
                    case DeviceRingState.Ringing:
                        ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Opened, true);
                        break;
                }
            });
        }

        #region 功能
        /// <summary>
        /// state is the bar's state at click time: Normal starts the function and any other value
        /// stops it; each case reports the click to OneTrackDevicePage first.
        /// </summary>
        public void TriggerDeviceStateChange(FuncItemType type, FuncItemState state)
        {
            LogHelper.Debug(LogConsts.ControlCenter, $"TriggerDeviceStateChange, type: {type}, state: {state}");
            switch (type)
            {
                case FuncItemType.RingSearch:
                    Singleton<OneTrackDevicePage>.Instance.OnPageClick(DeviceVm, "响铃查找");
                    if (state == FuncItemState.Normal)
                    {
                        ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Opening, true);
                        LogHelper.Debug(GetType().Name, "HandleStartRingingDevice, id: " + DeviceVm.IdHash);
                        DeviceRingWrapper.GetInstance().HandleStartRingingDevice(DeviceVm.IdHash);
                    }
                    else
                    {
                        LogHelper.Debug(GetType().Name, "HandleStopRingingDevice, id: " + DeviceVm.IdHash);
                        DeviceRingWrapper.GetInstance().HandleStopRingingDevice(DeviceVm.IdHash);
                    }
                    break;
                case FuncItemType.MirrorFromPhone:
                    Singleton<OneTrackDevicePage>.Instance.OnPageClick(DeviceVm, "打开手机桌面");
                    if (state == FuncItemState.Normal)
                    {
                        // The stage is marked before the screen share opens, so the refresh below
                        // shows the bar as Opening.
                        DeviceVm.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PhoneScreen, DeviceSubWorkState.Openning);
                        LogHelper.Debug(GetType().Name, "OpenScreenShare, id: " + DeviceVm.IdHash);
                        //触发状态变更
                        CLRDesktopManagerWrapper.GetInstance().OpenScreenShare(DeviceVm.IdHash, MirrorOpenSourceWrapper.eMOS_ConnPanel);
                        // Passes two fixed text parameters to the wrapper right after the open
                        // request.
                        CLRDesktopManagerWrapper.GetInstance().SetScreenShareParamter("控制中心", "单设备启动");
                    }
                    else
                    {
                        LogHelper.Debug(GetType().Name, "CloseScreenShare, id: " + DeviceVm.IdHash);
                        CLRDesktopManagerWrapper.GetInstance().CloseScreenShare(DeviceVm.IdHash);
                    }
                    // After a close, the stage is not changed here, so the refresh repaints
                    // whatever state the model still holds.
                    UpdateDeviceItemData();
                    break;
            }
        }
        #endregion
    }
}
