using AppToolsV3.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrameLor.Sync.Api;


/// <summary>
/// A download queue that prioritizes downloads. Multiple downloads at the same time can be limited.
/// There is no guarantee that the first download added is also the first to finish.
/// </summary>
public class DownloadQueue
{
    private static readonly Logger _logger = new();

    /// <summary>
    /// Priority of the download.
    /// </summary>
    public enum DownloadPriority
    {
        /// <summary>
        /// Low priority. Not often used.
        /// </summary>
        Low = 0,

        /// <summary>
        /// Normal priority. Normally the priority that should be used.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Higher than normal priority. Not often used.
        /// </summary>
        HigherThanNormal = 2,

        /// <summary>
        /// High priority. Use sparingly. Should only be used when absolutely needed.
        /// </summary>
        High = 3
    }

    /// <summary>
    /// Holds one download and all callbacks waiting for it under the same key.
    /// </summary>
    private class DownloadDefinition
    {
        public List<Action<bool>> OnDownloadFinished { get; } = [];

        public string Key { get; set; }
        public Func<Task<bool>> StartDownload { get; set; }
    }

    /// <summary>
    /// Gets invoked when a download has finished, regardless of the result.
    /// </summary>
    public event EventHandler<(string, bool)> DownloadFinished;

    private readonly Dictionary<string, DownloadDefinition> _downloads = [];
    private readonly object _downloadsLock = new();

    /// <summary>
    /// Gets if any download is currently active.
    /// </summary>
    public bool IsDownloadActive => ActiveDownloads > 0;

    private int _maxActiveDownloads = 3;
    private int _maxRetries = 1;
    private readonly List<Queue<DownloadDefinition>> _orderedQueues;

    private int ActiveDownloads { get; set; }

    /// <summary>
    /// Returns the maximum amount of downloads that may be active at the same time.
    /// </summary>
    public int MaxActiveDownloads
    {
        get => _maxActiveDownloads;
        set
        {
            // Zero would block every download, so only positive values are accepted.
            if (value <= 0)
                throw new ArgumentException("Wert muss > 0 sein.");

            // Logs the value before the new one is assigned.
            _logger.Debug($"{nameof(MaxActiveDownloads)} auf {MaxActiveDownloads} geändert.");
            _maxActiveDownloads = value;
        }
    }

    /// <summary>
    /// Returns the maximum amount of times a download is retried if it fails.
    /// </summary>
    public int MaxRetries
    {
        get => _maxRetries;
        set
        {
            // Zero means a single attempt with no retry.
            if (value < 0)
                throw new ArgumentException("Wert muss >= 0 sein.");

            _logger.Debug($"{nameof(MaxRetries)} auf {MaxRetries} geändert.");
            _maxRetries = value;
        }
    }

    /// <summary>
    /// Initializes the download queue.
    /// </summary>
    public DownloadQueue()
    {
        // One queue per priority, ordered from highest to lowest value, so index 0 holds High and
        // the last index holds Low.
        _orderedQueues = Enum.GetValues(typeof(DownloadPriority)).Cast<DownloadPriority>().OrderByDescending(x => (int)x).Select(priority => (priority, new Queue<DownloadDefinition>())).Select(x => x.Item2).ToList();
    }

    /// <summary>
    /// The returned task completes with the download's result. A duplicate key shares the running
    /// download instead of starting another.
    /// </summary>
    public Task<bool> EnqueueAndAwaitAsync(DownloadPriority priority, string key, Func<Task<bool>> startDownload)
    {
        var tcs = new TaskCompletionSource<bool>();

        Enqueue(priority, key, startDownload, successful => tcs.SetResult(successful));

        return tcs.Task;
    }

    /// <summary>
    /// Enqueues a download.
    /// </summary>
    /// <param name="priority">The priority of the download.</param>
    /// <param name="key">The key of the download</param>
    /// <param name="startDownload">The asynchronous method that is invoked when the download starts.</param>
    /// <param name="onDownloadFinished">The action that is invoked after the download has finished.</param>
    public void Enqueue(DownloadPriority priority, string key, Func<Task<bool>> startDownload, Action<bool> onDownloadFinished)
    {
        lock (_downloadsLock)
        {
            // A second request for a key already queued or running only adds its callback, so the
            // download runs once and every caller gets the same result.
            if (_downloads.TryGetValue(key, out var download))
            {
                download.OnDownloadFinished.Add(onDownloadFinished);
                return;
            }

            download = new()
            {
                Key = key,
                StartDownload = startDownload
            };

            download.OnDownloadFinished.Add(onDownloadFinished);
            _downloads.Add(key, download);
            // Maps a priority to its queue: with four queues, High (3) goes to index 0 and Low (0)
            // goes to index 3.
            _orderedQueues[_orderedQueues.Count - ((int)priority) - 1].Enqueue(download);
        }

        StartDownload();
    }

    private void StartDownload()
    {
        DownloadDefinition download = null;
        lock (_downloadsLock)
        {
            // Stops at the parallel limit; a finishing download calls StartDownload again to take
            // the next one.
            if (ActiveDownloads >= _maxActiveDownloads)
                return;

            if (_downloads.Count == 0)
                return;

            // Takes the first item of the highest non-empty priority, so lower priorities wait
            // until all higher ones are empty.
            foreach (var queue in _orderedQueues)
            {
                if (queue.Count > 0)
                {
                    download = queue.Dequeue();
                    break;
                }
            }

            if (download == null)
                return;

            // Counted inside the lock so parallel callers cannot start more downloads than the
            // limit.
            ActiveDownloads++;
        }

        StartDownloadAsync(download);
    }

    private async Task StartDownloadAsync(DownloadDefinition download)
    {
        bool successful = false;
        // Runs at most MaxRetries + 1 attempts: with MaxRetries 1 a failing download is tried
        // twice.
        for (int retry = 0; successful == false && retry <= MaxRetries; retry++)
        {
            try
            {
                successful = await download.StartDownload().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // A throwing download counts as a failed attempt.
                _logger.Debug($"Download {download.Key} fehlgeschlagen: {ex}");
                successful = false;
            }
        }

        lock (_downloadsLock)
        {
            ActiveDownloads--;
            // The key is released before callbacks run, so a callback may enqueue the same key
            // again as a new download.
            _downloads.Remove(download.Key);
        }

        download.OnDownloadFinished.ForEach(x => x(successful));

        DownloadFinished?.Invoke(this, (download.Key, successful));

        // Each finished download pulls the next one, which keeps the queue draining without a
        // background loop.
        StartDownload();
    }
}
