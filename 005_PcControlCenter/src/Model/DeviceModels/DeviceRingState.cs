namespace PcControlCenter.Model.DeviceModels;

/// <summary>
/// 设备寻找状态
/// </summary>
public enum DeviceRingState
{
    /// <summary>
    /// NotSupport is the default value of an unset field.
    /// </summary>
    NotSupport,
    Normal,
    Ringing
}
