/*
 * Builds list labels for a geocoder feature, delegating to its properties and prefixing the
 * postcode.
 */
namespace BrameLor.Sync.Api
{
    public static class OSMFeatureExtensions
    {
        public static string ToDisplayName(this OSMFeature feature) => feature.Properties.ToDisplayName();

        public static string ToDisplayString(this OSMFeature feature) => feature.Properties.Postcode + " " + feature.ToDisplayName();
    }
}
