/*
 * Loads the data needed at first login and turns the outcome into a SyncResult. It starts the
 * BetriebController load without awaiting it, then awaits the Seltefen load and then the MR
 * availability check, and awaits the Betrieb task last. LoadMRData is also called from SyncAsync's
 * parallel task batch, and its MRNotParticipating result ends a sync early.
 */
using System.Threading.Tasks;
using AppToolsV3.Logging;
using AppToolsV3.Api;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.LocalDB.LiteDB;
using static AppToolsV3.Api.SeltefenProdukteController;

namespace AppToolsV3.Sync
{
    public abstract partial class SyncController
    {
        #region Login-Funktionen

        private async Task<SyncResult> LoadFirstLoginData()
        {
            // Started here but awaited last, so it runs alongside the Seltefen and MR steps, and
            // its failure is reported only after both of them have succeeded.
            var betriebTask = new BetriebController().LoadBetriebAsync();

            // MR und Betrieb kann immer so laufen ohne Abfragen, weil die Zustimmung zu jeder Synchronisation da ist!

            var mrSyncResult = await new SeltefenController().LoadSeltefenData().ConfigureAwait(false);
            if (!mrSyncResult)
            {
                return SyncResult.UnexspectedError;
            }

            // Any result other than Successful is passed through unchanged, for example Offline or
            // MRNotParticipating.
            var mrControllerResult = await LoadMRData().ConfigureAwait(false);
            if (mrControllerResult != SyncResult.Successful)
            {
                return mrControllerResult;
            }

            if (!await betriebTask.ConfigureAwait(false))
            {
                return SyncResult.UnexspectedError;
            }

            return SyncResult.Successful;
        }

        private async Task<SyncResult> LoadMRData()
        {
            var isMrResult = await new SeltefenProdukteController().IsAppAvailableForMR().ConfigureAwait(false);
            // Any value not handled below falls through to Successful.
            switch (isMrResult)
            {
                case IsAppAvailableForMRResult.NotAvailable:
                    // Logs the session username and the MRNR from the local DBContext with the
                    // attempt.
                    _logger.Info("Loginversuch: MR nimmt nicht teil", null, "Benutzername", SessionHelper.Username, "MRNR", DBContext.Instance.MRServiceInfo().Item.MRNR);
                    return SyncResult.MRNotParticipating;
                    
                case IsAppAvailableForMRResult.Error:
                    return SyncResult.UnexspectedError;
                   
                case IsAppAvailableForMRResult.Offline:
                    return SyncResult.Offline;
                    
            }

            return SyncResult.Successful;
        }
        #endregion
    }
}
