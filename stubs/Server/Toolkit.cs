// Stand-in for the app's servers (forecast API, geocoder, backend): the toolkit's backend routes
// (user data with session token, farm (Betrieb), ring (MR) service information, products, legal
// documents and consent, linked apps with their pictures) and a generic versioned table for its sync.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Standin.Server;

public static class ToolkitRoutes
{
    public static void Map(WebApplication app)
    {
        // The session token must be a JWT that has not expired; the answer carries a fresh one.
        app.MapGet("/stm_users/user_data/", (HttpRequest req, StandinData data) =>
        {
            if (!HasValidToken(req))
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            var s = data.Read("seltefen.json");
            var user = s["User"].DeepClone().AsObject();
            user["Token"] = Token(user, (double?)s["TokenStunden"] ?? 12);
            return Results.Json(user);
        });

        app.MapGet("/stm_betrieb/", (StandinState state) => Results.Json(state.Locked(() => state.Betriebe.ToList())));

        app.MapGet("/stm_betrieb/{ID:int}", (int ID, StandinState state) =>
        {
            var betrieb = state.Locked(() => state.Betriebe.FirstOrDefault(b => (int)b["ID"] == ID));
            return betrieb == null ? Results.NotFound() : Results.Json(betrieb);
        });

        // A new farm for the signed-in user, from the user's data and first address.
        app.MapPost("/stm_betrieb/initbetrieb", (StandinData data, StandinState state) =>
        {
            var user = data.Read("seltefen.json")["User"];
            var address = user["Addresses"]?.AsArray().FirstOrDefault();
            return Results.Json(state.Locked(() =>
            {
                var betrieb = new Dictionary<string, object>
                {
                    ["ID"] = 1000 + state.Betriebe.Count + 1,
                    ["ID_Owner"] = (int?)user["ID"],
                    ["Strasse"] = (string)address?["Strasse"],
                    ["PLZ"] = (string)address?["Plz"],
                    ["Ort"] = (string)address?["Stadt"],
                    ["EMail"] = (string)user["Email"],
                    ["Mitgliedsnr"] = (string)user["Mitgliedsnr"],
                    ["MRNR"] = int.TryParse((string)user["MRNR"], out var mrnr) ? mrnr : null,
                    ["Telefon"] = (string)address?["Telefon"],
                    ["Vorname"] = (string)user["Vorname"],
                    ["Nachname"] = (string)user["Nachname"],
                    ["Anrede"] = (string)user["Anrede"],
                    ["erstelltAm"] = DateTime.UtcNow,
                    ["erstelltDurch"] = (int?)user["ID"]
                };
                state.Betriebe.Add(betrieb);
                return betrieb;
            }));
        });

        app.MapGet("/seltefen/serviceinformationen", (StandinData data) =>
        {
            var s = data.Read("seltefen.json");
            var ring = Ring(s, (string)s["User"]["MRNR"]);
            return Results.Json(ring == null ? new List<JsonNode>() : new List<JsonNode> { RingInfo(ring) });
        });

        app.MapGet("/seltefen/produkte", (StandinData data) =>
        {
            var s = data.Read("seltefen.json");
            return Results.Json(s["Ringe"].AsArray().SelectMany(r => Offered(s, r).Select(p => Produkt(r, p))).ToList());
        });

        app.MapGet("/seltefen/{mrnr}/produkte", (string mrnr, StandinData data) =>
        {
            var s = data.Read("seltefen.json");
            var ring = Ring(s, mrnr);
            return ring == null ? Results.NotFound() : Results.Json(Offered(s, ring).Select(p => Produkt(ring, p)).ToList());
        });

        // 403: the product is not offered to this ring.
        app.MapGet("/seltefen/{mrnr}/produkte/{SKU}", (string mrnr, string SKU, StandinData data, StandinState state) =>
        {
            var s = data.Read("seltefen.json");
            var ring = Ring(s, mrnr);
            var produkt = ring == null ? null : Offered(s, ring).FirstOrDefault(p => (string)p["SKU"] == SKU);
            if (produkt == null)
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            var result = Produkt(ring, produkt);
            result["NotwendigeDokumente"] = new JsonArray(Uncommitted(s, state, (string)ring["MRNR"], (string)s["User"]["Email"]).ToArray());
            var kontakt = produkt["Kontaktdaten"]?.DeepClone();
            if (kontakt != null)
            {
                kontakt["MRNR"] = int.Parse((string)ring["MRNR"]);
                kontakt["ID_Produkt"] = (int)produkt["ID_Produkt"];
            }
            result["Kontaktdaten"] = kontakt;
            return Results.Json(result);
        });

        app.MapGet("/seltefen/{mrnr}/rechtlichedokumente", (string mrnr, string unternehmenstypArt, StandinData data) =>
        {
            var s = data.Read("seltefen.json");
            var ring = Ring(s, mrnr);
            if (ring == null)
                return Results.NotFound();
            if (!string.IsNullOrEmpty(unternehmenstypArt)
                && !string.Equals((string)ring["Firmierung"]?["Unternehmenstyp"], unternehmenstypArt, StringComparison.OrdinalIgnoreCase))
                return Results.Json(new List<JsonNode>());
            return Results.Json(Dokumente(s).Where(d => (string)d["MRNR"] == (string)ring["MRNR"]).ToList());
        });

        app.MapGet("/seltefen/{mrnr}/rechtlichedokumente/user", (string mrnr, string userEmail, StandinData data, StandinState state) =>
        {
            var s = data.Read("seltefen.json");
            var ring = Ring(s, mrnr);
            return ring == null ? Results.NotFound() : Results.Json(Uncommitted(s, state, (string)ring["MRNR"], userEmail ?? (string)s["User"]["Email"]).ToList());
        });

        app.MapPost("/seltefen/rechtlichedokumente/user", async (HttpRequest req, StandinData data, StandinState state) =>
        {
            var body = await Body.Read(req);
            var dokument = Body.Int(Body.Get(body, "RechtlichesDokument"));
            if (dokument == null || Dokumente(data.Read("seltefen.json")).All(d => (int)d["ID"] != dokument))
                return Results.NotFound();
            return Results.Json(state.Locked(() =>
            {
                var zustimmung = new Dictionary<string, object>
                {
                    ["ID"] = state.Zustimmungen.Count + 1,
                    ["UserEmail"] = Body.Text(Body.Get(body, "UserEmail")),
                    ["Anwendung"] = Body.Text(Body.Get(body, "Anwendung")),
                    ["MRNR"] = Body.Text(Body.Get(body, "MRNR")),
                    ["RechtlichesDokument"] = dokument,
                    ["BestaetigtAm"] = DateTime.UtcNow
                };
                state.Zustimmungen.Add(zustimmung);
                return zustimmung;
            }));
        });

        app.MapGet("/seltefen/rechtlichesdokument/{id:int}", (int id, StandinData data) =>
        {
            var dokument = Dokumente(data.Read("seltefen.json")).FirstOrDefault(d => (int)d["ID"] == id);
            return dokument == null ? Results.NotFound() : Results.Json(dokument);
        });

        // id is the file's id; type=URL answers where the file can be fetched, else the file itself.
        app.MapGet("/seltefen/rechtlichesdokument/{id:int}/file", (int id, string type, HttpRequest req, StandinData data) =>
        {
            var file = File(data, id);
            if (file == null)
                return Results.NotFound();
            if (string.Equals(type, "URL", StringComparison.OrdinalIgnoreCase))
                return Results.Json(new { URL = $"{req.Scheme}://{req.Host}/standin/dateien/{id}", Name = (string)file["InitialerName"] });
            return Results.Text((string)file["Text"], "text/plain; charset=utf-8");
        });

        app.MapGet("/standin/dateien/{id:int}", (int id, StandinData data) =>
        {
            var file = File(data, id);
            return file == null ? Results.NotFound() : Results.Text((string)file["Text"], "text/plain; charset=utf-8");
        });

        app.MapGet("/seltefen/{mrnr}/apps", (string mrnr, StandinData data) =>
            Results.Json(Apps(data, mrnr).Select(a =>
            {
                var copy = a.DeepClone().AsObject();
                copy.Remove("MRNR");
                copy.Remove("Bilder");
                return copy;
            }).ToList()));

        app.MapGet("/seltefen/{mrnr}/apps/{IDApplink:int}/bilder", (string mrnr, int IDApplink, StandinData data) =>
        {
            var appRef = Apps(data, mrnr).FirstOrDefault(a => (int)a["id_applink"] == IDApplink);
            return appRef == null
                ? Results.NotFound()
                : Results.Json(appRef["Bilder"].AsArray().Select(b => new { Name = (string)b["Name"], MimeType = (string)b["MimeType"], ID = (int)b["ID"] }).ToList());
        });

        app.MapGet("/seltefen/{mrnr}/apps/{IDApplink:int}/bilder/{ID:int}", (string mrnr, int IDApplink, int ID, StandinData data) =>
        {
            var bild = Apps(data, mrnr).FirstOrDefault(a => (int)a["id_applink"] == IDApplink)?["Bilder"].AsArray().FirstOrDefault(b => (int)b["ID"] == ID);
            return bild == null ? Results.NotFound() : Results.File(Png.Plain((int)bild["Breite"], (int)bild["Hoehe"], (string)bild["Farbe"]), "image/png");
        });

        // A generic versioned table for the toolkit's sync (BaseSyncController): every create, update
        // or delete gives the item the table's next version and its Vorgang (I, U, D); a pull answers
        // the items changed after the asked version, deletes included.
        app.MapGet("/standin/sync/{tabelle}", (string tabelle, long? version, StandinState state) =>
            Results.Json(state.Locked(() => Tabelle(state, tabelle).Where(i => (long)i["Version"] > (version ?? 0)).ToList())));

        app.MapGet("/standin/sync/{tabelle}/version", (string tabelle, StandinState state) =>
            Results.Json(state.Locked(() => Tabelle(state, tabelle).Select(i => (long)i["Version"]).DefaultIfEmpty(0).Max())));

        app.MapPost("/standin/sync/{tabelle}", async (string tabelle, HttpRequest req, StandinState state) =>
        {
            if (JsonNode.Parse(await new StreamReader(req.Body).ReadToEndAsync()) is not JsonObject item)
                return Results.BadRequest();
            return state.Locked(() =>
            {
                var items = Tabelle(state, tabelle);
                if (items.Any(i => Id(i) == Id(item)))
                    return Results.StatusCode(StatusCodes.Status409Conflict);
                Stamp(items, item, "I");
                items.Add(item);
                return Results.Json(item);
            });
        });

        app.MapPut("/standin/sync/{tabelle}/{ID}", async (string tabelle, string ID, HttpRequest req, StandinState state) =>
        {
            if (JsonNode.Parse(await new StreamReader(req.Body).ReadToEndAsync()) is not JsonObject item)
                return Results.BadRequest();
            return state.Locked(() =>
            {
                var items = Tabelle(state, tabelle);
                int index = items.FindIndex(i => Id(i) == Id(ID) && (string)i["Vorgang"] != "D");
                if (index < 0)
                    return Results.NotFound();
                Stamp(items, item, "U");
                items[index] = item;
                return Results.Json(item);
            });
        });

        app.MapDelete("/standin/sync/{tabelle}/{ID}", (string tabelle, string ID, StandinState state) => state.Locked(() =>
        {
            var items = Tabelle(state, tabelle);
            var item = items.FirstOrDefault(i => Id(i) == Id(ID) && (string)i["Vorgang"] != "D");
            if (item == null)
                return Results.NotFound();
            Stamp(items, item, "D");
            return Results.Json(true);
        }));

        app.MapGet("/seltefen/{MRNR}", (string MRNR, StandinData data) =>
        {
            var ring = Ring(data.Read("seltefen.json"), MRNR);
            return ring == null ? Results.NotFound() : Results.Json(RingInfo(ring));
        });
    }

    static List<JsonObject> Tabelle(StandinState state, string tabelle) =>
        state.SyncTabellen.TryGetValue(tabelle, out var items) ? items : state.SyncTabellen[tabelle] = new List<JsonObject>();

    /// <summary>The item's ID as text; a Guid in any of its forms (the app writes it without dashes) counts as one.</summary>
    static string Id(JsonNode item) => Id(item["ID"] is JsonValue v ? v.ToString() : null);

    static string Id(string id) => Guid.TryParse(id, out var g) ? g.ToString() : id;

    static void Stamp(List<JsonObject> items, JsonObject item, string vorgang)
    {
        item["Version"] = items.Select(i => (long)i["Version"]).DefaultIfEmpty(0).Max() + 1;
        item["Vorgang"] = vorgang;
    }

    static JsonNode Ring(JsonNode s, string mrnr) =>
        s["Ringe"].AsArray().FirstOrDefault(r => (string)r["MRNR"] == mrnr?.Trim());

    static JsonNode RingInfo(JsonNode ring)
    {
        var info = ring.DeepClone().AsObject();
        info.Remove("Produkte");
        info.Remove("Firmierung");
        return info;
    }

    static IEnumerable<JsonNode> Offered(JsonNode s, JsonNode ring)
    {
        var skus = ring["Produkte"].AsArray().Select(x => (string)x).ToList();
        return s["Produkte"].AsArray().Where(p => skus.Contains((string)p["SKU"]));
    }

    static JsonObject Produkt(JsonNode ring, JsonNode p)
    {
        var today = DateTime.UtcNow.Date;
        return new JsonObject
        {
            ["MRNR"] = int.Parse((string)ring["MRNR"]),
            ["MR_Name"] = (string)ring["MRName"],
            ["gueltigVon"] = today.AddDays((double)p["GueltigVonTage"]),
            ["gueltigBis"] = today.AddDays((double)p["GueltigBisTage"]),
            ["ID_Produkt"] = (int)p["ID_Produkt"],
            ["Produkt"] = (string)p["Produkt"],
            ["SKU"] = (string)p["SKU"],
            ["ID_ProduktTyp"] = (int)p["ID_ProduktTyp"],
            ["Produkttyp"] = (string)p["Produkttyp"]
        };
    }

    /// <summary>The legal documents as the app reads them, dates relative to today.</summary>
    static IEnumerable<JsonNode> Dokumente(JsonNode s)
    {
        var today = DateTime.UtcNow.Date;
        foreach (var d in s["Dokumente"].AsArray())
        {
            var ring = Ring(s, (string)d["MRNR"]);
            yield return new JsonObject
            {
                ["ID"] = (int)d["ID"],
                ["MRNR"] = (string)d["MRNR"],
                ["Art"] = (string)d["Art"],
                ["Beschreibung"] = (string)d["Beschreibung"],
                ["Erstelldatum"] = today.AddDays((double)d["ErstellTage"]),
                ["GueltigAb"] = today.AddDays((double)d["GueltigAbTage"]),
                ["Version"] = (int)d["Version"],
                ["ZustimmungErforderlich"] = (bool)d["ZustimmungErforderlich"],
                ["Files"] = new JsonArray(d["Files"].AsArray().Select(f => (JsonNode)new JsonObject
                {
                    ["ID"] = (int)f["ID"],
                    ["InitialerName"] = (string)f["InitialerName"],
                    ["MimeType"] = (string)f["MimeType"],
                    ["URL"] = null
                }).ToArray()),
                ["Firmierung"] = ring?["Firmierung"]?.DeepClone()
            };
        }
    }

    /// <summary>Documents of the ring that need consent and that the user has not accepted yet.</summary>
    static IEnumerable<JsonNode> Uncommitted(JsonNode s, StandinState state, string mrnr, string email)
    {
        var accepted = state.Locked(() => state.Zustimmungen
            .Where(z => string.Equals(z["UserEmail"] as string, email, StringComparison.OrdinalIgnoreCase))
            .Select(z => (int?)z["RechtlichesDokument"]).ToList());
        return Dokumente(s).Where(d => (string)d["MRNR"] == mrnr && (bool)d["ZustimmungErforderlich"] && !accepted.Contains((int)d["ID"]));
    }

    static JsonNode File(StandinData data, int fileId) =>
        data.Read("seltefen.json")["Dokumente"].AsArray().SelectMany(d => d["Files"].AsArray()).FirstOrDefault(f => (int)f["ID"] == fileId);

    static IEnumerable<JsonNode> Apps(StandinData data, string mrnr) =>
        data.Read("seltefen.json")["Apps"].AsArray().Where(a => (string)a["MRNR"] == mrnr?.Trim());

    /// <summary>An unsigned JWT (alg none) carrying the user and exp.</summary>
    static string Token(JsonNode user, double hours)
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var header = new JsonObject { ["alg"] = "none", ["typ"] = "JWT" };
        var payload = new JsonObject
        {
            ["sub"] = ((int?)user["ID"])?.ToString(),
            ["email"] = (string)user["Email"],
            ["mrnr"] = (string)user["MRNR"],
            ["iat"] = now,
            ["nbf"] = now,
            ["exp"] = now + (long)(hours * 3600)
        };
        return Base64Url(header.ToJsonString()) + "." + Base64Url(payload.ToJsonString()) + ".";
    }

    static string Base64Url(string text) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    static bool HasValidToken(HttpRequest req)
    {
        var auth = (string)req.Headers.Authorization;
        if (auth == null || !auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            return false;
        var parts = auth.Substring(7).Trim().Split('.');
        if (parts.Length != 3)
            return false;
        try
        {
            var b64 = parts[1].Replace('-', '+').Replace('_', '/');
            b64 = b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '=');
            var payload = JsonDocument.Parse(Convert.FromBase64String(b64)).RootElement;
            return payload.TryGetProperty("exp", out var exp) && exp.GetInt64() > DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
        catch (Exception)
        {
            return false;
        }
    }
}
