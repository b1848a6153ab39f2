/*
 * Extension that turns a DateTime into a two-letter German weekday label.
 */
using System;

namespace BrameLor.Models.Helpers
{
    public static class WeekdayHelper
    {
        public static string GetShortName(this DateTime dateTime)
        {
            switch (dateTime.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    return "MO";
                case DayOfWeek.Tuesday:
                    return "DI";
                case DayOfWeek.Wednesday:
                    return "MI";
                case DayOfWeek.Thursday:
                    return "DO";
                case DayOfWeek.Friday:
                    return "FR";
                case DayOfWeek.Saturday:
                    return "SA";
                case DayOfWeek.Sunday:
                    return "SO";
                // Reached only for DayOfWeek values outside Sunday to Saturday, which
                // DateTime.DayOfWeek never returns, so null comes back only for out-of-range
                // casts.
                default:
                    return null;
            }
        }
    }
}
