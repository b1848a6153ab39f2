/*
 * Mirrors a GeoJSON feature collection returned by a location search, as Newtonsoft.Json reads it.
 * The collection holds features, and each feature pairs a geometry with OpenStreetMap properties
 * such as id, city, postcode and country. Any field missing from the JSON leaves its string or
 * list property null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrameLor.Sync.Api
{
    public class OSMLocationsDto
    {
        [JsonProperty("features")] public List<OSMFeature> Features { get; set; }


        [JsonProperty("type")] public string Type { get; set; }
    }

    public class OSMFeature
    {
        [JsonProperty("geometry")] public OSMGeometry Geometry { get; set; }


        [JsonProperty("type")] public string Type { get; set; }


        [JsonProperty("properties")] public OSMProperties Properties { get; set; }
    }

    public class OSMGeometry
    {
        /// <summary>
        /// GeoJSON orders a point as longitude then latitude, so index 0 holds the longitude and
        /// index 1 the latitude.
        /// </summary>
        [JsonProperty("coordinates")] public List<double> Coordinates { get; set; }


        [JsonProperty("type")] public string Type { get; set; }
    }

    public class OSMProperties
    {
        /// <summary>
        /// OpenStreetMap ids can exceed the int range, so this one is a long.
        /// </summary>
        [JsonProperty("osm_id")] public long OsmId { get; set; }


        [JsonProperty("osm_type")] public string OsmType { get; set; }


        [JsonProperty("extent")] public List<double> Extent { get; set; }


        [JsonProperty("country")] public string Country { get; set; }


        [JsonProperty("osm_key")] public string OsmKey { get; set; }


        [JsonProperty("city")] public string City { get; set; }


        [JsonProperty("countrycode")] public string Countrycode { get; set; }


        [JsonProperty("osm_value")] public string OsmValue { get; set; }


        [JsonProperty("postcode")] public string Postcode { get; set; }


        [JsonProperty("name")] public string Name { get; set; }


        [JsonProperty("state")] public string State { get; set; }
    }
}
