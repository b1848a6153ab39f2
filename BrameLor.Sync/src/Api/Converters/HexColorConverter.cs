/*
 * Converts between JSON hex color strings and Xamarin.Forms Color values for Newtonsoft.Json.
 * Reading yields null for a null token, an unparsable string or the default color. Writing emits
 * the color's hex text.
 */
using AppToolsV3.Logging;
using System;
using Xamarin.Forms;

namespace BrameLor.Sync.Api.Converters;

public class HexColorConverter : Newtonsoft.Json.JsonConverter
{
    private static readonly Logger _logger = new();

    public override bool CanConvert(Type objectType)
    {
        if (objectType == typeof(string))
            return true;

        return false;
    }

    public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer)
    {
        if (reader.Value is null)
            return null;

        // Non-string tokens, such as numbers, throw instead of yielding null.
        if (reader.Value is not string str)
            throw new ArgumentException("Wert ist kein String: " + reader.Value?.ToString(), nameof(reader));

        try
        {
            var color = Color.FromHex(str);
            // A parse result equal to the default Color is treated as no value.
            if (color == default)
                return null;

            return color;
        }
        catch (Exception ex)
        {
            // A string Color.FromHex rejects is logged and read as null, so deserialization goes
            // on.
            _logger.Error(str + " ist kein gültiger Hex Wert", ex);
            return null;
        }

    }  

    public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer)
    {
        if (value is null)
            return;

        Color color;
        if (value is Color c)
            color = c;
        else
            throw new ArgumentException("Wert ist keine Farbe", nameof(value));

        writer.WriteValue(color.ToHex());
    }
}
