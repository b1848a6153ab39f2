/*
 * Fetches the external app links for the locally stored service record number, keeps those with a
 * description in the local database, and mirrors their icons into a local icon store.
 * LoadExternalApps writes the definitions that LoadAppIconsAsync later reads. LoadAppIconsAsync
 * downloads icons only for keys not yet stored and deletes stored icons whose key no longer
 * matches any definition. It sends an event only when every download succeeded. Errors are logged
 * and reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Api;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using AppToolsV3.Models;
using AppToolsV3.Services;
using DATEN;

namespace AppToolsV3.Modules.ExternalApps
{
    public class ExternalAppController : BaseController
    {
        private static readonly Logger _logger = new Logger();
        const char WhitespaceChar = ' ';

        public ExternalAppController() : base(MRService.Instance)
        {
        }

        /// <summary>
        /// Returns false without any request when the connection service is not online.
        /// </summary>
        public async Task<bool> LoadExternalApps()
        {
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
            {
                return false;
            }

            try
            {
                var response = DBContext.Instance.MRServiceInfo().Item;
                // int.Parse throws on a non-numeric record number; the catch below turns that into
                // false.
                var externApps = await GetDataAsync<List<MRAppref>>(new GetAppLinksForMR { MRNR = int.Parse(response.MRNR) }).ConfigureAwait(false);
                if (externApps == null)
                {
                    return false;
                }
                // Entries with a null, empty or whitespace description are dropped before storing,
                // because GetKey builds each icon key from that text.
                DBContext.Instance.ExternalApps().Replace(externApps.Where(x => !string.IsNullOrWhiteSpace(x.Beschreibung)));

                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Syncs the icon store with the stored definitions: missing icons are fetched
        /// concurrently, orphaned ones are deleted, and the result is true only if every fetch
        /// succeeded.
        /// </summary>
        public async Task<bool> LoadAppIconsAsync()
        {
            try
            {
                var response = DBContext.Instance.MRServiceInfo().Item;
                var mrnr = int.Parse(response.MRNR);

                // Snapshot taken before any download starts, so the deletion loop below only looks
                // at icons that existed beforehand.
                var allKeys = DBContext.Instance.AppIconStorage().GetAllKeys();
                // The keys still in use; every stored key missing from it is deleted below.
                var keysInUse = new HashSet<string>();

                // Per definition, lists the pictures on the server and downloads the one with the
                // highest ID. An empty list counts as success with nothing stored, and a null
                // stream counts as failure. Exceptions are caught here, so one failing icon does
                // not abort the others.
                async Task<bool> LoadIconAsync(MRAppref definition)
                {
                    try
                    {
                        var list = await GetDataAsync<List<AzureStorageDbClientData>>(new Prd_AppLinks_BilderAllRequest { MRNR = mrnr, IDApplink = definition.ID_Applink }).ConfigureAwait(false);
                        if (list.Count == 0)
                        {
                            return true;
                        }

                        // Example: pictures with IDs 3, 7 and 5 lead to a request for picture 7.
                        var iD = list.Max(x => x.ID);
                        var stream = await GetDataAsync<Stream>(new Prd_AppLinks_BilderIdRequest { MRNR = mrnr, IDApplink = definition.ID_Applink, ID = iD }).ConfigureAwait(false);
                        if (stream == null)
                        {
                            return false;
                        }
                        ExternalAppLocalDBController.StorePicture(definition, stream);
                        return true;
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e);
                        return false;
                    }
                }

                // Each call to LoadIconAsync starts its work right away, so downloads run while
                // the deletion loop proceeds.
                List<Task<bool>> tasks = new List<Task<bool>>();
                foreach (var definition in DBContext.Instance.ExternalApps().FindAll().ToList())
                {
                    var key = GetKey(definition);
                    keysInUse.Add(key);

                    // An icon already stored under this key is not downloaded again, even if the
                    // server has a newer picture.
                    if (!allKeys.Contains(key))
                    {
                        tasks.Add(LoadIconAsync(definition));
                    }
                }

                // Example: stored keys App_A and Old_App with only App_A among the definitions
                // delete Old_App.
                foreach (var key in allKeys)
                {
                    if (!keysInUse.Contains(key))
                    {
                        DBContext.Instance.AppIconStorage().Delete(key);
                    }
                }


                // Only true if every task returned true; with no tasks, All over the empty array
                // is true, so the event is still sent.
                var result = (await Task.WhenAll(tasks).ConfigureAwait(false)).All(x => x);
                _logger.Debug("LoadAppIconsAsync " + (result ? "erfolgreich" : "mit Fehlern") + " abgeschlossen");

                if (result)
                {
                    Models.MessagingEvents.AppIconsLoadedEvent.Send(new object());
                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Example: "My App" becomes "My_App"; descriptions "A B" and "A_B" therefore share one
        /// key.
        /// </summary>
        public static string GetKey(MRAppref definition) => definition.Beschreibung.Replace(WhitespaceChar, '_');
    }
}
