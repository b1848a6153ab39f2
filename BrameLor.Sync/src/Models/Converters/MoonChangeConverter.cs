/*
 * Maps the MoonChange enum to and from the one-character JSON strings "0", "+" and "-" for
 * Newtonsoft.Json. Reading and writing use the same table, so each of the three values
 * round-trips. Any other string or enum value throws NotImplementedException, which stops the
 * surrounding serialization or deserialization.
 */
using BrameLor.Sync.Api;
using Newtonsoft.Json;
using System;

namespace BrameLor.Sync.Models.Converters
{
    class MoonChangeConverter : JsonConverter<MoonChange>
    {
        public override MoonChange ReadJson(JsonReader reader, Type objectType, MoonChange existingValue, bool hasExistingValue, Newtonsoft.Json.JsonSerializer serializer)
        {
            // The token is cast to string, so a JSON number or boolean throws InvalidCastException
            // before the switch. A JSON null gives a null value, which falls to the default branch
            // and throws.
            string value = (string)reader.Value;

            switch (value)
            {
                case "0":
                    return MoonChange.Keine;
                case "+":
                    return MoonChange.Zunehmend;
                case "-":
                    return MoonChange.Abnehmend;

                default:
                    throw new NotImplementedException($"Für {nameof(MoonChange)} ist kein Rückgabewert für den Wert '{value}' definiert.");
            }
        }

        public override void WriteJson(JsonWriter writer, MoonChange value, Newtonsoft.Json.JsonSerializer serializer)
        {
            string moonChangeString;
            switch (value)
            {
                case MoonChange.Keine:
                    moonChangeString = "0";
                    break;
                case MoonChange.Zunehmend:
                    moonChangeString = "+";
                    break;
                case MoonChange.Abnehmend:
                    moonChangeString = "-";
                    break;
                // Reached for values cast from integers outside the three named members.
                default:
                    throw new NotImplementedException($"Für {nameof(MoonChange)} ist kein Rückgabewert für den Wert '{value}' definiert.");
            }

            writer.WriteValue(moonChangeString);
        }
    }
}
