// Stand-in for Mono.Android's Android.OS: Bundle, Build, Environment, and the single UI queue (Looper/Handler) with a SynchronizationContext that posts to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject
    {
    }

    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal void Put(string key, object value) => values[key] = value;
        internal object Get(string key) => values.TryGetValue(key, out var v) ? v : null;

        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public bool GetBoolean(string key) => Get(key) is bool b && b;
        public string GetString(string key) => Get(key) as string;
        public int GetInt(string key) => Get(key) is int i ? i : 0;
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        P = 28,
    }

    // The stand-in device runs Android 9 (API 28).
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        // The device's "external storage" is a folder under the temp directory, made on first use.
        internal static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-standin-storage");
                System.IO.Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var dir = new Java.IO.File(ExternalStorageDirectory, type);
            // Android does not create this directory and leaves that to its callers; here it
            // always exists after the call.
            dir.Mkdirs();
            return dir;
        }
    }

    // The one UI message queue. Items run in order of (due time, post order); time is virtual:
    // draining jumps the clock to the next item's due time instead of waiting (see RunNext).
    public sealed class Looper : Java.Lang.Object
    {
        sealed class Item
        {
            public long Due;
            public long Seq;
            public Action Action;
            public object Owner;
        }

        readonly object gate = new object();
        readonly List<Item> items = new List<Item>();
        long seq;
        int pendingOperations;

        Looper() { }

        public static Looper MainLooper { get; } = new Looper();

        public Thread Thread { get; internal set; }
        public bool IsCurrentThread => Thread == null || Thread == System.Threading.Thread.CurrentThread;

        // Virtual milliseconds since the queue started; advanced by draining delayed items.
        internal long Now { get; private set; }

        internal void Enqueue(Action action, long delayMillis, object owner = null)
        {
            lock (gate)
            {
                items.Add(new Item { Due = Now + Math.Max(0, delayMillis), Seq = seq++, Action = action, Owner = owner });
                Monitor.PulseAll(gate);
            }
        }

        internal void RemoveAll(object owner)
        {
            lock (gate)
            {
                items.RemoveAll(i => i.Owner == owner);
            }
        }

        internal void Clear()
        {
            lock (gate)
            {
                items.Clear();
                Now = 0;
                pendingOperations = 0;
            }
        }

        internal void OperationStarted() { lock (gate) { pendingOperations++; } }
        internal void OperationCompleted() { lock (gate) { pendingOperations--; Monitor.PulseAll(gate); } }

        // Runs the next item if there is one; returns false when the queue is empty. A delayed item normally runs at once (the
        // clock jumps to its due time), but while async-void work started on the UI context is pending, real time is let pass up
        // to the due time first, so that work's continuations keep their real order with the delayed item.
        internal bool RunNext()
        {
            Item next;
            lock (gate)
            {
                while (true)
                {
                    next = null;
                    foreach (var i in items)
                    {
                        if (next == null || i.Due < next.Due || (i.Due == next.Due && i.Seq < next.Seq))
                        {
                            next = i;
                        }
                    }
                    if (next == null)
                    {
                        return false;
                    }
                    if (next.Due <= Now || pendingOperations <= 0)
                    {
                        break;
                    }
                    var wait = next.Due - Now;
                    var watch = Stopwatch.StartNew();
                    Monitor.Wait(gate, (int)Math.Min(wait, int.MaxValue));
                    Now += Math.Min(wait, watch.ElapsedMilliseconds);
                }
                items.Remove(next);
                if (next.Due > Now)
                {
                    Now = next.Due;
                }
            }
            next.Action();
            return true;
        }

        // Waits (really) for work from other threads while async-void operations started on the UI context are still running
        // (e.g. awaiting Task.Delay or Task.Run): true once there is work, false when idle; throws if nothing comes in time.
        internal bool WaitForWork(TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (gate)
            {
                while (items.Count == 0 && pendingOperations > 0)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero)
                    {
                        throw new TimeoutException("The UI queue stayed empty for " + timeout + " while " + pendingOperations + " async operation(s) were still pending.");
                    }
                    Monitor.Wait(gate, left);
                }
                return items.Count > 0;
            }
        }
    }

    // Posts await continuations and async-void bookkeeping to the UI queue.
    internal sealed class UiSynchronizationContext : SynchronizationContext
    {
        public static UiSynchronizationContext Instance { get; } = new UiSynchronizationContext();

        UiSynchronizationContext() { }

        public override void Post(SendOrPostCallback d, object state) => Looper.MainLooper.Enqueue(() => d(state), 0);
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() => Looper.MainLooper.OperationStarted();
        public override void OperationCompleted() => Looper.MainLooper.OperationCompleted();
        public override SynchronizationContext CreateCopy() => this;
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        /// <summary>
        /// Android's parameterless Handler takes the calling thread's looper and throws where that
        /// thread has none; here it is always the main looper.
        /// </summary>
        public Handler() : this(Looper.MainLooper) { }
        /// <summary>
        /// A null looper falls back to the main one here; Android fails on it.
        /// </summary>
        public Handler(Looper looper) { this.looper = looper ?? Looper.MainLooper; }

        public bool Post(Action action) { looper.Enqueue(action, 0, this); return true; }
        public bool PostDelayed(Action action, long delayMillis) { looper.Enqueue(action, delayMillis, this); return true; }

        // Only a null token is supported: every callback this handler posted is removed.
        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => looper.RemoveAll(this);
    }
}
