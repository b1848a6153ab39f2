using System;
using LiteDB;
using Newtonsoft.Json;

namespace BrameLor.Sync.Api
{
    /// <summary>
    /// Daily saying, stored in LiteDB under the id from the server.
    /// </summary>
    public class SpruchDefinitionDto
    {
        /// <summary>
        /// BsonId(false) keeps the server id instead of letting LiteDB assign one.
        /// </summary>
        [JsonProperty("ID")]
        [BsonId(false)]
        public int Id { get; set; }


        [JsonProperty("Datum")] public DateTime Datum { get; set; }


        [JsonProperty("Spruch")] public string Spruch { get; set; }


        [JsonProperty("Bild")] public string Bild { get; set; }


        /// <summary>
        /// Id of a SpruchFarbschemaDto record.
        /// </summary>
        [JsonProperty("Farbschema")] public int IdFarbschema { get; set; }
    }
}
