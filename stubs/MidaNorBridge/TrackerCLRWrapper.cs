// Stand-in for the search engine bridge's event tracking (native, sends events to an analytics
// server): it takes the events and sends nothing.
using System.Collections.Generic;

namespace MidaNor
{
    public class TrackEventPropertiesCLRWrapper
    {
        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public void AddProperty(string name, string value) => Properties[name] = value;

        public void AddProperty(string name, double value) => Properties[name] = value;

        public void AddProperty(string name, bool value) => Properties[name] = value;
    }

    public static class TrackerCLRWrapper
    {
        public static void TrackEvent(string name, TrackEventPropertiesCLRWrapper properties)
        {
        }
    }
}
