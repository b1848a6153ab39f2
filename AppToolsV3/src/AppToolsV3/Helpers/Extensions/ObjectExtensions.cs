/*
 * Deep-copies an object by round-tripping it through Json.NET, so only members Json.NET serializes
 * are copied; a null source gives default.
 */
using Newtonsoft.Json;


namespace AppToolsV3.Helpers.Extensions
{
    public static class ObjectExtensions
    {
        public static T DeepClone<T>(this T source)
        {
            if (source == null)
                return default;
            // Replace makes deserialization build fresh collections instead of adding to ones the
            // constructor created.
            JsonSerializerSettings deserializeSettings = new JsonSerializerSettings
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source), deserializeSettings);
        }
    }
}
