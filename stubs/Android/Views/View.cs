// Stand-in for Mono.Android's Android.Views.View and ViewGroup: a plain view tree that keeps ids, text-free state, layout params, children and listeners, and raises click/long-click events when the device calls PerformClick/PerformLongClick; nothing is measured or drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }

    public interface IViewManager : IJavaObject
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; private set; }
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public IViewParent Parent { get; internal set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool IsFocused { get; private set; }
        public virtual bool Selected { get; set; }
        public bool Clickable { get; set; }
        public bool KeepScreenOn { get; set; }
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public bool NestedScrollingEnabled { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual Drawable Background { get; set; }
        public virtual ColorStateList BackgroundTintList { get; set; }
        public virtual TextAlignment TextAlignment { get; set; } = TextAlignment.Gravity;
        public float Alpha { get; set; } = 1f;
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public float Elevation { get; set; }
        public float X { get; set; }
        public float Y { get; set; }
        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int MinimumHeight { get; private set; }
        public int MinimumWidth { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        /// <summary>
        /// On Android, Width and Height come from the last layout pass; in this stub they are the
        /// layout params' size when it is positive, otherwise the measured size, which stays 0
        /// unless OnMeasure sets it.
        /// </summary>
        public int Width => LayoutParameters != null && LayoutParameters.Width > 0 ? LayoutParameters.Width : MeasuredWidth;
        public int Height => LayoutParameters != null && LayoutParameters.Height > 0 ? LayoutParameters.Height : MeasuredHeight;
        public int Left => (int)X;
        public int Top => (int)Y;
        public int Right => (int)X + Width;
        public int Bottom => (int)Y + Height;
        public Resources Resources => Context?.Resources;
        public ViewTreeObserver ViewTreeObserver => viewTreeObserver ?? (viewTreeObserver = new ViewTreeObserver());
        ViewTreeObserver viewTreeObserver;
        /// <summary>
        /// Android gives a token once the view is attached to a window, while this stub always
        /// gives null.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        // Whether the view and all its parents are visible.
        public bool IsShown => Visibility == ViewStates.Visible && (!(Parent is View parent) || parent.IsShown);

        // Whether a finger could tap it: enabled and shown.
        internal bool Tappable => Enabled && IsShown;

        // Taps the view as the device does: runs its Click handlers when it is enabled and shown.
        public virtual bool PerformClick()
        {
            // Android's PerformClick runs the click listener even on a disabled or hidden view,
            // while this stub returns false without calling it unless the view is enabled and
            // shown.
            if (!Tappable)
            {
                return false;
            }
            return CallOnClick();
        }

        public bool CallOnClick()
        {
            var handler = Click;
            if (handler == null)
            {
                return false;
            }
            handler(this, EventArgs.Empty);
            return true;
        }

        // Long-presses the view as the device does; returns whether a handler took it.
        public virtual bool PerformLongClick()
        {
            var handler = LongClick;
            if (!Tappable || handler == null)
            {
                return false;
            }
            var e = new LongClickEventArgs(true);
            handler(this, e);
            return e.Handled;
        }

        public bool HasClickHandler => Click != null;
        public bool HasLongClickHandler => LongClick != null;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => BackgroundResource = resid;
        public int BackgroundResource { get; private set; }
        public void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
        /// <summary>
        /// Android uses this flag for system-window insets, while this stub ignores the argument.
        /// </summary>
        public void SetFitsSystemWindows(bool fitSystemWindows) { }
        public void SetY(float y) => Y = y;

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        /// <summary>
        /// Android refuses focus for a view that cannot take it and moves focus away from the
        /// previous view, while this stub always succeeds, raises FocusChange each time and leaves
        /// any other focused view focused.
        /// </summary>
        public bool RequestFocus()
        {
            IsFocused = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (!IsFocused)
            {
                return;
            }
            IsFocused = false;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        public virtual void ComputeScroll() { }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public bool Post(Action action) => new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(action);
        public bool PostDelayed(Action action, long delayMillis) => new Android.OS.Handler(Android.OS.Looper.MainLooper).PostDelayed(action, delayMillis);

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;

        internal virtual View FindViewTraversal(int id) => id == Id ? this : null;

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom;
            }
            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
            public int OldLeft { get; }
            public int OldTop { get; }
            public int OldRight { get; }
            public int OldBottom { get; }
        }
    }

    public class ViewGroup : View, IViewParent, IViewManager
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;

        public virtual int ChildCount => children.Count;
        public virtual View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child?.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null)
            {
                throw new ArgumentException("Cannot add a null child view to a ViewGroup");
            }
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            // Android checks the params against the group and converts them when they do not fit,
            // while this stub stores whatever params it is given.
            child.LayoutParameters = @params;
            child.Parent = this;
            if (index < 0 || index > children.Count)
            {
                children.Add(child);
            }
            else
            {
                children.Insert(index, child);
            }
        }

        public virtual void RemoveView(View view)
        {
            if (view != null && children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public virtual void RemoveViewAt(int index) => RemoveView(GetChildAt(index));

        public virtual void RemoveAllViews()
        {
            foreach (var child in children)
            {
                child.Parent = null;
            }
            children.Clear();
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        // The layout params a child inflated from XML gets inside this group (Android's generateLayoutParams(AttributeSet)).
        internal virtual LayoutParams CreateLayoutParams(int width, int height) => new MarginLayoutParams(width, height);

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }
            for (int i = 0; i < ChildCount; i++)
            {
                var found = GetChildAt(i)?.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        IViewParent IViewParent.Parent => Parent;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                {
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                }
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    // Stand-in for View.Animate(): the animated values are set at once when Start() is called.
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly List<Action> changes = new List<Action>();

        internal ViewPropertyAnimator(View view) { this.view = view; }

        public ViewPropertyAnimator ScaleX(float value) { changes.Add(() => view.ScaleX = value); return this; }
        public ViewPropertyAnimator ScaleY(float value) { changes.Add(() => view.ScaleY = value); return this; }
        public ViewPropertyAnimator Alpha(float value) { changes.Add(() => view.Alpha = value); return this; }
        /// <summary>
        /// The duration is ignored, since Start applies every change at once.
        /// </summary>
        public ViewPropertyAnimator SetDuration(long duration) => this;

        /// <summary>
        /// Android starts a property animation on its own even without Start(), while this stub
        /// changes nothing until Start() is called.
        /// </summary>
        public void Start()
        {
            foreach (var change in changes)
            {
                change();
            }
            changes.Clear();
        }
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 131072,
        AfterDescendants = 262144,
        BlockDescendants = 393216,
    }

    public enum TextAlignment
    {
        Gravity = 1,
        TextEnd = 3,
        Center = 4,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Center = 17,
        Top = 48,
        Bottom = 80,
        Start = 8388611,
        End = 8388613,
    }
}

namespace Android.Views.Animations
{
    // The app imports this namespace but calls nothing in it; this holder keeps the namespace present.
    public static class AnimationUtils
    {
    }
}
