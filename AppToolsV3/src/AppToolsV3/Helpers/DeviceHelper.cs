/*
 * Runs work on the Xamarin.Forms main thread and exposes its completion as a Task, so any thread
 * can await the work and receive its result or exception. Each overload queues a delegate with
 * BeginInvokeOnMainThread, and that delegate settles a TaskCompletionSource.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace AppToolsV3.Helpers
{
	public static class DeviceHelper
	{
		public static Task InvokeOnMainThreadAsync(Action action)
		{
			var completionSource = new TaskCompletionSource<object>();
			Device.BeginInvokeOnMainThread(() =>
			{
				try
				{
					// An exception from action is stored in the returned task rather than escaping
					// on the main thread.
					action();
					completionSource.SetResult(null);
				}
				catch (Exception ex)
				{
					completionSource.SetException(ex);
				}
			});

			return completionSource.Task;
		}

		public static Task InvokeOnMainThreadAsync(Func<Task> task)
		{
			var completionSource = new TaskCompletionSource<object>();
			Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					// ConfigureAwait(false) lets SetResult and the rest of this delegate resume
					// off the main thread after task() first yields.
					await task().ConfigureAwait(false);
					completionSource.SetResult(null);
				}
				catch (Exception ex)
				{
					completionSource.SetException(ex);
				}
			});

			return completionSource.Task;
		}

		public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> task)
		{
			var completionSource = new TaskCompletionSource<T>();
			Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					var result = await task().ConfigureAwait(false);
					completionSource.SetResult(result);
				}
				catch (Exception e)
				{
					completionSource.SetException(e);
				}
			});

			return completionSource.Task;
		}
	}
}
