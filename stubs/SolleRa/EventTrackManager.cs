// STAND-IN (continued) for SolleRa.event_track_wrapper.OneTrackWrapper: the native tracker hands
// its manager to the service module and is switched on and off with the privacy consent. Here
// there is no native tracker: its manager is a null pointer, and the switch is kept.
using System;

namespace SolleRa.event_track_wrapper
{
    public partial class OneTrackWrapper
    {
        public IntPtr GetTrackManager() => IntPtr.Zero;

        public void SetEnableTrack(bool enable)
        {
        }
    }
}
