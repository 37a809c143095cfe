/*
 * Device kinds; More is zero, so an unset value reads More.
 */
namespace PcControlCenter.Model.DeviceModels;

/// <summary>
/// 设备类型
/// </summary>
public enum DeviceType
{
    More,
    Earphone,
    Phone,
    Pad,
    TV,
    Car,
    Camera,
}
