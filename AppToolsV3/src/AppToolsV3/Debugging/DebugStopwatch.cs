/*
 * Measures wall-clock time between points in code using DateTime.Now and writes the results
 * through the shared logger's Debug method. It keeps two marks. The start time moves only in the
 * constructor and Restart. The last-read time moves on each read of ElapsedMillisecondsSinceLast.
 * So consecutive PrintElapsedSinceLast calls report lap times, while PrintTotalElapsed reports the
 * time since start.
 */
using System;
using System.Runtime.CompilerServices;
using AppToolsV3.Logging;

namespace AppToolsV3.Debugging
{
    public class DebugStopwatch
    {
        private static readonly Logger _logger = new Logger();

        public string Name { get; }
        DateTime _startTime;
        DateTime _lastElapsedTime;

        /// <summary>
        /// The cast to long drops the fraction, so 12.9 ms reads as 12.
        /// </summary>
        public long ElapsedMilliseconds => (long)((DateTime.Now - _startTime).TotalMilliseconds);
        /// <summary>
        /// Reading this property moves the last mark to now, so two reads in a row give the lap and
        /// then roughly zero.
        /// </summary>
        public long ElapsedMillisecondsSinceLast
        { 
            get
            {
                DateTime current = DateTime.Now;
                long elapsed = (long)((current - _lastElapsedTime).TotalMilliseconds);
                _lastElapsedTime = current;
                return elapsed;
            }
        }

        public DebugStopwatch(string name)
        {
            Name = name;
            _startTime = _lastElapsedTime = DateTime.Now;
        }

        public void PrintElapsedSinceLast(string token)
        {
            long ms = ElapsedMillisecondsSinceLast;
            if(string.IsNullOrWhiteSpace(token))
                _logger.Debug($"{Name}: {ms}ms");
            else
                _logger.Debug($"{Name}: {token}: {ms}ms");
        }

        /// <summary>
        /// A call with no arguments resolves to this overload, and the caller's source line becomes
        /// the token, giving output like "name: 42: 15ms".
        /// </summary>
        public void PrintElapsedSinceLast([CallerLineNumber] int lineNumber = 0)
        {
            PrintElapsedSinceLast(lineNumber.ToString());
        }

        public void PrintTotalElapsed(string token)
        {
            if(string.IsNullOrWhiteSpace(token))
                _logger.Debug($"{Name}: {ElapsedMilliseconds}ms");
            else
                _logger.Debug($"{Name}: {token}: {ElapsedMilliseconds}ms");
        }

        public void PrintTotalElapsed([CallerLineNumber] int lineNumber = 0)
        {
            PrintTotalElapsed(lineNumber.ToString());
        }

        public void Restart()
        {
            _startTime = _lastElapsedTime = DateTime.Now;
        }

        public static DebugStopwatch StartNew(string name)
        => new DebugStopwatch(name);
    }
}
