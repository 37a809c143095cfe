/*
 * Defines the contract every device model shares: a unique hash ID, type, name, description,
 * battery figures, error text, and state enums for connection, display, synergy stage, battery and
 * sort order.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace PcControlCenter.Model.DeviceModels;

/// <summary>
/// 设备模型
/// 协同每个设备独有的模型间接继承自该接口
/// 菜单每个设备都不一样，需求定义较为自由，不做统一约定。
/// 但小窗可以保持类似结构，趋同，菜单按钮在小窗中基本不支持（⚙）
/// </summary>
public interface IDeviceModel
{
    /// <summary>
    /// 一台设备的唯一标识
    /// </summary>
    string IdHash { get; }

    DeviceType CurDeviceType { get; }

    /// <summary>
    /// 设备名
    /// </summary>
    string Name { get; internal set; }

    string Description { get; }

    /// <summary>
    /// 电量百分比
    /// </summary>
    double BatteryPercent { get; set; }

    /// <summary>
    /// 经过筛选可以显示的电量
    /// </summary>
    bool ShowBatteryPercent { get; set; }

    /// <summary>
    /// Connection state is a flags enum, so one value can combine several states, such as Connected
    /// with Verify.
    /// </summary>
    DeviceConnectState CurDeviceConnectState { get; set; }

    string ErrorMessage { get; set; }

    DeviceState CurDeviceState { get; set; }

    DeviceSynergyStage CurDeviceSynergyStage { get; set; }

    DeviceBatteryState CurDeviceBatteryState { get; set; }

    DeviceSortPriority CurDeviceSortPriority { get; set; }
}
