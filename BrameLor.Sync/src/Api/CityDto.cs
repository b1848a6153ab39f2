/*
 * Data object for a city that maps the lowercase JSON keys id, name, country, state, district and
 * zip onto properties; LocationsController.SearchFor reads only its Id.
 */
using Newtonsoft.Json;

namespace BrameLor.Sync.Api
{
    public class CityDto
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("district")]
        public string District { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }
    }
}
