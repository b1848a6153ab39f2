/*
 * Holds one hour of a forecast as read from JSON, with several properties bound to short
 * upper-case field codes such as TMP or TSOIL10. Only the timestamp goes through
 * UnixDateTimeConverter, from Unix epoch to UTC DateTime. Measurements are doubles, while the
 * risk, cloud, humidity, pressure and sunshine fields are integers.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BrameLor.Sync.Api
{
    public class HourDto
    {
        [JsonProperty("timestamp")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Timestamp { get; set; }


        [JsonProperty("weatherTypeID")] public WetterType WetterType { get; set; }


        [JsonProperty("TMP")] public double AirTemperature { get; set; }


        [JsonProperty("DEWPT")] public double DewingPoint { get; set; }


        [JsonProperty("TSOIL10")] public double SoilTemperature { get; set; }


        [JsonProperty("AT")] public double FeltTemperature { get; set; }


        [JsonProperty("prec")] public double Precipitation { get; set; }


        /// <summary>
        /// PrecipitationType has no converter, so it is bound like WetterType, from its underlying
        /// number or its member name.
        /// </summary>
        [JsonProperty("precType")] public PrecipitationType PrecipitationType { get; set; }


        [JsonProperty("precRisk")] public int PrecipitationRisk { get; set; }


        [JsonProperty("wd")] public double WindDirection { get; set; }


        [JsonProperty("ws")] public double Windspeed { get; set; }


        [JsonProperty("wp")] public double Windpeak { get; set; }


        [JsonProperty("tcloud")] public int CloudAmount { get; set; }


        [JsonProperty("relH")] public int RelativeHumidity { get; set; }


        [JsonProperty("uvi")] public double UVIndex { get; set; }


        [JsonProperty("mslp")] public int AirPressure { get; set; }


        [JsonProperty("sunshine")] public int Sunshine { get; set; }
    }
}
