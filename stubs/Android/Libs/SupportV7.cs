// Stand-in for the Android support library v7 (Android.Support.V7.*): AppCompatActivity with its toolbar action bar, the AppCompat AlertDialog
// (android-core's AlertDialog), Toolbar, CardView, RecyclerView (rows made from its adapter when read), SearchView and PopupMenu; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        // The toolbar becomes the action bar: it shows the activity's title and options menu, and its up button is the Home item.
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            if (SupportActionBar != null)
            {
                SupportActionBar.Toolbar.Host = null;
            }
            if (toolbar == null)
            {
                SupportActionBar = null;
                return;
            }
            toolbar.Host = this;
            if (string.IsNullOrEmpty(toolbar.Title) && !string.IsNullOrEmpty(Title))
            {
                toolbar.Title = Title;
            }
            SupportActionBar = new ActionBar(toolbar);
        }

        // The menu the options menu is made in: with a support action bar it is the toolbar's own menu, as in AppCompat; null otherwise.
        internal SimpleMenu NewOptionsMenu()
        {
            var menu = SupportActionBar?.Toolbar.OwnMenu;
            menu?.Clear();
            return menu;
        }
    }

    // The action bar made from a Toolbar by SetSupportActionBar: its title is the toolbar's.
    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            Toolbar = toolbar;
        }

        internal Android.Support.V7.Widget.Toolbar Toolbar { get; }

        public string Title
        {
            get => Toolbar.Title;
            set => Toolbar.Title = value;
        }

        // Whether the up/home button shows at the toolbar's start; pressing it is the Home options item.
        public bool DisplayHomeAsUp => Toolbar.NavigationButtonShown;
        public int HomeAsUpIndicator { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => Toolbar.NavigationButtonShown = showHomeAsUp;

        // A no-op for a toolbar action bar, as in AppCompat's ToolbarActionBar.
        public void SetDefaultDisplayHomeAsUpEnabled(bool enabled) { }

        public void SetHomeAsUpIndicator(int resId) => HomeAsUpIndicator = resId;

        public void SetHomeButtonEnabled(bool enabled) { }
        public void SetDisplayShowHomeEnabled(bool showHome) { }
    }

    // AppCompat's alert dialog: the same dialog as Android.App.AlertDialog.
    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context) : base(context) { }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context) { }
        }
    }
}

namespace Android.Support.V7.Widget
{
    // A toolbar keeps its title and menu. Set as an activity's support action bar, its menu is the activity's options menu
    // (picking an item calls OnOptionsItemSelected) and its up button is the Home item.
    public class Toolbar : ViewGroup
    {
        internal readonly SimpleMenu OwnMenu = new SimpleMenu();

        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal Android.App.Activity Host { get; set; }

        public string Title { get; set; }

        public bool NavigationButtonShown { get; internal set; }

        // Its own menu; as an activity's support action bar, the activity's options menu.
        public IMenu Menu => Host?.OptionsMenu ?? OwnMenu;
    }

    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    // Its children are the rows its adapter makes (OnCreateViewHolder, then OnBindViewHolder), one per item, made when the children are
    // first read after SetAdapter or NotifyDataSetChanged; holders are kept and bound again, as RecyclerView recycles them.
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        bool rowsStale;
        bool building;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override int ChildCount
        {
            get
            {
                EnsureRows();
                return base.ChildCount;
            }
        }

        public override View GetChildAt(int index)
        {
            EnsureRows();
            return base.GetChildAt(index);
        }

        public Adapter GetAdapter() => adapter;

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
            {
                this.adapter.Owners.Remove(this);
            }
            this.adapter = adapter;
            adapter?.Owners.Add(this);
            holders.Clear();
            base.RemoveAllViews();
            rowsStale = true;
        }

        public LayoutManager GetLayoutManager() => layoutManager;

        public void SetLayoutManager(LayoutManager layout) => layoutManager = layout;

        internal void MarkStale() => rowsStale = true;

        void EnsureRows()
        {
            if (!rowsStale || building)
            {
                return;
            }
            building = true;
            try
            {
                rowsStale = false;
                base.RemoveAllViews();
                int count = adapter?.ItemCount ?? 0;
                var rows = new List<ViewHolder>();
                for (int position = 0; position < count; position++)
                {
                    int viewType = adapter.GetItemViewType(position);
                    var holder = position < holders.Count && holders[position].ItemViewType == viewType ? holders[position] : null;
                    if (holder == null)
                    {
                        holder = adapter.OnCreateViewHolder(this, viewType);
                        holder.ItemViewType = viewType;
                    }
                    holder.Position = position;
                    adapter.OnBindViewHolder(holder, position);
                    rows.Add(holder);
                    (holder.ItemView.Parent as ViewGroup)?.RemoveView(holder.ItemView);
                    base.AddView(holder.ItemView);
                }
                holders.Clear();
                holders.AddRange(rows);
            }
            finally
            {
                building = false;
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Owners = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            public void NotifyDataSetChanged()
            {
                foreach (var owner in Owners)
                {
                    owner.MarkStale();
                }
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            public View ItemView { get; }
            public int Position { get; internal set; } = -1;
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) { }

        public int Orientation { get; set; } = Vertical;
    }

    // Only named by a "using static" of the app; it keeps nothing.
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    // A menu shown next to its anchor: Show makes it the open popup (PopupMenu.Showing) for the device, which picks an item through the menu;
    // picking one raises MenuItemClick and closes it.
    public class PopupMenu : Java.Lang.Object
    {
        readonly SimpleMenu menu = new SimpleMenu();

        public PopupMenu(Context context, View anchor)
        {
            Context = context;
            Anchor = anchor;
            menu.OnItemSelected = OnItemPicked;
        }

        // The popup menu on screen, or null.
        public static PopupMenu Showing { get; private set; }

        public Context Context { get; }
        public View Anchor { get; }
        public IMenu Menu => menu;

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void Show() => Showing = this;

        public void Dismiss()
        {
            if (Showing == this)
            {
                Showing = null;
            }
        }

        bool OnItemPicked(IMenuItem item)
        {
            var handler = MenuItemClick;
            var e = new MenuItemClickEventArgs(true, item);
            handler?.Invoke(this, e);
            Dismiss();
            return handler != null && e.Handled;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }
}
