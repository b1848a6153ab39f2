/*
 * Asks the server for the latest version of this product, sending the SKU, runtime platform and
 * app version as route parts. It returns null when offline or when no response arrives. A missing
 * LatestVersion is filled with the running app version, so the response then names that version as
 * the latest.
 */
using System.Threading.Tasks;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using DATEN;
using ServiceStack;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AppToolsV3.Modules.VersionCheck
{
    public class VersionController : IVersionController
    {
        private static readonly Logger _logger = new Logger();

        private readonly BaseService _service;

        public VersionController(BaseService service)
        {
            this._service = service;
        }

        public async Task<ProduktVersionResponse> LoadVersionInfo()
        {
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
            {
                return null;
            }

            var request = new GetLatestVersionRequest
            {
                AppVersion = AppInfo.VersionString,
                SKU = StaticValues.SKU
            };

            var versionInfo = await _service.Get<ProduktVersionResponse>(request).ConfigureAwait(false);
            if (versionInfo == null)
            {
                return null;
            }

            if (versionInfo.LatestVersion == null)
            {
                versionInfo.LatestVersion = request.AppVersion;
            }

            return versionInfo;
        }

        /// <summary>
        /// The route fills its placeholders from the properties of the same name, for example SKU
        /// X, Android and 3.1 give /produkte/X/version/Android/3.1.
        /// </summary>
        [Route("/produkte/{SKU}/version/{Platform}/{AppVersion}", "GET",
            Summary = @"GetLatestVersion",
            Notes = @"Returns the current version of a specified product and if necessary the update required flag")]
        private class GetLatestVersionRequest : IReturn<ProduktVersionResponse>
        {
            public string SKU { get; set; }
            public string AppVersion { get; set; }
            /// <summary>
            /// Defaults to the platform the app runs on, so callers only set SKU and AppVersion.
            /// </summary>
            public string Platform { get; set; } = Device.RuntimePlatform;
        }
    }
}
