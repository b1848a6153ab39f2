/*
 * Exposes an IDeviceService that the Xamarin.Forms DependencyService resolves on first read and
 * that is then cached; assigning Instance replaces the cached service.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using DATEN;
using Json = Newtonsoft.Json;

using Device = Xamarin.Forms.Device;
using static AppToolsV3.Helpers.Extensions.ObjectExtensions;


namespace AppToolsV3.Services
{
    public static class DeviceService
    {
        static IDeviceService _instance;
        public static IDeviceService Instance
        {
            get => _instance ?? (_instance = DependencyService.Get<IDeviceService>());
            set => _instance = value;
        }
    }
}
