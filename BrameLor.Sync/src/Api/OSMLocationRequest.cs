/*
 * GET geocoder search for places matching q, defaulting to German-language results, up to 150 hits
 * and the place tag.
 */
using ServiceStack;

namespace BrameLor.Sync.Api
{
    [Route(" https://maps.example//geocoder/api", "GET")]
    public class OSMLocationRequest 
        : IReturn<OSMLocationsDto>
    {
        public string q { get; set; }
        public string lang { get; set; } = "de";
        public int limit { get; set; } = 150;
        public string osm_tag { get; set; } = "place";
    }
}
