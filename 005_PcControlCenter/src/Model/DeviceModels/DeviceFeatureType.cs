using System;
namespace PcControlCenter.Model.DeviceModels;

/// <summary>
/// 设备支持的功能列表
/// </summary>
[Flags]
public enum DeviceFeatureType
{
    /// <summary>
    /// All is 0xffff, which also covers bits not yet assigned a feature.
    /// </summary>
    None = 0,
    /// <summary>
    /// 电量展示
    /// </summary>
    BatteryLevel = 1,
    /// <summary>
    /// 寻找耳机
    /// </summary>
    RingDevice = 1 << 1,
    /// <summary>
    /// 手机热点
    /// </summary>
    Hotspot = 1 << 2,
    /// <summary>
    /// 手机投屏
    /// </summary>
    Mirror = 1 << 3,
    /// <summary>
    /// 平板共享
    /// </summary>
    PadShare = 1 << 4,
    /// <summary>
    /// 平板投屏
    /// </summary>
    PadMirror = 1 << 5,
    All = 0xffff
}
