/*
 * Checks and requests Xamarin.Essentials permissions and, when one stays refused, offers to open
 * the app's settings page. CheckAndRequestPermissionAsync requests only when the current status is
 * not Granted. The plural form stops at the first refusal. CheckAndHandlePermissionAsync runs that
 * request and, on refusal, asks a yes/no question on the main thread; by default this is a
 * DisplayAlert on the active page built from CheckAndHandlePermissionConfig. On acceptance it
 * opens the settings UI, waits for the app's resume event, and checks the status once more.
 */
using AppToolsV3.Logging;
using static AppToolsV3.Models.MessagingEvents;
using P42.Utils;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;
using Xamarin.Forms;

namespace AppToolsV3.Helpers
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class PermissionHelper
    {
        private static readonly Logger _logger = new Logger();

        #region Unconditional CheckAndRequest

        public async Task<PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission) where T : BasePermission
        {
            var status = await permission.CheckStatusAsync().ConfigureAwait(false);

            if (status != PermissionStatus.Granted)
                status = await permission.RequestAsync().ConfigureAwait(false);

            return status;
        }


        public async Task<bool> CheckAndRequestPermissionsAsync<T>(IEnumerable<T> permissions) where T : BasePermission
        {
            foreach (var permission in permissions)
            {
                // Permissions are requested one after another in sequence order. The first one not
                // granted returns false, and the rest are never requested. An empty sequence
                // yields true.
                if (await CheckAndRequestPermissionAsync(permission).ConfigureAwait(true) != PermissionStatus.Granted)
                    return false;
            }

            return true;
        }

        #endregion


        #region CheckAndHandle

        /// <summary>
        /// Texts for the default settings question. Choosing the AcceptText button leads to the
        /// settings page, and choosing CancelText keeps the refused status.
        /// </summary>
        public class CheckAndHandlePermissionConfig
        {
            public string Title { get; set; }
            public string Message { get; set; }
            public string AcceptText { get; set; }
            public string CancelText { get; set; }
        }


        public Task<PermissionStatus> CheckAndHandlePermissionAsync<T>(T permission, CheckAndHandlePermissionConfig config) where T : BasePermission =>

            CheckAndHandlePermissionAsync(permission, () =>

                DeviceHelper.InvokeOnMainThreadAsync(() =>
                    PageHelper.GetCurrentlyActivePage().DisplayAlert(config.Title, config.Message, config.AcceptText, config.CancelText)));


        // https://stackoverflow.com/questions/53593094/go-to-the-settings-permission-page-of-my-own-app
        public async Task<PermissionStatus> CheckAndHandlePermissionAsync<T>(T permission, Func<Task<bool>> onAskForOpenSettings) where T : BasePermission
        {
            var status = await CheckAndRequestPermissionAsync(permission).ConfigureAwait(false);

            // Prüfe ob der Status in Ordnung ist
            if (status == PermissionStatus.Granted) return PermissionStatus.Granted;

            // The callback's bool picks the path: false logs a warning and returns the refused
            // status, while true opens the settings.
            var result = await DeviceHelper.InvokeOnMainThreadAsync(onAskForOpenSettings).ConfigureAwait(false);

            // wenn nicht fragt die App Informationen nach dem Berechtigungsstatus an
            if (result == false) 
            {
                _logger.Warn("Berechtigung nicht erteilt", null, "Typ", permission.GetType().Name);
                return status;
            }

            // Öffne die Einstellungs Ansicht der App
            Device.BeginInvokeOnMainThread(AppInfo.ShowSettingsUI);

            // Warte bis die App aus dem Hintergrund zurück kommt um die Berechtigungsinformationen neu abzugleichen
            await WaitUntilAppResume().ConfigureAwait(false);

            // Only the status is checked here, with no new request, so whatever the user chose in
            // the settings is returned as it stands.
            status = await permission.CheckStatusAsync().ConfigureAwait(false);

            return status;
        }




        /// <summary>
        /// Completes on the next ResumeEvent. The subscriber unsubscribes itself before setting the
        /// result, so later resumes do not touch the task.
        /// </summary>
        private async Task WaitUntilAppResume()
        {
            var tcs = new TaskCompletionSource<object>();

            ResumeEvent.Subscribe(this, () =>
            {

                ResumeEvent.Unsubscribe(this);
                tcs.SetResult(default);

            });

            await tcs.Task.ConfigureAwait(false);
        }



        #endregion

    }
}
