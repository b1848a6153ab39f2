/*
 * Holds a lazily resolved IAppService and a parameter object for opening another app or its store
 * page. Instance asks the Xamarin.Forms DependencyService on first read and keeps the result, and
 * the setter replaces it. OpenExternalOrStoreParams is either filled by hand or copied from the
 * three link fields of an MRAppref.
 */
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using DATEN;
using Json = Newtonsoft.Json;

using Device = Xamarin.Forms.Device;
using static AppToolsV3.Helpers.Extensions.ObjectExtensions;


namespace AppToolsV3.Services
{
    public static class AppService
    {
        static IAppService _instance;
        public static IAppService Instance
        {
            // If the lookup returns null, nothing is kept, so each later read asks the
            // DependencyService again.
            get => _instance ?? (_instance = DependencyService.Get<IAppService>());
            set => _instance = value;
        }

    }

    public class OpenExternalOrStoreParams
    {
        public string AppLink_Android { get; set; }

        ///uri string for iOS App
        public string AppLink_iOS { get; set; }

        ///uri string for App in AppStore
        public string AppStore_iOS { get; set; }

        // additional parameters passed on to the opened app
        public IDictionary<string, string> AdditionalParameters { get; set; }


        public OpenExternalOrStoreParams() { }

        /// <summary>
        /// AdditionalParameters stays null here; only the three link strings are copied.
        /// </summary>
        public OpenExternalOrStoreParams(MRAppref appref)
        {
            AppLink_Android = appref.AppLink_Android;
            AppLink_iOS = appref.AppLink_iOS;
            AppStore_iOS = appref.AppStore_iOS;
        }
    }

}
