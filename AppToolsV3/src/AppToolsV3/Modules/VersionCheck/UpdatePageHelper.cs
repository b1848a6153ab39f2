/*
 * Runs the app version check and swaps the main page according to its result. CheckStartUsual is
 * the startup path: unless the helper reports the app as locked, it starts the normal app at once.
 * It then shows a blocking update page or a no-internet page with retry, or starts the app late if
 * it had been locked and the check allows it. CheckForUpdate is the repeatable check: a static
 * semaphore lets one run at a time, and a static flag makes it return false while an update page
 * is shown. Version responses are kept in app settings through one shared static store.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.DI.Store;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.Views.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AppToolsV3.Modules.VersionCheck
{
    public class UpdatePageHelper
    {
        private static readonly Logger _logger = new Logger();
        /// <summary>
        /// A single count shared across all instances, so concurrent CheckForUpdate calls queue
        /// behind each other.
        /// </summary>
        private static readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        /// <summary>
        /// Set on the main thread when an update or blocked page is shown; while set,
        /// CheckForUpdateInternal returns false without checking.
        /// </summary>
        private static bool _isUpdatePageVisible;

        /// <summary>
        /// Persists the version response as JSON in app settings under the key
        /// "ProduktVersionResponse".
        /// </summary>
        public static readonly StoreAsJsonInSettings<ProduktVersionResponse> ProduktVersionResponseStore = new StoreAsJsonInSettings<ProduktVersionResponse>(DBContext.Instance.AppSettings, nameof(ProduktVersionResponse));

        private readonly IVersionController _versionController;

        public UpdatePageHelper(IVersionController versionController)
        {
            _versionController = versionController;
        }

        public async Task CheckStartUsual(Action onStartUsual)
        {
            var startTime = DateTime.Now;
            var checkVersionHelper = new CheckVersionHelper(ProduktVersionResponseStore, _versionController, ConnectionService.Instance);
            // Read before the check so the usual start runs exactly once: now if not locked, or in
            // the switch below after the result is known.
            var wasLocked = checkVersionHelper.IsAppLocked;
            if (!wasLocked)
            {
                // Not awaited, so the normal start and the version check run side by side.
                Task.Run(onStartUsual);
            }

            var result = await checkVersionHelper.CheckVersion().ConfigureAwait(true);

            var endTime = DateTime.Now;
            _logger.Debug($"Update Check hat {(int)(endTime - startTime).TotalMilliseconds} Millisekunden gedauert.");

            switch (result)
            {
                case CheckVersionHelper.CheckVersionResult.CurrentVersion:
                    // Only when locked; otherwise the start already ran above and would run twice.
                    if (wasLocked)
                    {
                        onStartUsual.Invoke();
                    }

                    break;
                case CheckVersionHelper.CheckVersionResult.UpdateRequired:
                // The blocked page sets no OnClose, so its view model offers no close command.
                case CheckVersionHelper.CheckVersionResult.BlockedAndCheckFailed:
                    SetBlockedPage();
                    break;
                case CheckVersionHelper.CheckVersionResult.BlockedAndOffline:
                    // The page's retry reruns this whole startup check with the same callback.
                    SetNoInternetPage(onStartUsual);
                    break;
                default:
                    if (wasLocked)
                    {
                        onStartUsual.Invoke();
                    }

                    break;
            }
        }

        /// <summary>
        /// Replaces the main page instead of pushing, so there is nothing to navigate back to.
        /// </summary>
        private void SetNoInternetPage(Action onStartUsual)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var noInternetPage = new NoInternetPage();
                noInternetPage.BindingContext = new NoInternetPageVm(noInternetPage)
                {
                    TitleLine1 = "UUUPS…\r\nDU HAST KEIN INTERNET",
                    TitleLine2 = "",
                    Text = "Probier’s doch nochmal\r\nan einem anderen Ort oder mit WLAN,\r\ndamit die App Deine Version prüfen kann.",
                    OnRetry = async () => await CheckStartUsual(onStartUsual).ConfigureAwait(false)
                };

                Application.Current.MainPage = noInternetPage;
            });
        }

        private void SetUpdatePage(Action onStartUsual)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var page = new UpdatePage();
                page.BindingContext = new UpdatePageVm(page, false)
                {
                    OnClose = onStartUsual
                };

                Application.Current.MainPage = page;
            });
        }

        private void SetBlockedPage()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var page = new UpdatePage();
                page.BindingContext = new UpdatePageVm(page, true);
                Application.Current.MainPage = page;
            });
        }

        public async Task<bool> CheckForUpdate()
        {
            // Awaited before the try, so the Release in finally only follows a completed wait.
            await _semaphore.WaitAsync().ConfigureAwait(true);

            try
            {
                return await CheckForUpdateInternal().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Returns true only when an update is required and the blocked page was opened; every
        /// other result gives false.
        /// </summary>
        private async Task<bool> CheckForUpdateInternal()
        {
            if (_isUpdatePageVisible)
            {
                return false;
            }

            var startTime = DateTime.Now;
            var checkVersionHelper = new CheckVersionHelper(ProduktVersionResponseStore, _versionController, ConnectionService.Instance);
            var result = await checkVersionHelper.CheckVersion().ConfigureAwait(true);

            var endTime = DateTime.Now;
            _logger.Debug($"Update Check hat {(int)(endTime - startTime).TotalMilliseconds} Millisekunden gedauert.");

            switch (result)
            {
                case CheckVersionHelper.CheckVersionResult.CurrentVersion:
                    return false;
                case CheckVersionHelper.CheckVersionResult.UpdateRequired:
                    await OpenBlockedPage().ConfigureAwait(false);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Pushes the update page onto the navigation stack; closing it pops the page and clears
        /// the flag so later checks run again.
        /// </summary>
        private async Task OpenUpdatePage()
        {
            var tcs = new TaskCompletionSource<object>();

            Device.BeginInvokeOnMainThread(() =>
            {
                var page = new UpdatePage();
                page.BindingContext = new UpdatePageVm(page, false)
                {
                    OnClose = async () =>
                    {
                        await Application.Current.MainPage.Navigation.PopAsync().ConfigureAwait(false);
                        _isUpdatePageVisible = false;
                    }
                };
                _isUpdatePageVisible = true;
                Application.Current.MainPage.Navigation.PushAsync(page);
                // Completes after the push was started on the main thread; PushAsync itself is not
                // awaited.
                tcs.SetResult(null);
            });

            await tcs.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Replaces the main page and sets the flag without any close action, so later
        /// CheckForUpdate calls return false.
        /// </summary>
        private async Task OpenBlockedPage()
        {
            var tcs = new TaskCompletionSource<object>();

            Device.BeginInvokeOnMainThread(() =>
            {
                var page = new UpdatePage();
                page.BindingContext = new UpdatePageVm(page, true);
                Application.Current.MainPage = page;
                _isUpdatePageVisible = true;
                tcs.SetResult(null);
            });

            await tcs.Task.ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Binding source for UpdatePage; IsUpdateRequired marks the blocked variant and
    /// NotIsUpdateRequired is its negation for bindings.
    /// </summary>
    public class UpdatePageVm
    {
        private readonly UpdatePage _page;

        public bool IsUpdateRequired { get; }
        public bool NotIsUpdateRequired => !IsUpdateRequired;

        public Action OnClose { get; set; }

        public UpdatePageVm(UpdatePage page, bool isUpdateRequired)
        {
            _page = page;
            IsUpdateRequired = isUpdateRequired;
        }

        /// <summary>
        /// Each read builds a new command instance.
        /// </summary>
        public OccupyingCommand OpenInStoreCommand => new OccupyingCommand(() => Services.AppService.Instance.OpenAppStore());

        /// <summary>
        /// Built from OnClose as it is at the time of reading, so OnClose must be set before the
        /// page binds; the blocked page sets none and gets no command.
        /// </summary>
        public OccupyingCommand CloseCommand => OnClose == null ? null : new OccupyingCommand(OnClose);
    }
}
