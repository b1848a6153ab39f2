/*
 * Keeps the stored advertisement images in step with the advertisement records while the device is
 * online. LoadPictures gets the needed images from GetBildDefinitions and compares their keys with
 * the keys already in the WerbungBilder store. It deletes stored images listed in the delete set
 * and downloads those in the download set in parallel through DownloadHelper. A static flag and a
 * static event make a call that arrives during a running load wait for that load to end and then
 * return without loading again.
 */
using AppToolsV3.Api;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using DATEN;
using BrameLor.Sync.Api.Requests;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models;
using BrameLor.Sync.Models.Extensions;
using Newtonsoft.Json;
using ServiceStack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;

namespace BrameLor.Sync.Api.Controller;

public class WerbeanzeigenBilderController : BaseController
{
    private static readonly Logger _logger = new();

    /// <summary>
    /// Gibt an ob gerade Bilder heruntergeladen werden.
    /// </summary>
    public static bool IsLoadingPictures { get; private set; }

    private static event EventHandler FinishedLoadingPictures;

    public WerbeanzeigenBilderController() : base(MRService.Instance)
    {

    }

    public async Task LoadPictures()
    {
        // Offline callers return at once; they neither load nor wait for a running load.
        if(AppToolsV3.Services.ConnectionService.Instance.Connection != AppToolsV3.Services.ConnectionState.Online)
        {
            return;
        }

        //Bereits ein anderer Ladevorgang in Bearbeitung -> wartet bis der andere Ladevorgang beendet ist
        if (IsLoadingPictures)
        {
            _logger.Debug("Ladevorgang bereits gestartet. Warten ...");

            // The waiter subscribes a local handler that removes itself and completes the task, so
            // this call resumes when the running load raises FinishedLoadingPictures and then
            // returns without loading anything itself.
            var tcs = new TaskCompletionSource<object>();
            FinishedLoadingPictures +=FinishedLoaded;
            void FinishedLoaded(object sender, EventArgs e) 
            {
                FinishedLoadingPictures -= FinishedLoaded;
                tcs.SetResult(null);
            }
            await tcs.Task.ConfigureAwait(false);

            _logger.Debug("Ladevorgang beendet");

            return;
        }

        _logger.Debug("Ladevorgang gestartet");
        IsLoadingPictures = true;
        try
        {
            var definitions = GetBildDefinitions();

            //Lokal gespeicherte Bilder mit den aktuellen Bildern vergleichen
            var (download, keep, delete) = Enumerable.ToList(DBContext.Instance.WerbungBilder().GetAllKeys()).GetCUD(local => local, definitions, definition => definition.Key);

            //Lokale Bilder löschen, die nicht mehr benötigt werden.
            if (delete.Any())
            {
                delete.ForEach(x => DBContext.Instance.WerbungBilder().Delete(x));
                _logger.Debug($"{delete.Count()} lokale Bilder gelöscht");
            }

            // Returning here still runs the finally block, so waiting callers are released, but
            // the closing "geladen" log line is skipped.
            if (!download.Any())
            {
                //Alle Bilder sind auf dem neuesten Stand.
                return;
            }

            List<Task> requestTasks = [];
            foreach (var update in download)
            {
                // Each image downloads in its own task and logs its own failure, so one failing
                // image neither stops the others nor makes WhenAll throw. Example: ad ID A and
                // image ID 42 give the path /wetter_werbeanzeigen/A/bilder/42, stored under the
                // definition's Key.
                requestTasks.Add(Task.Run(async () =>
                {
                    try
                    {
                        await DownloadHelper.DownloadPicture($"/wetter_werbeanzeigen/{update.Werbeanzeige.ID}/bilder/{update.Id}", update.Key, DBContext.Instance.WerbungBilder(), DownloadQueue.DownloadPriority.Normal).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "Id Werbeanzeige", update.Werbeanzeige.ID, "Id Bild", update.Id);
                    }
                }));
            }

            await Task.WhenAll(requestTasks).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
        }
        finally
        {
            // This is cleared and signalled in finally, so waiting callers resume even when
            // listing, deleting or downloading threw.
            IsLoadingPictures = false;
            FinishedLoadingPictures?.Invoke(this, EventArgs.Empty);
        }

        _logger.Debug("Werbeanzeigenbilder geladen");
    }

    /// <summary>
    /// One image to hold locally: the ad it belongs to, the image ID used in the download path and
    /// the key it is stored under.
    /// </summary>
    class BildDefinition
    {
        public wetter_Werbeanzeigen Werbeanzeige { get; set; }
        public int Id { get; set; }
        public string Key { get; set; }
    }

    private static List<BildDefinition> GetBildDefinitions()
    {
        var result = new List<BildDefinition>();

        // Ads returned by WerbeanzeigenDBController.GetAll that have no ID_Bild are skipped.
        var serverWerbeanzeigen = WerbeanzeigenDBController.GetAll();
        foreach (var werbeanzeige in serverWerbeanzeigen)
        {
            if (werbeanzeige.ID_Bild == null)
            {
                continue;
            }

            // An ad with an overlay adds two definitions, one for the picture and one for the
            // overlay, each with its own key.
            if (werbeanzeige.ID_Overlay != null)
            {
                result.AddRange(new List<BildDefinition>
                {
                    new ()
                    { 
                        Werbeanzeige = werbeanzeige,
                        Id = werbeanzeige.ID_Bild.Value,
                        Key = werbeanzeige.GetBildImageKey()
                    },
                    new ()
                    {
                        Werbeanzeige = werbeanzeige,
                        Id = werbeanzeige.ID_Overlay.Value,
                        Key = werbeanzeige.GetOverlayImageKey()
                    }
                });
            }
        }

        return result;
    }
}
