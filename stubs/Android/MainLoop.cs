// Stand-in for Mono.Android: the phone's main thread (Android's Looper) that runs posted work, timers and awaited continuations.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.App
{
    /// <summary>
    /// Runs posted actions and timers one at a time on one background thread named main, made on
    /// first use of Instance. Queued actions run before due timers, and AfterWork runs after each
    /// step. The thread's SynchronizationContext brings awaits back to it, and Invoke blocks the
    /// caller until its function has run there.
    /// </summary>
    internal sealed class MainLoop
    {
        sealed class LoopTimer
        {
            public DateTime Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        static MainLoop _instance;
        static readonly object s_create = new object();

        readonly object _lock = new object();
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly List<LoopTimer> _timers = new List<LoopTimer>();
        readonly Thread _thread;

        /// <summary>Runs after each piece of work, as the platform's renderers follow the app's changes.</summary>
        internal Action AfterWork;

        /// <summary>Prints a main-thread exception, as the device log shows a crash.</summary>
        internal Action<Exception> Crash;

        MainLoop()
        {
            _thread = new Thread(Run) { Name = "main", IsBackground = true };
            _thread.Start();
        }

        internal static MainLoop Instance
        {
            get
            {
                lock (s_create)
                    return _instance ?? (_instance = new MainLoop());
            }
        }

        internal bool IsMainThread => Thread.CurrentThread == _thread;

        internal void Post(Action action)
        {
            lock (_lock)
            {
                _queue.Enqueue(action);
                Monitor.PulseAll(_lock);
            }
        }

        internal void AddTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (_lock)
            {
                _timers.Add(new LoopTimer { Due = DateTime.UtcNow + interval, Interval = interval, Callback = callback });
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>Runs the action on the main thread and waits for it.</summary>
        internal T Invoke<T>(Func<T> func)
        {
            if (IsMainThread)
                return func();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
            return result;
        }

        void Run()
        {
            SynchronizationContext.SetSynchronizationContext(new MainLoopContext(this));
            while (true)
            {
                Action next = null;
                LoopTimer timer = null;
                lock (_lock)
                {
                    var now = DateTime.UtcNow;
                    if (_queue.Count > 0)
                        next = _queue.Dequeue();
                    else
                    {
                        foreach (var t in _timers)
                            if (t.Due <= now && (timer == null || t.Due < timer.Due))
                                timer = t;
                        if (timer != null)
                            _timers.Remove(timer);
                        else
                        {
                            var wait = TimeSpan.FromMilliseconds(500);
                            foreach (var t in _timers)
                                if (t.Due - now < wait)
                                    wait = t.Due - now;
                            Monitor.Wait(_lock, wait < TimeSpan.Zero ? TimeSpan.Zero : wait);
                            next = () => { };
                        }
                    }
                }

                try
                {
                    if (next != null)
                        next();
                    else if (timer.Callback())
                    {
                        timer.Due = DateTime.UtcNow + timer.Interval;
                        lock (_lock)
                            _timers.Add(timer);
                    }
                    AfterWork?.Invoke();
                }
                catch (Exception e)
                {
                    // Crash gets the exception and the loop goes on, unlike Android, where an
                    // uncaught exception on the main thread ends the app.
                    Crash?.Invoke(e);
                }
            }
        }

        sealed class MainLoopContext : SynchronizationContext
        {
            readonly MainLoop _loop;

            public MainLoopContext(MainLoop loop) => _loop = loop;

            public override void Post(SendOrPostCallback d, object state) => _loop.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => _loop.Invoke(() => { d(state); return true; });

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
