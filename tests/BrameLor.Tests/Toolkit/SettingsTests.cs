/*
 * Checks that the Settings wrapper over a LiteDB collection, and the JSON store built on it, keep
 * their values after the same database file is closed and reopened. The first block writes, and
 * the second reopens the file and reads back. Setting a key or the stored object to null reads
 * back as null.
 */
using System.IO;
using AppToolsV3.DI.Store;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Modules.VersionCheck;
using LiteDB;
using Xunit;

namespace BrameLor.Tests.Toolkit
{
    public class SettingsTests
    {
        [Fact]
        public void Settings_and_json_store_keep_their_values_across_a_reopen()
        {
            // A fresh temporary directory for each run, so the first read of every key starts
            // empty.
            var path = Path.Combine(Directory.CreateTempSubdirectory("toolkit-settings").FullName, "AppData.litedb");
            using (var db = new LiteDatabase(path))
            {
                var settings = new Settings(db.GetCollection<Setting>("AppSettings"));
                Assert.Null(settings["IsDebugMode"]);
                settings["IsDebugMode"] = bool.TrueString;
                settings["Username"] = "x";
                // Writing null after a value must make the key read as null after the reopen, not
                // as the earlier "x".
                settings["Username"] = null;

                var store = new StoreAsJsonInSettings<ProduktVersionResponse>(settings, nameof(ProduktVersionResponse));
                Assert.Null(store.GetValue());
                // Stored as JSON under the key "ProduktVersionResponse", in the same collection as
                // the plain settings.
                store.SetValue(new ProduktVersionResponse("2.1", UpdateStatusEnum.UpdateRequired));
            }

            using (var db = new LiteDatabase(path))
            {
                var settings = new Settings(db.GetCollection<Setting>("AppSettings"));
                Assert.Equal(bool.TrueString, settings["IsDebugMode"]);
                Assert.Null(settings["Username"]);

                var store = new StoreAsJsonInSettings<ProduktVersionResponse>(settings, nameof(ProduktVersionResponse));
                var stored = store.GetValue();
                Assert.Equal("2.1", stored.LatestVersion);
                Assert.Equal(UpdateStatusEnum.UpdateRequired, stored.UpdateStatus);

                store.SetValue(null);
                Assert.Null(store.GetValue());
            }
        }
    }
}
