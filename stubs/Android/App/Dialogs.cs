// Stand-in for Mono.Android's Android.App dialogs (Dialog, AlertDialog with its Builder, ProgressDialog): showing one records it with the Device, which reads its title, message, view and buttons and can press them; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        bool created;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public virtual Window Window => window ?? (window = new Window(Context));
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool CanceledOnTouchOutside { get; private set; } = true;

        // What the device reads: the title set on the dialog and the view it shows (null until one is set).
        public string TitleText { get; protected set; }
        public View ContentView => Window.ContentParent.GetChildAt(0);

        public event EventHandler DismissEvent;

        public virtual void SetTitle(string title) => TitleText = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;
        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public void Create()
        {
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
        }

        // As on Android, the first Show() runs OnCreate, then OnStart; the dialog then is the Device's open dialog.
        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            Create();
            OnStart();
            IsShowing = true;
            Device.DialogShown(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Device.DialogDismissed(this);
            OnStop();
            // DismissEvent is raised at once, inside Dismiss. Android instead sends the dismiss
            // message to the dialog's handler, so its listener runs later on the UI thread.
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cancelling only dismisses here, because this stub has no cancel listener or OnCancel
        /// step. Android first delivers the cancel message to its cancel listener and then
        /// dismisses.
        /// </summary>
        public virtual void Cancel() => Dismiss();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
    }

    public class AlertDialog : Dialog
    {
        readonly List<(DialogButtonType Which, string Text, EventHandler<DialogClickEventArgs> Handler)> buttons =
            new List<(DialogButtonType, string, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context) { }

        public string MessageText { get; private set; }
        public View CustomView { get; private set; }

        // The buttons' texts in the order Android lays them out (negative, neutral, positive).
        public IReadOnlyList<string> ButtonTexts => buttons.OrderBy(b => b.Which == DialogButtonType.Positive ? 2 : b.Which == DialogButtonType.Neutral ? 1 : 0).Select(b => b.Text).ToList();

        public virtual void SetMessage(string message) => MessageText = message;
        public void SetView(View view) { CustomView = view; SetContentView(view); }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            buttons.RemoveAll(b => (int)b.Which == whichButton);
            buttons.Add(((DialogButtonType)whichButton, text, handler));
        }

        // Presses the button with this text, as a tap does: its handler runs, then the dialog is dismissed.
        public bool ClickButton(string text)
        {
            var index = buttons.FindIndex(b => b.Text == text);
            if (index < 0)
            {
                return false;
            }
            var button = buttons[index];
            button.Handler?.Invoke(this, new DialogClickEventArgs((int)button.Which));
            Dismiss();
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            string title;
            string message;
            View view;
            bool cancelable = true;
            readonly List<(DialogButtonType, string, EventHandler<DialogClickEventArgs>)> buttons = new List<(DialogButtonType, string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(DialogButtonType.Positive, text, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => AddButton(DialogButtonType.Negative, text, handler);

            Builder AddButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons.RemoveAll(b => b.Item1 == which);
                buttons.Add((which, text, handler));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                dialog.SetTitle(title);
                dialog.SetMessage(message);
                if (view != null)
                {
                    dialog.SetView(view);
                }
                dialog.SetCancelable(cancelable);
                foreach (var (which, text, handler) in buttons)
                {
                    dialog.SetButton((int)which, text, handler);
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public enum ProgressDialogStyle
    {
        Spinner = 0,
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        /// <summary>
        /// This stub only stores the flag and draws nothing. On Android it switches the progress
        /// display between indeterminate and determinate.
        /// </summary>
        public bool Indeterminate { get; set; }
        public ProgressDialogStyle Style { get; private set; }

        public void SetProgressStyle(ProgressDialogStyle style) => Style = style;
    }
}
