// Stand-in for Mono.Android's Android.Content: Context/ContextWrapper, Intent with its extras, ContentResolver (file: Uris) and the dialog-interface types; nothing leaves the process.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string WindowService = "window";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";

        protected Context() { }

        public abstract Resources Resources { get; }
        public abstract AssetManager Assets { get; }
        public abstract Context ApplicationContext { get; }
        public abstract string PackageName { get; }
        public abstract PackageManager PackageManager { get; }
        public abstract Resources.Theme Theme { get; }
        public abstract ContentResolver ContentResolver { get; }
        public abstract Java.Lang.Object GetSystemService(string name);
        public abstract void StartActivity(Intent intent);

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
    }

    public class ContextWrapper : Context
    {
        readonly Context baseContext;

        public ContextWrapper(Context @base) { baseContext = @base; }

        // Without a base context (activities, the application) the application context answers.
        Context Inner => baseContext ?? Application.Context;
        public override Resources Resources => Inner.Resources;
        public override AssetManager Assets => Inner.Assets;
        public override Context ApplicationContext => Inner.ApplicationContext;
        public override string PackageName => Inner.PackageName;
        public override PackageManager PackageManager => Inner.PackageManager;
        public override Resources.Theme Theme => Inner.Theme;
        public override ContentResolver ContentResolver => Inner.ContentResolver;
        public override Java.Lang.Object GetSystemService(string name) => Inner.GetSystemService(name);
        public override void StartActivity(Intent intent) => Device.StartActivity(this, intent, -1);
    }

    // Opens the content a Uri names; only file: Uris (and plain paths) exist here.
    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>
        /// Opens whatever local file the Uri's path names, whatever its scheme, unlike Android,
        /// which hands content: Uris to their provider; a null Uri, or a path with no file behind
        /// it, throws FileNotFoundException.
        /// </summary>
        public System.IO.Stream OpenInputStream(Android.Net.Uri uri)
        {
            var path = uri?.Path;
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
            {
                throw new Java.IO.FileNotFoundException("No content provider: " + uri);
            }
            return System.IO.File.OpenRead(path);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        readonly Bundle extras = new Bundle();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        /// <summary>
        /// The package context is ignored, and the target is kept as the activity's Type, where
        /// Android stores a ComponentName.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        /// <summary>
        /// Always a bundle, even before any PutExtra, unlike Android, whose Extras is null until an
        /// extra is put.
        /// </summary>
        public Bundle Extras => extras;

        // The activity class an explicit intent names.
        public Type Component { get; internal set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent PutExtra(string name, string value) { extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { extras.Put(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { extras.Put(name, value); return this; }
        public string GetStringExtra(string name) => extras.GetString(name);

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras.Put(ExtraIntent, target);
            chooser.extras.PutString(ExtraTitle, title);
            return chooser;
        }
    }

    public class ActivityNotFoundException : Java.Lang.Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}
