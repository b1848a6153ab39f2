// Stand-in for Xamarin.Essentials (the device): Geolocation. The phone is where the device
// setting puts it (STANDIN_LOCATION=lat,lon or StandinDevice.Location); with none set its
// location services are off: no last known location, and a fresh fix fails with
// FeatureNotEnabledException.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public bool IsFromMockProvider { get; set; }
    }

    public class GeolocationRequest
    {
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(StandinDevice.Location);

        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            var location = StandinDevice.Location;
            if (location == null)
                throw new FeatureNotEnabledException("Location services are turned off on the device.");
            return Task.FromResult(location);
        }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException(string message) : base(message)
        {
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
