// Stand-in for Mono.Android's Android.Widget text widgets (TextView, EditText, Button, CompoundButton, RadioButton, Switch): they keep their text, colours, typeface and checked state, and setting Text/Checked raises the events Android raises; nothing is drawn.
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        ICharSequence text = new Java.Lang.String("");

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        // Setting the text (by the app or by the device typing) raises TextChanged and AfterTextChanged, as a TextWatcher sees it.
        public ICharSequence TextFormatted
        {
            get => text;
            set
            {
                var old = text?.ToString() ?? "";
                text = Filter(value ?? new Java.Lang.String(""));
                OnTextSet(old);
            }
        }

        public string Text
        {
            get => text?.ToString() ?? "";
            set => TextFormatted = new Java.Lang.String(value ?? "");
        }

        // The input filters (e.g. InputFilterLengthFilter) see the new text as Android's setText shows it to them.
        ICharSequence Filter(ICharSequence value)
        {
            foreach (var filter in Filters)
            {
                var filtered = filter.FilterFormatted(value, 0, value.Length(), new SpannableStringBuilder(""), 0, 0);
                if (filtered != null)
                {
                    value = filtered;
                }
            }
            return value;
        }

        void OnTextSet(string old)
        {
            var now = Text;
            TextChanged?.Invoke(this, new TextChangedEventArgs(now, 0, old.Length, now.Length));
            // Handlers get a new SpannableStringBuilder holding a copy of the text, not the
            // field's own editable buffer as on Android, so nothing done to it reaches the view.
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new SpannableStringBuilder(now)));
        }

        public string Hint { get; set; }
        public string Error { get; set; }
        public void SetError(string error) => Error = error;

        public int CurrentTextColor { get; private set; } = Color.Black.ToArgb();
        public ColorStateList TextColors { get; private set; }
        public void SetTextColor(Color color) { CurrentTextColor = color.ToArgb(); TextColors = ColorStateList.ValueOf(color); }
        public void SetTextColor(ColorStateList colors) { TextColors = colors; CurrentTextColor = colors.DefaultColor; }

        /// <summary>
        /// TextSize gives back the size in the unit it was set in, so after SetTextSize(Sp, 14) it
        /// reads 14, while Android's TextSize is in pixels and on a screen of scaled density 3
        /// would read 42.
        /// </summary>
        public float TextSize { get; set; } = 14f;
        public ComplexUnitType TextSizeUnit { get; private set; } = ComplexUnitType.Sp;
        public void SetTextSize(ComplexUnitType unit, float size) { TextSizeUnit = unit; TextSize = size; }
        public void SetTextSize(float size) => SetTextSize(ComplexUnitType.Sp, size);

        public Typeface Typeface { get; set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public int TextAppearance { get; private set; }
        /// <summary>
        /// Only the style id is recorded, whereas Android applies the style's text colour, size and
        /// typeface to the view.
        /// </summary>
        public void SetTextAppearance(Context context, int resId) => TextAppearance = resId;
        public void SetTextAppearance(int resId) => TextAppearance = resId;

        public bool SingleLine { get; private set; }
        public void SetSingleLine() => SingleLine = true;
        public void SetSingleLine(bool singleLine) => SingleLine = singleLine;

        /// <summary>
        /// These set the layout parameters' width or height, whereas Android's setWidth and
        /// setHeight fix the view's own minimum and maximum size and leave LayoutParameters alone.
        /// </summary>
        public void SetWidth(int pixels) => SetLayoutSize(pixels, null);
        public void SetHeight(int pixels) => SetLayoutSize(null, pixels);
        public void SetMinWidth(int minPixels) => SetMinimumWidth(minPixels);
        public void SetMinHeight(int minPixels) => SetMinimumHeight(minPixels);
        public int MaxHeight { get; private set; } = int.MaxValue;
        public void SetMaxHeight(int maxPixels) => MaxHeight = maxPixels;

        void SetLayoutSize(int? width, int? height)
        {
            if (LayoutParameters == null)
            {
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            }
            LayoutParameters.Width = width ?? LayoutParameters.Width;
            LayoutParameters.Height = height ?? LayoutParameters.Height;
        }

        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public IInputFilter[] Filters { get; private set; } = new IInputFilter[0];
        public void SetFilters(IInputFilter[] filters) => Filters = filters ?? new IInputFilter[0];
        public JustificationMode JustificationMode { get; set; }

        /// <summary>
        /// Holds the four resource ids passed in, whereas Android's CompoundDrawables gives the
        /// Drawable objects.
        /// </summary>
        public int[] CompoundDrawables { get; private set; } = new int[4];
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) => CompoundDrawables = new[] { left, top, right, bottom };
    }

    // An editable text field: the device types by setting Text, which raises TextChanged/AfterTextChanged.
    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; FocusableInTouchMode = true; }
        /// <summary>
        /// The attribute set is ignored here, unlike Android, which reads the view's attributes
        /// from it.
        /// </summary>
        public EditText(Context context, IAttributeSet attrs) : this(context) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; Gravity = GravityFlags.Center; }
        public Button(Context context, IAttributeSet attrs) : this(context) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    // A two-state button: the device taps it (PerformClick toggles it) or sets Checked; a change raises CheckedChange.
    public abstract class CompoundButton : Button
    {
        bool isChecked;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal event Action<CompoundButton> CheckedChangedInternal;

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                CheckedChangedInternal?.Invoke(this);
            }
        }

        public ColorStateList ButtonTintList { get; set; }

        public virtual void Toggle() => Checked = !Checked;

        public override bool PerformClick()
        {
            if (!Tappable)
            {
                return false;
            }
            Toggle();
            CallOnClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : this(context) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // A radio button can be checked by a tap but not unchecked.
        public override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : this(context) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
