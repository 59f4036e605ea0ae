// Stand-in for the Android system around the app: the static entry point the device program and tests drive (launch, activity stack, open dialogs, toasts, file-pick requests, the UI queue).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public static class Device
    {
        sealed class Record
        {
            public Activity Activity;
            public Activity Caller;
            public int RequestCode;
        }

        public sealed class FilePickRequest
        {
            internal FilePickRequest(Activity activity, int requestCode, Intent intent)
            {
                Activity = activity;
                RequestCode = requestCode;
                Intent = intent;
            }

            public Activity Activity { get; }
            public int RequestCode { get; }
            public Intent Intent { get; }
        }

        static readonly List<Record> stack = new List<Record>();
        static readonly List<Dialog> dialogs = new List<Dialog>();

        // How long DrainQueue waits for async work started on the UI context (Task.Delay, Task.Run) to post back.
        public static TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(60);

        // How many queued items one DrainQueue may run before it gives up (a queue that keeps refilling itself).
        public static int MaxQueueItems { get; set; } = 1000000;

        public static Activity CurrentActivity => stack.Count == 0 ? null : stack[stack.Count - 1].Activity;
        public static IReadOnlyList<Activity> Activities => stack.Select(r => r.Activity).ToList();
        public static Dialog CurrentDialog => dialogs.Count == 0 ? null : dialogs[dialogs.Count - 1];
        public static IReadOnlyList<Dialog> Dialogs => dialogs.ToList();
        public static string LastToast => Android.Widget.Toast.LastShown?.Text;
        public static string LastSnackbar => Android.Support.Design.Widget.Snackbar.LastShown?.Text;
        public static Android.Support.V7.Widget.PopupMenu OpenPopupMenu => Android.Support.V7.Widget.PopupMenu.Showing;
        public static string ToolbarTitle => (CurrentActivity as Android.Support.V7.App.AppCompatActivity)?.SupportActionBar?.Title ?? CurrentActivity?.Title;
        public static FilePickRequest PendingFilePick { get; private set; }

        // Intents meant for other apps (a web page, the store, an e-mail): their data Uri or action, in order.
        public static List<string> Opened { get; } = new List<string>();

        // Starts the app at this activity, as the launcher does, and runs the UI queue until idle. The calling thread becomes the UI thread.
        // Whatever an earlier Start left (activities, dialogs, queued work, a pending pick, opened intents) is dropped first.
        public static Activity Start(Type activityType)
        {
            stack.Clear();
            dialogs.Clear();
            PendingFilePick = null;
            Opened.Clear();
            Looper.MainLooper.Clear();
            var attribute = activityType.GetCustomAttribute<ActivityAttribute>();
            if (attribute?.Name != null && attribute.Name.Contains('.'))
            {
                Application.Package = attribute.Name.Substring(0, attribute.Name.LastIndexOf('.'));
            }
            var version = activityType.Assembly.GetName().Version;
            if (version != null)
            {
                Application.Version = version.Major + "." + version.Minor + "." + Math.Max(0, version.Build);
                Application.VersionNumber = version.Major * 10000 + version.Minor * 100 + Math.Max(0, version.Build);
            }
            Looper.MainLooper.Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(UiSynchronizationContext.Instance);
            var intent = new Intent(Intent.ActionMain) { Component = activityType };
            Activity launched = null;
            Post(() => launched = Launch(null, intent, -1));
            DrainQueue();
            return launched;
        }

        public static T Start<T>() where T : Activity => (T)Start(typeof(T));

        public static void Post(Action action) => new Handler(Looper.MainLooper).Post(action);

        // Runs the UI queue until it is empty and no async work started on it is pending; returns how many items ran.
        // Delayed items run in due order without real waiting (unless such async work is pending, see Looper.RunNext).
        // An exception thrown by an item propagates here; the items after it stay queued.
        public static int DrainQueue()
        {
            if (Looper.MainLooper.Thread == null)
            {
                Looper.MainLooper.Thread = Thread.CurrentThread;
            }
            if (SynchronizationContext.Current != UiSynchronizationContext.Instance)
            {
                SynchronizationContext.SetSynchronizationContext(UiSynchronizationContext.Instance);
            }
            int count = 0;
            do
            {
                while (Looper.MainLooper.RunNext())
                {
                    if (++count > MaxQueueItems)
                    {
                        throw new InvalidOperationException("The UI queue did not settle after " + MaxQueueItems + " items.");
                    }
                }
            }
            while (Looper.MainLooper.WaitForWork(IdleTimeout));
            return count;
        }

        // The back key: closes an open popup menu, else cancels the open dialog if it may be cancelled, else goes to the current activity.
        public static void PressBack()
        {
            if (OpenPopupMenu != null)
            {
                OpenPopupMenu.Dismiss();
                return;
            }
            var dialog = CurrentDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }
                return;
            }
            CurrentActivity?.OnBackPressed();
        }

        // Picks an options-menu item of the current activity by id (Android.Resource.Id.Home is the toolbar's up/home button).
        public static bool SelectOptionsItem(int itemId)
        {
            var activity = CurrentActivity ?? throw new InvalidOperationException("No activity is running.");
            var item = activity.OptionsMenu?.FindItem(itemId);
            if (item == null)
            {
                var menu = new SimpleMenu();
                item = menu.Add(0, itemId, 0, itemId == Android.Resource.Id.Home ? "Navigate up" : "");
            }
            return activity.OnOptionsItemSelected(item);
        }

        // Presses the open AlertDialog's button with this text (its handler runs, then the dialog closes).
        public static void ClickDialogButton(string text)
        {
            if (!(CurrentDialog is AlertDialog dialog))
            {
                throw new InvalidOperationException("No alert dialog is open.");
            }
            if (!dialog.ClickButton(text))
            {
                throw new InvalidOperationException("The dialog has no button \"" + text + "\"; it has: " + string.Join(", ", dialog.ButtonTexts));
            }
        }

        // Answers the pending file pick with this file: the activity gets OnActivityResult(requestCode, Ok, intent with Data = file Uri) and resumes.
        public static void AnswerFilePick(string path)
        {
            var data = new Intent();
            data.SetData(Android.Net.Uri.FromFile(new Java.IO.File(path)));
            FinishFilePick(Result.Ok, data);
        }

        public static void CancelFilePick() => FinishFilePick(Result.Canceled, null);

        static void FinishFilePick(Result result, Intent data)
        {
            var request = PendingFilePick ?? throw new InvalidOperationException("No file pick is pending.");
            PendingFilePick = null;
            var activity = request.Activity;
            activity.PerformActivityResult(request.RequestCode, result, data);
            if (activity == CurrentActivity)
            {
                activity.PerformRestart();
                activity.PerformStart();
                activity.PerformResume();
            }
        }

        internal static void DialogShown(Dialog dialog)
        {
            dialogs.Remove(dialog);
            dialogs.Add(dialog);
        }

        internal static void DialogDismissed(Dialog dialog) => dialogs.Remove(dialog);

        // Context.StartActivity / StartActivityForResult: app activities are created on the UI queue (as Android does, after the
        // caller returns); a file-pick intent becomes the PendingFilePick; anything else is for another app and is only recorded.
        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            if (intent == null)
            {
                throw new ArgumentNullException(nameof(intent));
            }
            var target = intent.Action == Intent.ActionChooser && intent.Extras.Get(Intent.ExtraIntent) is Intent inner ? inner : intent;
            if (target.Component != null)
            {
                Post(() => Launch(from as Activity, target, requestCode));
                return;
            }
            if (requestCode >= 0 && from is Activity caller
                && (target.Action == Intent.ActionGetContent || target.Action == Intent.ActionOpenDocument || target.Action == Intent.ActionPick))
            {
                PendingFilePick = new FilePickRequest(caller, requestCode, target);
                Post(() =>
                {
                    if (caller == CurrentActivity)
                    {
                        caller.PerformPause();
                        caller.PerformStop();
                    }
                });
                return;
            }
            Opened.Add(target.Data?.ToString() ?? target.Action ?? "");
        }

        static Activity Launch(Activity caller, Intent intent, int requestCode)
        {
            if (!typeof(Activity).IsAssignableFrom(intent.Component))
            {
                throw new ActivityNotFoundException("Unable to find explicit activity class " + intent.Component);
            }
            var previous = CurrentActivity;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.Title = intent.Component.GetCustomAttribute<ActivityAttribute>()?.Label;
            stack.Add(new Record { Activity = activity, Caller = caller, RequestCode = requestCode });
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            CreateOptionsMenu(activity);
            if (previous != null)
            {
                previous.PerformSaveInstanceState(new Bundle());
                previous.PerformStop();
            }
            return activity;
        }

        internal static void CreateOptionsMenu(Activity activity)
        {
            var menu = (activity as Android.Support.V7.App.AppCompatActivity)?.NewOptionsMenu() ?? new SimpleMenu();
            menu.OnItemSelected = activity.OnOptionsItemSelected;
            if (activity.OnCreateOptionsMenu(menu))
            {
                activity.OnPrepareOptionsMenu(menu);
                activity.SetOptionsMenu(menu);
            }
            else
            {
                activity.SetOptionsMenu(null);
            }
        }

        // Activity.Finish: marks it finishing now; on the UI queue it is destroyed, a caller that started it for a result gets
        // Canceled (the app never sets results), and the one below resumes.
        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
            {
                return;
            }
            activity.IsFinishing = true;
            Post(() => Destroy(activity));
        }

        static void Destroy(Activity activity)
        {
            var index = stack.FindIndex(r => r.Activity == activity);
            if (index < 0)
            {
                return;
            }
            var record = stack[index];
            bool wasCurrent = index == stack.Count - 1;
            if (wasCurrent)
            {
                activity.PerformPause();
            }
            stack.RemoveAt(index);
            foreach (var dialog in dialogs.Where(d => d.Context == activity).ToList())
            {
                dialog.Dismiss();
            }
            if (record.Caller != null && record.RequestCode >= 0)
            {
                record.Caller.PerformActivityResult(record.RequestCode, Result.Canceled, null);
            }
            var next = CurrentActivity;
            if (wasCurrent && next != null)
            {
                next.PerformRestart();
                next.PerformStart();
                next.PerformResume();
            }
            if (wasCurrent)
            {
                activity.PerformStop();
            }
            activity.PerformDestroy();
            activity.IsDestroyed = true;
        }
    }
}
