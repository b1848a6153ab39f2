/*
 * Holds one data status per city, using the city id itself as the LiteDB key rather than a
 * generated one.
 */
using LiteDB;
using BrameLor.Sync.Models.Enums;

namespace BrameLor.Sync.Models.Dto
{
    public class WeatherSyncErrorDto
    {
        [BsonId(false)]
        public int IdCity { get; set; }
        public DatenStatus DatenStatus { get; set; }
    }
}
