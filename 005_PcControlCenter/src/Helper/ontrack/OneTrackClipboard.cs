/*
 * Sends clipboard page events for expose, click and leave to OneTrackWrapper. Each event builds a
 * fresh property set with its own tip identifier and carries only the values the caller passes in.
 */
using SolleRa.event_track_wrapper;
using SolleRa;

namespace PcControlCenter.Helper.ontrack
{
    public class OneTrackClipboard: Singleton<OneTrackClipboard>
    {
        private OneTrackClipboard() { }

        internal void OnPageExpose()
        {
            TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
            props.AddProperty("tip", "1262.1.0.1.36532");
            OneTrackWrapper.GetInstance().TrackEvent("expose", props);
        }

        /// <summary>
        /// The peer type and content type are sent as given. click_content is left out entirely
        /// when it is null or empty, rather than sent blank.
        /// </summary>
        internal void OnPageClick(string peerDeviceType, string dataContentType, string? clickContent = null)
        {
            TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
            props.AddProperty("tip", "1262.1.0.1.36533");
            props.AddProperty("peer_device_type", peerDeviceType);
            props.AddProperty("data_content_type", dataContentType);
            if (!string.IsNullOrEmpty(clickContent)) 
                props.AddProperty("click_content", clickContent);
            OneTrackWrapper.GetInstance().TrackEvent("click", props);
        }

        /// <summary>
        /// pasteList is passed through unchanged, so any formatting is up to the caller.
        /// </summary>
        internal void OnPageLeave(string pasteList)
        {
            TrackEventPropertiesWrapper props = new TrackEventPropertiesWrapper();
            props.AddProperty("tip", "1262.0.0.0.36534");
            props.AddProperty("paste_list", pasteList);
            OneTrackWrapper.GetInstance().TrackEvent("leave", props);
        }
    }
}
