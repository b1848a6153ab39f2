// Stand-in for the app's servers (forecast API, geocoder, backend): the place geocoder
// (/geocoder/api?q=&lang=&limit=&osm_tag=), answering GeoJSON from the known places.
namespace Standin.Server;

public static class GeocoderRoutes
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/geocoder/api", (HttpRequest req, StandinData data) =>
        {
            var q = req.Query;
            int limit = int.TryParse(q["limit"], out var l) && l > 0 ? l : 15;
            // Every known place is an OSM "place"; a query for another tag finds none.
            var tag = (string)q["osm_tag"];
            var places = string.IsNullOrEmpty(tag) || tag.Split(':')[0] == "place" ? data.Search(q["q"]) : new List<Place>();

            return Results.Json(new
            {
                type = "FeatureCollection",
                features = places.Take(limit).Select(Feature).ToList()
            });
        });
    }

    static object Feature(Place p) => new
    {
        type = "Feature",
        geometry = new { type = "Point", coordinates = new[] { p.Lon, p.Lat } },
        properties = new
        {
            osm_id = 1000000L + p.Id,
            osm_type = "N",
            extent = new[] { Math.Round(p.Lon - 0.08, 3), Math.Round(p.Lat + 0.05, 3), Math.Round(p.Lon + 0.08, 3), Math.Round(p.Lat - 0.05, 3) },
            country = p.Country,
            osm_key = "place",
            countrycode = p.Countrycode,
            osm_value = p.Typ,
            postcode = p.Zip,
            name = p.Name,
            state = p.State
        }
    };
}
