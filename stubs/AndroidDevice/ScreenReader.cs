// The device stand-in's eyes: reads what is on screen (the activity's visible views, the open dialog, popup menu, drawer, tooltips, toasts) as text lines and lists what a finger could tap there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Tooltip;

namespace AndroidDevice
{
    // Something on screen a tap can find by its text: a view holding that text (the tap goes to it or its nearest clickable
    // ancestor), or a menu item, dialog button or tooltip (the tap runs Tap; null when it cannot be tapped).
    internal sealed class Target
    {
        public string Text;
        public View View;
        public Func<string> Tap;
    }

    // What lies on top of what: the popup menu over the dialog over the activity. Taps reach only the top layer.
    internal sealed class Layer
    {
        public string Name;
        public List<Target> Targets;
    }

    internal sealed class ScreenReader
    {
        const int DrawerGravity = (int)GravityFlags.Start;
        readonly Dictionary<int, string> idNames = new Dictionary<int, string>();
        int toastsSeen;
        int openedSeen;
        Snackbar snackbarSeen;

        public ScreenReader(Type launcher)
        {
            // The app's aapt-style Resource.Id constants name the views that have no text of their own (@fab).
            var ids = launcher.Assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested && t.GetNestedType("Id") != null)?.GetNestedType("Id");
            foreach (var field in ids?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
            {
                if (field.GetValue(null) is int value && !idNames.ContainsKey(value))
                {
                    idNames[value] = field.Name;
                }
            }
        }

        // The view the device types into; the session sets it when an edit field is tapped.
        public EditText Focused { get; set; }

        // Forgets the toasts and snackbar an earlier run left, so that only new ones are shown, once (Device.Start empties Device.Opened).
        public void MarkOldNewsSeen()
        {
            toastsSeen = Toast.Shown.Count;
            snackbarSeen = Snackbar.LastShown;
            openedSeen = 0;
        }

        public string Render()
        {
            var lines = new List<string>();
            var activity = Device.CurrentActivity;
            if (activity == null)
            {
                lines.Add("(no activity: the app has closed)");
            }
            else
            {
                var title = Device.ToolbarTitle;
                lines.Add("== " + activity.GetType().Name + (string.IsNullOrEmpty(title) ? "" : ": " + Flat(title)) + " ==");
                var menu = MenuItems(activity.OptionsMenu).Select(i => "[" + Flat(i.Title) + "]" + (i.IsEnabled ? "" : " (disabled)")).ToList();
                if ((activity as AppCompatActivity)?.SupportActionBar?.DisplayHomeAsUp == true)
                {
                    menu.Insert(0, "[up]");
                }
                if (menu.Count > 0)
                {
                    lines.Add("menu: " + string.Join(" | ", menu));
                }
                lines.AddRange(Lines(Render(activity.Window.DecorView)));
            }
            var dialog = VisibleDialog;
            if (dialog != null)
            {
                var alert = dialog as Android.App.AlertDialog;
                lines.Add(dialog is BottomSheetDialog ? "-- bottom sheet --" : "-- dialog" + (string.IsNullOrEmpty(dialog.TitleText) ? "" : ": " + Flat(dialog.TitleText)) + " --");
                if (!string.IsNullOrEmpty(alert?.MessageText))
                {
                    lines.Add(Flat(alert.MessageText));
                }
                if (dialog.ContentView != null && dialog.ContentView.Visibility == ViewStates.Visible)
                {
                    lines.AddRange(Lines(Render(dialog.ContentView)));
                }
                if (alert != null && alert.ButtonTexts.Count > 0)
                {
                    lines.Add("buttons: " + string.Join(" | ", alert.ButtonTexts.Select(b => "[" + Flat(b) + "]")));
                }
            }
            var popup = VisiblePopupMenu;
            if (popup != null)
            {
                lines.Add("-- popup menu --");
                lines.AddRange(Lines(RenderMenu(popup.Menu)));
            }
            foreach (var tooltip in Tooltips())
            {
                lines.Add("tooltip: " + Flat(tooltip.Text));
            }
            var toasts = Toast.Shown;
            for (; toastsSeen < toasts.Count; toastsSeen++)
            {
                lines.Add("toast: " + Flat(toasts[toastsSeen].Text));
            }
            var snackbar = Snackbar.LastShown;
            if (snackbar != null && snackbar != snackbarSeen)
            {
                snackbarSeen = snackbar;
                lines.Add("snackbar: " + Flat(snackbar.Text));
            }
            for (; openedSeen < Device.Opened.Count; openedSeen++)
            {
                lines.Add("opened: " + Device.Opened[openedSeen]);
            }
            var pick = Device.PendingFilePick;
            if (pick != null)
            {
                lines.Add("file picker open" + (string.IsNullOrEmpty(pick.Intent.Type) ? "" : " for " + pick.Intent.Type) + " (answer: pick PATH)");
            }
            return string.Join(Environment.NewLine, lines);
        }

        // ---- Reading views as lines ----

        struct Line
        {
            public int Depth;
            public string Text;
        }

        // The lines a view shows. Plain: only non-interactive text, so a tappable container or list row may join it into one line.
        sealed class Block
        {
            public readonly List<Line> Lines = new List<Line>();
            public bool Plain = true;

            public static readonly Block Empty = new Block();

            public static Block One(string text, bool plain)
            {
                var block = new Block { Plain = plain };
                block.Lines.Add(new Line { Text = text });
                return block;
            }

            public IEnumerable<string> Texts => Lines.Select(l => l.Text);
        }

        static IEnumerable<string> Lines(Block block)
        {
            if (block.Lines.Count == 0)
            {
                return new string[0];
            }
            int min = block.Lines.Min(l => l.Depth);
            return block.Lines.Select(l => new string(' ', 2 * (l.Depth - min)) + l.Text);
        }

        Block Render(View view)
        {
            switch (view)
            {
                case TabLayout tabs:
                    return RenderTabs(tabs);
                case EditText edit:
                    var value = edit.Text.Length > 0 ? "\"" + Flat(edit.Text) + "\"" : string.IsNullOrEmpty(edit.Hint) ? "\"\"" : "(" + Flat(edit.Hint) + ")";
                    return Block.One("edit: " + value + (edit == Focused ? " (typing here)" : "") + Error(edit.Error) + Disabled(edit), false);
                case CompoundButton check:
                    return Block.One((check.Checked ? "[x] " : "[ ] ") + Flat(check.Text) + Disabled(check), false);
                case TextView text:
                    var shown = Flat(text.Text);
                    if (IsClickable(text))
                    {
                        return Block.One("[" + (shown.Length > 0 ? shown : Name(text)) + "]" + Error(text.Error) + Disabled(text), false);
                    }
                    return shown.Length == 0 ? Block.Empty : Block.One(shown + Error(text.Error), true);
                case SeekBar slider:
                    return Block.One("slider: " + slider.Progress + "/" + slider.Max + Disabled(slider), false);
                case ProgressBar progress:
                    return progress.Indeterminate ? Block.Empty : Block.One("progress: " + progress.Progress + "/" + progress.Max, true);
                case AdapterView list:
                    return RenderRows(Children(list), list as GridView);
                case RecyclerView recycler:
                    return RenderRows(Children(recycler), null);
                case NavigationView navigation:
                    return RenderNavigation(navigation);
                case ViewGroup group:
                    return RenderGroup(group);
                default:
                    return IsClickable(view) ? Block.One("[" + Name(view) + "]" + Disabled(view), false) : Block.Empty;
            }
        }

        Block RenderGroup(ViewGroup group)
        {
            var blocks = Children(group).Select(Render).Where(b => b.Lines.Count > 0).ToList();
            if (group is TextInputLayout input && input.Error != null)
            {
                blocks.Add(Block.One("error: " + Flat(input.Error), true));
            }
            bool clickable = IsClickable(group);
            if (blocks.Count == 0)
            {
                return clickable ? Block.One("[" + Name(group) + "]" + Disabled(group), false) : Block.Empty;
            }
            if (clickable && blocks.All(b => b.Plain))
            {
                return Block.One("[" + string.Join(" · ", blocks.SelectMany(b => b.Texts)) + "]" + Disabled(group), false);
            }
            if (!clickable && group is LinearLayout row && row.Orientation == Orientation.Horizontal && blocks.Count > 1 && blocks.All(b => b.Lines.Count == 1))
            {
                return Block.One(string.Join(" | ", blocks.SelectMany(b => b.Texts)), blocks.All(b => b.Plain));
            }
            var stacked = Stack(blocks, !(group is DrawerLayout));
            if (!clickable)
            {
                return stacked;
            }
            // A tappable group holding other interactive views: a [@name] line, its views under it.
            var tappable = Block.One("[" + Name(group) + "]" + Disabled(group), false);
            int min = stacked.Lines.Min(l => l.Depth);
            tappable.Lines.AddRange(stacked.Lines.Select(l => new Line { Depth = l.Depth - min + 1, Text = l.Text }));
            return tappable;
        }

        // Children blocks one under the other; a group of two or more is indented one step under its parent's level (not the
        // drawer layout's content and open drawer, which shows its own "drawer:" heading).
        static Block Stack(List<Block> blocks, bool indent = true)
        {
            var result = new Block { Plain = blocks.All(b => b.Plain) };
            int shift = indent && blocks.Count > 1 ? 1 : 0;
            foreach (var block in blocks)
            {
                int min = indent ? 0 : block.Lines.Min(l => l.Depth);
                result.Lines.AddRange(block.Lines.Select(l => new Line { Depth = l.Depth - min + shift, Text = l.Text }));
            }
            return result;
        }

        // A list's rows, one "- " line each (a row of up to 8 lines is joined into one); a grid of plain cells shows NumColumns cells a line.
        Block RenderRows(IEnumerable<View> rowViews, GridView grid)
        {
            var rows = rowViews.Select(Render).Where(b => b.Lines.Count > 0).ToList();
            var result = new Block { Plain = false };
            if (grid != null && grid.NumColumns > 1 && rows.All(r => r.Lines.Count <= 8))
            {
                var cells = rows.Select(r => r.Lines.Count == 1 && r.Lines[0].Text.StartsWith("[") ? r.Lines[0].Text : "[" + string.Join(" · ", r.Texts) + "]").ToList();
                for (int i = 0; i < cells.Count; i += grid.NumColumns)
                {
                    result.Lines.Add(new Line { Text = string.Join(" | ", cells.Skip(i).Take(grid.NumColumns)) });
                }
                return result;
            }
            foreach (var row in rows)
            {
                if (row.Lines.Count <= 8)
                {
                    result.Lines.Add(new Line { Text = "- " + string.Join(" · ", row.Texts) });
                    continue;
                }
                int min = row.Lines.Min(l => l.Depth);
                for (int i = 0; i < row.Lines.Count; i++)
                {
                    result.Lines.Add(new Line { Depth = row.Lines[i].Depth - min + (i == 0 ? 0 : 1), Text = (i == 0 ? "- " : "") + row.Lines[i].Text });
                }
            }
            return result;
        }

        static Block RenderTabs(TabLayout tabs)
        {
            var labels = Enumerable.Range(0, tabs.TabCount).Select(tabs.GetTabAt)
                .Where(t => t.View.Visibility == ViewStates.Visible)
                .Select(t => t.IsSelected ? "*" + Flat(t.Text) + "*" : Flat(t.Text)).ToList();
            return labels.Count == 0 ? Block.Empty : Block.One("tabs: " + string.Join(" | ", labels), false);
        }

        // An open drawer: "drawer:", then its header views and menu items under it.
        Block RenderNavigation(NavigationView navigation)
        {
            var result = new Block { Plain = false };
            result.Lines.Add(new Line { Text = "drawer:" });
            var header = Stack(Children(navigation).Select(Render).Where(b => b.Lines.Count > 0).ToList());
            var items = RenderMenu(navigation.Menu);
            foreach (var part in new[] { header, items })
            {
                if (part.Lines.Count == 0)
                {
                    continue;
                }
                int min = part.Lines.Min(l => l.Depth);
                result.Lines.AddRange(part.Lines.Select(l => new Line { Depth = l.Depth - min + 1, Text = l.Text }));
            }
            return result;
        }

        static Block RenderMenu(IMenu menu, int depth = 0)
        {
            var result = new Block { Plain = false };
            if (!(menu is SimpleMenu simple))
            {
                return result;
            }
            foreach (var item in simple.Items.Where(i => i.IsVisible))
            {
                if (item.SubMenu is SimpleMenu sub)
                {
                    result.Lines.Add(new Line { Depth = depth, Text = Flat(item.Title) + ":" });
                    result.Lines.AddRange(RenderMenu(sub, depth + 1).Lines);
                    continue;
                }
                result.Lines.Add(new Line { Depth = depth, Text = "[" + Flat(item.Title) + "]" + (item.IsChecked ? " (checked)" : "") + (item.IsEnabled ? "" : " (disabled)") });
            }
            return result;
        }

        // ---- What is shown, in screen order ----

        // The open dialog on screen: the last one shown by the current activity (or by a context that is no activity); a dialog of an
        // activity that another one now covers is not seen, as on Android.
        internal static Dialog VisibleDialog => Device.Dialogs.LastOrDefault(d => OnScreen(d.Context));

        internal static Android.Support.V7.Widget.PopupMenu VisiblePopupMenu => Device.OpenPopupMenu is var popup && popup != null && OnScreen(popup.Context) ? popup : null;

        static bool OnScreen(Android.Content.Context context) => !(context is Activity owner) || owner == Device.CurrentActivity;

        // The children a finger could see: visible ones; a ViewPager's current page only; a DrawerLayout's drawers (every child after
        // the first, the main content) only while the drawer is open.
        internal static IEnumerable<View> Children(View view)
        {
            if (!(view is ViewGroup group))
            {
                yield break;
            }
            if (group is ViewPager pager)
            {
                var page = pager.CurrentPageView;
                if (page != null && page.Visibility == ViewStates.Visible)
                {
                    yield return page;
                }
                yield break;
            }
            bool drawerOpen = !(group is DrawerLayout drawer) || drawer.IsDrawerOpen(DrawerGravity);
            int count = group.ChildCount;
            for (int i = 0; i < count; i++)
            {
                var child = group.GetChildAt(i);
                if (child != null && child.Visibility == ViewStates.Visible && (i == 0 || drawerOpen))
                {
                    yield return child;
                }
            }
        }

        // Every view under root, shown or not (for finding the drawer).
        internal static IEnumerable<View> AllViews(View root)
        {
            if (root == null)
            {
                yield break;
            }
            yield return root;
            if (root is ViewGroup group && !(group is AdapterView))
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    foreach (var view in AllViews(group.GetChildAt(i)))
                    {
                        yield return view;
                    }
                }
            }
        }

        internal static bool IsClickable(View view) => view.HasClickHandler || view.Clickable || view is CompoundButton || view is EditText;

        // A view's name when it has no text: @ and its Resource.Id name, else @ and its class name.
        internal string Name(View view) => "@" + (idNames.TryGetValue(view.Id, out var name) ? name : view.GetType().Name);

        internal static string Flat(string text) => (text ?? "").Replace("\r\n", "\n").Replace("\n", " / ").Replace('\t', ' ').Trim();

        static string Disabled(View view) => view.Enabled ? "" : " (disabled)";

        static string Error(string error) => string.IsNullOrEmpty(error) ? "" : " (error: " + Flat(error) + ")";

        internal static IEnumerable<SimpleMenuItem> MenuItems(IMenu menu)
        {
            if (!(menu is SimpleMenu simple))
            {
                yield break;
            }
            foreach (var item in simple.Items.Where(i => i.IsVisible))
            {
                if (item.SubMenu is SimpleMenu sub)
                {
                    foreach (var inner in MenuItems(sub))
                    {
                        yield return inner;
                    }
                }
                else
                {
                    yield return item;
                }
            }
        }

        IEnumerable<Tooltip> Tooltips()
        {
            var roots = new List<View>();
            if (Device.CurrentActivity != null)
            {
                roots.Add(Device.CurrentActivity.Window.DecorView);
            }
            if (VisibleDialog != null)
            {
                roots.Add(VisibleDialog.Window.DecorView);
            }
            foreach (var tooltip in Tooltip.Showing.ToList())
            {
                var root = tooltip.Anchor;
                while (root?.Parent is View parent)
                {
                    root = parent;
                }
                if (root != null && roots.Contains(root) && tooltip.Anchor.IsShown)
                {
                    yield return tooltip;
                }
            }
        }

        // ---- What can be tapped ----

        // The layers on screen, top first: the popup menu, the dialog, the activity.
        public List<Layer> Layers(Func<SimpleMenuItem, string> pickOptionsItem)
        {
            var layers = new List<Layer>();
            var popup = VisiblePopupMenu;
            if (popup != null)
            {
                layers.Add(new Layer { Name = "popup menu", Targets = MenuTargets(popup.Menu) });
            }
            var dialog = VisibleDialog;
            if (dialog != null)
            {
                var targets = new List<Target>();
                if (dialog.ContentView != null && dialog.ContentView.Visibility == ViewStates.Visible)
                {
                    Collect(dialog.ContentView, targets);
                }
                if (dialog is Android.App.AlertDialog alert)
                {
                    foreach (var text in alert.ButtonTexts)
                    {
                        targets.Add(new Target { Text = text, Tap = () => { alert.ClickButton(text); return null; } });
                    }
                }
                layers.Add(new Layer { Name = dialog is BottomSheetDialog ? "bottom sheet" : "dialog", Targets = targets });
            }
            var activity = Device.CurrentActivity;
            if (activity != null)
            {
                var targets = MenuItems(activity.OptionsMenu).Select(i => new Target { Text = i.Title, Tap = () => pickOptionsItem(i) }).ToList();
                Collect(activity.Window.DecorView, targets);
                targets.AddRange(Tooltips().Select(t => new Target { Text = t.Text, Tap = () => { t.PerformClick(); return null; } }));
                layers.Add(new Layer { Name = "screen", Targets = targets });
            }
            return layers;
        }

        static List<Target> MenuTargets(IMenu menu) =>
            MenuItems(menu).Select(i => new Target { Text = i.Title, Tap = () => PickMenuItem(menu, i) }).ToList();

        // Picks this very item of a popup or drawer menu, as a tap on it: by its id when no other item has it, else by its title.
        internal static string PickMenuItem(IMenu menu, SimpleMenuItem item)
        {
            if (!item.IsEnabled)
            {
                return "\"" + item.Title + "\" is disabled";
            }
            var simple = (SimpleMenu)menu;
            if (simple.FindItem(item.ItemId) == item)
            {
                simple.PerformIdentifierAction(item.ItemId, MenuPerformFlags.None);
            }
            else
            {
                simple.PerformItemTitled(item.Title);
            }
            return null;
        }

        // The shown views in screen order: each view's text (an empty edit field's hint), and @name for views with an id or none to show.
        void Collect(View view, List<Target> targets)
        {
            var text = (view as TextView)?.Text;
            if (string.IsNullOrWhiteSpace(text) && view is EditText edit)
            {
                text = edit.Hint;
            }
            if (!string.IsNullOrWhiteSpace(text))
            {
                targets.Add(new Target { Text = text, View = view });
            }
            if (idNames.ContainsKey(view.Id) || (string.IsNullOrWhiteSpace(text) && IsClickable(view)))
            {
                targets.Add(new Target { Text = Name(view), View = view });
            }
            foreach (var child in Children(view))
            {
                Collect(child, targets);
            }
            if (view is NavigationView navigation)
            {
                targets.AddRange(MenuTargets(navigation.Menu));
            }
        }
    }
}
