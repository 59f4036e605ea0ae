// Stand-in for the Android design support library (Android.Support.Design.Widget): NavigationView (its menu from the layout's app:menu),
// TabLayout (a row of tab views tied to a ViewPager), FloatingActionButton, TextInputLayout, the app-bar/coordinator layouts and the
// bottom sheet dialog fragment (its view shown in a dialog the Device reads); nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    // The drawer's menu: items with ids and titles, filled (with the header view) from what its layout element names (app:menu,
    // app:headerLayout) once the inflater gives it its id; picking an item (Menu.PerformIdentifierAction) raises NavigationItemSelected.
    public class NavigationView : FrameLayout
    {
        readonly SimpleMenu menu = new SimpleMenu();
        bool declarationRead;

        public NavigationView(Context context) : base(context) { menu.OnItemSelected = OnItemPicked; }
        public NavigationView(Context context, IAttributeSet attrs) : this(context) { }

        public override int Id
        {
            get => base.Id;
            set
            {
                base.Id = value;
                ReadDeclaration();
            }
        }

        public ColorStateList ItemIconTintList { get; set; }

        public IMenu Menu
        {
            get
            {
                ReadDeclaration();
                return menu;
            }
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        // The layout inflater hands views no attributes, so the menu and header named by this view's element are looked up by its id.
        void ReadDeclaration()
        {
            if (declarationRead || base.Id == -1)
            {
                return;
            }
            declarationRead = true;
            var element = LayoutDeclaration.Find(this);
            if (element == null)
            {
                return;
            }
            var header = LayoutDeclaration.ResourceId("layout", LayoutDeclaration.AppAttribute(element, "headerLayout"));
            if (header != 0)
            {
                LayoutInflater.From(Context).Inflate(header, this, true);
            }
            var menuId = LayoutDeclaration.ResourceId("menu", LayoutDeclaration.AppAttribute(element, "menu"));
            if (menuId != 0)
            {
                new MenuInflater(Context).Inflate(menuId, menu);
            }
        }

        bool OnItemPicked(IMenuItem item)
        {
            var handler = NavigationItemSelected;
            if (handler == null)
            {
                return false;
            }
            var e = new NavigationItemSelectedEventArgs(true, item);
            handler(this, e);
            return e.Handled;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; }
        }
    }

    // Finds the layout XML element that declared a view, by the view's id, for the app:* attributes the inflater does not pass on.
    internal static class LayoutDeclaration
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        const string AppNs = "http://schemas.android.com/apk/res-auto";

        internal static XElement Find(View view)
        {
            var idName = AppResources.NameOf("id", view.Id);
            var dir = Path.Combine(AppResources.AppFolder, "Resources", "layout");
            if (idName == null || !Directory.Exists(dir))
            {
                return null;
            }
            var typeName = view.GetType().Name;
            foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                XDocument document;
                try
                {
                    document = XDocument.Load(file);
                }
                catch (System.Xml.XmlException)
                {
                    continue;
                }
                foreach (var element in document.Descendants())
                {
                    var id = (string)element.Attribute(XName.Get("id", AndroidNs));
                    var localName = element.Name.LocalName;
                    if (id != null && id.Substring(id.IndexOf('/') + 1) == idName && localName.Substring(localName.LastIndexOf('.') + 1) == typeName)
                    {
                        return element;
                    }
                }
            }
            return null;
        }

        internal static string AppAttribute(XElement element, string name) => (string)element.Attribute(XName.Get(name, AppNs));

        // "@menu/drawer" to the value of the app's Resource.Menu.drawer; 0 when there is none.
        internal static int ResourceId(string kind, string reference)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return 0;
            }
            var name = reference.Substring(reference.IndexOf('/') + 1);
            var type = AppResources.ResourceClass?.GetNestedType(char.ToUpperInvariant(kind[0]) + kind.Substring(1), BindingFlags.Public | BindingFlags.NonPublic);
            return type?.GetField(name, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) is int value ? value : 0;
        }
    }

    // A row of tabs, each a tab view the device can read and tap. SetupWithViewPager makes one tab per page (the adapter's page titles)
    // and keeps the selected tab and the pager's current page together.
    public class TabLayout : HorizontalScrollView
    {
        readonly LinearLayout strip;
        readonly List<Tab> tabs = new List<Tab>();
        ViewPager viewPager;

        public TabLayout(Context context) : base(context)
        {
            strip = new LinearLayout(context);
            base.AddView(strip, -1, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
        }

        public TabLayout(Context context, IAttributeSet attrs) : this(context) { }

        public int TabCount => tabs.Count;
        public int SelectedTabPosition => tabs.FindIndex(t => t.IsSelected);
        public int SelectedTabIndicatorColor { get; private set; }

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        public void SetSelectedTabIndicatorColor(int color) => SelectedTabIndicatorColor = color;

        public void SetupWithViewPager(ViewPager viewPager)
        {
            if (this.viewPager != null)
            {
                this.viewPager.PageSelected -= OnPageSelected;
                this.viewPager.AdapterChanged -= OnAdapterChanged;
            }
            this.viewPager = viewPager;
            if (viewPager != null)
            {
                viewPager.PageSelected += OnPageSelected;
                viewPager.AdapterChanged += OnAdapterChanged;
            }
            PopulateFromPager();
        }

        void OnPageSelected(object sender, int position) => Select(GetTabAt(position), false);

        void OnAdapterChanged(object sender, EventArgs e) => PopulateFromPager();

        void PopulateFromPager()
        {
            tabs.Clear();
            strip.RemoveAllViews();
            var adapter = viewPager?.Adapter;
            if (adapter == null)
            {
                return;
            }
            for (int i = 0; i < adapter.Count; i++)
            {
                var tab = new Tab(this, i, adapter.GetPageTitle(i));
                tabs.Add(tab);
                strip.AddView(tab.View, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
            }
            Select(GetTabAt(viewPager.CurrentItem), false);
        }

        void Select(Tab tab, bool movePager)
        {
            if (tab == null)
            {
                return;
            }
            foreach (var other in tabs)
            {
                other.View.Selected = other == tab;
            }
            if (movePager && viewPager != null && viewPager.CurrentItem != tab.Position)
            {
                viewPager.CurrentItem = tab.Position;
            }
        }

        public sealed class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;

            internal Tab(TabLayout parent, int position, string text)
            {
                this.parent = parent;
                Position = position;
                View = new TabView(parent.Context, this) { Text = text ?? "" };
            }

            public int Position { get; }
            public TabView View { get; }
            public bool IsSelected => View.Selected;

            public string Text
            {
                get => View.Text;
                // A null text is stored as an empty string, so Text never returns null, unlike the
                // library's Tab, which gives the null back.
                set => View.Text = value ?? "";
            }

            public void Select() => parent.Select(this, true);
        }

        // One tab on screen: its text, and a tap selects it.
        public sealed class TabView : TextView
        {
            internal TabView(Context context, Tab tab) : base(context)
            {
                Clickable = true;
                Gravity = GravityFlags.Center;
                Click += (sender, e) => tab.Select();
            }
        }
    }

    /// <summary>
    /// Derives from ImageView here, where the library's FloatingActionButton is an ImageButton, so
    /// a check for ImageButton fails on it.
    /// </summary>
    public class FloatingActionButton : ImageView
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // Wraps an EditText; keeps the error it shows under it.
    public class TextInputLayout : LinearLayout
    {
        string error;

        public TextInputLayout(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : this(context) { }

        public bool ErrorEnabled { get; set; }

        // Setting a non-empty error turns the error on, as TextInputLayout does.
        public string Error
        {
            get => error;
            set
            {
                error = string.IsNullOrEmpty(value) ? null : value;
                if (error != null)
                {
                    ErrorEnabled = true;
                }
            }
        }
    }

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public Behavior Behavior { get; set; }
        }

        public abstract class Behavior : Java.Lang.Object
        {
            protected Behavior() { }
            protected Behavior(Context context, IAttributeSet attrs) { }
        }
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
        }

        public AppBarLayout(Context context, IAttributeSet attrs) : this(context) { }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public int ScrollFlags { get; set; } = 1;
        }

        public class Behavior : CoordinatorLayout.Behavior
        {
            public Behavior() { }
            public Behavior(Context context, IAttributeSet attrs) : base(context, attrs) { }
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context context) : base(context) { }
        public CollapsingToolbarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Drawable ContentScrim { get; set; }

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : FrameLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class BottomSheetBehavior : CoordinatorLayout.Behavior
    {
        public BottomSheetBehavior() { }
    }

    public class BottomSheetDialog : Android.App.Dialog
    {
        public BottomSheetDialog(Context context) : base(context) { }
    }

    // Its view is shown in a BottomSheetDialog, which the Device sees as the open dialog.
    public class BottomSheetDialogFragment : Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// Built from the Activity with no theme passed, where the library uses the fragment's
        /// context and its theme.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState) => new BottomSheetDialog(Activity);
    }

    // A message bar at the bottom: Show makes it Snackbar.LastShown for the device.
    public sealed class Snackbar : Java.Lang.Object
    {
        Snackbar(View view, string text, int duration)
        {
            View = view;
            Text = text;
            Duration = duration;
        }

        public static Snackbar LastShown { get; private set; }

        public View View { get; }
        public string Text { get; }
        public int Duration { get; }

        /// <summary>
        /// The view is kept as given, unlike the library, which looks up from it for a
        /// CoordinatorLayout or the content frame and throws IllegalArgumentException when it finds
        /// neither.
        /// </summary>
        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);

        /// <summary>
        /// Nothing is displayed or hidden after Duration, and the snackbar stays LastShown until
        /// another one is shown.
        /// </summary>
        public void Show() => LastShown = this;
    }
}
