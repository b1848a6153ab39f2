/*
 * Exposes an ISafeAreaService resolved once, when the class is initialized; a null result stays
 * until Instance is assigned.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using DATEN;
using Json = Newtonsoft.Json;

using Device = Xamarin.Forms.Device;
using static AppToolsV3.Helpers.Extensions.ObjectExtensions;


namespace AppToolsV3.Services
{
    public static class SafeAreaService
    {
        public static ISafeAreaService Instance { get; set; } 
            = DependencyService.Get<ISafeAreaService>();
    }
}
