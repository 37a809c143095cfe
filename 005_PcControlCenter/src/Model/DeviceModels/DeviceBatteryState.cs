/*
 * Battery states a device can show; None is zero and the default.
 */
namespace PcControlCenter.Model.DeviceModels;

/// <summary>
/// 设备电池状态
/// </summary>
public enum DeviceBatteryState
{
    None,
    Charging,
    LowPower,
    CommonPower
}
