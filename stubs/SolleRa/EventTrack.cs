// STAND-IN for the event-tracking part of the SolleRa bridge (SolleRa.event_track_wrapper):
// the native tracker would send the events to the telemetry service, hands its manager to the
// service module and is switched on and off with the privacy consent. Here an event is only
// written to the debug output, the manager is a null pointer and the switch is taken. The
// properties of an event are kept as they were added.
using System;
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

    public class OneTrackWrapper
    {
        private static readonly OneTrackWrapper _instance = new();

        public static OneTrackWrapper GetInstance() => _instance;

        public void TrackEvent(string eventName, TrackEventPropertiesWrapper properties)
        {
            System.Diagnostics.Debug.WriteLine($"OneTrack {eventName}: {string.Join(", ", properties.Properties)}");
        }

        public IntPtr GetTrackManager() => IntPtr.Zero;

        public void SetEnableTrack(bool enable)
        {
        }
    }
}
