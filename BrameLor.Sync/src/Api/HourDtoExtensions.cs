/*
 * Turns an hour's raw UV index and wind angle into enum categories, banding the UV value by
 * thresholds and the angle by 45-degree sectors.
 */
namespace BrameLor.Sync.Api
{
    public static class HourDtoExtensions
    {
        public static UVIndex GetUVIndexEnum(this HourDto hour)
        {
            if (hour.UVIndex < 3)
                return UVIndex.Niedrig;
            if (hour.UVIndex < 6)
                return UVIndex.Maessig;
            if (hour.UVIndex < 8)
                return UVIndex.Hoch;
            if (hour.UVIndex < 11)
                return UVIndex.SehrHoch;
            return UVIndex.Extrem;
        }

        public static WindDirection GetWindDirection(this HourDto dto)
        {
            var degrees = dto.WindDirection;
            if (degrees < 0)
                throw new System.ArgumentException("Wert darf nicht negativ sein.", nameof(degrees));

            // Adds 22.75 so each 45-degree sector sits around its direction, then wraps and
            // divides into indices 0 to 7; e.g. 350 gives 12.75/45, index 0, and 90 gives 2.
            var calc = (int)((degrees + 22.75) % 360 / 45);

            return (WindDirection)calc;
        }
    }
}
