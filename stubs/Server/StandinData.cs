// Stand-in for the app's servers (forecast API, geocoder, backend): reads the small data files in
// stubs/Server/data (copied next to the assembly as StandinServerData). Files are read on each
// request, so an edited file counts at once.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Standin.Server;

public class Place
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Zip { get; set; }
    public string State { get; set; }
    public string District { get; set; }
    public string Country { get; set; }
    public string Countrycode { get; set; }
    public string Typ { get; set; }
    public double Lat { get; set; }
    public double Lon { get; set; }
    public double Elev { get; set; }
}

public class StandinData
{
    static readonly JsonSerializerOptions Options = new() { PropertyNameCaseInsensitive = true };

    public string Folder { get; }

    public StandinData(string folder)
    {
        Folder = folder;
    }

    public JsonNode Read(string file) => JsonNode.Parse(File.ReadAllText(Path.Combine(Folder, file)));

    public List<Place> Places() => Read("places.json")["places"].Deserialize<List<Place>>(Options);

    /// <summary>
    /// Places matching a search text: every word must be the start of the postcode or occur in
    /// the name (case ignored), e.g. "853", "Freising", "85354 Freising", "neustadt".
    /// </summary>
    public List<Place> Search(string text)
    {
        var words = (text ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return new List<Place>();

        return Places().Where(p => words.All(w =>
                p.Zip.StartsWith(w, StringComparison.OrdinalIgnoreCase)
                || p.Name.Contains(w, StringComparison.OrdinalIgnoreCase)))
            .ToList();
    }

    public Place Nearest(double lat, double lon)
    {
        return Places().OrderBy(p => DistanceKm(lat, lon, p.Lat, p.Lon)).First();
    }

    static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
    {
        double rad = Math.PI / 180;
        double dLat = (lat2 - lat1) * rad, dLon = (lon2 - lon1) * rad;
        double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin(dLon / 2), 2);
        return 6371 * 2 * Math.Asin(Math.Sqrt(a));
    }

    public static bool TryParseNumber(string text, out double value)
    {
        return double.TryParse((text ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
