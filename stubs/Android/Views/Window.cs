// Stand-in for Mono.Android's Android.Views window types (Window with its decor view, IWindowManager, Display, ViewTreeObserver) and Android.Views.InputMethods: the window holds the activity's view tree under DecorView; flags and colours are kept; the screen size comes from the context's DisplayMetrics.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    // An activity's window: DecorView (a FrameLayout) holds the content frame (id android.R.id.content) that SetContentView fills.
    public class Window : Java.Lang.Object
    {
        public const int IdAndroidContent = 16908290;

        public Window(Context context)
        {
            Context = context;
            DecorView = new FrameLayout(context);
            ContentParent = new FrameLayout(context) { Id = IdAndroidContent };
            ((FrameLayout)DecorView).AddView(ContentParent);
        }

        public Context Context { get; }
        public View DecorView { get; }
        public ViewGroup ContentParent { get; }
        public WindowManagerFlags Flags { get; private set; }
        public Color StatusBarColor { get; private set; }
        public Drawable BackgroundDrawable { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        public void SetContentView(int layoutResID)
        {
            ContentParent.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, ContentParent, true);
        }

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            ContentParent.RemoveAllViews();
            ContentParent.AddView(view, @params);
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params) => ContentParent.AddView(view, @params);

        public View FindViewById(int id) => DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128,
        TranslucentStatus = 67108864,
        DrawsSystemBarBackgrounds = int.MinValue,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }

    // What Context.GetSystemService(Context.WindowService) answers.
    public class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public WindowManagerImpl(Context context) { DefaultDisplay = new Display(context); }

        public Display DefaultDisplay { get; }
        /// <summary>
        /// Both bodies are empty, so a view passed here is neither shown nor kept, whereas
        /// Android's window manager puts it on screen as a window of its own and RemoveView takes
        /// it off.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { }
        public void RemoveView(View view) { }
    }

    // The screen: its size and density are the context's Resources.DisplayMetrics; portrait, no rotation.
    public class Display : Java.Lang.Object
    {
        readonly Context context;

        internal Display(Context context) { this.context = context; }

        /// <summary>
        /// Always Rotation0 here; on Android this reports the screen's current rotation.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;

        DisplayMetrics Source => context?.Resources?.DisplayMetrics;

        public void GetMetrics(DisplayMetrics outMetrics) => CopyMetrics(outMetrics);
        /// <summary>
        /// Gives the same numbers as GetMetrics here; on Android the real metrics also count system
        /// decorations such as the navigation bar, so they can be larger.
        /// </summary>
        public void GetRealMetrics(DisplayMetrics outMetrics) => CopyMetrics(outMetrics);

        public void GetSize(Point outSize)
        {
            var source = Source;
            if (source != null && outSize != null)
            {
                outSize.X = source.WidthPixels;
                outSize.Y = source.HeightPixels;
            }
        }

        void CopyMetrics(DisplayMetrics outMetrics)
        {
            var source = Source;
            if (source != null && outMetrics != null && !ReferenceEquals(source, outMetrics))
            {
                outMetrics.SetTo(source);
            }
        }
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }

    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnScrollChangedListener> scrollChangedListeners = new List<IOnScrollChangedListener>();

        internal ViewTreeObserver() { }

        public void AddOnScrollChangedListener(IOnScrollChangedListener listener) => scrollChangedListeners.Add(listener);

        // Lets the listeners know the view was scrolled (the device calls it after scrolling a view).
        public void DispatchOnScrollChanged()
        {
            foreach (var listener in scrollChangedListeners.ToArray())
            {
                listener.OnScrollChanged();
            }
        }

        public interface IOnScrollChangedListener : IJavaObject
        {
            void OnScrollChanged();
        }
    }
}

namespace Android.Views.ViewTreeObservers
{
    // Xamarin puts the ViewTreeObserver event-args in this namespace; the app only imports it.
    public static class ViewTreeObserverNamespace
    {
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    // What Context.GetSystemService(Context.InputMethodService) answers: it only remembers whether the soft keyboard is up.
    public class InputMethodManager : Java.Lang.Object
    {
        public bool SoftInputShown { get; private set; }

        /// <summary>
        /// Sets the flag and returns true whatever view is passed; Android returns false when the
        /// view is not the one the input method is serving.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            SoftInputShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            SoftInputShown = false;
            return true;
        }
    }
}
