/*
 * Holds the state of one function tile in a device control bar. The static UpdateItemData
 * overloads turn a function state into the tile's checked flag, localized caption, icon or loading
 * animation, enabled flag and description. Each change goes through the observable properties, so
 * bound controls refresh. The generated OpenItemFuncCommand sends the tile's type and current
 * state to whichever pad, phone or TV view model owns the tile.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using PcControlCenter.Helper;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;
using System.Diagnostics.Eventing.Reader;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Graphics;

namespace PcControlCenter.ViewModels
{
    public partial class ItemBarViewModel : ObservableObject
    {
        /// <summary>
        /// Kept as a plain object and type-tested in OpenItemFunc; an owner that is not one of the
        /// three device view models makes the command do nothing.
        /// </summary>
        object _parent;

        Uri _iconSource;
        string _funcName;
        FuncItemType _funcType;
        FuncItemState _funcState;
        /// <summary>
        /// Starts true, so a tile is usable before its first update.
        /// </summary>
        bool _funcEnabled = true;
        bool _funcChecked;
        string _description;

        /// <summary>
        /// 是否为加载中图标
        /// </summary>
        bool _isLoading;

        /// <summary>
        /// 是否显示图标，用于支持动态显示/隐藏图标
        /// </summary>
        Visibility _visible;

        /// <summary>
        /// The owner is fixed at construction and is never replaced by any member shown here.
        /// </summary>
        public ItemBarViewModel(object parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// 根据设备功能项状态更新控件界面
        /// </summary>
        /// <param name="item"></param>
        /// <param name="state"></param>
        /// <param name="enabled"></param>
        /// <param name="description"></param>
        public static void UpdateItemData(ItemBarViewModel item, FuncItemState state, bool enabled = true, string description = "")
        {
            // Logged before any assignment so the entry records both the old and the new state.
            LogHelper.Debug(LogConsts.ControlCenter,
                $"UpdateItemData, type: {item.FuncType}, " +
                $"current state: {item.FuncState}, new state: {state}, enabled: {enabled}, description: {description}");

            // 更新状态
            item.FuncState = state;

            // 设置控件选中状态
            // 正常：不选中
            // 其他：选中（表明功能开启或者加载中）
            item.FuncChecked = (state == FuncItemState.Normal) ? false : true;

            // 更新按钮文本
            // 正常：关闭
            // 打开中：打开中
            // 已打开：打开
            var key = $"{item.FuncType}";
            // Opening is folded into Opened, so a tile that is still opening shows the same
            // caption as an open one; a type T in state Opening gives the key "T_Opened", and in
            // state Normal gives "T_Normal".
            key += $"_{((state == FuncItemState.Opening) ? FuncItemState.Opened : state)}";
            item.FuncName = Helper.ResourcesHelper.Resources(key);

            // 设置控件显示图标
            // 设置按钮为加载时，动画显示控件图标
            if (state == FuncItemState.Opening)
            {
                // IconSource is left as it was while loading; the else branch picks the plain or
                // "_Checked" SVG by FuncChecked, which is true for every state except Normal.
                item.IsLoading = true;
            }
            else
            {
                // 停止动画
                item.IsLoading = false;

                // 设置功能图标的状态
                item.IconSource = new Uri($"ms-appx:///PcControlCenter/Assets/Images/Device/{item.FuncType}{(item.FuncChecked ? "_Checked" : "")}.svg");
            }

            // 设置控件的enabled状态
            item.FuncEnabled = enabled;
            // The description is always overwritten, so a call without one clears any earlier
            // text.
            item.Description = description;
        }

        /// <summary>
        /// 根据子项工作状态更新设备功能项状态（用于设备被连接时初始化使用）
        /// </summary>
        /// <param name="item"></param>
        /// <param name="state"></param>
        /// <param name="enabled"></param>
        public static void UpdateItemData(
            ItemBarViewModel item,
            DeviceSubWorkState state,
            bool enabled
            )
        {
            // Used when a device connects; it passes an empty description and so clears any
            // existing one.
            UpdateItemData(item, ConvertItemState(state), enabled, "");
        }

        /// <summary>
        /// 根据设备功能子项状态确认功能项状态
        /// </summary>
        /// <param name="subWorkState"></param>
        /// <returns></returns>
        private static FuncItemState ConvertItemState(DeviceSubWorkState subWorkState)
        {
            // Failed and any unlisted sub-state map to Normal, so a failed function shows as
            // unchecked and idle rather than loading.
            return subWorkState switch
            {
                DeviceSubWorkState.Normal => FuncItemState.Normal,
                DeviceSubWorkState.Openning => FuncItemState.Opening,
                DeviceSubWorkState.Openned => FuncItemState.Opened,
                DeviceSubWorkState.Failed => FuncItemState.Normal,
                _ => FuncItemState.Normal
            };
        }

        /// <summary>
        /// 图标uri
        /// </summary>
        public Uri IconSource
        {
            get => _iconSource;
            // SetProperty raises PropertyChanged only when the new value differs from the stored
            // one.
            set => SetProperty(ref _iconSource, value);
        }

        /// <summary>
        /// 显示在下方的文本
        /// </summary>
        public string FuncName
        {
            get => _funcName;
            set => SetProperty(ref _funcName, value);
        }

        /// <summary>
        /// 功能类型
        /// </summary>
        public FuncItemType FuncType
        {
            get => _funcType;
            set => SetProperty(ref _funcType, value);
        }

        /// <summary>
        /// 功能状态
        /// </summary>
        public FuncItemState FuncState
        {
            get => _funcState;
            set => SetProperty(ref _funcState, value);
        }

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool FuncEnabled
        {
            get => _funcEnabled;
            set => SetProperty(ref _funcEnabled, value);
        }

        /// <summary>
        /// 是否已勾选
        /// </summary>
        public bool FuncChecked
        {
            get => _funcChecked;
            set => SetProperty(ref _funcChecked, value);
        }

        /// <summary>
        /// 一级菜单描述
        /// </summary>
        public string Description 
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        /// <summary>
        /// 是否为加载中图标
        /// </summary>
        public bool IsLoading 
        { 
            get => _isLoading; 
            set => SetProperty(ref _isLoading, value); 
        }

        /// <summary>
        /// 是否显示图标
        /// </summary>
        public Visibility Visible 
        { 
            get => _visible; 
            // Never set inside this class, so tiles stay at the default Visibility unless a caller
            // assigns it.
            set => SetProperty(ref _visible, value);
        }

        /// <summary>
        /// The toolkit generates an OpenItemFuncCommand property from this method for XAML to bind
        /// to.
        /// </summary>
        [RelayCommand]
        public void OpenItemFunc(object param)
        {
            LogHelper.Debug(LogConsts.ControlCenter, $"OpenItemFunc, state: {FuncState}");

            // Owners are tried in the order pad, phone, TV, and each branch returns after
            // forwarding, so at most one owner is notified.
            var padFunction = _parent as PadDeviceViewModel;
            if (padFunction != null)
            {
                // The current state is passed rather than a target state; the owner decides the
                // transition and is expected to report back through UpdateItemData.
                padFunction.TriggerDeviceStateChange(FuncType, FuncState);
                return;
            }

            var phoneFunction = _parent as PhoneDeviceViewModel;
            if (phoneFunction != null)
            {
                phoneFunction.TriggerDeviceStateChange(FuncType, FuncState);
                return;
            }

            // If none of the casts match, the click is only logged.
            var tvFunction = _parent as TVDeviceViewModel;
            if (tvFunction != null)
            {
                tvFunction.TriggerDeviceStateChange(FuncType, FuncState);
                return;
            }
        }
    }
}
