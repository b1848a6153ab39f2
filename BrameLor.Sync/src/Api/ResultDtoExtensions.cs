/*
 * Converts a weather lookup result into the stored WeatherDataDto, prunes past entries and formats
 * its city name. Only a single-city result can be converted; the overload taking old data runs the
 * plain conversion and then carries over the display name, postcode and sort position, so a
 * refresh keeps them. RemoveOldData edits the result's lists in place and logs how many day and
 * hour entries it dropped.
 */
using System;
using AppToolsV3;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using BrameLor.Sync.Models.Dto;

namespace BrameLor.Sync.Api
{
    public static class ResultDtoExtensions
    {
        private static readonly Logger _logger = new Logger();

        public static WeatherDataDto ToWeatherDataDto(this ResultDto dto)
        {
            if (dto.Type != ResultDto.ResultType.CityData)
                throw new ArgumentException("Es muss genau 1 Ergebnis vorhanden sein", nameof(dto));

            return new WeatherDataDto()
            {
                Id = dto.City.Id,
                City = dto.City,
                Days = dto.Days,
                Hours = dto.Hours,
                Run = dto.Run,

                DisplayPlz = dto.City.Zip,
                DisplayName = dto.ToDisplayName()
            };
        }
        public static WeatherDataDto ToWeatherDataDto(this ResultDto dto, WeatherDataDto oldData)
        {
            var newData = dto.ToWeatherDataDto();

            newData.DisplayName = oldData.DisplayName;
            newData.DisplayPlz = oldData.DisplayPlz;
            newData.OrderIndex = oldData.OrderIndex;

            return newData;
        }

        public static void RemoveOldData(this ResultDto result)
        {
            var today = StaticValues.DateTimeToday.SetIsUniversalTime();
            var removedDays = result.Days.RemoveAll(x => x.Timestamp < today);
            if (removedDays > 0)
                _logger.Debug(result.ToDisplayName() + ": " + removedDays + " Tag-Einträge entfern");

            // Hours are cut with the same day cutoff as days, not with the current hour.
            var removedHours = result.Hours.RemoveAll(x => x.Timestamp < today);
            if (removedHours > 0)
                _logger.Debug(result.ToDisplayName() + ": " + removedHours + " Stunden-Einträge entfern");
        }

        public static string ToDisplayName(this ResultDto result)
        {
            // Any country other than the German name, null included, gets the country appended in
            // parentheses.
            if (result.City.Country != OSMPropertiesExtensions.CountryDE)
                return $"{result.City.Name} ({result.City.Country})";
            return result.City.Name ?? "";
        }

        public static string ToDisplayString(this ResultDto result) => result.City.Zip + " " + result.ToDisplayName();
    }
}
