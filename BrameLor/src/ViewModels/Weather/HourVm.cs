/*
 * Wraps one hourly forecast record for binding. Its properties turn the wind, temperature,
 * precipitation and humidity values into icon names through static lookup tables. Its methods
 * build embedded-resource paths for the icon and photo of the record's weather type, choosing day
 * or night by comparing a time with the given day's sunrise and sunset. Weather titles come from
 * the static WetterItems list, which the extension method indexes by the enum's integer value.
 */
using AppToolsV3;
using AppToolsV3.Helpers;
using AppToolsV3.Views;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Helpers;
using System;
using System.Collections.Generic;

namespace BrameLor.ViewModels.Weather
{
    /// <summary>
    /// Holds no state beyond the record, so every property is recomputed from Data on each read.
    /// </summary>
    class HourVm : ViewModelBase
    {
        #region Properties

        public HourDto Data { get; }

        /// <summary>
        /// Reads the peak value, Windpeak, through the gust table, while WindrichtungIcon below
        /// reads Windspeed.
        /// </summary>
        public string WindstaerkeIcon
        {
            get => WindstaerkeIconHelper.GetIcon(Data.Windpeak);
        }

        public string WindrichtungIcon
        {
            get => WindIconHelper.GetIcon(Data.Windspeed);
        }

        public string TemperaturIcon
        {
            get => IconHelper.GetIcon(Data.AirTemperature);
        }

        public string NiederschlagIcon
        {
            get
            {
                // Only snow switches to the snow table; every other precipitation type falls back
                // to the rain table, and both tables use the same values 0, 1, 3 and 6.
                if (Data.PrecipitationType == PrecipitationType.Schnee)
                    return SchneeIconHelper.GetIcon(Data.Precipitation);
                else
                    return RegenIconHelper.GetIcon(Data.Precipitation);
            }
        }

        public string LuftfeuchteIcon
        {
            get => LuftfeuchteHelper.GetIcon(Data.RelativeHumidity);
        }

        #endregion

        /// <summary>
        /// Each table pairs icon names in the ParameterIcons group with ascending numeric values;
        /// the tables are static and shared by every instance.
        /// </summary>
        private static readonly IconHelper WindstaerkeIconHelper = new IconHelper("ParameterIcons", new[] { new IconHelper.IconDefinition("icon_Niederschlag_0", 0),
                                                                                                    new IconHelper.IconDefinition("icon_Windboeen_1", 1),
                                                                                                    new IconHelper.IconDefinition("icon_Windboeen_2", 25),
                                                                                                    new IconHelper.IconDefinition("icon_Windboeen_3", 39) });

        private static readonly IconHelper WindIconHelper = new IconHelper("ParameterIcons", new[] { new IconHelper.IconDefinition("icon_Niederschlag_0", 0),
                                                                                                    new IconHelper.IconDefinition("icon_Wind_1", 1),
                                                                                                    new IconHelper.IconDefinition("icon_Wind_2", 20),
                                                                                                    new IconHelper.IconDefinition("icon_Wind_3", 31) });

        private static readonly IconHelper IconHelper = new IconHelper("ParameterIcons", new[] { new IconHelper.IconDefinition("icon_Temperatur_1", 0),
                                                                                         new IconHelper.IconDefinition("icon_Temperatur_2", 11),
                                                                                         new IconHelper.IconDefinition("icon_Temperatur_3_1", 26) });

        private static readonly IconHelper RegenIconHelper = new IconHelper("ParameterIcons", new[] { new IconHelper.IconDefinition("icon_Niederschlag_0", 0.0),
                                                                                               new IconHelper.IconDefinition("icon_Niederschlag_1", 1),
                                                                                               new IconHelper.IconDefinition("icon_Niederschlag_2", 3),
                                                                                               new IconHelper.IconDefinition("icon_Niederschlag_3", 6) });

        private static readonly IconHelper SchneeIconHelper = new IconHelper("ParameterIcons", new[] { new IconHelper.IconDefinition("icon_Niederschlag_0", 0.0),
                                                                                               new IconHelper.IconDefinition("icon_Schnee_1", 1),
                                                                                               new IconHelper.IconDefinition("icon_Schnee_2", 3),
                                                                                               new IconHelper.IconDefinition("icon_Schnee_3", 6) });

        private static readonly IconHelper LuftfeuchteHelper = new IconHelper("ParameterIcons", new[] { new IconHelper.IconDefinition("icon_Luftfeuchtigkeit_1", 0.0),
                                                                                               new IconHelper.IconDefinition("icon_Luftfeuchtigkeit_2", 50),
                                                                                               new IconHelper.IconDefinition("icon_Luftfeuchtigkeit_3", 76) });


        #region Methods

        public static readonly string ImagePrefix = $"{StaticValues.AssemblyName}.Resources.Jpg.WetterFotos.foto_";
        public static readonly string IconPrefix = $"resource://{StaticValues.AssemblyName}.Resources.Svg.WetterIcons.icon_";

        public HourVm(HourDto hour)
        {
            Data = hour;
        }

        public string GetWetterIcon(DayDto day)
        {
            // The "d" format writes the enum's integer value without padding, so a type with value
            // 5 gives a name ending icon_5_tag.svg by day.
            return IconPrefix + Data.WetterType.ToString("d") + (GetIsDay(day) ? "_tag" : "_nacht") + ".svg";
        }

        public string GetDayWetterIcon()
        {
            // Same path as GetWetterIcon but always the day variant, with no sunrise check.
            return IconPrefix + Data.WetterType.ToString("d") + "_tag.svg";
        }

        public string GetWetterBild(DayDto day)
        {
            // Here the value is cast to int and padded to two digits, so the same value 5 gives
            // foto_05_tag.jpg; icon and photo names use different number formats.
            return ImagePrefix + ((int)Data.WetterType).ToString("00") + (GetIsDay(day) ? "_tag" : "_nacht") + ".jpg";
        }

        public string GetCurrentWetterBild(DayDto day)
        {
            // Differs from GetWetterBild only in testing the current time instead of the record's
            // timestamp.
            return ImagePrefix + ((int)Data.WetterType).ToString("00") + (GetIsDayNow(day) ? "_tag" : "_nacht") + ".jpg";
        }

        public string CurrentWetterType(DayDto day)
        {
            // A value of 0 reaches the null entry, so the Title access throws, and a value past
            // the list's end throws ArgumentOutOfRangeException.
            return Data.WetterType.GetWetterItem().Title;
        }

        public bool GetIsDay(DayDto day)
        {
            // Both bounds are inclusive, so an hour stamped exactly at sunrise or sunset counts as
            // day; sunrise and sunset are converted to local time before comparing.
            return (Data.Timestamp >= day.Sunrise.ToLocalTime()) && (Data.Timestamp <= day.Sunset.ToLocalTime());
        }

        public static bool GetIsDayNow(DayDto day)
        {
            // Static because it needs only the day and StaticValues.DateTimeNow, not the record.
            return (StaticValues.DateTimeNow >= day.Sunrise.ToLocalTime()) && (StaticValues.DateTimeNow <= day.Sunset.ToLocalTime());
        }

        /// <summary>
        /// Positions must match the WetterType integer values, because GetWetterItem indexes this
        /// list directly. Index 0 is a null placeholder, so the first real entry sits at 1, and
        /// inserting or reordering entries shifts every lookup.
        /// </summary>
        public static List<WetterItem> WetterItems { get; } = new List<WetterItem>()
        {
            null,
            new WetterItem(WetterType.Wolkenlos,"wolkenlos"),
            new WetterItem(WetterType.SonnigUndHeiss,"heiß"),
            new WetterItem(WetterType.LeichtBewoelkt,"gering bewölkt"),
            new WetterItem(WetterType.Bewoelkt,"wolkig"),
            new WetterItem(WetterType.BewoelktMitSchauern,"Regenschauer"),
            new WetterItem(WetterType.BewoelktMitSchneeregen,"Schneeregen-Schauer"),
            new WetterItem(WetterType.BewoelktMitSchneeschauern,"Schneeschauer"),
            new WetterItem(WetterType.StarkBewoelkt,"dicht bewölkt"),
            new WetterItem(WetterType.DichtBewoelktMitRegen,"Regen"),
            new WetterItem(WetterType.ErgiebigerRegen,"ergiebiger Regen"),
            new WetterItem(WetterType.DichtBewoelktMitSchneefall,"Schneefall"),
            new WetterItem(WetterType.DichtBewoelktMitSchneeregen,"Schneeregen"),
            new WetterItem(WetterType.Gewitter,"Gewitter"),
            new WetterItem(WetterType.Nebel,"Nebel"),
            new WetterItem(WetterType.Hochnebel,"Hochnebel"),
            new WetterItem(WetterType.MeistSonnig,"heiter")
        };

        /// <summary>
        /// Pairs a weather type with its display title; immutable after construction.
        /// </summary>
        public class WetterItem
        {
            public WetterType Type { get; }
            public string Title { get; }

            public WetterItem(WetterType type, string title)
            {
                Type = type;
                Title = title;
            }
        }

        #endregion
    }

    internal static class WetterTypeExtensions
    {
        /// <summary>
        /// Indexes by the raw enum value with no bounds or null check, relying on the ordering of
        /// WetterItems.
        /// </summary>
        public static HourVm.WetterItem GetWetterItem(this WetterType type) => HourVm.WetterItems[(int)type];
    }

}
