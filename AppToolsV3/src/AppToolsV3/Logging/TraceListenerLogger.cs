/*
 * Forwards System.Diagnostics.Trace output to a BaseLogger at debug level. The constructor adds a
 * listener to the process-wide Trace.Listeners collection, and Dispose removes and disposes it, so
 * every Trace write reaches the logger until then. Write and WriteLine both log, so a partial
 * Write becomes its own entry.
 */
using System;
using System.Diagnostics;

namespace AppToolsV3.Logging
{
	public sealed class TraceListenerLogger : IDisposable
	{
		private readonly LogTraceListener _traceListener;


		public TraceListenerLogger(BaseLogger targetLog)
		{
			_traceListener  = new LogTraceListener(targetLog);
			Trace.Listeners.Add(_traceListener);
		}


		class LogTraceListener : TraceListener
		{
			private readonly BaseLogger _log;


			public LogTraceListener(BaseLogger log)
			{
				_log = log;
			}

			public override void Write(string message)
			{
				_log.Debug(message);
			}

			public override void WriteLine(string message)
			{
				_log.Debug(message);
			}
		}

		public void Dispose()
		{
			Trace.Listeners.Remove(_traceListener);
			_traceListener.Dispose();
		}
	}
}
