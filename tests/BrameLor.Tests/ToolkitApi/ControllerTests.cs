/*
 * Runs the toolkit's API controllers against the backend that the ToolkitBackend fixture provides.
 * It checks what each call returns and what it leaves in DBContext.Instance and on
 * Phone.ServerState. The tests rely on data the backend supplies: ring 1801, the app's SKU,
 * documents 31 to 33, and app 5 with picture 51. The ring and app tests call LoadSeltefenData
 * first, which stores the ring that later calls work with. Static session values in SessionHelper
 * are set and changed by several tests.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AppToolsV3.Api;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Modules.ExternalApps;
using AppToolsV3.Modules.Notifications;
using AppToolsV3.Services;
using DATEN;
using Xamarin.Essentials;
using Xunit;
using static AppToolsV3.Api.SeltefenProdukteController;
using static AppToolsV3.Api.UserDataController;

namespace BrameLor.Tests.ToolkitApi
{
    /// <summary>The toolkit's backend calls against the server stand-in, as a caller of the toolkit makes them.</summary>
    [Collection("LocalDB")]
    public class ControllerTests : IClassFixture<ToolkitBackend>
    {
        [Fact]
        public async Task The_farm_is_created_on_the_server_when_there_is_none_and_stored()
        {
            // Called twice: one farm must exist on the server afterwards, so the second call does
            // not create another.
            Assert.True(await new BetriebController().LoadBetriebAsync());
            Assert.True(await new BetriebController().LoadBetriebAsync());

            var betrieb = DBContext.Instance.Betrieb().Item;
            var onServer = Assert.Single(Phone.ServerState.Betriebe);
            // The locally stored farm carries the ID the server gave it.
            Assert.Equal((int)onServer["ID"], betrieb.ID);
            Assert.Equal(("85354", "Freising", 1801), (betrieb.PLZ, betrieb.Ort, betrieb.MRNR));
        }

        [Fact]
        public async Task The_ring_its_product_participants_and_documents_are_stored_and_a_ring_without_the_product_gets_none()
        {
            Assert.True(await new SeltefenController().LoadSeltefenData());
            var info = DBContext.Instance.MRServiceInfo().Item;
            Assert.Equal(("1801", "Maschinenring Freising"), (info.MRNR, info.MRName));

            var produkte = new SeltefenProdukteController();
            // Available when the server offers the product to the ring. The SKU check below shows
            // that the product record is stored along the way.
            Assert.Equal(IsAppAvailableForMRResult.Available, await produkte.IsAppAvailableForMR());
            Assert.Equal((1801, "de.syterio.wetterapp"), (DBContext.Instance.MRProdukt().Item.MRNR, DBContext.Instance.MRProdukt().Item.SKU));
            Assert.True(await produkte.LoadMRProduct());
            Assert.True(await produkte.LoadParticipatingMRs());
            Assert.Equal(1801, Assert.Single(DBContext.Instance.TeilnehmendeMRs().FindAll()).MRNR);
            // LoadParticipatingMRs also marks the participants as loaded in AppSettings.
            Assert.Equal(bool.TrueString, DBContext.Instance.AppSettings[IsParticipantsLoadedKey]);
            Assert.True(await produkte.LoadMRRechtlicheDokumente());
            Assert.Equal(new int?[] { 31, 32, 33 }, DBContext.Instance.MRRechtlicheDokumente().FindAll().Select(d => d.ID).OrderBy(i => i));

            // The product is not offered to the Landshut ring: the server answers 403.
            info.MRNR = "1802";
            DBContext.Instance.MRServiceInfo().Item = info;
            // After the ring number in the stored service info is changed, the 403 becomes
            // NotAvailable, and LoadMRProduct returns false instead of throwing.
            Assert.Equal(IsAppAvailableForMRResult.NotAvailable, await produkte.IsAppAvailableForMR());
            Assert.False(await produkte.LoadMRProduct());
        }

        [Fact]
        public async Task The_token_check_stores_the_servers_new_token_and_tells_renewed_valid_and_invalid()
        {
            // Both services of the app are registered; the picture service has no client yet.
            _ = MRBilderService.Instance;
            // Sets a token with the given lifetime in minutes, passes it to every registered
            // service, and then has the server check it.
            async Task<TokenValidity> Check(double minutes)
            {
                SessionHelper.SSTOK = ToolkitBackend.Token(minutes);
                ServiceManager.UpdateTokenForAll();
                return (await new UserDataController().LoadUserDataCheckTokenAsync()).tokenValidity;
            }

            // Expires within five minutes.
            Assert.Equal(TokenValidity.Renewed, await Check(2));
            Assert.True(new JwtSecurityTokenHandler().ReadToken(SessionHelper.SSTOK).ValidTo > DateTime.UtcNow.AddHours(11));
            Assert.Equal("max.mustermann@example.org", DBContext.Instance.UserData().Item.Email);

            // The services send the new token.
            DBContext.Instance.UserData().Item = null;
            Assert.True(await new UserDataController().LoadUserDataAsync());
            Assert.Equal("Mustermann", DBContext.Instance.UserData().Item.Nachname);

            // Sixty minutes left counts as Valid. The next call's -5 is already expired.
            Assert.Equal(TokenValidity.Valid, await Check(60));
            // Expired: the server refuses it.
            Assert.Equal(TokenValidity.Invalid, await Check(-5));
        }

        [Fact]
        public async Task Accepting_a_document_takes_it_off_the_uncommitted_ones_and_its_file_gets_a_url()
        {
            DBContext.Instance.UserData().Item = new UserCompleteData { MRNR = "1801", Email = "max.mustermann@example.org" };
            var agb = new AgbController();

            var before = await agb.LoadAllUncommittedMRDocumentsAsync();
            Assert.NotEmpty(before);
            // Accepting records a consent on the server with the document's ID and the app's SKU,
            // as the check below shows.
            var zustimmung = await agb.AcceptDocument(before[0]);
            var after = await agb.LoadAllUncommittedMRDocumentsAsync();

            Assert.Equal(before[0].ID, zustimmung.RechtlichesDokument);
            Assert.Contains(Phone.ServerState.Zustimmungen, z => (int?)z["RechtlichesDokument"] == before[0].ID && (string)z["Anwendung"] == "de.syterio.wetterapp");
            // The accepted first document drops out, and the remaining ones keep their order.
            Assert.Equal(before.Skip(1).Select(d => d.ID), after.Select(d => d.ID));

            var file = before[0].Files[0];
            Assert.True(await agb.LoadUrlForFile(file));
            // The file's URL is built from the server address and the file's ID.
            Assert.Equal(Phone.ServerUrl + "/standin/dateien/" + file.ID, file.URL);
        }

        [Fact]
        public async Task The_rings_apps_and_their_icons_are_stored()
        {
            Assert.True(await new SeltefenController().LoadSeltefenData());
            var apps = new ExternalAppController();

            Assert.True(await apps.LoadExternalApps());
            var app = Assert.Single(DBContext.Instance.ExternalApps().FindAll());
            Assert.Equal((5, "Ring-App"), (app.ID_Applink, app.Beschreibung));

            Assert.True(await apps.LoadAppIconsAsync());
            using var icon = ExternalAppLocalDBController.LoadPicture(app);
            using var stored = new System.IO.MemoryStream();
            icon.CopyTo(stored);
            using var http = new HttpClient();
            // The stored icon must match, byte for byte, what the server serves for app 5, picture
            // 51.
            Assert.Equal(await http.GetByteArrayAsync(Phone.ServerUrl + "/seltefen/1801/apps/5/bilder/51"), stored.ToArray());
        }

        [Fact]
        public void A_restored_session_ends_with_log_out()
        {
            SessionHelper.SSTOK = ToolkitBackend.Token(60);
            SessionHelper.Username = "max.mustermann@example.org";
            SessionHelper.LoginValid = true;
            var session = new SessionHelper(MRService.Instance);

            // Restoring succeeds from the static session values set above.
            Assert.True(session.RestoreSessionValues());
            Assert.True(session.LoggedIn);

            session.LogOut();
            Assert.False(session.LoggedIn);
            // LogOut clears the static token, so a second restore fails.
            Assert.True(string.IsNullOrEmpty(SessionHelper.SSTOK));
            Assert.False(session.RestoreSessionValues());
        }

        [Fact]
        public void A_clicked_notification_reloads_when_online_and_tells_of_no_internet_when_offline()
        {
            var helper = new NotificationHelper();
            var done = new System.Collections.Generic.List<string>();

            helper.HandleNotificationClicked(() => done.Add("reload"), () => done.Add("offline"));
            // The stand-in phone is wired, not on Wi-Fi: a received notification does not reload.
            helper.HandleNotificationRecieved(() => done.Add("received"));
            // Offline is static, so it is reset in finally and later tests see an online device.
            StandinDevice.Offline = true;
            try
            {
                helper.HandleNotificationClicked(() => done.Add("reload"), () => done.Add("offline"));
            }
            finally
            {
                StandinDevice.Offline = false;
            }

            // Only the two clicks leave entries, reload when online and the offline notice when
            // offline. The received notification adds nothing.
            Assert.Equal(new[] { "reload", "offline" }, done);
        }
    }
}
