/*
 * Declares an asynchronous load of product version information.
 */
using System.Threading.Tasks;

namespace AppToolsV3.Modules.VersionCheck
{
    public interface IVersionController
    {
        Task<ProduktVersionResponse> LoadVersionInfo();
    }
}
