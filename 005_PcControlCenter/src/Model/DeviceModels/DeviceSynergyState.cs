using System;
namespace PcControlCenter.Model.DeviceModels;

/// <summary>
/// 64-bit flags; a device may hold several collaboration states at once.
/// </summary>
[Flags]
public enum DeviceSynergyState : UInt64
{
    None = 0,
    PhoneCamera = 1,
    PhoneScreen = 1 << 1,
    PhoneCall = 1 << 2,
    PhoneCast = 1 << 3,
    PadShare = 1 << 4,
    PadCastClone = 1 << 5,
    PadCastExtend = 1 << 6,
    PadScreenClone = 1 << 7,
    TVCastClone = 1 << 8,
    TVCastExtend = 1 << 9,
    NetCollab = 1 << 10,
    CameraSynthesis = 1 << 11,
    TVCastWindow = 1 << 12,
    // Read by the device control, the state description and the tracking label; nothing sets them.
    SubScreenClone = 1 << 13,
    MirrorFromPhone = 1 << 14,
    KeyBoardMouse = 1 << 15,
}
