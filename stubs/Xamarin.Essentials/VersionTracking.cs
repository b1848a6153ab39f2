// Stand-in for Xamarin.Essentials (the device): VersionTracking, the app versions launched on
// this device, kept in versiontracking.json in the app's data folder.
namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        static readonly FileStore _store = new FileStore("versiontracking.json");

        /// <summary>Adds this launch's version to the versions launched so far (once each).</summary>
        public static void Track()
        {
            var current = AppInfo.VersionString;
            var versions = _store.Get("versions");
            if (versions == null)
                _store.Set("versions", current);
            else if (System.Array.IndexOf(versions.Split(';'), current) < 0)
                _store.Set("versions", versions + ";" + current);
        }
    }
}
