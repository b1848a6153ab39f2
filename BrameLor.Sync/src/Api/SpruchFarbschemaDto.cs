/*
 * Holds a colour scheme read from JSON and stored in LiteDB under its JSON id. HexColorConverter
 * turns the Logo and Color fields into Xamarin.Forms Color values.
 */
using BrameLor.Sync.Api.Converters;
using LiteDB;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BrameLor.Sync.Api
{
    public class SpruchFarbschemaDto
    {
        [JsonProperty("id")]
        [BsonId(false)]
        public int Id { get; set; }


        [JsonProperty("Logo")]
        [JsonConverter(typeof(HexColorConverter))]
        public Color LogoColor { get; set; }


        [JsonProperty("Color")]
        [JsonConverter(typeof(HexColorConverter))]
        public Color TextColor { get; set; }
    }
}
