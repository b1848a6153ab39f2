/*
 * Synchronises ads and their schedules from the server into the local database and sends the
 * locally counted ad clicks back. Ads are compared with the local collection by ID. New ads are
 * inserted and existing ones updated. Ads no longer on the server are deleted together with their
 * pictures and their info record.
 */
using AppToolsV3.Api;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.LocalDB.LiteDB;
using DATEN;
using LiteDB;
using BrameLor.Sync.Api.Requests;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace BrameLor.Sync.Api
{
    public class WerbeanzeigenController : BaseController
    {
        static readonly Logger _logger = new Logger();

        public WerbeanzeigenController() : base(MRService.Instance)
        {
        }

        public async Task<bool> LoadWerbeanzeigenAsync()
        {
            var werbungList = await GetDataAsync<List<wetter_Werbeanzeigen>>(new wetter_WerbeanzeigenAllRequest());

            // A null response returns false and leaves the local ads unchanged.
            if (werbungList == null)
                return false;

            var (notContained, contained, missing) = DBContext.Instance.WetterWerbeanzeigen().FindAll().ToList().GetCUD(werbungList, x => x.ID);

            DBContext.Instance.WetterWerbeanzeigen().Insert(notContained);

            DBContext.Instance.WetterWerbeanzeigen().Update(contained);

            // Pictures and info records are deleted before the ad itself is removed from the
            // collection.
            missing.ForEach(anzeige =>
            {
                WerbeanzeigenBilderDBController.DeleteBilder(anzeige);

                WerbungInfoDBController.DeleteFor(anzeige);

                DBContext.Instance.WetterWerbeanzeigen().Delete(anzeige.ID);

                _logger.Debug($"Anzeige '{anzeige.ID}', Info und Bilder lokal gelöscht");
            });

            return true;
        }

        public Task<bool> LoadZeitplanungenAsync()
        {
            return LoadListAsync(DBContext.Instance.WetterZeitplanung(), new wetter_ZeitplanungAllRequest());
        }

        public async Task<bool> PushClicks()
        {
            var tasks = new List<Task<bool>>();

            // One PUT runs in parallel for each info record that has pending clicks.
            foreach (var info in WerbungInfoDBController.GetWerbungInfosWithClicks())
            {
                tasks.Add(Task.Run(async () =>
                {
                    var result = await PutDataAsync<bool>(new IncrementTotalWerbungKlicks
                    {
                        ID_Anzeige = info.IdWerbeanzeige,
                        TotalClicks = info.CountClicks
                    }).ConfigureAwait(false);

                    if (result)
                    {
                        // The record is read again and only the count that was sent is subtracted,
                        // so clicks added while the request was running stay for the next push; if
                        // 5 clicks were sent and 7 are now stored, 2 remain.
                        var info2 = WerbungInfoDBController.GetById(info.Id);

                        if(info2 != null)
                        {
                            info2.CountClicks -= info.CountClicks;
                            WerbungInfoDBController.Update(info2);
                        }
                    }

                    return result;
                }));
            }

            // Returns true only if every push succeeded, and also returns true when there were no
            // records to push.
            return (await Task.WhenAll(tasks).ConfigureAwait(false)).All(x => x);
        }
    }
}
