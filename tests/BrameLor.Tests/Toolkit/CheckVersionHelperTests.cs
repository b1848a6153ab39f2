/*
 * Tests CheckVersionHelper with an in-memory backend and a switchable connection, with the last
 * server answer kept in a fresh LiteDB settings store for each test. The helper's result depends
 * on three inputs: the answer from LoadVersionInfo, the connection state, and any lock that an
 * earlier call left in the same store. The second test reuses one helper and one store across four
 * calls, so its steps must keep their order.
 */
using System.IO;
using System.Threading.Tasks;
using AppToolsV3.DI.Store;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Modules.VersionCheck;
using AppToolsV3.Services;
using LiteDB;
using Xunit;
using static AppToolsV3.Modules.VersionCheck.CheckVersionHelper;

namespace BrameLor.Tests.Toolkit
{
    public class CheckVersionHelperTests
    {
        /// <summary>
        /// The assembly's own version string, so a server answer that names it counts as the
        /// installed latest version.
        /// </summary>
        static readonly string AppVersion = typeof(CheckVersionHelper).Assembly.GetName().Version.ToString();

        sealed class FakeConnection : IConnectionService
        {
            public ConnectionState Connection { get; set; } = ConnectionState.Online;
        }

        sealed class FakeBackend : IVersionController
        {
            /// <summary>
            /// Can be changed between calls. With null, LoadVersionInfo yields no answer, which the
            /// second test uses as a failed check.
            /// </summary>
            public ProduktVersionResponse Answer { get; set; }
            public Task<ProduktVersionResponse> LoadVersionInfo() => Task.FromResult(Answer);
        }

        static IStoreSingleData<ProduktVersionResponse> NewStore()
        {
            // Each call creates a new temporary directory, so no stored response carries over from
            // one test to another.
            var db = new LiteDatabase(Path.Combine(Directory.CreateTempSubdirectory("toolkit-version").FullName, "AppData.litedb"));
            return new StoreAsJsonInSettings<ProduktVersionResponse>(new Settings(db.GetCollection<Setting>("AppSettings")), nameof(ProduktVersionResponse));
        }

        [Fact]
        public async Task The_installed_latest_version_runs_and_leaves_the_app_unlocked()
        {
            var helper = new CheckVersionHelper(NewStore(), new FakeBackend { Answer = new ProduktVersionResponse(AppVersion, UpdateStatusEnum.NotRequired) }, new FakeConnection());

            Assert.Equal(CheckVersionResult.CurrentVersion, await helper.CheckVersion());
            Assert.False(helper.IsAppLocked);
        }

        [Fact]
        public async Task A_required_update_locks_the_app_until_the_server_lifts_it_and_blocks_it_offline()
        {
            var store = NewStore();
            var backend = new FakeBackend { Answer = new ProduktVersionResponse("99.0", UpdateStatusEnum.UpdateRequired) };
            var connection = new FakeConnection();
            var helper = new CheckVersionHelper(store, backend, connection);

            Assert.Equal(CheckVersionResult.UpdateRequired, await helper.CheckVersion());
            Assert.True(helper.IsAppLocked);

            // The lock from the previous call is still stored, so going offline reports
            // BlockedAndOffline instead of letting the app run.
            connection.Connection = ConnectionState.Offline;
            Assert.Equal(CheckVersionResult.BlockedAndOffline, await helper.CheckVersion());

            connection.Connection = ConnectionState.Online;
            // The connection is online but no answer comes back, so the stored lock still holds
            // and the result is BlockedAndCheckFailed.
            backend.Answer = null;
            Assert.Equal(CheckVersionResult.BlockedAndCheckFailed, await helper.CheckVersion());

            // An answer that names the installed version and requires no update lifts the stored
            // lock.
            backend.Answer = new ProduktVersionResponse(AppVersion, UpdateStatusEnum.NotRequired);
            Assert.Equal(CheckVersionResult.CurrentVersion, await helper.CheckVersion());
            Assert.False(helper.IsAppLocked);
        }
    }
}
