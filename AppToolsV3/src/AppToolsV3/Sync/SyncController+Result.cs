/*
 * Outcomes of a sync run, returned by SyncAsync and its login and MR steps.
 */
namespace AppToolsV3.Sync
{
    public abstract partial class SyncController
    {
        public enum SyncResult
        {
            Successful,
            UnexspectedError,
            MRNotParticipating,
            Offline,
            AlreadySyncing,
            TokenInvalid
        }
    }
}
