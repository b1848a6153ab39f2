/*
 * Polls a getter until its value differs from a starting value, then either returns that value to
 * an awaiting caller or hands it to a callback on a background task. DoOnValueChanged wraps
 * AwaitValueChanged and sends any exception to a debug log instead of rethrowing it.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Logging;

namespace AppToolsV3.Helpers
{
	public static class ChangeHelpers
	{
		private static readonly Logger _logger = new Logger();


		public static async Task<T> AwaitValueChanged<T>(T originalValue, Func<T> getValue, int delay = 100, Func<T, T, bool> condition = null, bool byReference = false)
		{
			var equals = false;
			while (true)
			{
				var newValue = getValue.Invoke();
				if (byReference)
				{
					if (ReferenceEquals(originalValue, newValue))
						equals = true;
				}
				else if (object.Equals(originalValue, newValue))
					equals = true;
				if (!equals)
				{
					// A changed value that fails the condition is skipped and polling goes on.
					// There is no timeout, so the loop ends only on an accepted change or on an
					// exception from getValue or condition.
					if (condition == null || condition.Invoke(originalValue, newValue))
						return newValue;
				}
				// The flag is reset every round so that a match in one poll does not mask a change
				// in the next.
				equals = false;
				await Task.Delay(delay).ConfigureAwait(false);
			}
		}

		public static void DoOnValueChanged<T>(T originalValue, Func<T> getValue, Action<T> action, int delay = 100, Func<T, T, bool> condition = null, bool byReference = false)
		{
			Task.Run(async () =>
			{
				try
				{
					var newValue = await AwaitValueChanged(originalValue, getValue, delay, condition, byReference);
					action(newValue);
				}
				catch (Exception ex)
				{
					_logger.Debug(ex);
				}
			});
		}
	}
}
