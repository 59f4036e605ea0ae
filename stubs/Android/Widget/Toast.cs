// Stand-in for Mono.Android's Android.Widget.Toast: Show() records the toast (its text and length) where the device reads it; nothing is drawn.
using System.Collections.Generic;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        static readonly List<Toast> shown = new List<Toast>();

        public Toast(Context context) { Context = context; }

        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }

        // The toasts shown so far, oldest first, and the last one; the device reads them.
        public static IReadOnlyList<Toast> Shown => shown;
        public static Toast LastShown => shown.Count == 0 ? null : shown[shown.Count - 1];

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };

        public void SetText(string text) => Text = text;

        public void Show() => shown.Add(this);
    }
}
