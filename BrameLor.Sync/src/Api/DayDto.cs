/*
 * Holds one day of a forecast as Newtonsoft.Json reads it, with each property bound to its JSON
 * field name. The timestamp, sunrise and sunset arrive as Unix epoch values, and
 * UnixDateTimeConverter turns them into UTC DateTime values. The other fields are whole numbers,
 * apart from the nested moon object and the weather type enum.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BrameLor.Sync.Api
{
    public class DayDto
    {
        [JsonProperty("timestamp")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Timestamp { get; set; }


        /// <summary>
        /// There is no converter here, so Newtonsoft binds weatherTypeID to WetterType by its
        /// default enum handling, from the underlying number or the member name.
        /// </summary>
        [JsonProperty("weatherTypeID")] public WetterType WeatherType { get; set; }


        [JsonProperty("tmax")] public int TemperatureMax { get; set; }


        [JsonProperty("tmin")] public int TemperatureMin { get; set; }


        [JsonProperty("avgwind")] public int AverageWindspeed { get; set; }


        [JsonProperty("avgdir")] public int AverageWinddirection { get; set; }


        [JsonProperty("moon")] public MoonDto Moon { get; set; }


        [JsonProperty("sunrise")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Sunrise { get; set; }


        [JsonProperty("sunset")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Sunset { get; set; }


        [JsonProperty("precSum")] public int PrecipitationSum { get; set; }


        [JsonProperty("avgpress")] public int AverageAirPressure { get; set; }


        [JsonProperty("avgrelH")] public int AverageRelativeHumidity { get; set; }
    }
}
