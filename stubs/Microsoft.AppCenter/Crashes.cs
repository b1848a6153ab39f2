// Stand-in for Microsoft.AppCenter.Crashes: errors are recorded in memory; nothing is sent.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static List<(Exception exception, IDictionary<string, string> properties)> TrackedErrors { get; } = new List<(Exception, IDictionary<string, string>)>();

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            lock (TrackedErrors)
                TrackedErrors.Add((exception, properties));
        }
    }
}
