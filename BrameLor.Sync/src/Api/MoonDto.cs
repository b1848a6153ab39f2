/*
 * Holds the moon block of a day as read from JSON. StringEnumConverter maps the phase text onto
 * MoonPhase, and the phase stays null when it is missing. MoonChangeConverter reads the change
 * field.
 */
using BrameLor.Sync.Models.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BrameLor.Sync.Api
{
    public class MoonDto
    {
        [JsonProperty("age")] public int Age { get; set; }

        [JsonProperty("visible")] public int Visible { get; set; }

        [JsonProperty("phase")]
        [JsonConverter(typeof(StringEnumConverter))]
        public MoonPhase? Phase { get; set; }


        [JsonProperty("change")]
        [JsonConverter(typeof(MoonChangeConverter))]
        public MoonChange Change { get; set; }


        [JsonProperty("daysTillNew")] public int DaysTillNew { get; set; }


        [JsonProperty("daysTillFull")] public int DaysTillFull { get; set; }
    }
}
