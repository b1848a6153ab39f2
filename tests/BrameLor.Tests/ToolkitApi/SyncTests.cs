/*
 * Runs the toolkit's sync framework against a server table of versioned notes, using request DTOs
 * routed under /standin/sync/{Tabelle}. NotizenSync passes a LiteDB collection named after the
 * SyncType, plus create, update and delete request factories, to BaseSyncController.
 * NotizenSyncController yields one SyncVersionen task that pairs the push and the pull, and it
 * loads the server's table version into SyncTypeVersionModelDBController. One test makes a full
 * round trip with changes on both sides. The other pushes while offline, then checks the failed
 * request counts per kind and that they are cleared by the next successful push.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Api;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Sync;
using AppToolsV3.Sync.Controller.DB;
using AppToolsV3.Sync.DTOs;
using ServiceStack;
using Xamarin.Essentials;
using Xunit;

namespace BrameLor.Tests.ToolkitApi
{
    /// <summary>
    /// The toolkit's sync framework with the subclasses a caller of the toolkit hands in: notes of the farm,
    /// kept in the server stand-in's generic versioned table.
    /// </summary>
    [Collection("LocalDB")]
    public class SyncTests : IClassFixture<ToolkitBackend>
    {
        public class Notiz : IVersion
        {
            public int ID { get; set; }
            public string Text { get; set; }
            public string Vorgang { get; set; }
            public long Version { get; set; }
            public object GetId() => ID;
        }

        [Route("/standin/sync/{Tabelle}", "POST")]
        public class NotizCreate : Notiz, IReturn<Notiz>
        {
            public string Tabelle { get; set; }
        }

        [Route("/standin/sync/{Tabelle}/{ID}", "PUT")]
        public class NotizUpdate : Notiz, IReturn<Notiz>
        {
            public string Tabelle { get; set; }
        }

        [Route("/standin/sync/{Tabelle}/{ID}", "DELETE")]
        public class NotizDelete : ISuccessReturn
        {
            public string Tabelle { get; set; }
            public int ID { get; set; }
        }

        [Route("/standin/sync/{Tabelle}", "GET")]
        public class NotizenPull : IReturn<List<Notiz>>, IVersionRequest
        {
            public string Tabelle { get; set; }
            public long Version { get; set; }
            public int IdBetrieb { get; set; }
        }

        [Route("/standin/sync/{Tabelle}/version", "GET")]
        public class NotizenVersion : IReturn<long>
        {
            public string Tabelle { get; set; }
        }

        class NotizenSync : BaseSyncController<Notiz>
        {
            /// <summary>
            /// Each SyncType gets its own collection by name, so the two tests' tables stay apart.
            /// The factories copy only ID, Text and Version; the table name fills the route
            /// placeholder.
            /// </summary>
            public NotizenSync(SyncType typ) : base(MRService.Instance, new SyncConfig
            {
                Collection = DBContext.Instance.GetNamedCollection<Notiz>(typ.Name),
                Type = typ,
                GetCreateRequest = n => new NotizCreate { Tabelle = typ.Name, ID = n.ID, Text = n.Text, Version = n.Version },
                GetUpdateRequest = n => new NotizUpdate { Tabelle = typ.Name, ID = n.ID, Text = n.Text, Version = n.Version },
                GetDeleteRequest = n => new NotizDelete { Tabelle = typ.Name, ID = n.ID },
            })
            {
            }

            /// <summary>
            /// Public wrappers, so that the controller's task lists and the tests can start a push
            /// or a pull directly.
            /// </summary>
            public Task<bool> Push() => PushAsync();

            public Task<bool> Pull() => PullAndHandleAsync(new NotizenPull { Tabelle = Config.Type.Name });
        }

        class NotizenSyncController : SyncController
        {
            readonly NotizenSync _notizen;

            public NotizenSyncController(NotizenSync notizen) => _notizen = notizen;

            /// <summary>
            /// isLogin and isRetry are not used; every sync runs the same single task for the
            /// notes.
            /// </summary>
            protected override IEnumerable<Task<bool>> GetSyncTasks(bool isLogin, bool isRetry)
            {
                yield return SyncVersionen("Notizen", new List<Func<Task<bool>>> { _notizen.Push }, new List<Func<Task<bool>>> { _notizen.Pull });
            }

            protected override async Task<bool> LoadVersionen()
            {
                // Asks the server for the table's current version and replaces the stored version
                // model of this type with it, so the sync can compare it with what the device last
                // saw.
                long version = await MRService.Instance.Get(new NotizenVersion { Tabelle = _notizen.Config.Type.Name });
                SyncTypeVersionModelDBController.Replace(new[] { new SyncTypeVersionModel { Type = _notizen.Config.Type, Version = version } });
                return true;
            }
        }

        /// <summary>
        /// SyncTypeManager is shared across tests, so the type is registered only if it is not
        /// known yet; a second registration of the same id is never attempted.
        /// </summary>
        static SyncType Typ(int id, string name)
        {
            var typ = new SyncType(id, name);
            if (!SyncTypeManager.Contains(typ))
                SyncTypeManager.Register(typ);
            return typ;
        }

        [Fact]
        public async Task A_sync_pushes_the_created_changed_and_deleted_notes_and_pulls_those_of_another_device()
        {
            var notizen = new NotizenSync(Typ(4201, "notizen"));
            var sync = new NotizenSyncController(notizen);
            var local = notizen.Config.Collection;
            local.Insert(new[] { new Notiz { ID = 1, Text = "Mais säen" }, new Notiz { ID = 2, Text = "Dünger bestellen" } });
            Assert.Equal(SyncController.SyncResult.Successful, await sync.SyncAsync(isLogin: true));

            // Another device adds a note; here the first is changed, the second deleted and a fourth added.
            await MRService.Instance.Post(new NotizCreate { Tabelle = "notizen", ID = 3, Text = "Hagel gemeldet" });
            var original = local.FindAll().ToList();
            var erste = original.Single(n => n.ID == 1);
            erste.Text = "Mais säen (verschoben)";
            erste.SetChanged();
            // CUD compares the original list with the new one by ID. Note 1 is marked changed,
            // note 2 is absent and so gets deleted, and note 4 is new.
            local.CUD(original, new[] { erste, new Notiz { ID = 4, Text = "Zaun prüfen" } }, n => n.ID);
            Assert.Equal(SyncController.SyncResult.Successful, await sync.SyncAsync(isLogin: true));

            // Server rows are shown as "ID Vorgang Text", with I, U and D as the operation codes.
            // The deleted note 2 stays on the server as a D row.
            var server = Phone.ServerState.SyncTabellen["notizen"].Select(i => $"{i["ID"]} {i["Vorgang"]} {i["Text"]}").OrderBy(x => x);
            Assert.Equal(new[] { "1 U Mais säen (verschoben)", "2 D Dünger bestellen", "3 I Hagel gemeldet", "4 I Zaun prüfen" }, server);
            // Locally the deleted note is gone and note 3 has been pulled, so three notes remain.
            Assert.Equal(new[] { "1 Mais säen (verschoben)", "3 Hagel gemeldet", "4 Zaun prüfen" }, local.FindAll().Select(n => $"{n.ID} {n.Text}").OrderBy(x => x));
            Assert.All(local.FindAll(), n => Assert.True(n.GetIsSynchronized() && !n.GetIsChanged()));
            // After the sync, the device's last seen version for type 4201 equals the highest
            // version in the server table.
            Assert.Equal(Phone.ServerState.SyncTabellen["notizen"].Max(i => (long)i["Version"]), VersionEntryDBController.FindById(4201).LastVersion);
            Assert.True(SyncEntryDBController.ReadOnlySyncEntryCollection.Last().WasSuccessful);
        }

        [Fact]
        public async Task A_push_while_offline_records_each_failed_part_and_the_next_push_clears_them()
        {
            var merkzettel = new NotizenSync(Typ(4202, "merkzettel"));
            await MRService.Instance.Post(new NotizCreate { Tabelle = "merkzettel", ID = 3, Text = "erledigt" });
            // The error counts asserted below show how each version is pushed: version 0 as a
            // create, long.MaxValue as an update and -1 as a delete, one request of each kind.
            merkzettel.Config.Collection.Insert(new[]
            {
                new Notiz { ID = 1, Text = "neu" },
                new Notiz { ID = 2, Text = "geändert", Version = long.MaxValue },
                new Notiz { ID = 3, Text = "erledigt", Version = -1 },
            });

            // Reset in finally, so a failed assertion cannot leave later tests offline.
            StandinDevice.Offline = true;
            try
            {
                Assert.False(await merkzettel.Push());
            }
            finally
            {
                StandinDevice.Offline = false;
            }
            // Failed requests are recorded per SyncType id, one entry per request kind, each with
            // CountFailed 1.
            var errors = DBContext.Instance.TypeRequestErrorEntries().FindById(4202).RequestErrors;
            Assert.Equal(new[] { "PushCreate 1", "PushDelete 1", "PushUpdate 1" }, errors.Select(e => $"{e.Type} {e.CountFailed}").OrderBy(x => x));

            // Online: the changed note the server does not know is created there.
            Assert.True(await merkzettel.Push());
            // A successful push removes the type's whole error entry, so the lookup returns null.
            Assert.Null(DBContext.Instance.TypeRequestErrorEntries().FindById(4202));
            Assert.Equal(new[] { "1 I", "2 I", "3 D" }, Phone.ServerState.SyncTabellen["merkzettel"].Select(i => $"{i["ID"]} {i["Vorgang"]}").OrderBy(x => x));
        }
    }
}
