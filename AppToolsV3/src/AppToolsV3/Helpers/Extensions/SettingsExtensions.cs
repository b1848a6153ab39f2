/*
 * Reads a setting by key and parses it as enum T. Returns null when the key has no value or when
 * Enum.TryParse rejects the text.
 */
using System;
using AppToolsV3.LocalDB.LiteDB;

namespace AppToolsV3.Helpers.Extensions
{
    public static class SettingsExtensions
    {
        public static T? TryParseEnum<T>(this Settings settings, string key) where T : struct
        {
            var value = settings[key];
            if (value is null)
                return null;

            if(!Enum.TryParse<T>(value, out var enumValue))
                return null;

            return enumValue;
        }
    }
}
