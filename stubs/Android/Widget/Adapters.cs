// Stand-in for Mono.Android's Android.Widget adapter views and adapters (AdapterView, AbsListView, ListView, GridView, BaseAdapter, BaseAdapter<T>): a list builds its row views from its adapter when read (all rows count as visible) and raises ItemClick/ItemLongClick when the device taps a row.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // Lets the lists showing this adapter know that their rows must be built again.
        internal event Action DataSetChanged;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    // The rows of an adapter view are its children: they are asked from the adapter (GetView) the first time they are read after
    // the adapter was set or said its data changed. The device reads them with ChildCount/GetChildAt and taps them with PerformItemClick.
    public abstract class AdapterView : ViewGroup
    {
        List<View> rows = new List<View>();
        bool rowsStale = true;
        bool building;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        internal abstract IAdapter RawAdapter { get; }

        public int Count => RawAdapter?.Count ?? 0;
        public int FirstVisiblePosition => 0;
        public int LastVisiblePosition => Count - 1;

        internal void AdapterChanged(IAdapter oldAdapter, IAdapter newAdapter)
        {
            if (oldAdapter is BaseAdapter oldBase)
            {
                oldBase.DataSetChanged -= MarkRowsStale;
            }
            if (newAdapter is BaseAdapter newBase)
            {
                newBase.DataSetChanged += MarkRowsStale;
            }
            MarkRowsStale();
        }

        void MarkRowsStale() => rowsStale = true;

        // Builds the rows again from the adapter, as a new layout pass would.
        public void RefreshRows()
        {
            rowsStale = true;
            EnsureRows();
        }

        void EnsureRows()
        {
            if (building || (!rowsStale && rows.Count == Count))
            {
                return;
            }
            building = true;
            try
            {
                foreach (var old in rows)
                {
                    if (old != null && old.Parent == this)
                    {
                        old.Parent = null;
                    }
                }
                rows = new List<View>();
                rowsStale = false;
                var adapter = RawAdapter;
                int count = adapter?.Count ?? 0;
                for (int i = 0; i < count; i++)
                {
                    // Always passes null as convertView, so adapters never get a recycled row to
                    // reuse; Android's lists hand scrapped rows back here.
                    var row = adapter.GetView(i, null, this);
                    if (row != null && row.Parent == null)
                    {
                        row.Parent = this;
                    }
                    rows.Add(row);
                }
            }
            finally
            {
                building = false;
            }
        }

        public override int ChildCount
        {
            get
            {
                EnsureRows();
                return rows.Count;
            }
        }

        public override View GetChildAt(int index)
        {
            EnsureRows();
            return index >= 0 && index < rows.Count ? rows[index] : null;
        }

        // Like Android's findViewById, searches only the rows already built (laid out), without asking the adapter for new ones.
        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }
            foreach (var row in rows)
            {
                var found = row?.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// These throw System.NotSupportedException; in Mono.Android the same calls fail with
        /// Java.Lang.UnsupportedOperationException.
        /// </summary>
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params) => throw new NotSupportedException("addView(View, int, LayoutParams) is not supported in AdapterView");
        public override void RemoveView(View view) => throw new NotSupportedException("removeView(View) is not supported in AdapterView");
        public override void RemoveAllViews() => throw new NotSupportedException("removeAllViews() is not supported in AdapterView");

        public bool PerformItemClick(View view, int position, long id)
        {
            var handler = ItemClick;
            if (handler == null)
            {
                return false;
            }
            handler(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        // Taps the row at position as the device does (not when the list is disabled or hidden).
        public bool PerformItemClick(int position)
        {
            if (!Tappable || position < 0 || position >= Count)
            {
                return false;
            }
            return PerformItemClick(GetChildAt(position), position, RawAdapter?.GetItemId(position) ?? position);
        }

        // Long-presses the row at position; returns whether a handler took it.
        public bool PerformItemLongClick(int position)
        {
            var handler = ItemLongClick;
            if (handler == null || !Tappable || position < 0 || position >= Count)
            {
                return false;
            }
            var e = new ItemLongClickEventArgs(true, this, GetChildAt(position), position, RawAdapter?.GetItemId(position) ?? position);
            handler(this, e);
            return e.Handled;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract T Adapter { get; set; }
        internal override IAdapter RawAdapter => Adapter;
    }

    // Every row counts as visible: FirstVisiblePosition is 0 and LastVisiblePosition is Count - 1, so scrolling changes nothing.
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        IListAdapter adapter;

        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ScrollEventArgs> Scroll;
        IOnScrollListener scrollListener;

        public override IListAdapter Adapter
        {
            get => adapter;
            set
            {
                var old = adapter;
                adapter = value;
                AdapterChanged(old, value);
            }
        }

        public void SetOnScrollListener(IOnScrollListener l) => scrollListener = l;

        /// <summary>
        /// All three only raise the scroll callbacks with every row visible. The y offset and the
        /// position are ignored, no item is selected and OnScrollStateChanged is never called. On
        /// Android these calls scroll the list, SetSelection selects the item, and scroll state
        /// changes are reported.
        /// </summary>
        public void ScrollListBy(int y) => RaiseScroll();
        public void SmoothScrollToPosition(int position) => RaiseScroll();
        public void SetSelection(int position) => RaiseScroll();

        void RaiseScroll()
        {
            Scroll?.Invoke(this, new ScrollEventArgs(this, FirstVisiblePosition, Count, Count));
            scrollListener?.OnScroll(this, FirstVisiblePosition, Count, Count);
        }

        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount;
            }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
    }

    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2,
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int DividerHeight { get; set; }
        public Drawable Divider { get; set; }
    }

    public enum StretchMode
    {
        NoStretch = 0,
        StretchSpacing = 1,
        StretchColumnWidth = 2,
        ColumnStretch = 2,
        StretchSpacingUniform = 3,
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int NumColumns { get; private set; } = 1;
        public int ColumnWidth { get; private set; }
        public int HorizontalSpacing { get; private set; }
        public int VerticalSpacing { get; private set; }
        public StretchMode StretchMode { get; set; } = StretchMode.StretchColumnWidth;
        public GravityFlags Gravity { get; private set; } = GravityFlags.Start;
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public void SetNumColumns(int numColumns) => NumColumns = numColumns;
        public void SetColumnWidth(int columnWidth) => ColumnWidth = columnWidth;
        public void SetHorizontalSpacing(int horizontalSpacing) => HorizontalSpacing = horizontalSpacing;
        public void SetVerticalSpacing(int verticalSpacing) => VerticalSpacing = verticalSpacing;
    }
}
