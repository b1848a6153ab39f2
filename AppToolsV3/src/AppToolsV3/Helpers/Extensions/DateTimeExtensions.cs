/*
 * Relabels a DateTime's Kind as Local or Utc through DateTime.SpecifyKind. The ticks stay the
 * same, so no time-zone conversion takes place.
 */
using System;

namespace AppToolsV3.Helpers.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime SetIsLocalTime(this DateTime dateTime)
        {
            return DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
        }

        public static DateTime SetIsUniversalTime(this DateTime dateTime)
        {
            return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
        }
    }
}
