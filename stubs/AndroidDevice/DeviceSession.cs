// The device stand-in: starts the app at its launcher activity and turns typed commands (tap, longtap, type, drawer, menu, back, pick) into clicks, printing the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace AndroidDevice
{
    // One run of the app on the device. Start() launches it; Run(command) does one command, runs the UI queue until idle and
    // returns the screen as text (or a one-line "! ..." message when the command could not be done). Exceptions thrown by the app
    // or the UI queue are not caught.
    public sealed class DeviceSession
    {
        public const string Commands = "tap TEXT [#N], longtap TEXT [#N], type TEXT, drawer [ITEM], menu ITEM, back, pick [PATH], screen, quit";

        ScreenReader reader;

        public DeviceSession() : this(FindLauncher()) { }

        public DeviceSession(Type launcher, string storage = null)
        {
            Launcher = launcher ?? throw new ArgumentNullException(nameof(launcher));
            Storage = storage ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify), ".androiddevice");
        }

        // The device's storage: the app's files folder (what Environment.SpecialFolder.Personal answers on Android) is its
        // Documents folder, kept from one run to the next.
        public string Storage { get; }

        // The activity the launcher starts: the app's activity whose [Activity] attribute says MainLauncher = true.
        public Type Launcher { get; }

        public bool HasQuit { get; private set; }

        public Activity CurrentActivity => Device.CurrentActivity;

        // Launches the app (Device.Start runs OnCreate(null), OnStart, OnResume, OnCreateOptionsMenu), runs the UI queue until idle
        // and returns the first screen.
        public string Start()
        {
            Directory.CreateDirectory(Path.Combine(Storage, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Storage);
            reader = new ScreenReader(Launcher);
            reader.MarkOldNewsSeen();
            Device.Start(Launcher);
            Device.DrainQueue();
            return reader.Render();
        }

        // The screen as text; toasts, snackbars and opened intents show once, on the first screen after they came.
        public string Screen() => Reader.Render();

        public string Run(string command)
        {
            command = (command ?? "").Trim();
            var space = command.IndexOfAny(new[] { ' ', '\t' });
            var verb = (space < 0 ? command : command.Substring(0, space)).ToLowerInvariant();
            var argument = space < 0 ? "" : command.Substring(space + 1).Trim();
            switch (verb)
            {
                case "tap":
                    return Tap(argument, false);
                case "longtap":
                    return Tap(argument, true);
                case "type":
                    return Type(argument);
                case "drawer":
                    return Drawer(argument);
                case "menu":
                    return Menu(argument);
                case "back":
                    Back();
                    return Settle();
                case "pick":
                    return Pick(argument);
                case "screen":
                    return Settle();
                case "quit":
                    HasQuit = true;
                    return "";
                case "":
                    return "! no command (" + Commands + ")";
                default:
                    return "! unknown command \"" + verb + "\" (" + Commands + ")";
            }
        }

        ScreenReader Reader => reader ?? throw new InvalidOperationException("The session has not started: call Start() first.");

        string Settle()
        {
            Device.DrainQueue();
            return Reader.Render();
        }

        // The back key, as Device.PressBack, but a dialog or popup menu of an activity that another one covers is not in the way;
        // an open file picker is closed first, and the activity that opened it gets "cancelled".
        static void Back()
        {
            if (Device.PendingFilePick != null)
            {
                Device.CancelFilePick();
                return;
            }
            var popup = ScreenReader.VisiblePopupMenu;
            var dialog = ScreenReader.VisibleDialog;
            if (popup == Device.OpenPopupMenu && dialog == Device.CurrentDialog)
            {
                Device.PressBack();
            }
            else if (popup != null)
            {
                popup.Dismiss();
            }
            else if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }
            }
            else
            {
                Device.CurrentActivity?.OnBackPressed();
            }
        }

        // What is over the activity (a popup menu, a dialog), which the drawer and the toolbar menu are behind; null when nothing.
        static string Covering() =>
            ScreenReader.VisiblePopupMenu != null ? "! the popup menu is on top (back closes it)"
            : ScreenReader.VisibleDialog != null ? "! the dialog is on top (back closes it)"
            : null;

        // ---- tap / longtap ----

        string Tap(string argument, bool longPress)
        {
            var verb = longPress ? "longtap" : "tap";
            if (argument.Length == 0)
            {
                return "! " + verb + " what? (" + verb + " TEXT)";
            }
            var layers = Reader.Layers(PickOptionsItem);
            if (layers.Count == 0)
            {
                return "! nothing on screen: the app has closed";
            }
            var (query, index) = SplitIndex(argument, layers[0].Targets);
            var found = Matches(layers[0].Targets, query);
            var actions = found.Select(t => (Target: t, Action: Action(t, longPress))).Where(a => a.Action != null).ToList();
            if (actions.Count == 0)
            {
                if (found.Count > 0)
                {
                    return "! \"" + query + "\" is on screen but " + (longPress ? "nothing there takes a long press" : "not tappable");
                }
                var below = layers.Skip(1).FirstOrDefault(l => Matches(l.Targets, query).Count > 0);
                return below != null
                    ? "! \"" + query + "\" is behind the " + layers[0].Name + " (back closes it)"
                    : "! no \"" + query + "\" on screen";
            }
            if (index > actions.Count)
            {
                return "! only " + actions.Count + " \"" + query + "\" on screen";
            }
            var problem = actions[index - 1].Action();
            return problem != null ? "! " + problem : Settle();
        }

        // "TEXT #N" picks the Nth match; "TEXT" alone the first. A text that itself ends in "#N" still matches as a whole.
        static (string Query, int Index) SplitIndex(string argument, List<Target> targets)
        {
            var match = Regex.Match(argument, @"^(.*?)\s*#(\d+)$");
            if (match.Success && match.Groups[1].Value.Length > 0 && int.Parse(match.Groups[2].Value) > 0 && Matches(targets, argument).Count == 0)
            {
                return (match.Groups[1].Value, int.Parse(match.Groups[2].Value));
            }
            return (argument, 1);
        }

        // Targets whose text is the query: exactly, else ignoring case, else containing it (ignoring case); "@name" matches view names only.
        // A query copied with the brackets the screen shows around tappable things ("[OK]") is also tried without them.
        static List<Target> Matches(List<Target> targets, string query)
        {
            var found = MatchesOf(targets, query);
            query = query.Trim();
            if (found.Count == 0 && query.Length > 2 && query.StartsWith("[") && query.EndsWith("]"))
            {
                found = MatchesOf(targets, query.Substring(1, query.Length - 2));
            }
            return found;
        }

        static List<Target> MatchesOf(List<Target> targets, string query)
        {
            query = ScreenReader.Flat(query);
            if (query.StartsWith("@"))
            {
                return targets.Where(t => string.Equals(t.Text, query, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            var candidates = targets.Where(t => !t.Text.StartsWith("@") || t.Text == query).ToList();
            var tiers = new Func<string, bool>[]
            {
                text => text == query,
                text => string.Equals(text, query, StringComparison.OrdinalIgnoreCase),
                text => text.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0,
            };
            foreach (var tier in tiers)
            {
                var found = candidates.Where(t => tier(ScreenReader.Flat(t.Text))).ToList();
                if (found.Count > 0)
                {
                    return found;
                }
            }
            return new List<Target>();
        }

        // What a finger on this target does: for a view, the view itself or its nearest clickable ancestor takes the tap (a list row
        // without its own click handler is its list's item click); for a long press, the nearest one with a long-click handler.
        Func<string> Action(Target target, bool longPress)
        {
            if (target.View == null)
            {
                return longPress ? null : target.Tap;
            }
            var label = ScreenReader.Flat(target.Text);
            for (var view = target.View; view != null; view = view.Parent as View)
            {
                var list = view.Parent as AdapterView;
                if (longPress)
                {
                    if (view.HasLongClickHandler)
                    {
                        var pressed = view;
                        return () =>
                        {
                            if (!pressed.Enabled)
                            {
                                return "\"" + label + "\" is disabled";
                            }
                            pressed.PerformLongClick();
                            return null;
                        };
                    }
                    if (list != null)
                    {
                        int position = IndexOf(list, view);
                        return () => { list.PerformItemLongClick(position); return null; };
                    }
                    continue;
                }
                if (ScreenReader.IsClickable(view))
                {
                    var tapped = view;
                    return () => Click(tapped, label);
                }
                if (list != null)
                {
                    int position = IndexOf(list, view);
                    return () =>
                    {
                        if (!list.Enabled)
                        {
                            return "\"" + label + "\" is disabled";
                        }
                        list.PerformItemClick(position);
                        return null;
                    };
                }
            }
            return null;
        }

        string Click(View view, string label)
        {
            if (!view.Enabled)
            {
                return "\"" + label + "\" is disabled";
            }
            if (view is EditText edit)
            {
                Reader.Focused = edit;
                edit.RequestFocus();
            }
            view.PerformClick();
            return null;
        }

        static int IndexOf(AdapterView list, View row)
        {
            for (int i = 0; i < list.ChildCount; i++)
            {
                if (list.GetChildAt(i) == row)
                {
                    return i;
                }
            }
            return -1;
        }

        // ---- type ----

        // Replaces the text of the focused edit field (the last one tapped, if still on the top layer, else its first one).
        string Type(string text)
        {
            var layers = Reader.Layers(PickOptionsItem);
            var fields = layers.Count == 0 ? new List<EditText>() : layers[0].Targets.Select(t => t.View).OfType<EditText>().Distinct().ToList();
            var field = fields.Contains(Reader.Focused) ? Reader.Focused : fields.FirstOrDefault();
            if (field == null)
            {
                return "! no edit field on screen" + (layers.Count > 0 && layers[0].Name != "screen" ? " (the " + layers[0].Name + " is on top)" : "");
            }
            if (!field.Enabled)
            {
                return "! the edit field is disabled";
            }
            Reader.Focused = field;
            if (!field.IsFocused)
            {
                field.RequestFocus();
            }
            field.Text = text;
            return Settle();
        }

        // ---- drawer / menu / pick ----

        // Opens the navigation drawer (as a swipe from the edge) and picks its item with this title; "drawer" alone only opens it.
        string Drawer(string title)
        {
            var activity = Device.CurrentActivity;
            if (Covering() is string covered)
            {
                return covered;
            }
            var root = activity?.Window.DecorView;
            var drawerLayout = ScreenReader.AllViews(root).OfType<DrawerLayout>().FirstOrDefault();
            var navigation = ScreenReader.AllViews((View)drawerLayout ?? root).OfType<NavigationView>().FirstOrDefault();
            if (navigation == null)
            {
                return "! no navigation drawer on this screen";
            }
            bool wasOpen = drawerLayout?.IsDrawerOpen((int)GravityFlags.Start) ?? true;
            if (drawerLayout != null && !wasOpen)
            {
                drawerLayout.OpenDrawer((int)GravityFlags.Start);
                if (!drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                {
                    return "! the drawer is locked closed";
                }
            }
            if (title.Length == 0)
            {
                return Settle();
            }
            var items = ScreenReader.MenuItems(navigation.Menu).ToList();
            var item = FindItem(items, title);
            if (item == null)
            {
                if (!wasOpen)
                {
                    drawerLayout.CloseDrawers();
                }
                return "! no drawer item \"" + title + "\" (items: " + string.Join(", ", items.Select(i => i.Title)) + ")";
            }
            if (!item.IsEnabled)
            {
                return "! drawer item \"" + item.Title + "\" is disabled";
            }
            ScreenReader.PickMenuItem(navigation.Menu, item);
            return Settle();
        }

        // Picks the current activity's options-menu (toolbar) item with this title; "up" or "home" is the toolbar's up button.
        string Menu(string title)
        {
            var activity = Device.CurrentActivity;
            if (activity == null)
            {
                return "! no activity: the app has closed";
            }
            if (title.Length == 0)
            {
                return "! menu what? (menu ITEM)";
            }
            if (Covering() is string covered)
            {
                return covered;
            }
            var items = ScreenReader.MenuItems(activity.OptionsMenu).ToList();
            var item = FindItem(items, title);
            if (item == null)
            {
                var lower = title.ToLowerInvariant();
                if (lower == "up" || lower == "home" || lower == "navigate up")
                {
                    Device.SelectOptionsItem(Android.Resource.Id.Home);
                    return Settle();
                }
                return "! no menu item \"" + title + "\" (menu: " + string.Join(", ", items.Select(i => i.Title).DefaultIfEmpty("empty")) + ")";
            }
            var problem = PickOptionsItem(item);
            return problem != null ? "! " + problem : Settle();
        }

        // Through Device.SelectOptionsItem when the item's id names it alone; an item sharing its id (e.g. 0) goes to the activity directly.
        string PickOptionsItem(SimpleMenuItem item)
        {
            if (!item.IsEnabled)
            {
                return "menu item \"" + item.Title + "\" is disabled";
            }
            var activity = Device.CurrentActivity;
            if (activity.OptionsMenu?.FindItem(item.ItemId) == item)
            {
                Device.SelectOptionsItem(item.ItemId);
            }
            else
            {
                activity.OnOptionsItemSelected(item);
            }
            return null;
        }

        // The item titled so (exactly, else ignoring case, else containing it); "TITLE #N" picks the Nth such item.
        static SimpleMenuItem FindItem(List<SimpleMenuItem> items, string title)
        {
            var found = ItemsTitled(items, title);
            var match = Regex.Match(title, @"^(.*?)\s*#(\d+)$");
            if (found.Count == 0 && match.Success && match.Groups[1].Value.Length > 0)
            {
                return ItemsTitled(items, match.Groups[1].Value).ElementAtOrDefault(int.Parse(match.Groups[2].Value) - 1);
            }
            return found.FirstOrDefault();
        }

        static List<SimpleMenuItem> ItemsTitled(List<SimpleMenuItem> items, string title)
        {
            var tiers = new Func<string, bool>[]
            {
                text => text == title,
                text => string.Equals(text, title, StringComparison.OrdinalIgnoreCase),
                text => text.IndexOf(title, StringComparison.OrdinalIgnoreCase) >= 0,
            };
            foreach (var tier in tiers)
            {
                var found = items.Where(i => tier(i.Title)).ToList();
                if (found.Count > 0)
                {
                    return found;
                }
            }
            return new List<SimpleMenuItem>();
        }

        // Answers the open file picker with this file; "pick" alone cancels it.
        string Pick(string path)
        {
            if (Device.PendingFilePick == null)
            {
                return "! no file picker is open";
            }
            if (path.Length == 0)
            {
                Device.CancelFilePick();
            }
            else
            {
                Device.AnswerFilePick(Path.GetFullPath(path));
            }
            return Settle();
        }

        // ---- finding the launcher ----

        // The activity whose [Activity] attribute has MainLauncher = true, in the app assemblies next to this program (those that
        // reference Mono.Android).
        public static Type FindLauncher()
        {
            var launchers = new List<Type>();
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                var assembly = LoadApp(file);
                if (assembly != null)
                {
                    launchers.AddRange(FindLaunchers(assembly));
                }
            }
            if (launchers.Count == 1)
            {
                return launchers[0];
            }
            throw new InvalidOperationException(launchers.Count == 0
                ? "No activity says [Activity(MainLauncher = true)] in the assemblies in " + AppContext.BaseDirectory
                : "More than one launcher activity: " + string.Join(", ", launchers.Select(t => t.FullName)));
        }

        public static IEnumerable<Type> FindLaunchers(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<ActivityAttribute>(false)?.MainLauncher == true);
        }

        static Assembly LoadApp(string file)
        {
            AssemblyName name;
            try
            {
                name = AssemblyName.GetAssemblyName(file);
            }
            catch (BadImageFormatException)
            {
                return null;
            }
            var mono = typeof(Activity).Assembly.GetName().Name;
            if (name.Name == mono || name.Name == typeof(DeviceSession).Assembly.GetName().Name || name.Name.StartsWith("System.") || name.Name.StartsWith("Microsoft."))
            {
                return null;
            }
            Assembly assembly;
            try
            {
                assembly = Assembly.Load(name);
            }
            catch (Exception e) when (e is IOException || e is BadImageFormatException)
            {
                return null;
            }
            return assembly.GetReferencedAssemblies().Any(r => r.Name == mono) ? assembly : null;
        }
    }
}
