// STAND-IN for the event-tracking part of the SolleRa bridge (SolleRa.event_track_wrapper):
// the native tracker would send the events to the telemetry service; here an event is only
// written to the debug output. The properties of an event are kept as they were added.
using System.Collections.Generic;

namespace SolleRa.event_track_wrapper
{
    public class TrackEventPropertiesWrapper
    {
        private readonly Dictionary<string, object> _properties = new();

        public IReadOnlyDictionary<string, object> Properties => _properties;

        public void AddProperty(string key, string value) => _properties[key] = value;
        public void AddProperty(string key, long value) => _properties[key] = value;
        public void AddProperty(string key, double value) => _properties[key] = value;
        public void AddProperty(string key, bool value) => _properties[key] = value;
    }

    public partial class OneTrackWrapper
    {
        private static readonly OneTrackWrapper _instance = new();

        public static OneTrackWrapper GetInstance() => _instance;

        public void TrackEvent(string eventName, TrackEventPropertiesWrapper properties)
        {
            System.Diagnostics.Debug.WriteLine($"OneTrack {eventName}: {string.Join(", ", properties.Properties)}");
        }
    }
}
