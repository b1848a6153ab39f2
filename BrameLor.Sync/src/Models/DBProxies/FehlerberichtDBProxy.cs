/*
 * Stores error reports in the local database and lets the sending code read and remove them. Each
 * new report gets a fresh Guid, the app version and a UTC timestamp, and it is saved before a send
 * is triggered.
 */
using AppToolsV3;
using AppToolsV3.LocalDB.LiteDB;
using LiteDB;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace BrameLor.Sync.Models.DBProxies
{
    public static class FehlerberichtDBProxy
    {
        public static void CreateFehlerbericht(string contact = null)
        {
            DBContext.Instance.Fehlerberichte().Insert(new wetter_Fehlerbericht
            {
                ID = Guid.NewGuid(),
                AppVersion = AppInfo.VersionString,
                Contact = contact,
                ErstelltAm = StaticValues.DateTimeUTCNow
            });
            // The call is not awaited, so CreateFehlerbericht returns without waiting for the
            // send.
            new FehlerberichtController().SendFehlerberichteAsync();
        }

        internal static List<wetter_Fehlerbericht> GetAllFehlerberichte()
        {
            return DBContext.Instance.Fehlerberichte().FindAll().ToList();
        }

        internal static bool DeleteFehlerbericht(wetter_Fehlerbericht fehlerbericht)
        {
            // Deletes by ID, which the mapper registers as the document id. Returns false when no
            // stored report has that ID.
            return DBContext.Instance.Fehlerberichte().Delete(fehlerbericht.ID);
        }
    }
}
