/*
 * Runs a Xamarin.Forms app inside an Android activity. It checks that UpdatePageHelper replaces
 * the start page with the update page when the backend reports a required update. Screen drives
 * the activity through text commands, used here to wait and to print the page being shown. The
 * test leaves a lock in the shared UpdatePageHelper.ProduktVersionResponseStore and clears it in
 * finally, so later tests in the LocalDB collection start unlocked.
 */
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using AppToolsV3.Modules.VersionCheck;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace BrameLor.Tests.Toolkit
{
    /// <summary>
    /// Tests in the same xUnit collection are not run in parallel, so this test does not overlap
    /// with the others that use the local database.
    /// </summary>
    [Collection("LocalDB")]
    public class UpdatePageHelperTests
    {
        sealed class RequiredUpdate : IVersionController
        {
            public Task<ProduktVersionResponse> LoadVersionInfo() => Task.FromResult(new ProduktVersionResponse("99.0", UpdateStatusEnum.UpdateRequired));
        }

        class HostActivity : FormsAppCompatActivity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Forms.Init(this, savedInstanceState);
                // As the app does, the toolkit's styles are in the application's resources.
                var application = new Application();
                application.Resources.Add(new AppToolsV3.Resources.Xaml.Resources());
                application.MainPage = new ContentPage { Content = new Label { Text = "Start" } };
                LoadApplication(application);
            }
        }

        [Fact]
        public void A_required_update_replaces_the_start_with_the_blocked_update_page()
        {
            var screen = Screen.Start(typeof(HostActivity));
            bool started = false;
            try
            {
                // The helper is created and started on the main thread, and its returned task is
                // discarded. The assertions rely on the screen wait instead.
                Device.BeginInvokeOnMainThread(() => _ = new UpdatePageHelper(new RequiredUpdate()).CheckStartUsual(() => started = true));
                screen.Execute("wait 1");
                var shown = screen.Execute("show");

                Assert.StartsWith("#1 UpdatePage", shown);
                Assert.Contains("JETZT IM STORE UPDATEN", shown);
                Assert.True(started);
                // The required update is also persisted, so the lock can be read from the store
                // without the helper.
                Assert.True(CheckVersionHelper.GetIsAppLocked(UpdatePageHelper.ProduktVersionResponseStore));
            }
            finally
            {
                UpdatePageHelper.ProduktVersionResponseStore.SetValue(null);
            }
        }
    }
}
