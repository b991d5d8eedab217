// Stand-in for the Android system around the app: the main thread (looper) and the state the host shows
// (activity, dialogs, notices, Bluetooth/location switches, keyboard focus, registered receivers).
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;

namespace Android.App
{
    public static class Host
    {
        static readonly object Gate = new object();
        static readonly Queue<Action> Queue = new Queue<Action>();
        static Thread _thread;
        static bool _running;
        static int _busy;
        static long _lastActivity;

        public static Activity CurrentActivity { get; set; }

        /// <summary>Open dialogs, the last one on top. Change only on the main thread.</summary>
        public static List<HostDialog> Dialogs { get; } = new List<HostDialog>();

        /// <summary>Popup pages (Rg.Plugins.Popup's stack), the last one on top. Change only on the main thread.</summary>
        public static List<Xamarin.Forms.Page> Popups { get; } = new List<Xamarin.Forms.Page>();

        static readonly List<string> NoticeList = new List<string>();

        public static bool BluetoothEnabled { get; set; } = true;

        public static bool LocationEnabled { get; set; } = true;

        /// <summary>Whether the phone has a mail app (Plugin.Messaging's CanSendEmail).</summary>
        public static bool MailAppInstalled { get; set; } = true;

        /// <summary>The entry that has focus (null: none).</summary>
        public static Xamarin.Forms.Entry FocusedEntry { get; set; }

        public static bool KeyboardUp { get; set; }

        /// <summary>Counts host starts; timers of an earlier app stop.</summary>
        public static int Generation { get; private set; }

        internal static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> Receivers =
            new List<(BroadcastReceiver, IntentFilter, Context)>();

        /// <summary>Back to a fresh phone: no activity, dialogs, popups, notices, focus; services on.</summary>
        public static void Reset()
        {
            Android.Bluetooth.BluetoothAdapter.Reset();
            lock (Gate)
                Queue.Clear();
            CurrentActivity = null;
            Dialogs.Clear();
            Popups.Clear();
            lock (NoticeList)
                NoticeList.Clear();
            lock (Receivers)
                Receivers.Clear();
            BluetoothEnabled = true;
            LocationEnabled = true;
            MailAppInstalled = true;
            FocusedEntry = null;
            KeyboardUp = false;
            Generation++;
        }

        /// <summary>A setting of the host (an environment variable, which the host sets when it starts the app).</summary>
        public static string Setting(string name) => Environment.GetEnvironmentVariable(name);

        public static void AddNotice(string text)
        {
            lock (NoticeList)
                NoticeList.Add(text);
        }

        /// <summary>The notices since the last call.</summary>
        public static List<string> TakeNotices()
        {
            lock (NoticeList)
            {
                var list = new List<string>(NoticeList);
                NoticeList.Clear();
                return list;
            }
        }

        public static void ShowDialog(HostDialog dialog) => Post(() => Dialogs.Add(dialog));

        /// <summary>Sends an intent to every registered receiver whose filter has its action, on the main thread.</summary>
        public static void Broadcast(Intent intent)
        {
            List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> targets;
            lock (Receivers)
                targets = Receivers.FindAll(r => r.Filter.HasAction(intent.Action));
            foreach (var t in targets)
                Post(() => t.Receiver.OnReceive(t.Context, intent));
        }

        // ---- main thread ----

        public static bool IsMainThread => Thread.CurrentThread == _thread;

        /// <summary>Runs after each work item on the main thread (the Forms platform hooks in here).</summary>
        public static event Action AfterWork;

        public static void EnsureMainThread()
        {
            lock (Gate)
            {
                if (_thread != null)
                    return;
                _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                _thread.Start();
            }
        }

        public static void Post(Action action)
        {
            EnsureMainThread();
            lock (Gate)
            {
                Queue.Enqueue(action);
                _lastActivity = Environment.TickCount64;
                Monitor.PulseAll(Gate);
            }
        }

        /// <summary>Runs f on the main thread and waits for its result (exceptions are passed on).</summary>
        public static T Run<T>(Func<T> f)
        {
            if (IsMainThread)
                return f();
            T result = default;
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        result = f();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.Message, error);
            return result;
        }

        public static void Run(Action a) => Run<object>(() => { a(); return null; });

        /// <summary>Background work the host should wait for before calling the phone idle.</summary>
        public static void BeginBusy() => Interlocked.Increment(ref _busy);

        public static void EndBusy()
        {
            Interlocked.Decrement(ref _busy);
            lock (Gate)
                _lastActivity = Environment.TickCount64;
        }

        /// <summary>Waits until the main thread had nothing to do for quietMs (at most maxMs); true if idle.</summary>
        public static bool WaitIdle(int quietMs = 300, int maxMs = 10000)
        {
            long end = Environment.TickCount64 + maxMs;
            while (Environment.TickCount64 < end)
            {
                lock (Gate)
                {
                    if (Queue.Count == 0 && !_running && Volatile.Read(ref _busy) == 0 &&
                        Environment.TickCount64 - _lastActivity >= quietMs)
                        return true;
                }
                Thread.Sleep(20);
            }
            return false;
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainContext());
            while (true)
            {
                Action action;
                lock (Gate)
                {
                    while (Queue.Count == 0)
                        Monitor.Wait(Gate);
                    action = Queue.Dequeue();
                    _running = true;
                }
                try
                {
                    action();
                    AfterWork?.Invoke();
                }
                catch (Exception e)
                {
                    // On a phone this would end the app; here it is shown and the host goes on.
                    Console.Error.WriteLine("main thread: " + e);
                    AddNotice("error: " + e.GetBaseException().Message);
                }
                finally
                {
                    lock (Gate)
                    {
                        _running = false;
                        _lastActivity = Environment.TickCount64;
                    }
                }
            }
        }

        class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Host.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
