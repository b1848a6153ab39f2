/*
 * Two-state result: no update required, or update required.
 */
using DATEN;

namespace AppToolsV3.Modules.VersionCheck
{

    public enum UpdateStatusEnum
    {
        NotRequired,
        UpdateRequired
    }
}
