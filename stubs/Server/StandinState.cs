// Stand-in for the app's servers (forecast API, geocoder, backend): what clients posted, kept in
// memory for the server's lifetime and shown at GET /standin/state.
using System.Collections.Concurrent;

namespace Standin.Server;

public class StandinState
{
    readonly object _lock = new();
    readonly List<string> _requests = new();

    /// <summary>Overrides every product's minimum version (--min-version, STANDIN_MIN_VERSION).</summary>
    public string MinVersion { get; set; }

    /// <summary>Clicks pushed per ad (IncrementTotalWerbungKlicks), summed.</summary>
    public ConcurrentDictionary<Guid, long> Klicks { get; } = new();

    public List<Dictionary<string, object>> Fehlerberichte { get; } = new();

    public List<Dictionary<string, object>> Zustimmungen { get; } = new();

    public List<Dictionary<string, object>> Betriebe { get; } = new();

    /// <summary>Items pushed through the generic sync routes, per table (each carries its Version and Vorgang).</summary>
    public Dictionary<string, List<System.Text.Json.Nodes.JsonObject>> SyncTabellen { get; } = new(StringComparer.OrdinalIgnoreCase);

    public void LogRequest(string line)
    {
        lock (_lock)
        {
            _requests.Add(DateTime.UtcNow.ToString("HH:mm:ss") + " " + line);
            if (_requests.Count > 500)
                _requests.RemoveAt(0);
        }
    }

    public T Locked<T>(Func<T> action)
    {
        lock (_lock)
            return action();
    }

    public object Snapshot()
    {
        lock (_lock)
            return new
            {
                MinVersion,
                Klicks = Klicks.ToDictionary(x => x.Key.ToString(), x => x.Value),
                Fehlerberichte = Fehlerberichte.ToList(),
                Zustimmungen = Zustimmungen.ToList(),
                Betriebe = Betriebe.ToList(),
                SyncTabellen = SyncTabellen.ToDictionary(t => t.Key, t => t.Value.ToList()),
                Anfragen = _requests.ToList()
            };
    }
}
