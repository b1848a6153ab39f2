/*
 * Declares platform operations to open another app by package name with optional parameters, to
 * open or link to an app store page, or to try either.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AppToolsV3.Services
{
    public interface IAppService
    {
        Task<bool> OpenExternalApp(string packageName, IDictionary<string, string> parameters = null);

        bool OpenAppStore(string storeId);
        bool OpenAppStore();
        string GetAppstoreLink();
        string GetAppstoreLink(string storeId);

        Task<OpenExternalOrStoreResult> OpenExternalOrStore(OpenExternalOrStoreParams parameters);

    }
}
