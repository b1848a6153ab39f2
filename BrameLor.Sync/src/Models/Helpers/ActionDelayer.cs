/*
 * Debounces actions by key: each Start schedules its action to run after Delay on a background
 * task, and a later Start with a different key cancels the pending one. A Start with the same key
 * as the pending one is ignored, so the first action given for that key is the one that runs. One
 * lock guards the key, action and waiter, and it is also held while the action runs, so actions
 * never overlap each other or the scheduling.
 */
using AppToolsV3.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BrameLor.Sync.Models.Helpers
{
    public class ActionDelayer
    {
        private static readonly Logger _logger = new Logger();

        private readonly object _lock = new object();

        private string _key = null;
        private long _sequence;
        private long _applied;
        private Action _action;
        private Waitor _waitor;

        /// <summary>
        /// Read when a waiter is created, so a change applies only to later Starts.
        /// </summary>
        public TimeSpan Delay { get; set; } = TimeSpan.FromSeconds(.4);

        public void Start(string key, Action action)
        {
            // Runs off the calling thread, so Start never blocks and exceptions are only logged.
            // The sequence number is taken here, so requests are applied in call order.
            long seq = Interlocked.Increment(ref _sequence);
            Task.Run(() =>
            {
                try
                {
                    lock (_lock)
                    {
                        // A request made later has already been applied.
                        if (seq < _applied) return;
                        // Recorded before the key check, so an ignored same-key request still
                        // counts as the newest.
                        _applied = seq;

                        if (_key == key) return;

                        if (_waitor != null)
                        {
                            if (_waitor.IsRunning)
                            {
                                // Cancelling only sets the token. A waiter whose delay has already
                                // ended and is waiting for the lock checks the token under the
                                // lock and skips its action.
                                _waitor.Source.Cancel();
                            }
                            _waitor = null;
                        }

                        _key = key;
                        _action = action;
                        // The waiter shares _lock, so an elapse and a Start cannot interleave.
                        _waitor = new Waitor(Delay, OnWaitorElapsed, _lock);
                        _waitor.Run();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                }
            });
        }

        private void OnWaitorElapsed()
        {
            try
            {
                lock (_lock)
                {
                    _waitor = null;
                    _key = null;
                    // The key is cleared first, so once this run ends a Start with the same key
                    // schedules again. The action runs inside the lock, so a long action delays
                    // every pending Start and elapse.
                    _action();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        class Waitor
        {
            public CancellationTokenSource Source { get; } = new CancellationTokenSource();
            public bool IsRunning { get; private set; } = true;

            private readonly TimeSpan _delay;
            private readonly Action _onElapsed;
            private readonly object _lock;

            public Waitor(TimeSpan delay, Action onElapsed, object lockObj)
            {
                _delay = delay;
                _onElapsed = onElapsed;
                _lock = lockObj;
            }

            public void Run()
            {
                Task.Delay(_delay).ContinueWith(_ =>
                {
                    lock (_lock)
                    {
                        if (!Source.Token.IsCancellationRequested)
                        {
                            _onElapsed();
                        }
                    }
                    // Set outside the lock, after the action. Until then Start still sees the
                    // waiter as running and cancels its token, which has no effect.
                    IsRunning = false;
                });
            }
        }
    }
}
