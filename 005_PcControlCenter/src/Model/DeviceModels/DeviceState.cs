/*
 * Display modes for a device; Common is zero and the default.
 */
namespace PcControlCenter.Model.DeviceModels;

public enum DeviceState
{
    Common,
    EarphoneBattery,
    Synergy,
}
