/*
 * Opens other apps on Android. It asks the package manager for a launch intent, adds the given
 * string pairs as extras, and starts that intent on the main activity. Otherwise it opens a view
 * intent on the Play Store details page for the package. OpenExternalOrStore chains the two steps
 * and tries the launch first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using AppToolsV3.Services;

namespace AppToolsV3.Droid.Services
{
    public class AppService : IAppService
    {
        public Task<bool> OpenExternalApp(string packageName, IDictionary<string, string> parameters = null)
        {
            var activity = DroidStaticValues.MainActivity;
            var intent = activity.PackageManager.GetLaunchIntentForPackage(packageName);
            // Without a launch intent, as for a package that is not installed, this returns false
            // and starts nothing.
            if (intent == null)
                return Task.FromResult(false);

            if (parameters != null)
                foreach (var parameter in parameters)
                    intent.PutExtra(parameter.Key, parameter.Value);
            activity.StartActivity(intent);
            return Task.FromResult(true);
        }

        /// <summary>
        /// On Android the store id is the app's package name.
        /// </summary>
        public bool OpenAppStore(string storeId)
        {
            DroidStaticValues.MainActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetAppstoreLink(storeId))));
            return true;
        }

        /// <summary>
        /// Without an id, the store page shown is the one for StaticValues.SKU.
        /// </summary>
        public bool OpenAppStore() => OpenAppStore(StaticValues.SKU);

        public string GetAppstoreLink() => GetAppstoreLink(StaticValues.SKU);

        public string GetAppstoreLink(string storeId) => "https://play.google.com/store/apps/details?id=" + storeId;

        public async Task<OpenExternalOrStoreResult> OpenExternalOrStore(OpenExternalOrStoreParams parameters)
        {
            // The Android link serves as the package name both for the launch and for the store
            // page.
            if (await OpenExternalApp(parameters.AppLink_Android, parameters.AdditionalParameters))
                return OpenExternalOrStoreResult.External;
            if (OpenAppStore(parameters.AppLink_Android))
                return OpenExternalOrStoreResult.Store;
            return OpenExternalOrStoreResult.None;
        }
    }
}
