// Stand-in for Mono.Android's Java.Lang types: Object (the base of Android objects, with a made-up handle), ICharSequence/String, Throwable/Exception.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        static long nextHandle;

        /// <summary>
        /// The handle is only a process-wide counter, never a JNI reference, and the base Dispose
        /// releases nothing.
        /// </summary>
        public Object() { Handle = new IntPtr(Interlocked.Increment(ref nextHandle)); }
        protected Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle == IntPtr.Zero ? new IntPtr(Interlocked.Increment(ref nextHandle)) : handle; }

        public IntPtr Handle { get; private set; }
        bool IsDisposed { get; set; }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public interface ICharSequence : IJavaObject, IDisposable, IEnumerable<char>
    {
        int Length();
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value) { this.value = value ?? ""; }
        public int Length() => value.Length;
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }
}
