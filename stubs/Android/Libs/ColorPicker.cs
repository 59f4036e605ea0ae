// Stand-in for Net.ArcanaStudio.ColorPicker: ColorPickerView and ColorPickerDialog keep a colour; the device picks one with SelectColor, which raises the change listener.
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Net.ArcanaStudio.ColorPicker
{
    public interface IOnColorChangedListener
    {
        void OnColorChanged(Color color);
    }

    public class ColorPickerView : View
    {
        IOnColorChangedListener listener;
        int color = unchecked((int)0xFF000000);

        public ColorPickerView(Context context) : base(context) { }

        public void SetOnColorChangedListener(IOnColorChangedListener listener) => this.listener = listener;

        public Color GetColor() => new Color(color);

        public void SetColor(int color) => this.color = color;

        // Device: the user drags the picker to this colour.
        public void SelectColor(int color)
        {
            this.color = color;
            listener?.OnColorChanged(new Color(color));
        }
    }

    public class ColorPickerDialog : Java.Lang.Object
    {
        // The dialog on screen, for the device to read and answer; null when none is showing.
        public static ColorPickerDialog Showing { get; private set; }

        ColorPickerDialog(Builder builder, Activity activity)
        {
            Color = builder.Color;
            Type = builder.Type;
            AllowPresets = builder.AllowPresets;
            ShowAlphaSlider = builder.ShowAlphaSlider;
            Activity = activity;
        }

        public int Color { get; private set; }
        public DialogType Type { get; }
        public bool AllowPresets { get; }
        public bool ShowAlphaSlider { get; }
        public Activity Activity { get; }

        public static Builder NewBuilder() => new Builder();

        // Device: the user picks this colour and closes the dialog.
        public void SelectColor(int color)
        {
            Color = color;
            Dismiss();
            (Activity as IOnColorChangedListener)?.OnColorChanged(new Color(color));
        }

        /// <summary>
        /// This only clears Showing when this dialog is the one held there, and no window closes,
        /// unlike the library's dismiss.
        /// </summary>
        public void Dismiss()
        {
            if (Showing == this)
            {
                Showing = null;
            }
        }

        public enum DialogType
        {
            Custom,
            Preset
        }

        public class Builder : Java.Lang.Object
        {
            internal int Color { get; private set; } = unchecked((int)0xFF000000);
            internal DialogType Type { get; private set; } = DialogType.Preset;
            internal bool AllowPresets { get; private set; } = true;
            internal bool ShowAlphaSlider { get; private set; }

            public Builder SetDialogType(DialogType type)
            {
                Type = type;
                return this;
            }

            public Builder SetColor(int color)
            {
                Color = color;
                return this;
            }

            public Builder SetAllowPresets(bool allowPresets)
            {
                AllowPresets = allowPresets;
                return this;
            }

            public Builder SetShowAlphaSlider(bool showAlphaSlider)
            {
                ShowAlphaSlider = showAlphaSlider;
                return this;
            }

            /// <summary>
            /// Showing a dialog here only records it in Showing, replacing any dialog held there
            /// before, and nothing appears on screen, unlike the library, whose Show puts the
            /// picker dialog up over the activity.
            /// </summary>
            public void Show(Activity activity) => Showing = new ColorPickerDialog(this, activity);
        }
    }
}
