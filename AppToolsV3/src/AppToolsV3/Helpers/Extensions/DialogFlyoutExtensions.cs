/*
 * Opens a two-button dialog flyout and turns the first button tapped into an awaitable result.
 * Both handlers are attached before opening and detached once a result arrives.
 */
using AppToolsV3.Views.Controls.Dialogs;
using System;
using System.Threading.Tasks;

namespace AppToolsV3.Helpers.Extensions
{
    public static class DialogFlyoutExtensions
    {
        public enum ChooseResult { First, Second }
        public static async Task<ChooseResult> OpenAndAwaitChooseAsync(this DialogFlyout flyout)
        {
            var tcs = new TaskCompletionSource<ChooseResult>();

            void OnFirstButtonTapped(object sender, EventArgs e) => tcs.SetResult(ChooseResult.First);
            void OnSecondButtonTapped(object sender, EventArgs e) => tcs.SetResult(ChooseResult.Second);

            flyout.FirstButtonTapped += OnFirstButtonTapped;
            flyout.SecondButtonTapped += OnSecondButtonTapped;

            // OpenAsync is not awaited, so this method waits only for a button tap.
            flyout.OpenAsync();

            // Because of ConfigureAwait(false), the unsubscribing and the return may run off the
            // UI thread.
            var result = await tcs.Task.ConfigureAwait(false);

            flyout.FirstButtonTapped -= OnFirstButtonTapped;
            flyout.SecondButtonTapped -= OnSecondButtonTapped;

            return result;
        }
    }
}
