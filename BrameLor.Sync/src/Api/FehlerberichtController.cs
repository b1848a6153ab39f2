/*
 * Uploads the error reports stored on the device to the server and deletes each report the server
 * accepted. It does nothing while offline. An instance flag makes the method return at once if it
 * is called while an earlier run on the same instance has not finished.
 */
using AppToolsV3.Api;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using DATEN;
using BrameLor.Sync.Models.DBProxies;
using System;
using System.Threading.Tasks;

namespace BrameLor.Sync.Api
{
    public class FehlerberichtController : BaseController
    {
        static readonly Logger _logger = new Logger();

        /// <summary>
        /// This flag is true for the length of a run and is cleared in finally, so an exception
        /// thrown during the upload does not leave it set.
        /// </summary>
        bool _isSendFehlerberichteActive;
        public FehlerberichtController() : base(MRService.Instance)
        {
        }

        public async Task SendFehlerberichteAsync()
        {
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
                return;

            if (_isSendFehlerberichteActive)
                return;

            _isSendFehlerberichteActive = true;

            try
            {
                // Task.Run keeps the blocking Parallel.ForEach off the caller's thread, and at
                // most three reports are posted at the same time.
                await Task.Run(() =>
                {
                    // Each post is waited for inside the body, so the loop and the finally only finish
                    // after all uploads complete, and exceptions from a post reach the catch below.
                    Parallel.ForEach(FehlerberichtDBProxy.GetAllFehlerberichte(), new ParallelOptions { MaxDegreeOfParallelism = 3 }, fehlerbericht =>
                    {
                        var insert = new wetter_FehlerberichtInsert
                        {
                            ID = fehlerbericht.ID,
                            AppVersion = fehlerbericht.AppVersion,
                            Contact = fehlerbericht.Contact,
                            ErstelltAm = fehlerbericht.ErstelltAm
                        };

                        var result = PostDataAsync<wetter_Fehlerbericht>(insert).GetAwaiter().GetResult();

                        // A null response keeps the report in the local database, so a later run
                        // sends it again.
                        if (result == null)
                            return;

                        FehlerberichtDBProxy.DeleteFehlerbericht(fehlerbericht);
                    });
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            finally
            {
                _isSendFehlerberichteActive = false;
            }
        }
    }
}
