// Stand-in for Mono.Android's Android.Widget layouts and simple widgets (LinearLayout, FrameLayout, RelativeLayout, ScrollView, HorizontalScrollView, RadioGroup, Space, DatePicker, ImageView, ProgressBar, SeekBar): they keep their children, layout params and values; nothing is measured or drawn.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Orientation Orientation { get; set; } = Orientation.Horizontal;
        public float WeightSum { get; set; } = -1f;
        public GravityFlags Gravity { get; set; } = GravityFlags.Start | GravityFlags.Top;
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => Orientation == Orientation.Vertical
            ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            : new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams l)
                {
                    Weight = l.Weight;
                    Gravity = l.Gravity;
                }
            }

            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            /// <summary>
            /// Gravity is not copied here even when source is a FrameLayout.LayoutParams, unlike
            /// Android, whose overload for that type copies it, so the copy keeps the -1 default.
            /// </summary>
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public GravityFlags Gravity { get; private set; } = GravityFlags.Start | GravityFlags.Top;
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        internal override ViewGroup.LayoutParams CreateLayoutParams(int width, int height) => new LayoutParams(width, height);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }
    }

    // The app only imports GridLayout's static members (using static); no grid is laid out.
    public class GridLayout : ViewGroup
    {
        public GridLayout(Context context) : base(context) { }
        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected GridLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    // Scrolling containers hold one child; all of it counts as shown.
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool FillViewport { get; set; }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool FillViewport { get; set; }
    }

    // Keeps one of its RadioButton children checked; checking one unchecks the others and raises CheckedChange.
    public class RadioGroup : LinearLayout
    {
        static int nextId = 0x00F00000;
        bool updating;

        public RadioGroup(Context context) : base(context) { Orientation = Orientation.Vertical; }
        /// <summary>
        /// The attributes are ignored here, unlike Android, which reads the group's orientation and
        /// its initially checked button from them.
        /// </summary>
        public RadioGroup(Context context, IAttributeSet attrs) : this(context) { }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if (child is RadioButton radio)
            {
                if (radio.Id == -1)
                {
                    radio.Id = ++nextId;
                }
                radio.CheckedChangedInternal += OnChildChecked;
                if (radio.Checked)
                {
                    OnChildChecked(radio);
                }
            }
        }

        public override void RemoveView(View view)
        {
            if (view is RadioButton radio)
            {
                radio.CheckedChangedInternal -= OnChildChecked;
            }
            base.RemoveView(view);
        }

        public override void RemoveAllViews()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton radio)
                {
                    radio.CheckedChangedInternal -= OnChildChecked;
                }
            }
            base.RemoveAllViews();
        }

        /// <summary>
        /// An id of -1 gets no special case here, unlike Android, where Check(-1) clears the
        /// selection and unchecks every button.
        /// </summary>
        public void Check(int id)
        {
            if (FindViewById(id) is RadioButton radio)
            {
                radio.Checked = true;
            }
        }

        void OnChildChecked(CompoundButton button)
        {
            if (updating || !button.Checked)
            {
                if (!updating && button.Id == CheckedRadioButtonId)
                {
                    SetCheckedId(-1);
                }
                return;
            }
            updating = true;
            for (int i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton other && other != button)
                {
                    other.Checked = false;
                }
            }
            updating = false;
            SetCheckedId(button.Id);
        }

        void SetCheckedId(int id)
        {
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
    }

    public sealed class Space : View
    {
        public Space(Context context) : base(context) { Visibility = ViewStates.Invisible; }
        public Space(Context context, IAttributeSet attrs) : this(context) { }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Net.Uri ImageUri { get; private set; }
        public int ImageResource { get; private set; }
        public Drawable Drawable { get; private set; }
        public ScaleType ImageScaleType { get; private set; } = ScaleType.FitCenter;

        /// <summary>
        /// Each setter here stores only its own value and leaves the others as they were, so
        /// Drawable keeps an earlier image after SetImageResource or SetImageURI, unlike Android,
        /// where each setter replaces the shown drawable.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) => ImageUri = uri;
        public void SetImageResource(int resId) => ImageResource = resId;
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetScaleType(ScaleType scaleType) => ImageScaleType = scaleType;

        // Java enum ImageView.ScaleType, bound by Xamarin as a class with static members.
        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public override string ToString() => name;

            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
        }
    }

    public class ProgressBar : View
    {
        int progress;

        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Indeterminate { get; set; }
        /// <summary>
        /// Lowering Max here leaves a larger current Progress unchanged until Progress is set
        /// again, unlike Android, which lowers the progress to the new maximum.
        /// </summary>
        public virtual int Max { get; set; } = 100;
        public ColorStateList ProgressTintList { get; set; }
        public ColorStateList ProgressBackgroundTintList { get; set; }

        public virtual int Progress
        {
            get => progress;
            set => SetProgressInternal(value, false);
        }

        internal void SetProgressInternal(int value, bool fromUser)
        {
            // Progress is stored and reported even while Indeterminate is true, unlike Android,
            // which ignores progress changes in indeterminate mode.
            value = Math.Max(0, Math.Min(Max, value));
            if (value == progress)
            {
                return;
            }
            progress = value;
            OnProgressRefresh(value, fromUser);
        }

        internal virtual void OnProgressRefresh(int value, bool fromUser) { }
    }

    // A slider: the device drags it through SetProgressFromUser; any change raises ProgressChanged.
    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public void SetProgressFromUser(int progress) => SetProgressInternal(progress, true);

        internal override void OnProgressRefresh(int value, bool fromUser) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }
}
