/*
 * Stages of a sub-task's opening; Normal is zero and the default.
 */
namespace PcControlCenter.Model.DeviceModels;

public enum DeviceSubWorkState
{
    Normal,
    Openning,
    Openned,
    Failed
}
