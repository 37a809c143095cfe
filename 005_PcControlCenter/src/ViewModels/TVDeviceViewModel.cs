/*
 * Drives three cast-to-TV buttons (clone, extend and window) for one TV device model. Assigning
 * TVModel subscribes to the model, to its synergy stage and to the stage's sub-work-state
 * collection. A property change named in stateNames refreshes the button states and the extend
 * description, while a collection change refreshes only the states. A button press reaches
 * TriggerDeviceStateChange, which on the UI thread records the click, runs the matching model
 * command and marks the button as opening. The buttons are passed !IsLoading, which is false while
 * a connect, disconnect or mode-switch request is pending.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Dispatching;
using PcControlCenter.Helper;
using PcControlCenter.Helper.ontrack;
using PcControlCenter.Model.DeviceModels;
using PcManagerSharedLib;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;

namespace PcControlCenter.ViewModels;
public class TVDeviceViewModel : ObservableObject
{
    private DeviceTVModel _tVModel;

    public DeviceTVModel TVModel
	{
		get
		{
			return _tVModel;
		}
		set
		{
            // Subscribes only on a change from null to a model and unsubscribes only on a change
            // from a model to null; replacing one model directly with another changes neither
            // subscription.
            if (_tVModel is null && value != null)
            {
                value.PropertyChanged += OnPropertyChanged;
                value.CurDeviceSynergyStage.PropertyChanged += OnPropertyChanged;
                value.CurDeviceSynergyStage.SubWorkStates.CollectionChanged += OnSubWorkStatesChanged;
            }

            if (_tVModel != null && value is null)
            {
                _tVModel.PropertyChanged -= OnPropertyChanged;
                _tVModel.CurDeviceSynergyStage.PropertyChanged -= OnPropertyChanged;
                _tVModel.CurDeviceSynergyStage.SubWorkStates.CollectionChanged -= OnSubWorkStatesChanged;
            }

            // SetProperty raises a change for "TVModel", which the constructor's self-subscription
            // turns into a refresh of the buttons.
            SetProperty(ref _tVModel, value);
		}
	}

    public TVDeviceViewModel()
    {
        // Listening to its own changes lets an assignment to TVModel refresh the buttons like any
        // model change.
        PropertyChanged += OnPropertyChanged;
        // nameof gives only the last identifier, so the set is "TVModel", "CurDeviceConnectState",
        // "State" and "MonitorPos"; a "State" change from the model or from its synergy stage
        // matches.
        stateNames = new string[]
        {
            nameof(TVModel),
            nameof(TVModel.CurDeviceConnectState),
            nameof(TVModel.CurDeviceSynergyStage.State),
            nameof(TVModel.MonitorPos),
        };
    }

    private ItemBarViewModel cloneItemBarVm;

    public ItemBarViewModel CloneItemBarVm
    {
        get
        {
            if (cloneItemBarVm is null)
            {
                // Created on first read with this view model as owner and initialised in the
                // Normal state; the extend and window bars below follow the same pattern.
                cloneItemBarVm = new ItemBarViewModel(this);
                cloneItemBarVm.FuncState = FuncItemState.Normal;
                cloneItemBarVm.FuncType = FuncItemType.CloneCastToTV;
                ItemBarViewModel.UpdateItemData(cloneItemBarVm, FuncItemState.Normal);
            }
            return cloneItemBarVm;
        }
        set
        {
            SetProperty(ref cloneItemBarVm, value);
        }
    }

    private ItemBarViewModel extendItemBarVm;
    public ItemBarViewModel ExtendItemBarVm
    {
        get
        {
            if (extendItemBarVm is null)
            {
                extendItemBarVm = new ItemBarViewModel(this);
                extendItemBarVm.FuncState = FuncItemState.Normal;
                extendItemBarVm.FuncType = FuncItemType.ExtendCastToTV;
                ItemBarViewModel.UpdateItemData(extendItemBarVm, FuncItemState.Normal);
            }
            return extendItemBarVm;
        }
        set
        {
            SetProperty(ref extendItemBarVm, value);
        }
    }

    private ItemBarViewModel windowItemBarVm;
    public ItemBarViewModel WindowItemBarVm
    {
        get
        {
            if (windowItemBarVm is null)
            {
                windowItemBarVm = new ItemBarViewModel(this);
                windowItemBarVm.FuncState = FuncItemState.Normal;
                windowItemBarVm.FuncType = FuncItemType.WindowCastToTV;
                ItemBarViewModel.UpdateItemData(windowItemBarVm, FuncItemState.Normal);
            }
            return windowItemBarVm;
        }
        set
        {
            SetProperty(ref windowItemBarVm, value);
        }
    }

    private string[] stateNames;

    void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        LogHelper.Debug("TVDeviceViewModel", "OnPropertyChanged->PropertyName:" + e.PropertyName);
        // Only changes to connection, state or monitor position refresh the buttons; other
        // property changes, and clearing the model, are just logged.
        if (TVModel is not null && stateNames.Contains(e.PropertyName))
        {
            UpdateChecked();
            UpdateDescription();
        } 
    }

    void OnSubWorkStatesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // A change in the sub-work-state collection updates only the button states; the extend
        // description is left as it is.
        UpdateChecked();
    }

    internal void TriggerDeviceStateChange(FuncItemType type, FuncItemState state)
    {
        // The work is queued on the UI dispatcher and runs later, not within this call.
        UIDispathHelper.TryEnqueue(() =>
        {  
            LogHelper.Debug(LogConsts.ControlCenter, $"TriggerDeviceStateChange, type: {type}, state: {state}");
            switch (type)
            {
                case FuncItemType.CloneCastToTV:
                    {
                        Singleton<OneTrackDevicePage>.Instance.OnPageClick(_tVModel, "镜像屏幕到电视");
                        TVModel.MirrorCommand.Execute((true, false));
                        ItemBarViewModel.UpdateItemData(cloneItemBarVm, FuncItemState.Opening);
                        break;
                    }
                case FuncItemType.ExtendCastToTV:
                    {
                        Singleton<OneTrackDevicePage>.Instance.OnPageClick(_tVModel, "扩展屏幕到电视");
                        TVModel.ExtendCommand.Execute((true, false));
                        ItemBarViewModel.UpdateItemData(extendItemBarVm, FuncItemState.Opening);
                        break;
                    }
                case FuncItemType.WindowCastToTV:
                    {
                        Singleton<OneTrackDevicePage>.Instance.OnPageClick(_tVModel, "镜像窗口到电视");
                        TVModel.WindowCommand.Execute((true, false));
                        ItemBarViewModel.UpdateItemData(windowItemBarVm, FuncItemState.Opening);
                        break;
                    }
            }
        });
    }

    public bool IsLoading
    {
        get
        {
            // A bit test: the result is true when any of the three request flags is set, even if
            // other state bits are set as well.
            return (TVModel.CurDeviceConnectState & (DeviceConnectState.RequestConnect |
                DeviceConnectState.RequestDisconnect | DeviceConnectState.RequestSwitchMode)) != 0;
        }
    }

    void UpdateChecked()
    {
        // Each button's state comes from the sub-work state for its own cast mode.
        ItemBarViewModel.UpdateItemData(
                CloneItemBarVm,
                TVModel.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.TVCastClone),
                !IsLoading);
        ItemBarViewModel.UpdateItemData(
                ExtendItemBarVm,
                TVModel.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.TVCastExtend),
                !IsLoading);
        ItemBarViewModel.UpdateItemData(
                WindowItemBarVm,
                TVModel.CurDeviceSynergyStage.GetSubWorkState(DeviceSynergyState.TVCastWindow),
                !IsLoading);
    }


    void UpdateDescription()
    {
        UIDispathHelper.TryEnqueue(() =>
        {
            // The extend button shows a description only while the synergy state is TVCastExtend;
            // in every other state it is cleared.
            if (TVModel.CurDeviceSynergyStage.State != DeviceSynergyState.TVCastExtend)
            {
                extendItemBarVm.Description = string.Empty;
            } else
            {
                var ExtendDescriptionKey = ResourcesHelper.Resources("ExtendDescription");
                // The resource key is the MonitorPos name without its leading 'k' characters plus
                // "_Txt"; a value named kLeft would look up "Left_Txt".
                var TVExtendDescriptionKey = ResourcesHelper.Resources(TVModel.MonitorPos.ToString().TrimStart('k') + "_Txt");
                // When the position text is null or empty, that empty text is used as is;
                // otherwise it is formatted into the ExtendDescription template.
                extendItemBarVm.Description = string.IsNullOrEmpty(TVExtendDescriptionKey) ? TVExtendDescriptionKey : string.Format(ExtendDescriptionKey, TVExtendDescriptionKey);
            }
        });
    }
}
