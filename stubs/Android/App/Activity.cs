// Stand-in for Mono.Android's Android.App.Activity and Application: the lifecycle virtuals are called by the Device's activity stack; the content view lives in the activity's Window.
using System;
using System.IO;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    // The process-wide application context: resources, assets, the package manager and system services.
    public class Application : ContextWrapper
    {
        static Application instance;
        Resources resources;
        Resources.Theme theme;
        PackageManager packageManager;

        public Application() : base(null) { }

        public static Context Context => instance ?? (instance = new Application());

        // The package name and version the package manager reports; the Device sets them from the launcher activity.
        internal static string Package { get; set; } = "com.standin.app";
        internal static string Version { get; set; } = "1.0";
        internal static int VersionNumber { get; set; } = 1;

        public override Resources Resources =>
            resources ?? (resources = new Resources(new AssetManager(Path.Combine(AppResources.AppFolder, "Assets")), DisplayMetrics.Phone()));
        public override AssetManager Assets => Resources.Assets;
        public override Context ApplicationContext => this;
        public override string PackageName => Package;
        public override PackageManager PackageManager =>
            packageManager ?? (packageManager = new PackageManager(() => new PackageInfo { PackageName = Package, VersionName = Version, VersionCode = VersionNumber }));
        public override Resources.Theme Theme => theme ?? (theme = Resources.NewTheme());
        public override ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>
        /// Only the four names below give a service here. Any other name, such as the clipboard or
        /// notification service, gives null, whereas Android returns that service's manager.
        /// </summary>
        public override Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case WindowService: return new WindowManagerImpl(this);
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case LayoutInflaterService: return LayoutInflater.From(this);
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                default: return null;
            }
        }
    }

    public class Activity : ContextWrapper
    {
        Window window;
        Intent intent;

        public Activity() : base(null) { }

        public Intent Intent
        {
            get => intent ?? (intent = new Intent(Intent.ActionMain));
            set => intent = value;
        }

        public Application Application => (Application)Application.Context;
        public virtual Window Window => window ?? (window = new Window(this));
        public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public override ContentResolver ContentResolver => Application.ContentResolver;
        public override Java.Lang.Object GetSystemService(string name) => name == LayoutInflaterService ? LayoutInflater.From(this) : base.GetSystemService(name);

        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        public string Title { get; set; }

        // The menu OnCreateOptionsMenu filled; picking one of its items calls OnOptionsItemSelected.
        public IMenu OptionsMenu { get; private set; }

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
        public virtual View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public override void StartActivity(Intent intent) => Device.StartActivity(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(this, intent, requestCode);

        public virtual void Finish() => Device.Finish(this);

        // As on Android: runs at once on the UI thread, otherwise queues it there.
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                Device.Post(action);
            }
        }

        /// <summary>
        /// Any override that skips calling base.OnCreate works here, and the same holds for the
        /// other lifecycle methods down to OnDestroy. Android instead throws
        /// SuperNotCalledException when a subclass does not call through to the base.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        /// <summary>
        /// This stub saves nothing, so the Bundle stays empty. Android's base method stores the
        /// view hierarchy's state, such as typed text, into it.
        /// </summary>
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        internal void PerformCreate(Bundle state) => OnCreate(state);
        internal void PerformStart() => OnStart();
        internal void PerformRestart() => OnRestart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
        internal void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal void SetOptionsMenu(IMenu menu) => OptionsMenu = menu;
    }
}
