// Stand-in for the search engine bridge's event tracking (native, sends events to an analytics
// server): it takes the events and sends nothing.
namespace MidaNor
{
    public class TrackEventPropertiesCLRWrapper
    {
        public void AddProperty(string name, string value)
        {
        }

        public void AddProperty(string name, double value)
        {
        }

        public void AddProperty(string name, bool value)
        {
        }
    }

    public static class TrackerCLRWrapper
    {
        public static void TrackEvent(string name, TrackEventPropertiesCLRWrapper properties)
        {
        }
    }
}
