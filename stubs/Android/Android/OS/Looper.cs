// Stand-in of the Android host (main looper, handlers, UI thread) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Android.Runtime;
using Java.Lang;

namespace Android.OS
{
    /// <summary>The one UI thread: a queue of timed callbacks run by Loop() on the thread that calls it.</summary>
    public class Looper : Java.Lang.Object
    {
        class Item { public long Due; public long Seq; public System.Action Run; public object Token; public Handler Owner; }

        static readonly Looper main = new Looper();
        readonly List<Item> queue = new List<Item>();
        readonly object gate = new object();
        long seq;
        bool quit, busy;
        Thread thread;
        readonly UiSynchronizationContext sync;

        Looper() { sync = new UiSynchronizationContext(this); }

        public static Looper MainLooper => main;
        public static Looper MyLooper() => main.thread == Thread.CurrentThread ? main : null;
        public static void Prepare() { }

        public Thread Thread => thread;
        public bool IsCurrentThread => thread == Thread.CurrentThread;
        public SynchronizationContext SynchronizationContext => sync;

        /// <summary>Last exception thrown by a callback on the loop (the loop keeps running).</summary>
        public static event Action<System.Exception> UnhandledException;

        internal static long Now => System.Environment.TickCount64;

        internal void Enqueue(System.Action run, long delayMillis, object token = null, Handler owner = null)
        {
            lock (gate)
            {
                var it = new Item { Due = Now + System.Math.Max(0, delayMillis), Seq = seq++, Run = run, Token = token ?? run, Owner = owner };
                int i = queue.Count;
                while (i > 0 && (queue[i - 1].Due > it.Due)) i--;
                queue.Insert(i, it);
                Monitor.PulseAll(gate);
            }
        }

        internal void Remove(Handler owner, object token)
        {
            lock (gate) queue.RemoveAll(x => x.Owner == owner && (token == null || Equals(x.Token, token)));
        }

        /// <summary>Posts a callback to the UI thread.</summary>
        public void Post(System.Action action, long delayMillis = 0) => Enqueue(action, delayMillis);

        /// <summary>Runs the queue on the calling thread (which becomes the UI thread) until Quit().</summary>
        public void Loop()
        {
            thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(sync);
            quit = false;
            while (true)
            {
                Item next = null;
                lock (gate)
                {
                    while (next == null && !quit)
                    {
                        long now = Now;
                        if (queue.Count > 0 && queue[0].Due <= now) { next = queue[0]; queue.RemoveAt(0); busy = true; }
                        else Monitor.Wait(gate, queue.Count > 0 ? (int)System.Math.Min(int.MaxValue, queue[0].Due - now) : 1000);
                    }
                    if (next == null) { busy = false; Monitor.PulseAll(gate); break; }
                }
                RunItem(next);
                lock (gate) { busy = false; Monitor.PulseAll(gate); }
            }
        }

        static void RunItem(Item it)
        {
            try { it.Run(); }
            catch (System.Exception e)
            {
                var h = UnhandledException;
                if (h != null) h(e); else Console.Error.WriteLine("[looper] " + e);
            }
        }

        public void Quit() { lock (gate) { quit = true; Monitor.PulseAll(gate); } }

        /// <summary>Drops every queued callback.</summary>
        public void ClearQueue() { lock (gate) queue.Clear(); }

        /// <summary>Runs the action on the UI thread and waits for it (inline when already on it).</summary>
        public void Invoke(System.Action action)
        {
            if (IsCurrentThread) { action(); return; }
            System.Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Enqueue(() => { try { action(); } catch (System.Exception e) { error = e; } finally { done.Set(); } }, 0);
                done.Wait();
            }
            if (error != null) throw new AggregateException(error);
        }

        public T Invoke<T>(Func<T> func) { T r = default; Invoke(() => { r = func(); }); return r; }

        /// <summary>True when nothing is running and no callback is due within dueWithinMillis.</summary>
        public bool IsIdle(long dueWithinMillis = 0)
        {
            lock (gate) return !busy && (queue.Count == 0 || queue[0].Due > Now + dueWithinMillis);
        }

        /// <summary>Waits (from another thread) until the loop has stayed idle for quietMillis, or the timeout passes.</summary>
        public bool WaitIdle(int timeoutMillis = 10000, int quietMillis = 200, long dueWithinMillis = 0)
        {
            long end = Now + timeoutMillis, quietSince = -1;
            while (Now < end)
            {
                if (IsIdle(dueWithinMillis)) { if (quietSince < 0) quietSince = Now; else if (Now - quietSince >= quietMillis) return true; }
                else quietSince = -1;
                Thread.Sleep(20);
            }
            return false;
        }

        /// <summary>Number of queued callbacks (due or not).</summary>
        public int PendingCount { get { lock (gate) return queue.Count; } }

        class UiSynchronizationContext : SynchronizationContext
        {
            readonly Looper looper;
            public UiSynchronizationContext(Looper l) { looper = l; }
            public override void Post(SendOrPostCallback d, object state) => looper.Enqueue(() => d(state), 0);
            public override void Send(SendOrPostCallback d, object state) => looper.Invoke(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;
        public Handler() : this(Looper.MainLooper) { }
        public Handler(Looper looper) { this.looper = looper ?? Looper.MainLooper; }
        protected Handler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { looper = Looper.MainLooper; }
        public Looper Looper => looper;
        public bool Post(System.Action action) { looper.Enqueue(action, 0, action, this); return true; }
        public bool Post(IRunnable r) { looper.Enqueue(r.Run, 0, r, this); return true; }
        public bool PostDelayed(System.Action action, long delayMillis) { looper.Enqueue(action, delayMillis, action, this); return true; }
        public bool PostDelayed(IRunnable r, long delayMillis) { looper.Enqueue(r.Run, delayMillis, r, this); return true; }
        public void RemoveCallbacks(System.Action action) => looper.Remove(this, action);
        public void RemoveCallbacks(IRunnable r) => looper.Remove(this, r);
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => looper.Remove(this, null);
    }

    /// <summary>The phone's clocks: time since boot, and its wall clock (this machine's, moved on as time passes on the phone or as set by hand).
    /// The wall clock is the process's own, DateTime.UtcNow included: the process runs with libphoneclock.so preloaded (stubs/AndroidDevice/PhoneClock.c),
    /// which adds its offset to what clock_gettime(CLOCK_REALTIME) reads; the monotonic clocks stay real.</summary>
    public static class SystemClock
    {
        static readonly long start = System.Environment.TickCount64;
        static long passedMillis;
        static readonly IntPtr wallOffsetNanos = NativeLibrary.TryGetExport(NativeLibrary.GetMainProgramHandle(), "phone_clock_offset_ns", out var at) ? at : IntPtr.Zero;
        public static long ElapsedRealtime() => System.Environment.TickCount64 + Interlocked.Read(ref passedMillis);
        /// <summary>The phone's date and time (UTC).</summary>
        public static DateTime UtcNow => DateTime.UtcNow;
        /// <summary>Whether the phone's wall clock can move: the process runs with libphoneclock.so preloaded.</summary>
        public static bool WallClockMoves => wallOffsetNanos != IntPtr.Zero;
        /// <summary>How far the phone's wall clock is from this machine's.</summary>
        public static TimeSpan WallOffset => WallClockMoves ? TimeSpan.FromTicks(Marshal.ReadInt64(wallOffsetNanos) / 100) : TimeSpan.Zero;
        static void MoveWall(TimeSpan offset) => Marshal.WriteInt64(WallClockMoves ? wallOffsetNanos
            : throw new InvalidOperationException("the phone's wall clock moves only in a process started with libphoneclock.so preloaded (LD_PRELOAD)"), offset.Ticks * 100);
        /// <summary>Time passes on the phone: its elapsed time and its wall clock move on.</summary>
        public static void Pass(TimeSpan span)
        {
            if (span < TimeSpan.Zero) throw new ArgumentOutOfRangeException(nameof(span), "time does not go back");
            MoveWall(WallOffset + span);
            Interlocked.Add(ref passedMillis, (long)span.TotalMilliseconds);
        }
        /// <summary>The phone's date and time set by hand (a time not marked local counts as UTC; null: the network's time again, this machine's); the time since boot stays.</summary>
        public static void SetTime(DateTime? utc) => MoveWall(utc == null ? TimeSpan.Zero
            : (utc.Value.Kind == DateTimeKind.Local ? utc.Value.ToUniversalTime() : utc.Value) - (DateTime.UtcNow - WallOffset));
        public static long UptimeMillis() => System.Environment.TickCount64; // since the system booted, as on a phone: never near 0 when the app runs
        public static long CurrentThreadTimeMillis() => System.Environment.TickCount64 - start;
    }
}
