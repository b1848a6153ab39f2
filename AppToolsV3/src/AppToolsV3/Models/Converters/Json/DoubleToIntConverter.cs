using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;

namespace AppToolsV3.Models.Converters.Json
{
    /// <summary>
    /// Read-only converter that accepts floats, integers or numeric strings for an int property.
    /// </summary>
    public class DoubleToIntConverter : JsonConverter<Int32>
    {
        public override bool CanWrite
        {
            get { return false; }
        }

        /// <summary>
        /// Convert a (possibly) decimal number to an integer
        /// </summary>
        public override int ReadJson(JsonReader reader, Type objectType, int existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A JSON null or non-scalar token will not yield a usable value here.
            var jValue = serializer.Deserialize<JValue>(reader);

            // Math.Round uses banker's rounding: 2.5 becomes 2, 3.5 becomes 4.
            if (jValue.Type == JTokenType.Float)
                return (int)Math.Round(jValue.Value<Double>());

            if (jValue.Type == JTokenType.Integer)
                return jValue.Value<int>();

            if (jValue.Type == JTokenType.String)
            {
                var stringValue = jValue.Value<string>();
                // Integer parsing is tried first so that text like "42" avoids the double path;
                // decimal text is read as JSON writes it, with a point, whatever the device culture.
                if (Int32.TryParse(stringValue, out int intValue))
                    return intValue;
                // Covers decimal text such as "7.6", which rounds to 8.
                if (Double.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out Double doubleValue))
                    return (int)Math.Round(doubleValue);
            }

            // Booleans, dates and non-numeric strings all end here.
            throw new FormatException($"{jValue.Value} ist keine Zahl");

        }

        public override void WriteJson(JsonWriter writer, int value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }


    }
}
