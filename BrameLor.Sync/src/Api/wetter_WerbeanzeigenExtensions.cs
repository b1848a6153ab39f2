/*
 * Builds image keys for an ad's overlay and picture by joining the ad ID and image ID with an
 * underscore, e.g. "5_9".
 */
namespace BrameLor.Sync.Api
{
    public static class wetter_WerbeanzeigenExtensions
    {
        public static string GetOverlayImageKey(this wetter_Werbeanzeigen werbeanzeige)
        {
            return $"{werbeanzeige.ID}_{werbeanzeige.ID_Overlay}";
        }

        public static string GetBildImageKey(this wetter_Werbeanzeigen werbeanzeige)
        {
            return $"{werbeanzeige.ID}_{werbeanzeige.ID_Bild}";
        }
    }
}
