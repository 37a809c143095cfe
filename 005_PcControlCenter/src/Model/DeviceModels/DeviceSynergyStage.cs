/*
 * Tracks the stage of a device during phone synergy as a flags value (State) plus an observable
 * list that pairs a state flag with its sub-state. SetState and ClearState turn bits on and off,
 * and ClearState also drops the matching sub-state entry. SetSubWorkState replaces a flag's entry,
 * and for the opening sub-states it sets the flag as well. GetSubWorkState reports Normal unless
 * the flag is set and an entry exists, so a sub-state recorded for an unset flag stays invisible
 * until the flag is set. OnScreenApp holds the name and icon of the app being shown.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PcControlCenter.Model.DeviceModels
{
    /// <summary>
    /// 手机协同过程阶段设备信息类
    /// </summary>
    public class DeviceSynergyStage : ObservableObject
    {
        public DeviceSynergyStage()
        {
            // OnScreenApp is created here, so bindings can read its Name and Icon without a null
            // check.
            OnScreenApp = new OnScreenApp();
        }

        private DeviceSynergyState _state;
        public DeviceSynergyState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        /// <summary>
        /// 获取或设置当前设备子状态，用于显示具体的处理阶段。
        /// </summary>
        private ObservableCollection<KeyValuePair<DeviceSynergyState, DeviceSubWorkState>> _ubWorkStates = new ObservableCollection<KeyValuePair<DeviceSynergyState, DeviceSubWorkState>>();
        /// <summary>
        /// The setter swaps in a whole collection, and bindings get one change notification for the
        /// swap rather than per-item notifications.
        /// </summary>
        public ObservableCollection<KeyValuePair<DeviceSynergyState, DeviceSubWorkState>> SubWorkStates
        {
            get => _ubWorkStates;
            set => SetProperty(ref _ubWorkStates, value);
        }

        private OnScreenApp _onScreenApp;
        public OnScreenApp OnScreenApp
        {
            get => _onScreenApp;
            set => SetProperty(ref _onScreenApp, value);
        }

        /// <summary>
        /// 设置设备的当前工作状态。
        /// </summary>
        /// <param name="state">设备的当前工作状态。</param>
        public void SetState(DeviceSynergyState state)
        {
            // 如果当前状态中不包含新状态，则添加新状态
            State |= state;
        }

        /// <summary>
        /// 清除当前设备的工作状态。
        /// </summary>
        /// <param name="state">需要清除的状态。</param>
        public void ClearState(DeviceSynergyState state)
        {
            // Clears only the bits in state and keeps the rest. For example, with State = A|B,
            // ClearState(A) leaves B.
            State &= ~state;
            // When no entry has this key, FirstOrDefault yields a default pair, and Remove then
            // deletes nothing unless an equal default pair is stored.
            var subWorkState = SubWorkStates.Where(x => x.Key == state).FirstOrDefault();
            SubWorkStates.Remove(subWorkState);
        }

        /// <summary>
        /// 判断设备当前是否处于指定工作状态。
        /// </summary>
        /// <param name="testState">需要判断的工作状态。</param>
        /// <returns>如果设备处于指定工作状态，则为 true；否则为 false。</returns>
        public bool HasState(DeviceSynergyState testState)
        {
            // Returns true only when every bit of testState is set. With State = A|B, testing A
            // gives true, but testing A|C gives false because C is missing.
            return (State & testState) == testState;
        }

        /// <summary>
        /// 获取设备的子工作状态。
        /// </summary>
        /// <param name="state">设备的父状态。</param>
        /// <returns>设备的子工作状态。</returns>
        public DeviceSubWorkState GetSubWorkState(DeviceSynergyState state)
        {
            // A sub-state is reported only while its parent flag is set. After ClearState, this
            // returns Normal.
            if (!HasState(state))
            {
                return DeviceSubWorkState.Normal;
            }

            // Several flags can be combined in a key, and matching is by exact key equality, so a
            // lookup for A does not find an entry stored under A|B.
            var subStates = SubWorkStates.Where(x => x.Key == state);

            // 如果查找到指定状态，返回该状态
            if (subStates.Count() > 0)
            {
                return subStates.First().Value;
            }
            return DeviceSubWorkState.Normal;
        }

        /// <summary>
        /// 设置设备的子工作状态。
        /// </summary>
        /// <param name="state">设备的父状态。</param>
        /// <param name="subState">设备的子工作状态。</param>
        public void SetSubWorkState(DeviceSynergyState state, DeviceSubWorkState subState)
        {
            // Only Openning and Openned switch the parent flag on. Other sub-states are stored
            // without touching State, so they read back as Normal unless the flag was already set.
            if (subState == DeviceSubWorkState.Openning || subState == DeviceSubWorkState.Openned)
            {
                SetState(state);
            }

            var subStates = SubWorkStates.Where(x => x.Key == state);

            var sub = subStates.FirstOrDefault();
            // Removing before adding keeps at most one entry per key when entries come only
            // through this method. The entry moves to the end, and observers see a remove followed
            // by an add.
            SubWorkStates.Remove(sub);

            SubWorkStates.Add(new(state, subState));
        }
    }

    /// <summary>
    /// Bindable pair of a display name and an icon string for the app currently on screen; both
    /// start null.
    /// </summary>
    public class OnScreenApp : ObservableObject
    {
        private string _icon;
        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        public string Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }
    }
}
