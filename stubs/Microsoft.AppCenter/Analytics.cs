// Stand-in for Microsoft.AppCenter.Analytics: events are recorded in memory; nothing is sent.
using System.Collections.Generic;

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static List<(string name, IDictionary<string, string> properties)> TrackedEvents { get; } = new List<(string, IDictionary<string, string>)>();

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (TrackedEvents)
                TrackedEvents.Add((name, properties));
        }
    }
}
