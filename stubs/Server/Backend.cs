// Stand-in for the app's servers (forecast API, geocoder, backend): the app backend's weather
// routes (sayings, colour schemes, ads with schedules and pictures, click counts, error reports)
// and the version check.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Standin.Server;

public static class BackendRoutes
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/wetter_sprueche", (StandinData data) =>
        {
            var today = DateTime.UtcNow.Date;
            int next = 0;
            var list = new List<object>();
            foreach (var s in data.Read("sprueche.json")["sprueche"].AsArray())
            {
                DateTime datum;
                var tag = (string)s["Tag"];
                if (tag != null)
                {
                    if (!DateTime.TryParseExact(today.Year + "-" + tag, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out datum))
                        continue;
                }
                else
                    datum = today.AddDays(next++);

                list.Add(new
                {
                    ID = (int)s["ID"],
                    Datum = datum.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture),
                    Spruch = (string)s["Spruch"],
                    Bild = (string)s["Bild"],
                    Farbschema = (int)s["Farbschema"]
                });
            }
            return Results.Json(list);
        });

        app.MapGet("/wetter_farbschema", (StandinData data) => Results.Json(data.Read("farbschema.json")["farbschema"]));

        app.MapGet("/wetter_werbeanzeigen/", (StandinData data, StandinState state) =>
        {
            var created = DateTime.UtcNow.Date.AddDays(-30);
            return Results.Json(Ads(data).Select(ad =>
            {
                var id = Guid.Parse((string)ad["ID"]);
                return new
                {
                    ID = id,
                    aktiv = (bool?)ad["aktiv"],
                    weblink = (string)ad["weblink"],
                    extern_oeffnen = (bool?)ad["extern_oeffnen"],
                    ID_Bild = (int?)ad["Bild"]?["ID"],
                    ID_Overlay = (int?)ad["Overlay"]?["ID"],
                    Gesamtzahl_Klicks = ((long?)ad["Gesamtzahl_Klicks"] ?? 0) + state.Klicks.GetValueOrDefault(id),
                    erstelltAm = created,
                    erstelltDurch = 1,
                    geaendertAm = created,
                    geaendertDurch = 1,
                    geloeschtAm = (DateTime?)null,
                    geloeschtDurch = (int?)null
                };
            }).ToList());
        });

        app.MapGet("/wetter_zeitplanung/", (StandinData data) =>
        {
            var today = DateTime.UtcNow.Date;
            return Results.Json(Ads(data).SelectMany(ad => (ad["Zeitplanung"]?.AsArray() ?? new JsonArray()).Select(z => new
            {
                ID = Guid.Parse((string)z["ID"]),
                Id_Werbeanzeige = Guid.Parse((string)ad["ID"]),
                Einblendung_Von = today.AddDays((double)z["VonTage"]),
                Einblendung_Bis = today.AddDays((double)z["BisTage"]),
                erstelltAm = today.AddDays(-30),
                erstelltDurch = 1,
                geaendertAm = today.AddDays(-30),
                geaendertDurch = 1,
                geloeschtAm = (DateTime?)null,
                geloeschtDurch = (int?)null
            })).ToList());
        });

        app.MapGet("/wetter_werbeanzeigen/{id}/bilder/{bildId:int}", (string id, int bildId, StandinData data) =>
        {
            var ad = FindAd(data, id);
            var bild = new[] { ad?["Bild"], ad?["Overlay"] }.FirstOrDefault(b => b != null && (int)b["ID"] == bildId);
            if (bild == null)
                return Results.NotFound();
            return Results.File(Png.Plain((int)bild["Breite"], (int)bild["Hoehe"], (string)bild["Farbe"]), "image/png");
        });

        app.MapPut("/wetter_werbeanzeigen/{ID_Anzeige}/track/total_clicks", async (string ID_Anzeige, HttpRequest req, StandinData data, StandinState state) =>
        {
            var ad = FindAd(data, ID_Anzeige);
            if (ad == null)
                return Results.NotFound();
            var body = await Body.Read(req);
            long clicks = long.TryParse(Body.Text(Body.Get(body, "TotalClicks")), out var c) ? c : 0;
            state.Klicks.AddOrUpdate(Guid.Parse((string)ad["ID"]), clicks, (_, old) => old + clicks);
            return Results.Json(true);
        });

        app.MapPost("/wetter_fehlerbericht/", async (HttpRequest req, StandinState state) =>
        {
            var body = await Body.Read(req);
            var bericht = new Dictionary<string, object>
            {
                ["ID"] = Body.Guid(Body.Get(body, "ID")),
                ["ErstelltAm"] = Body.Date(Body.Get(body, "ErstelltAm")),
                ["Contact"] = Body.Text(Body.Get(body, "Contact")),
                ["AppVersion"] = Body.Text(Body.Get(body, "AppVersion"))
            };
            state.Locked(() => { state.Fehlerberichte.Add(bericht); return 0; });
            return Results.Json(bericht);
        });

        app.MapGet("/produkte/{SKU}/version/{Platform}/{AppVersion}", (string SKU, string Platform, string AppVersion, StandinData data, StandinState state) =>
        {
            var versions = data.Read("versions.json")["produkte"]?[SKU]?[Platform];
            if (versions == null)
                return Results.NotFound();
            var min = state.MinVersion ?? (string)versions["Min"];
            bool required = Compare(AppVersion, min) < 0;
            var latest = (string)versions["Latest"];
            return Results.Json(new
            {
                LatestVersion = Compare(latest, min) < 0 ? min : latest,
                UpdateStatus = required ? "UpdateRequired" : "NotRequired"
            });
        });
    }

    static IEnumerable<JsonNode> Ads(StandinData data) => data.Read("werbeanzeigen.json")["werbeanzeigen"].AsArray();

    static JsonNode FindAd(StandinData data, string id) =>
        Guid.TryParse(id, out var guid) ? Ads(data).FirstOrDefault(a => Guid.Parse((string)a["ID"]) == guid) : null;

    /// <summary>Compares dotted versions part by part, missing parts as 0 ("1.0" == "1.0.0.0").</summary>
    public static int Compare(string a, string b)
    {
        var x = Parts(a);
        var y = Parts(b);
        for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
        {
            int c = (i < x.Length ? x[i] : 0).CompareTo(i < y.Length ? y[i] : 0);
            if (c != 0)
                return c;
        }
        return 0;
    }

    static int[] Parts(string v) => (v ?? "").Split('.').Select(p => int.TryParse(Regex.Match(p, "^\\d+").Value, out var n) ? n : 0).ToArray();
}

/// <summary>Reads JSON bodies as the app's ServiceStack.Text client writes them (keys in any case, dates /Date(ms)/).</summary>
public static class Body
{
    public static async Task<JsonElement> Read(HttpRequest req)
    {
        using var reader = new StreamReader(req.Body);
        var text = await reader.ReadToEndAsync();
        if (string.IsNullOrWhiteSpace(text))
            return default;
        try
        {
            return JsonDocument.Parse(text).RootElement.Clone();
        }
        catch (JsonException)
        {
            return default;
        }
    }

    public static JsonElement? Get(JsonElement body, string name)
    {
        if (body.ValueKind != JsonValueKind.Object)
            return null;
        foreach (var p in body.EnumerateObject())
            if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.Value.ValueKind != JsonValueKind.Null)
                return p.Value;
        return null;
    }

    public static string Text(JsonElement? e) => e == null ? null : e.Value.ValueKind == JsonValueKind.String ? e.Value.GetString() : e.Value.GetRawText();

    public static Guid? Guid(JsonElement? e) => System.Guid.TryParse(Text(e), out var g) ? g : null;

    public static int? Int(JsonElement? e) => int.TryParse(Text(e), out var i) ? i : null;

    /// <summary>Reads /Date(ms)/, /Date(ms+zzzz)/ or ISO-8601, as UTC.</summary>
    public static DateTime? Date(JsonElement? e)
    {
        var text = Text(e);
        if (text == null)
            return null;
        var m = Regex.Match(text, @"^\\?/Date\((-?\d+)([+-]\d{4})?\)\\?/$");
        if (m.Success)
            return DateTime.UnixEpoch.AddMilliseconds(long.Parse(m.Groups[1].Value));
        return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var d) ? d : null;
    }
}
