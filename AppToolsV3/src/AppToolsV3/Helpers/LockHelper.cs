/*
 * Runs an action unless another call with the same caller id is still running; such a call returns
 * at once without running it. The caller id defaults to the calling member's name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace AppToolsV3.Helpers
{
	public class LockHelper
	{
		private readonly HashSet<string> _callers = new HashSet<string>();

		private readonly object _lock = new object();


		public void Do(Action action, [CallerMemberName] string callerId = null)
		{
			lock (_lock)
			{
				if (_callers.Contains(callerId))
					return;
				_callers.Add(callerId);
			}
			try
			{
				action();
			}
			finally 
			{
				lock (_lock)
				{
					_callers.Remove(callerId);
				}
			}
		}
	}
}
