/*
 * Exposes an ITextService resolved from the DependencyService when the class is initialized; it
 * can be replaced through the setter.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using DATEN;
using Json = Newtonsoft.Json;

using Device = Xamarin.Forms.Device;
using static AppToolsV3.Helpers.Extensions.ObjectExtensions;


namespace AppToolsV3.Services
{
    public static class TextService
    {
        public static ITextService Instance { get; set; } 
            = DependencyService.Get<ITextService>();

    }
}
