/*
 * Turns a cancellation token into a task that completes once cancellation is requested, and
 * returns at once if it already was.
 */
using System.Threading;
using System.Threading.Tasks;

namespace AppToolsV3.Helpers.Extensions
{
    public static class CancellationTokenExtensions
    {
        public static async Task WhenCanceled(this CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return;


            var tcs = new TaskCompletionSource<object>();
            // ReSharper disable once AccessToDisposedClosure
            var registration = cancellationToken.Register(() => tcs.SetResult(null), false);
            // The registration is disposed only after the task completes, so for a token that is
            // never canceled this await never finishes.
            await tcs.Task.ConfigureAwait(false);
            registration.Dispose();
        }
    }
}
