/*
 * Formats geocoder place properties as a display name and tests whether the place lies in Germany.
 */
namespace BrameLor.Sync.Api
{
    public static class OSMPropertiesExtensions
    {
        public const string CountryDE = "Deutschland";

        public static string ToDisplayName(this OSMProperties properties)
        {
            var countryDetail = "";
            if (!properties.IsInGermany())
                countryDetail = "(" + properties.Country + ")";

            string name;
            if (properties.City != null && properties.Name != null)
                name = properties.City + " - " + properties.Name;
            else
                name = properties.City ?? properties.Name;

            // TrimEnd drops the trailing space left when countryDetail is empty; e.g. Name "Wien",
            // Country "Österreich" and no City give "Wien (Österreich)".
            return (name + " " + countryDetail).TrimEnd();
        }

        public static bool IsInGermany(this OSMProperties properties) => properties.Country == CountryDE;
    }
}
