// Stand-in for Xamarin.Essentials (the device): the settings of the stand-in phone.
// They come from environment variables at start (STANDIN_OFFLINE=1, STANDIN_LOCATION=lat,lon,
// STANDIN_PERMISSIONS_DENIED=1) and can be switched while running (the text screen, tests).
// Everything the device would do outside the app (browser, share, mail, settings...) is
// printed here as one "[device] ..." line.
using System;
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class StandinDevice
    {
        static bool _offline = Environment.GetEnvironmentVariable("STANDIN_OFFLINE") == "1";

        /// <summary>No network: Connectivity reports NetworkAccess.None. Switching raises ConnectivityChanged.</summary>
        public static bool Offline
        {
            get => _offline;
            set
            {
                if (_offline == value) return;
                _offline = value;
                Connectivity.OnChanged();
            }
        }

        /// <summary>Where the phone is; null: no location available (location services off).</summary>
        public static Location Location { get; set; } = ParseLocation(Environment.GetEnvironmentVariable("STANDIN_LOCATION"));

        /// <summary>The user denies every permission the app asks for.</summary>
        public static bool PermissionsDenied { get; set; } = Environment.GetEnvironmentVariable("STANDIN_PERMISSIONS_DENIED") == "1";

        /// <summary>Raised with each "[device] ..." line (tests capture them here).</summary>
        public static event Action<string> Printed;

        /// <summary>Prints what the device would do as one line on standard output.</summary>
        public static void Print(string what)
        {
            var line = "[device] " + what.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
            Console.WriteLine(line);
            Printed?.Invoke(line);
        }

        static Location ParseLocation(string setting)
        {
            var parts = setting?.Split(',');
            if (parts?.Length == 2
                && double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                && double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                return new Location(lat, lon);
            return null;
        }
    }
}
