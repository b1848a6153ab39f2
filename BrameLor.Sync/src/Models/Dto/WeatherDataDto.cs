using LiteDB;
using BrameLor.Sync.Api;
using System;
using System.Collections.Generic;

namespace BrameLor.Sync.Models.Dto
{
    public class WeatherDataDto
    {
        #region LiteDB

        /// <summary>
        /// The same value as the city id, which Delete(CityDto) relies on.
        /// </summary>
        [BsonId]
        public int Id { get; set; }

        #endregion

        public string DisplayPlz { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Position of this city in the user's list.
        /// </summary>
        public int OrderIndex { get; set; }

        public CityDto City { get; set; }
        public List<HourDto> Hours { get; set; }
        public List<DayDto> Days { get; set; }
        public RunDto Run { get; set; }

        /// <summary>
        /// The local time when the update of the weather data was inserted in the database
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
    }
}
