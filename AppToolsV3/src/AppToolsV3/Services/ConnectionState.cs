/*
 * Connectivity states; the shown controllers treat anything except Online as not connected.
 */
namespace AppToolsV3.Services
{
    public enum ConnectionState
    {
        Offline,
        Online,
        ForcedOffline
    }
}
