using NewUI.Helpers.OneTrackHelper;
using PcManagerSharedLib.OneTrack.Base;

namespace PcControlCenter.Helper
{
    /// <summary>
    /// Empty class; it has no members.
    /// </summary>
    public class OnetrackLanviRaChild
    {
    }
}
