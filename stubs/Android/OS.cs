// Stand-in for Mono.Android: Android.OS (Bundle, Build) and Android.Runtime (ResourceIdManager) of the stand-in phone.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>The saved state handed to OnCreate; the stand-in starts every activity fresh, so it is null there.</summary>
    public class Bundle : Dictionary<string, object>
    {
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21, M = 23, N = 24, NMr1 = 25, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33
    }

    public static class Build
    {
        public static string Manufacturer => "Standin";

        public static string Model => "Standin Phone";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;

            public static string Release => "13";
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>The app's resource ids are the ones compiled into its Resource class; nothing is renumbered here.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}
