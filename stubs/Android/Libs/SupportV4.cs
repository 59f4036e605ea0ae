// Stand-in for the Android support library v4 (Android.Support.V4.*): fragments hosted by a FragmentActivity's FragmentManager (created and given
// their view in a container, or in their own dialog), the ViewPager showing a FragmentPagerAdapter's pages, DrawerLayout and NestedScrollView; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Android.Support.V4.App
{
    using Android.Support.V4.View;
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        public FragmentActivity Activity => FragmentManager?.Activity;
        public Context Context => Activity;
        public FragmentManager FragmentManager { get; internal set; }
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public bool IsAdded => FragmentManager != null;
        public bool IsResumed { get; internal set; }
        public Bundle Arguments { get; set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroyView() { }

        // The inflater handed to OnCreateView; a DialogFragment makes its dialog here first, as Android does.
        internal virtual LayoutInflater GetLayoutInflater() => LayoutInflater.From(Activity);

        internal virtual void OnViewMade() { }
    }

    // A fragment shown in its own dialog: once added, the manager makes the dialog (OnCreateDialog, SetupDialog), the view (OnCreateView),
    // puts the view into the dialog and shows it (the Device's open dialog). Dismiss, or the dialog closing, removes the fragment.
    public class DialogFragment : Fragment
    {
        bool showPending;

        public Android.App.Dialog Dialog { get; private set; }

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(Activity);
        public virtual void SetupDialog(Android.App.Dialog dialog, int style) { }

        // As on Android, the fragment is added (and its dialog shown) when the UI queue runs the committed transaction.
        public virtual void Show(FragmentManager manager, string tag)
        {
            showPending = true;
            new Handler(Looper.MainLooper).Post(() =>
            {
                if (showPending)
                {
                    showPending = false;
                    manager.Add(this, null, tag);
                }
            });
        }

        public virtual void Dismiss()
        {
            showPending = false;
            var dialog = Dialog;
            Dialog = null;
            dialog?.Dismiss();
            FragmentManager?.Remove(this);
        }

        internal override LayoutInflater GetLayoutInflater()
        {
            Dialog = OnCreateDialog(null);
            SetupDialog(Dialog, 0);
            return base.GetLayoutInflater();
        }

        internal override void OnViewMade()
        {
            var dialog = Dialog;
            if (View != null && View.Parent == null)
            {
                dialog.SetContentView(View);
            }
            // As DialogFragment.onActivityCreated: the fragment's own cancelable (true) is set on the dialog after its view was made.
            dialog.SetCancelable(true);
            dialog.DismissEvent += (sender, e) =>
            {
                if (Dialog == dialog)
                {
                    Dialog = null;
                    FragmentManager?.Remove(this);
                }
            };
            dialog.Show();
        }
    }

    // Holds the activity's fragments. Adding one runs its lifecycle up to resumed at once and puts its view into the container;
    // removing it takes its view out.
    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity) { Activity = activity; }

        internal FragmentActivity Activity { get; }

        public IList<Fragment> Fragments => fragments.AsReadOnly();

        /// <summary>
        /// A null tag matches a fragment added with none here, while Android returns null for a
        /// null tag. With duplicate tags this gives the oldest fragment, where Android gives the
        /// most recently added.
        /// </summary>
        public Fragment FindFragmentByTag(string tag) => fragments.Find(f => f.Tag == tag);

        internal void Add(Fragment fragment, ViewGroup container, string tag)
        {
            if (fragment.FragmentManager != null)
            {
                throw new InvalidOperationException("Fragment already added: " + fragment);
            }
            fragments.Add(fragment);
            fragment.FragmentManager = this;
            fragment.Tag = tag;
            fragment.OnCreate(null);
            CreateView(fragment, container);
        }

        // Gives an added fragment its view (again, after DestroyView), as attaching it does.
        internal void CreateView(Fragment fragment, ViewGroup container)
        {
            var view = fragment.OnCreateView(fragment.GetLayoutInflater(), container, null);
            fragment.View = view;
            if (view != null)
            {
                fragment.OnViewCreated(view, null);
                if (container != null && view.Parent == null)
                {
                    container.AddView(view);
                }
            }
            fragment.OnViewMade();
            fragment.OnStart();
            fragment.OnResume();
            fragment.IsResumed = true;
        }

        // Takes the fragment's view away but keeps the fragment, as detaching it does.
        internal void DestroyView(Fragment fragment)
        {
            if (fragment.IsResumed)
            {
                fragment.IsResumed = false;
                fragment.OnPause();
            }
            var view = fragment.View;
            if (view != null)
            {
                fragment.OnDestroyView();
                (view.Parent as ViewGroup)?.RemoveView(view);
                fragment.View = null;
            }
        }

        internal void Remove(Fragment fragment)
        {
            if (fragments.Remove(fragment))
            {
                DestroyView(fragment);
                fragment.FragmentManager = null;
            }
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager supportFragmentManager;

        public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);
    }

    public static class ActivityCompat
    {
        // Every permission is granted on the stand-in; the answer comes back on the UI queue as on Android.
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            var results = Array.ConvertAll(permissions, p => Android.Content.PM.Permission.Granted);
            new Handler(Looper.MainLooper).Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    // Each page is a fragment from GetItem, kept in the fragment manager; a page away from the current one loses its view but not its fragment.
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        readonly FragmentManager fragmentManager;

        protected FragmentPagerAdapter(FragmentManager fm) { fragmentManager = fm; }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // Android builds this tag from GetItemId(position), which by default is the position
            // itself; there is no GetItemId to override here.
            var tag = "android:switcher:" + container.Id + ":" + position;
            var fragment = fragmentManager.FindFragmentByTag(tag);
            if (fragment == null)
            {
                fragment = GetItem(position);
                fragmentManager.Add(fragment, container, tag);
            }
            else if (fragment.View == null)
            {
                fragmentManager.CreateView(fragment, container);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => fragmentManager.DestroyView((Fragment)@object);
        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>
    /// No paths configuration is read here, and the whole absolute path follows the authority.
    /// Android maps the file to a configured root's name and throws IllegalArgumentException for a
    /// file outside every root.
    /// </summary>
    public class FileProvider : Java.Lang.Object
    {
        // A content Uri naming the file under this provider's authority.
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + file.AbsolutePath);
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    // Pages of a ViewPager: the pager asks for the pages around the current one (InstantiateItem) and drops those further away (DestroyItem).
    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event EventHandler Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);
        public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object);
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual ICharSequence GetPageTitleFormatted(int position) => null;
        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();
        public void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    // Shows one page of its adapter at a time; the pages next to it are made too, as Android keeps one page either side ready.
    // All made pages are children; CurrentPageView is the one on screen (the device shows only that one). The first pages are
    // made at the first layout (from the UI queue, after the activity's OnCreate), later ones when the current item changes.
    public class ViewPager : ViewGroup
    {
        /// <summary>
        /// This is fixed at Android's default limit; this pager has no OffscreenPageLimit to change
        /// it.
        /// </summary>
        const int OffscreenPages = 1;
        PagerAdapter adapter;
        int currentItem;
        bool laidOut;
        readonly SortedDictionary<int, Java.Lang.Object> items = new SortedDictionary<int, Java.Lang.Object>();

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal event EventHandler<int> PageSelected;
        internal event EventHandler AdapterChanged;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.Changed -= OnAdapterChanged;
                    foreach (var item in items)
                    {
                        adapter.DestroyItem(this, item.Key, item.Value);
                    }
                    items.Clear();
                }
                adapter = value;
                currentItem = 0;
                if (adapter != null)
                {
                    adapter.Changed += OnAdapterChanged;
                    if (laidOut)
                    {
                        Populate();
                    }
                    else
                    {
                        new Handler(Looper.MainLooper).Post(() =>
                        {
                            laidOut = true;
                            Populate();
                        });
                    }
                }
                AdapterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, true);
        }

        // The view of the page on screen, or null before the pages are made.
        public View CurrentPageView
        {
            get
            {
                if (adapter == null || !items.TryGetValue(currentItem, out var item))
                {
                    return null;
                }
                for (int i = 0; i < ChildCount; i++)
                {
                    if (adapter.IsViewFromObject(GetChildAt(i), item))
                    {
                        return GetChildAt(i);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// smoothScroll is ignored: the page changes at once, where Android animates the scroll.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0)
            {
                return;
            }
            item = System.Math.Max(0, System.Math.Min(adapter.Count - 1, item));
            bool changed = item != currentItem;
            currentItem = item;
            if (laidOut)
            {
                Populate();
            }
            if (changed)
            {
                PageSelected?.Invoke(this, item);
            }
        }

        void OnAdapterChanged(object sender, EventArgs e)
        {
            if (adapter.Count > 0 && currentItem >= adapter.Count)
            {
                currentItem = adapter.Count - 1;
            }
            if (laidOut)
            {
                Populate();
            }
            AdapterChanged?.Invoke(this, EventArgs.Empty);
        }

        void Populate()
        {
            if (adapter == null)
            {
                return;
            }
            int first = System.Math.Max(0, currentItem - OffscreenPages);
            int last = System.Math.Min(adapter.Count - 1, currentItem + OffscreenPages);
            foreach (var position in new List<int>(items.Keys))
            {
                if (position < first || position > last)
                {
                    adapter.DestroyItem(this, position, items[position]);
                    items.Remove(position);
                }
            }
            for (int position = first; position <= last; position++)
            {
                if (!items.ContainsKey(position))
                {
                    items[position] = adapter.InstantiateItem(this, position);
                }
            }
        }
    }
}

namespace Android.Support.V4.Widget
{
    // Holds the main content and a drawer (e.g. a NavigationView); the drawer is open or closed and may be locked.
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;
        public const int LockModeLockedOpen = 2;
        bool open;

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int DrawerLockMode { get; private set; } = LockModeUnlocked;

        // Whether the drawer is out; the device reads it to know whether the drawer's menu shows.
        public bool IsDrawerOpen(int drawerGravity) => open;

        public void SetDrawerLockMode(int lockMode)
        {
            DrawerLockMode = lockMode;
            if (lockMode != LockModeUnlocked)
            {
                open = lockMode == LockModeLockedOpen;
            }
        }

        // Also what the device calls for a swipe from the edge: a drawer locked closed stays closed.
        public void OpenDrawer(int gravity) => open = DrawerLockMode != LockModeLockedClosed;

        /// <summary>
        /// Android's closeDrawers and openDrawer still move a locked drawer, because the lock only
        /// stops the user's swipes. Gravity arguments are ignored, since this layout has a single
        /// drawer.
        /// </summary>
        public void CloseDrawers() => open = DrawerLockMode == LockModeLockedOpen;
    }

    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
