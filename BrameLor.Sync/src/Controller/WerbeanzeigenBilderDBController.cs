/*
 * Stores two images per ad in the WerbungBilder storage, under keys from GetBildImageKey and
 * GetOverlayImageKey. AllImagesDownloaded is true only when both keys exist. The read methods open
 * a stream on one key, and DeleteBilder removes both.
 */
using AppToolsV3.LocalDB.LiteDB;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using System.IO;

namespace BrameLor.Sync.Controller
{
    public static class WerbeanzeigenBilderDBController
    {
        #region Methods

        public static bool AllImagesDownloaded(this wetter_Werbeanzeigen werbeanzeige)
        {
            // If either key is absent the result is false.
            if (!DBContext.Instance.WerbungBilder().Exists(werbeanzeige.GetBildImageKey()))
                return false;

            if (!DBContext.Instance.WerbungBilder().Exists(werbeanzeige.GetOverlayImageKey()))
                return false;

            return true;
        }

        public static Stream ReadBild(this wetter_Werbeanzeigen werbeanzeige) => DBContext.Instance.WerbungBilder().OpenRead(werbeanzeige.GetBildImageKey());

        public static Stream ReadOverlay(this wetter_Werbeanzeigen werbeanzeige) => DBContext.Instance.WerbungBilder().OpenRead(werbeanzeige.GetOverlayImageKey());

        internal static void DeleteBilder(this wetter_Werbeanzeigen werbeanzeige)
        {
            DBContext.Instance.WerbungBilder().Delete(werbeanzeige.GetBildImageKey());
            // The return values of both deletes are ignored.
            DBContext.Instance.WerbungBilder().Delete(werbeanzeige.GetOverlayImageKey());
        }

        #endregion Methods
    }
}
