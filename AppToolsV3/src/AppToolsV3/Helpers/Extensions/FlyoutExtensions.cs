/*
 * Awaitable open and close helpers for FlyoutControl. OpenAndAwaitClose sets IsExpanded on the
 * main thread, then waits until ExpandedChanged reports false. OpenAsync and CloseAsync forward to
 * the control's own async methods.
 */
using AppToolsV3.Views.Controls;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AppToolsV3.Helpers.Extensions
{
    public static class FlyoutExtensions
    {
        public static async Task OpenAndAwaitClose(this FlyoutControl flyout)
        {
            // BeginInvokeOnMainThread only queues the change and does not wait for it.
            Device.BeginInvokeOnMainThread(() => flyout.IsExpanded = true);

            await AwaitCloseAsync(flyout).ConfigureAwait(false);
        }

        public static async Task AwaitCloseAsync(this FlyoutControl flyout)
        {
            var tcs = new TaskCompletionSource<object>();

            void OnExpandedChanged(object _, bool isExpanded)
            {
                // Notifications reporting true are ignored. The handler removes itself on the
                // first false, so the task is completed only once.
                if (isExpanded) return;
                flyout.ExpandedChanged -= OnExpandedChanged;
                tcs.SetResult(null);
            }

            flyout.ExpandedChanged += OnExpandedChanged;

            await tcs.Task.ConfigureAwait(false);
        }

        public static Task OpenAsync(this FlyoutControl flyout) => flyout.SetIsExpandedAsync(true);


        public static Task CloseAsync(this FlyoutControl flyout) => flyout.RequestAndAwaitClose();
    }
}
