/*
 * Drives a pad's device page. It builds the ring-search, clone-cast, extend-cast and
 * keyboard-and-mouse-share bars, turns clicks on them into calls on the native wrappers, and
 * repaints the bars from the device model. Setting DeviceVm refreshes the ring bar and the synergy
 * bars. After a cast or share click, TriggerDeviceStateChange records the pending state in the
 * model and runs the synergy refresh again. Both refresh methods queue their work through
 * UIDispathHelper.TryEnqueue. The clone, extend and share bars form one group in which a bar that
 * is opening pushes the others back to Normal, while the ring bar is handled on its own.
 */
using System;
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
using PcControlCenter.Helper.onetrack;
using PcControlCenter.Model.DeviceModels;
using PcControlCenter.Services.UI.MainView.Interfaces;
using PcManagerSharedLib;
using Windows.Devices.Haptics;
using WinRT;
using Microsoft.UI.Dispatching;


namespace PcControlCenter.ViewModels
{
    public partial class PadDeviceViewModel : ObservableObject
    {
        /// <summary>
        /// Backing field of DeviceVm; assigning it directly skips the two refreshes that the
        /// property setter runs.
        /// </summary>
        public DevicePadModel _deviceVm;

        /// <summary>
        /// Bars exposed through ItemBarList: only the clone and extend bars, both created
        /// collapsed.
        /// </summary>
        ObservableCollection<ItemBarViewModel> _itemBarList;
        /// <summary>
        /// The group walked by UpdateSynergyItemStateExclusive: the clone, extend and share bars in
        /// that order; the ring bar is not in it.
        /// </summary>
        List<ItemBarViewModel> itemBarViewModels;
        public PadDeviceViewModel()
        {
            // Registration happens before AssignBarList, so at this moment every bar property is
            // still null.
            IocHelper.Services.GetService<IPadUIService>().SetViewModel(this);
            AssignBarList();
        }

        public DevicePadModel DeviceVm
        {
            get => _deviceVm;
            set
            {
                SetProperty(ref _deviceVm, value);
                // Both refreshes read the new model, so a null value throws here; the ring refresh
                // is queued first, then the synergy refresh.
                UpdateDeviceItemData(DeviceVm.CurDeviceRingState);
                UpdateDeviceItemData();
            }
        }
        public ItemBarViewModel RingItemBarVm { get; set; }
        public ItemBarViewModel PadShareItemBarVm { get; set; }

        public string DeviceSynergyText => ResourcesHelper.Resources("DeviceSynergy/Text");
        public ObservableCollection<ItemBarViewModel> ItemBarList { get => _itemBarList; private set => SetProperty(ref _itemBarList, value); }

        string _errorText = "text";
        public string ErrorText { get => _errorText; set => SetProperty(ref _errorText, value); }

        void AssignBarList()
        {
            // The ring bar sits outside ItemBarList and outside the exclusive group, so cast and
            // share states never change it.
            RingItemBarVm = new(this)
            {
                FuncType = FuncItemType.RingSearch,
            };
            ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Normal, true);

            ItemBarList = new ObservableCollection<ItemBarViewModel>();
            List<FuncItemType> SynergyList = new()
            {
                FuncItemType.CloneCastToPad,
                FuncItemType.ExtendCastToPad
            };

            SynergyList.ForEach((FuncItemType itemType) =>
            {
                ItemBarViewModel itemBarVm = new(this);
                itemBarVm.FuncType = itemType;
                ItemBarViewModel.UpdateItemData(itemBarVm, FuncItemState.Normal, true);
                // Clone and extend start collapsed; UpdateDeviceItemData shows them when the
                // device reports the PadMirror feature.
                itemBarVm.Visible = Visibility.Collapsed;
                ItemBarList.Add(itemBarVm);
            });

            PadShareItemBarVm = new(this)
            {
                FuncType = FuncItemType.KMShareToPad,
            };
            ItemBarViewModel.UpdateItemData(PadShareItemBarVm, FuncItemState.Normal, true);

            // Built after the list and the share bar exist, so the group holds the same instances
            // exposed through ItemBarList and PadShareItemBarVm.
            itemBarViewModels = new List<ItemBarViewModel>();
            itemBarViewModels.AddRange(ItemBarList);
            itemBarViewModels.Add(PadShareItemBarVm);
        }

        /// <summary>
        /// Applies one bar's state and adjusts the rest of the group. With Opening, the other bars
        /// go to Normal with the flag false; with Normal or Opened they go to Normal with the flag
        /// true; with any other state they are left alone. Example: Extend with Opening sets Extend
        /// to Opening, and Clone and share to Normal with false.
        /// </summary>
        void UpdateSynergyItemStateExclusive(FuncItemType type, FuncItemState state)
        {
            LogHelper.Debug(GetType().Name, $"UpdateSynergyItemStateExclusive,type:{type} state: {state}");
            foreach (var itemBar in itemBarViewModels)
            {
                // Reset for each bar, so only the target bar in the Opened state gets a subtitle
                // and every other bar is passed an empty one.
                string secondaryText = string.Empty;
                if (type == itemBar.FuncType)
                {
                    if (state == FuncItemState.Opened)
                    {
                        secondaryText = GetSubTitleDescription(itemBar.FuncType);
                    }
                    ItemBarViewModel.UpdateItemData(itemBar, state, true, secondaryText);
                }
                else
                {
                    if (state == FuncItemState.Opening)
                    {
                        ItemBarViewModel.UpdateItemData(itemBar, FuncItemState.Normal, false, secondaryText);
                    }
                    else if (state == FuncItemState.Normal)
                    {
                        ItemBarViewModel.UpdateItemData(itemBar, FuncItemState.Normal, true, secondaryText);
                    }
                    else if (state == FuncItemState.Opened)
                    {
                        //扩展屏幕转键鼠共享，点击开启成功时，其他的菜单需要还原状态
                        ItemBarViewModel.UpdateItemData(itemBar, FuncItemState.Normal, true, secondaryText);
                    }
                }
            }
        }

        /// <summary>
        /// The toolkit generates RetryConnectCommand from this method, dropping the On prefix from
        /// the name.
        /// </summary>
        [RelayCommand]
        void OnRetryConnect()
        {
            LogHelper.Debug(GetType().Name, "-->OnRetryConnect, HandleConnectDevice, id:" + DeviceVm.IdHash);
            // The model is marked as RequestConnect before the wrapper is asked to connect by the
            // device's IdHash.
            DeviceVm.CurDeviceConnectState = DeviceConnectState.RequestConnect;
            ConnectionClrWrapper.GetInstance().HandleConnectDevice(DeviceVm.IdHash);
        }

        public void UpdateDeviceItemData()
        {
            // Read on the calling thread and used for the sub-work states below; the HasState
            // checks read the model's stage when the queued work runs.
            DeviceSynergyStage stage = DeviceVm.CurDeviceSynergyStage;
            LogHelper.Debug(GetType().Name, $"UpdateDeviceItemData, state: {stage.State}");
            UIDispathHelper.TryEnqueue(() =>
            {
                var CloneExtendItems = ItemBarList.Where(item => item.FuncType == FuncItemType.ExtendCastToPad || item.FuncType == FuncItemType.CloneCastToPad).ToList();
                // Visibility is decided on every refresh, so a feature change shows up on the next
                // call.
                if (DeviceVm.CurDeviceFeature.HasFlag(DeviceFeatureType.PadMirror))
                {
                    CloneExtendItems.ForEach((item) => item.Visible = Visibility.Visible);
                }
                else
                {
                    CloneExtendItems.ForEach((item) => item.Visible = Visibility.Collapsed);
                }

                // Clone is checked before extend, so if both states are present only clone is
                // applied. With neither, resetting clone to Normal returns all three group bars,
                // the share bar included, to Normal with the flag true.
                if (DeviceVm.CurDeviceSynergyStage.HasState(DeviceSynergyState.PadCastClone))
                {
                    // The sub-work state is cast to FuncItemState by numeric value, so the two
                    // enums must keep matching values.
                    UpdateSynergyItemStateExclusive(FuncItemType.CloneCastToPad, (FuncItemState)stage.GetSubWorkState(DeviceSynergyState.PadCastClone));
                }
                else if (DeviceVm.CurDeviceSynergyStage.HasState(DeviceSynergyState.PadCastExtend))
                {
                    UpdateSynergyItemStateExclusive(FuncItemType.ExtendCastToPad, (FuncItemState)stage.GetSubWorkState(DeviceSynergyState.PadCastExtend));
                }
                else
                {
                    UpdateSynergyItemStateExclusive(FuncItemType.CloneCastToPad, FuncItemState.Normal);
                }

                // Runs after the cast branch, so a share state overrides the reset of the share
                // bar done just above.
                if (DeviceVm.CurDeviceSynergyStage.HasState(DeviceSynergyState.PadShare))
                {
                    FuncItemState newState = (FuncItemState)stage.GetSubWorkState(DeviceSynergyState.PadShare);
                    UpdateSynergyItemStateExclusive(FuncItemType.KMShareToPad, newState);
                    if (newState == FuncItemState.Normal)
                    {
                        // Once the share bar has been shown as Normal, the share state is dropped
                        // from the stage so later refreshes skip this branch.
                        DeviceVm.CurDeviceSynergyStage.ClearState(DeviceSynergyState.PadShare);
                    }
                }
            });
        }

        /// <summary>
        /// Builds the subtitle for an opened bar by inserting a position text into a format
        /// resource. Returns empty for the other bar types or when the position text resource is
        /// missing or empty.
        /// </summary>
        string GetSubTitleDescription(FuncItemType itemType)
        {
            if (itemType == FuncItemType.KMShareToPad)
            {
                // Queries the share position on each call and stores it on the model as a side
                // effect.
                DeviceVm.PadPosition = PadShareWrapper.GetInstance().HandleGetPadShareMonitorPosition();
                string format = ResourcesHelper.Resources("PadShareSubtileTxt");
                // The key is the position's enum name with leading 'k' characters removed, plus
                // _Txt; a value named kLeft gives the key Left_Txt.
                string text = ResourcesHelper.Resources(DeviceVm.PadPosition.ToString().TrimStart('k') + "_Txt");
                if (string.IsNullOrEmpty(text) == false)
                {
                    return string.Format(format, text);
                }
            }
            else if (itemType == FuncItemType.ExtendCastToPad)
            {
                string format = ResourcesHelper.Resources("ExtendDescription");
                // Unlike the share branch, this uses the position already stored on the model and
                // queries nothing.
                string text = ResourcesHelper.Resources(DeviceVm.CastExtendPostion.ToString().TrimStart('k') + "_Txt");
                if (string.IsNullOrEmpty(text) == false)
                {
                    return string.Format(format, text);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// On the UI queue, stores the ring state on the model and maps Normal to a Normal bar and
        /// Ringing to an Opened bar; any other state only updates the model.
        /// </summary>
        public void UpdateDeviceItemData(DeviceRingState state)
        {
            LogHelper.Debug(GetType().Name, $"UpdateDeviceItemData, state: {state}");
            UIDispathHelper.TryEnqueue(() =>
            {
                DeviceVm.CurDeviceRingState = state;
                switch (DeviceVm.CurDeviceRingState)
                {
                    case DeviceRingState.Normal:
                        ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Normal, true);
                        break;
                    case DeviceRingState.Ringing:
                        ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Opened, true);
                        break;
                }
            });
        }

        /// <summary>
        /// Handles a click on a bar, where state is the bar's state at click time: Normal means
        /// start the function and any other value means stop it. Every case first reports the click
        /// to OneTrackDevicePage with a label.
        /// </summary>
        public void TriggerDeviceStateChange(FuncItemType type, FuncItemState state)
        {
            LogHelper.Debug(GetType().Name, $"TriggerDeviceStateChange, type: {type}, state: {state}");
            switch (type)
            {
                case FuncItemType.RingSearch:
                    Singleton<OneTrackDevicePage>.Instance.OnPageClick(DeviceVm, "响铃查找");
                    if (state == FuncItemState.Normal)
                    {
                        // Shows Opening at once; the bar changes again when a ring state arrives
                        // through UpdateDeviceItemData(DeviceRingState).
                        ItemBarViewModel.UpdateItemData(RingItemBarVm, FuncItemState.Opening, true);
                        LogHelper.Debug(GetType().Name, "HandleStartRingingDevice, id: " + DeviceVm.IdHash);
                        DeviceRingWrapper.GetInstance().HandleStartRingingDevice(DeviceVm.IdHash);
                    }
                    else
                    {
                        LogHelper.Debug(GetType().Name, "HandleStopRingingDevice, id: " + DeviceVm.IdHash);
                        // Stopping leaves the bar as it is until the next ring state update.
                        DeviceRingWrapper.GetInstance().HandleStopRingingDevice(DeviceVm.IdHash);
                    }
                    break;
                case FuncItemType.CloneCastToPad:
                    Singleton<OneTrackDevicePage>.Instance.OnPageClick(DeviceVm, "镜像屏幕到平板");
                    //镜像屏幕直接发送投屏请求
                    if (state == FuncItemState.Normal)
                    {
                        // The stage is marked before the request is sent, so the refresh below
                        // shows clone as Opening and sets the other group bars to Normal with the
                        // flag false.
                        DeviceVm.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadCastClone, DeviceSubWorkState.Openning);
                        LogHelper.Debug(GetType().Name, "HandleDropToPadRequest, id: " + DeviceVm.IdHash);
                        PadCoopWrapper.GetInstance().HandleDropToPadRequest(DeviceVm.IdHash, PadCoopStatusWrapper.kClone);
                    }
                    else
                    {
                        LogHelper.Debug(GetType().Name, "HandleCastExit, id: " + DeviceVm.IdHash);
                        // The exit request does not change the stage here, so the refresh below
                        // repaints whatever state the model still holds.
                        PadCoopWrapper.GetInstance().HandleCastExit(DeviceVm.IdHash);
                    }
                    UpdateDeviceItemData();
                    break;
                case FuncItemType.ExtendCastToPad:
                    Singleton<OneTrackDevicePage>.Instance.OnPageClick(DeviceVm, "扩展屏幕到平板");
                    if (state == FuncItemState.Normal)
                    {
                        // Same pending mark as for clone, so the refresh shows extend as Opening
                        // and sets the other group bars to Normal with the flag false.
                        DeviceVm.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadCastExtend, DeviceSubWorkState.Openning);
                        LogHelper.Debug(GetType().Name, "HandleDropToPadRequest, id: " + DeviceVm.IdHash);
                        PadCoopWrapper.GetInstance().HandleDropToPadRequest(DeviceVm.IdHash, PadCoopStatusWrapper.kExtend);
                    }
                    else
                    {
                        LogHelper.Debug(GetType().Name, "HandleCastExit, id: " + DeviceVm.IdHash);
                        PadCoopWrapper.GetInstance().HandleCastExit(DeviceVm.IdHash);
                    }
                    UpdateDeviceItemData();

                    break;
                case FuncItemType.KMShareToPad:
                    Singleton<OneTrackDevicePage>.Instance.OnPageClick(DeviceVm, "与平板共享键鼠");
                    if (state == FuncItemState.Normal)
                    {
                        // Same pending mark as for casting. The start is also reported to
                        // OneTrackPadShareChild with the device page as its source, before the
                        // wrapper call.
                        DeviceVm.CurDeviceSynergyStage.SetSubWorkState(DeviceSynergyState.PadShare, DeviceSubWorkState.Openning);
                        LogHelper.Debug(GetType().Name, "HandleStartShare, id: " + DeviceVm.IdHash);
                        OneTrackPadShareChild.Instance.OnStartShare(PadShareSource.kDevicePage);
                        PadShareWrapper.GetInstance().HandleStartShare(DeviceVm.IdHash, true);
                    }
                    else
                    {
                        LogHelper.Debug(GetType().Name, "HandleShareExit, id: " + DeviceVm.IdHash);
                        PadShareWrapper.GetInstance().HandleShareExit(DeviceVm.IdHash);
                    }
                    UpdateDeviceItemData();
                    break;
            }
        }
    }
}
