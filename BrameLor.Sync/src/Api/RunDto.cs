/*
 * Holds the current and next forecast run times, each read from a Unix epoch value into a UTC
 * DateTime by UnixDateTimeConverter.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BrameLor.Sync.Api
{
    public class RunDto
    {
        [JsonProperty("current")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Current { get; set; }


        [JsonProperty("next")]
        [JsonConverter(typeof(UnixDateTimeConverter))]
        public DateTime Next { get; set; }
    }
}
