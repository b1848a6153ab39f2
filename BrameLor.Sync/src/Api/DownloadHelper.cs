/*
 * Sends downloads through one shared DownloadQueue, and the number of downloads it runs at once
 * follows the current connection type. DownloadPicture checks its arguments and returns early when
 * the picture is already stored or the device is offline. Otherwise it queues
 * DownloadPictureInternal, using the download path as the key. Download queues any work the caller
 * supplies in the same way. The internal routine streams the file through the picture service's
 * HTTP client into the LocalFileStore, tries at most twice, and gives up at once on a 404 or 403.
 */
using AppToolsV3.Api;
using AppToolsV3.Data.Files;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Models;
using AppToolsV3.Services;
using DATEN;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;


namespace BrameLor.Sync.Api
{
    public static class DownloadHelper
    {
        static readonly Logger _logger = new Logger();

        /// <summary>
        /// A single queue, set to zero retries, is shared by DownloadPicture and Download; picture
        /// attempts are counted instead by DownloadPictureInternal's own loop.
        /// </summary>
        static readonly DownloadQueue _downloadQueue = new DownloadQueue { MaxRetries = 0 };

        /// <summary>
        /// Runs once, when the class is first used; MaxActiveDownloads keeps the queue's own
        /// default until the first connectivity change event arrives.
        /// </summary>
        static DownloadHelper()
        {
            _logger.Debug("ConnectionProfiles: " + string.Join(", ", Connectivity.ConnectionProfiles));

            MessagingEvents.ConnectivityChanged.Subscribe(new object(), args =>
            {
                _logger.Debug("ConnectionProfiles: " + string.Join(", ", Connectivity.ConnectionProfiles));
                // WiFi or Ethernet allows three downloads at once; any other set of profiles, such
                // as cellular only, allows one.
                if (args.ConnectionProfiles.Contains(ConnectionProfile.WiFi) || args.ConnectionProfiles.Contains(ConnectionProfile.Ethernet))
                    _downloadQueue.MaxActiveDownloads = 3;
                else
                    _downloadQueue.MaxActiveDownloads = 1;
            });
        }

        public static async Task<bool> DownloadPicture(string downloadPath, string pictureId, LocalFileStore pictureStore, DownloadQueue.DownloadPriority priority = DownloadQueue.DownloadPriority.Normal)
        {
            if (string.IsNullOrWhiteSpace(downloadPath))
                throw new ArgumentException(nameof(downloadPath) + " darf nicht NULL oder leer sein.", nameof(downloadPath));

            if (string.IsNullOrWhiteSpace(pictureId))
                throw new ArgumentException(nameof(pictureId) + " darf nicht NULL oder leer sein.", nameof(pictureId));

            // A picture that is already in the store counts as success and needs no network
            // access.
            if (pictureStore.Exists(pictureId))
                return true;

            // When offline the method returns false at once and queues nothing.
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
                return false;

            // The download path serves as the queue key, and the awaited value is whatever
            // DownloadPictureInternal returns.
            return await _downloadQueue.EnqueueAndAwaitAsync(priority, downloadPath, () => DownloadPictureInternal(downloadPath, pictureId, pictureStore)).ConfigureAwait(false);
        }

        public static Task<bool> Download(string key, Func<Task<bool>> startDownload, DownloadQueue.DownloadPriority priority = DownloadQueue.DownloadPriority.Normal)
        {
            return _downloadQueue.EnqueueAndAwaitAsync(priority, key, startDownload);
        }

        private static async Task<bool> DownloadPictureInternal(string downloadPath, string pictureId, LocalFileStore pictureStore)
        {
            int retry = 0;

            // There are two attempts in all. Because retry is incremented in finally, each thrown
            // exception uses up an attempt, and so does each continue after a null stream or a
            // failed save.
            while (retry < 2)
            {
                try
                {
                    var start = DateTime.Now;

                    var stream = await MRBilderService.Instance.GetHttpClient().Client.GetStreamAsync(downloadPath).ConfigureAwait(false);

                    if (stream == null)
                        continue;

                    var fileInfo = pictureStore.Upload(pictureId, stream);

                    if (fileInfo == null)
                    {
                        _logger.Error("Stream konnte nicht gespeichert werden", null, new[] { "Picture Store", pictureStore.StoreId, "Picture Id", pictureId });
                        continue;
                    }

                    // The size is logged in megabytes at one decimal place, so 2,500,000 bytes is
                    // logged as 2.5 MB.
                    _logger.Debug($"Das Bild '{pictureStore.StoreId}/{pictureId}' wurde erfolgreich heruntergeladen ({fileInfo.Length / 1E+6:0.0} MB in {(DateTime.Now - start).TotalMilliseconds:0} ms)");
                    return true;
                }
                catch (HttpRequestException ex)
                {
                    // The HTTP status is read from the prefix of the exception message; a 404 or a
                    // 403 ends the loop with false and gets no second attempt.
                    if (ex.Message?.StartsWith("Response status code does not indicate success: 404") == true)
                    {
                        _logger.Warn("Datei nicht vorhanden", null, new[] { "path", downloadPath });
                        return false;
                    }
                    else if (ex.Message?.StartsWith("Response status code does not indicate success: 403") == true)
                        return false;
                    else
                        _logger.Error("Download fehlgeschlagen", ex, new object[] { "path", downloadPath, "Retry Nr", retry });
                }
                catch (Exception ex)
                {
                    _logger.Error("Download fehlgeschlagen", ex, new object[] { "path", downloadPath, "Retry Nr", retry });
                }
                finally
                {
                    retry++;
                }
            }

            return false;
        }
    }
}
