/*
 * Numeric codes for a pad-share trigger source and for a Miracast result.
 */
namespace PcControlCenter.Helper.onetrack;

public enum PadShareSource
{
    kControlCenter = 0,
    kClient = 1,
    kDevicePage = 2,
    kEdgeTrigger = 3
}

public enum OneTrackMiracastResult
{
    kSuccess = 0,
    kFail = 1,
    kCancle = 2
}
