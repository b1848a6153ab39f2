// Stand-in for Xamarin.Essentials (the device): SecureStorage, the phone's key store, kept
// here in securestorage.json in the app's data folder (plain text: this machine is the device).
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly FileStore _store = new FileStore("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(_store.Get(key));

        /// <summary>A null value removes the key.</summary>
        public static Task SetAsync(string key, string value)
        {
            _store.Set(key, value);
            return Task.CompletedTask;
        }
    }
}
