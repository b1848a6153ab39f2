/*
 * Extension method that fetches, from the local schedule collection, the entry whose
 * Id_Werbeanzeige equals the given ad's ID.
 */
using AppToolsV3.LocalDB.LiteDB;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;

namespace BrameLor.Sync.Controller
{
    public static class ZeitplanungDBController
    {
        public static wetter_Zeitplanung GetZeitplanung(this wetter_Werbeanzeigen werbeanzeige)
        {
            return DBContext.Instance.WetterZeitplanung()
                                     .FindOne(x => x.Id_Werbeanzeige == werbeanzeige.ID);
        }
    }
}
