// Stand-in for the app's servers (forecast API, geocoder, backend): the forecast API
// (/api/app-api.php?i= | lat&lon&elev | s=). Values are computed from the place and the time
// (climate by season, latitude and height; day cycle by sun time; weather from smooth
// deterministic noise over time), so the same place and hour always give the same values.
namespace Standin.Server;

public static class ForecastRoutes
{
    public static void Map(WebApplication app)
    {
        app.MapGet("/api/app-api.php", (HttpRequest req, StandinData data) =>
        {
            var q = req.Query;
            List<Place> found;
            if (!string.IsNullOrEmpty(q["i"]))
                found = int.TryParse(q["i"], out var id) ? data.Places().Where(p => p.Id == id).ToList() : new List<Place>();
            else if (!string.IsNullOrEmpty(q["lat"]) || !string.IsNullOrEmpty(q["lon"]))
                found = StandinData.TryParseNumber(q["lat"], out var lat) && StandinData.TryParseNumber(q["lon"], out var lon)
                    ? new List<Place> { data.Nearest(lat, lon) }
                    : new List<Place>();
            else
                found = data.Search(q["s"]);

            return Results.Json(Forecast.Result(found, DateTime.UtcNow));
        });
    }
}

public static class Forecast
{
    static readonly DateTime Epoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    const int Days = 7;
    const int HoursPerDay = 8;

    public static object Result(List<Place> found, DateTime now)
    {
        var current = new DateTime(now.Year, now.Month, now.Day, now.Hour / 6 * 6, 0, 0, DateTimeKind.Utc);
        var run = new { current = Unix(current), next = Unix(current.AddHours(6)) };

        if (found.Count != 1)
            return new
            {
                results = found.Count,
                city = (object)null,
                hourly = Array.Empty<object>(),
                daily = Array.Empty<object>(),
                run,
                cities = found.Select(City).ToList()
            };

        var place = found[0];
        var today = now.Date;
        var hourly = new List<object>();
        var daily = new List<object>();
        for (int d = 0; d < Days; d++)
        {
            var date = today.AddDays(d);
            var hours = Enumerable.Range(0, HoursPerDay).Select(h => Weather.At(place, date.AddHours(h * 3))).ToList();
            hourly.AddRange(hours.Select(Hour));
            daily.Add(Day(place, date, hours));
        }

        return new
        {
            results = 1,
            city = City(place),
            hourly,
            daily,
            run,
            cities = new[] { City(place) }
        };
    }

    static object City(Place p) => new { id = p.Id, name = p.Name, country = p.Country, state = p.State, district = p.District, zip = p.Zip };

    static object Hour(Weather w) => new
    {
        timestamp = Unix(w.Time),
        weatherTypeID = w.Type,
        TMP = Math.Round(w.Temperature, 1),
        DEWPT = Math.Round(w.DewPoint, 1),
        TSOIL10 = Math.Round(w.SoilTemperature, 1),
        AT = Math.Round(w.FeltTemperature, 1),
        prec = w.Precipitation,
        precType = w.PrecipitationType,
        precRisk = w.PrecipitationRisk,
        wd = Math.Round(w.WindDirection),
        ws = Math.Round(w.WindSpeed, 1),
        wp = Math.Round(w.WindPeak, 1),
        tcloud = w.Cloud,
        relH = w.Humidity,
        uvi = Math.Round(w.UVIndex, 1),
        mslp = w.Pressure,
        sunshine = w.Sunshine
    };

    static object Day(Place place, DateTime date, List<Weather> hours)
    {
        // Extremes from the full hourly course, the rest from the day's 3-hourly values.
        var course = Enumerable.Range(0, 24).Select(h => Weather.At(place, date.AddHours(h)).Temperature).ToList();
        double precSum = hours.Sum(h => h.Precipitation);
        double x = hours.Sum(h => h.WindSpeed * Math.Sin(h.WindDirection * Math.PI / 180));
        double y = hours.Sum(h => h.WindSpeed * Math.Cos(h.WindDirection * Math.PI / 180));
        int avgDir = (int)Math.Round((Math.Atan2(x, y) * 180 / Math.PI + 360) % 360) % 360;
        var (sunrise, sunset) = Sun.RiseSet(place.Lat, place.Lon, date);

        // The day's picture: the daytime hours (06-18 UTC) decide.
        var daytime = hours.Skip(2).Take(5).ToList();
        int type = Weather.TypeFor(daytime.Average(h => h.Cloud), daytime.Sum(h => h.Precipitation),
            daytime.OrderByDescending(h => h.Precipitation).First().PrecipitationType, course.Max(),
            daytime.Average(h => h.Humidity), daytime.Average(h => h.WindSpeed), daytime.Any(h => h.Type == 13));

        return new
        {
            timestamp = Unix(date),
            weatherTypeID = type,
            tmax = (int)Math.Round(course.Max()),
            tmin = (int)Math.Round(course.Min()),
            avgwind = (int)Math.Round(hours.Average(h => h.WindSpeed)),
            avgdir = avgDir,
            moon = Moon.For(date.AddHours(12)),
            sunrise = Unix(sunrise),
            sunset = Unix(sunset),
            precSum = (int)Math.Round(precSum),
            avgpress = (int)Math.Round(hours.Average(h => h.Pressure)),
            avgrelH = (int)Math.Round(hours.Average(h => h.Humidity))
        };
    }

    public static long Unix(DateTime utc) => (long)Math.Floor((utc - Epoch).TotalSeconds);
}

/// <summary>The computed weather of one place at one time.</summary>
public class Weather
{
    public DateTime Time;
    public double Temperature, DewPoint, SoilTemperature, FeltTemperature, Precipitation, WindDirection, WindSpeed, WindPeak, UVIndex;
    public int Type, PrecipitationType, PrecipitationRisk, Cloud, Humidity, Pressure, Sunshine;

    public static Weather At(Place place, DateTime t)
    {
        int seed = (int)Math.Round(place.Lat * 10) * 7919 + (int)Math.Round(place.Lon * 10) * 104729;
        double hours = (t - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalHours;

        // Season: -1 in mid-January, +1 in mid-July.
        double season = -Math.Cos(2 * Math.PI * (t.DayOfYear - 20) / 365.25);
        double warm = (season + 1) / 2;
        double climate = 9.5 + 9.5 * season - 0.6 * (place.Lat - 51) - 0.0065 * place.Elev;
        double anomaly = (Noise.Smooth(seed, hours, 48) * 2 - 1) * 5 + (Noise.Smooth(seed + 1, hours, 16) * 2 - 1) * 2;

        double cloud = Noise.Smooth(seed + 2, hours, 30) * 0.75 + Noise.Smooth(seed + 3, hours, 8) * 0.45 - 0.15 + 0.15 * (1 - warm);
        cloud = Math.Clamp(cloud, 0, 1);

        // Day cycle by sun time: warmest at about 14:30 sun time, damped by clouds.
        double sunHour = t.Hour + t.Minute / 60.0 + place.Lon / 15;
        double dayCycle = Math.Cos(2 * Math.PI * (sunHour - 14.5) / 24);
        double amplitude = (3 + 3 * warm) * (1 - 0.6 * cloud);
        double temp = climate + anomaly + amplitude * dayCycle;

        // Precipitation (mm in 3 h) only under enough cloud.
        double wet = Noise.Smooth(seed + 4, hours, 12);
        double prec = 0;
        if (cloud > 0.6 && wet > 0.55)
            prec = Math.Round((wet - 0.55) * 8 * (cloud - 0.5) * 2 * (0.6 + 0.4 * warm) * 3, 1);
        int risk = (int)Math.Clamp(Math.Round((cloud - 0.3) / 0.7 * 50 + (wet - 0.3) * 100), 0, 100);
        if (prec > 0)
            risk = Math.Max(risk, 60);

        int precType = 0;
        if (prec > 0)
            precType = temp <= 0 ? (temp > -3 && wet > 0.9 ? 14 : 12) : temp < 2 ? 13 : 11;

        double wind = (8 + 10 * (1 - warm)) * (0.4 + 1.2 * Noise.Smooth(seed + 5, hours, 20)) + 4 * cloud;
        double peak = wind * (1.4 + 0.4 * Noise.Smooth(seed + 6, hours, 6)) + 3;
        double dir = ((250 + (Noise.Smooth(seed + 7, hours, 40) * 2 - 1) * 150) % 360 + 360) % 360;

        int humidity = (int)Math.Clamp(Math.Round(60 + 25 * cloud - 15 * dayCycle + 10 * (1 - warm) + (prec > 0 ? 10 : 0)), 35, 100);
        double gamma = Math.Log(humidity / 100.0) + 17.62 * temp / (243.12 + temp);
        double dewPoint = 243.12 * gamma / (17.62 - gamma);
        // Apparent temperature (Steadman): vapour pressure in hPa, wind in m/s.
        double vapour = humidity / 100.0 * 6.105 * Math.Exp(17.27 * temp / (237.7 + temp));
        double felt = temp + 0.33 * vapour - 0.70 * (wind / 3.6) - 4.0;
        double soil = Math.Max(climate + anomaly * 0.5 + 1 + amplitude * 0.3 * Math.Cos(2 * Math.PI * (sunHour - 17) / 24), -1.5);
        int pressure = (int)Math.Round(1015 + (Noise.Smooth(seed + 8, hours, 60) * 2 - 1) * 14 - 6 * cloud);

        double elevation = Sun.Elevation(place.Lat, place.Lon, t);
        double uvi = elevation > 0 ? 9 * Math.Pow(Math.Sin(elevation * Math.PI / 180), 1.5) * (1 - 0.75 * cloud) : 0;
        int sunshine = elevation > 0 ? (int)Math.Round(60 * (1 - cloud)) : 0;

        return new Weather
        {
            Time = t,
            Temperature = temp,
            DewPoint = dewPoint,
            SoilTemperature = soil,
            FeltTemperature = felt,
            Precipitation = prec,
            PrecipitationType = precType,
            PrecipitationRisk = risk,
            WindDirection = dir,
            WindSpeed = wind,
            WindPeak = peak,
            Cloud = (int)Math.Round(cloud * 100),
            Humidity = humidity,
            Pressure = pressure,
            UVIndex = uvi,
            Sunshine = sunshine,
            Type = TypeFor(cloud * 100, prec, precType, temp, humidity, wind, false)
        };
    }

    /// <summary>
    /// Weather type (1..16 as the app numbers them) from cloud cover (%), precipitation (mm),
    /// its type, temperature (°C), humidity (%) and wind (km/h).
    /// </summary>
    public static int TypeFor(double cloud, double prec, int precType, double temp, double humidity, double wind, bool thunder)
    {
        if (thunder || (prec >= 2 && temp >= 18 && precType == 11))
            return 13; // Gewitter
        if (prec > 0)
        {
            switch (precType)
            {
                case 12: return cloud >= 85 ? 11 : 7;        // Schneefall / Schneeschauer
                case 13:
                case 14: return cloud >= 85 ? 12 : 6;        // Schneeregen
                default: return prec >= 4 ? 10 : cloud >= 85 ? 9 : 5; // ergiebiger Regen / Regen / Schauer
            }
        }
        if (humidity >= 95 && wind < 8)
            return cloud >= 80 ? 15 : 14;                     // Hochnebel / Nebel
        if (cloud < 10)
            return temp >= 28 ? 2 : 1;                        // sonnig und heiß / wolkenlos
        if (cloud < 30)
            return 16;                                        // meist sonnig
        if (cloud < 50)
            return 3;                                         // leicht bewölkt
        if (cloud < 75)
            return 4;                                         // bewölkt
        return 8;                                             // stark bewölkt
    }
}

/// <summary>Smooth deterministic noise over time, 0..1.</summary>
static class Noise
{
    static double Hash(int seed, long k)
    {
        unchecked
        {
            ulong h = (ulong)seed * 0x9E3779B97F4A7C15UL ^ (ulong)k * 0xC2B2AE3D27D4EB4FUL;
            h ^= h >> 33; h *= 0xFF51AFD7ED558CCDUL; h ^= h >> 33; h *= 0xC4CEB9FE1A85EC53UL; h ^= h >> 33;
            return (h >> 11) / (double)(1UL << 53);
        }
    }

    public static double Smooth(int seed, double hours, double period)
    {
        double pos = hours / period;
        long k = (long)Math.Floor(pos);
        double f = (1 - Math.Cos((pos - k) * Math.PI)) / 2;
        return Hash(seed, k) * (1 - f) + Hash(seed, k + 1) * f;
    }
}

/// <summary>Sun position, sunrise and sunset (UTC) by the usual declination approximation.</summary>
static class Sun
{
    const double Rad = Math.PI / 180;

    static (double declination, double equationOfTimeMinutes) Orbit(DateTime date)
    {
        int doy = date.DayOfYear;
        double declination = 23.44 * Math.Sin(2 * Math.PI * (284 + doy) / 365);
        double b = 2 * Math.PI * (doy - 81) / 364;
        double eot = 9.87 * Math.Sin(2 * b) - 7.53 * Math.Cos(b) - 1.5 * Math.Sin(b);
        return (declination, eot);
    }

    public static (DateTime rise, DateTime set) RiseSet(double lat, double lon, DateTime date)
    {
        var (decl, eot) = Orbit(date);
        double noon = 12 - lon / 15 - eot / 60;
        double cos = (Math.Sin(-0.833 * Rad) - Math.Sin(lat * Rad) * Math.Sin(decl * Rad)) / (Math.Cos(lat * Rad) * Math.Cos(decl * Rad));
        double halfDay = cos >= 1 ? 0 : cos <= -1 ? 12 : Math.Acos(cos) / Rad / 15;
        var day = date.Date;
        return (day.AddHours(Math.Max(noon - halfDay, 0)), day.AddHours(Math.Min(noon + halfDay, 24 - 1 / 3600.0)));
    }

    public static double Elevation(double lat, double lon, DateTime t)
    {
        var (decl, eot) = Orbit(t);
        double sunTime = t.Hour + t.Minute / 60.0 + lon / 15 + eot / 60;
        double hourAngle = 15 * (sunTime - 12);
        double sin = Math.Sin(lat * Rad) * Math.Sin(decl * Rad) + Math.Cos(lat * Rad) * Math.Cos(decl * Rad) * Math.Cos(hourAngle * Rad);
        return Math.Asin(sin) / Rad;
    }
}

/// <summary>Moon age, visible part and phase from the mean synodic month.</summary>
static class Moon
{
    const double Synodic = 29.530588853;
    static readonly DateTime KnownNewMoon = new(2000, 1, 6, 18, 14, 0, DateTimeKind.Utc);

    public static object For(DateTime t)
    {
        double age = ((t - KnownNewMoon).TotalDays % Synodic + Synodic) % Synodic;
        double half = Synodic / 2;
        string phase = null;
        if (age < 1 || age > Synodic - 1)
            phase = "New";
        else if (Math.Abs(age - half) < 1)
            phase = "Full";
        else if (Math.Abs(age - Synodic / 4) < 1 || Math.Abs(age - 3 * Synodic / 4) < 1)
            phase = "Half";

        string change = phase == "New" || phase == "Full" ? "0" : age < half ? "+" : "-";
        return new
        {
            age = (int)Math.Floor(age),
            visible = (int)Math.Round((1 - Math.Cos(2 * Math.PI * age / Synodic)) / 2 * 100),
            phase,
            change,
            daysTillNew = (int)Math.Round(Synodic - age) % 30,
            daysTillFull = (int)Math.Round(((half - age) % Synodic + Synodic) % Synodic)
        };
    }
}
