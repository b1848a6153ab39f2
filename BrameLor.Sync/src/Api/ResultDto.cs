/*
 * Wraps one forecast response, which holds a result count, a city with hourly and daily forecasts
 * and run times, and a list of cities. Type is derived from the count so that callers can pick
 * which part to read.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrameLor.Sync.Api
{
    public class ResultDto
    {
        [JsonProperty("results")] public int CountResults { get; set; }

        /// <summary>
        /// Not serialized. A count of 0 gives Nothing and 1 gives CityData. Any other count,
        /// including 2 or a negative number, gives CityList.
        /// </summary>
        [JsonIgnore]
        public ResultType Type
        {
            get
            {
                if (CountResults == 0)
                    return ResultType.Nothing;

                if (CountResults == 1)
                    return ResultType.CityData;

                return ResultType.CityList;
            }
        }

        [JsonProperty("city")] public CityDto City { get; set; }


        [JsonProperty("hourly")] public List<HourDto> Hours { get; set; }


        [JsonProperty("daily")] public List<DayDto> Days { get; set; }


        [JsonProperty("run")] public RunDto Run { get; set; }


        [JsonProperty("cities")] public List<CityDto> Cities { get; set; }

        public enum ResultType
        {
            Nothing,
            CityData,
            CityList
        }
    }
}
