/*
 * Synchronous wrappers over Xamarin.Essentials SecureStorage that block the caller until the async
 * set or get finishes.
 */
using Xamarin.Essentials;

namespace AppToolsV3.Helpers
{
    public static class SecureStorageHelper
    {
        public static void Set(string key, string value)
        {
            SecureStorage.SetAsync(key, value).GetAwaiter().GetResult();
        }

        public static string Get(string key)
        {
            return SecureStorage.GetAsync(key).GetAwaiter().GetResult();
        }
    }
}
