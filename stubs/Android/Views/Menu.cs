// Stand-in for Mono.Android's Android.Views menus (IMenu, IMenuItem, ISubMenu, MenuInflater): a plain in-memory menu of items with ids, titles and visibility, filled from Resources/menu/<name>.xml; PerformIdentifierAction is how the device picks an item.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Java.Lang;

namespace Android.Views
{
    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        void Clear();
        bool PerformIdentifierAction(int id, MenuPerformFlags flags);
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        bool HasSubMenu { get; }
        ISubMenu SubMenu { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetIcon(int iconRes);
    }

    public enum MenuPerformFlags
    {
        None = 0,
        PerformNoClose = 1,
        AlwaysPerformClose = 2,
    }

    // The stand-in's menu: items in order; OnItemSelected is set by whoever shows the menu (toolbar, popup, drawer, activity) and is
    // called when the device picks an item with PerformIdentifierAction.
    public class SimpleMenu : Java.Lang.Object, IMenu
    {
        readonly List<SimpleMenuItem> items = new List<SimpleMenuItem>();

        public SimpleMenu() { }

        public Func<IMenuItem, bool> OnItemSelected { get; set; }

        public IReadOnlyList<SimpleMenuItem> Items => items;

        public int Size() => items.Count;
        public IMenuItem GetItem(int index) => items[index];

        public IMenuItem FindItem(int id)
        {
            foreach (var item in items)
            {
                if (item.ItemId == id)
                {
                    return item;
                }
                var inner = item.SubMenu?.FindItem(id);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        /// <summary>
        /// Items are kept in the order they are added; Android's menu sorts them by their order
        /// value, so GetItem and Items here can list them differently than a device would.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new SimpleMenuItem(this, groupId, itemId, order, title);
            items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (SimpleMenuItem)Add(groupId, itemId, order, title);
            var sub = new SimpleSubMenu(item);
            item.SubMenuInternal = sub;
            return sub;
        }

        public void Clear() => items.Clear();

        // Picks the item with this id (searching sub-menus) as a tap on it would; returns whether someone handled it.
        public bool PerformIdentifierAction(int id, MenuPerformFlags flags)
        {
            var item = FindItem(id);
            return item != null && Select(item);
        }

        // Picks the item titled so, as a tap on it would.
        public bool PerformItemTitled(string title)
        {
            var item = FindItemTitled(title);
            return item != null && Select(item);
        }

        internal IMenuItem FindItemTitled(string title)
        {
            foreach (var item in items)
            {
                if (item.IsVisible && item.Title == title)
                {
                    return item;
                }
                if (item.SubMenu is SimpleMenu sub && sub.FindItemTitled(title) is IMenuItem inner)
                {
                    return inner;
                }
            }
            return null;
        }

        internal virtual bool Select(IMenuItem item)
        {
            if (!item.IsEnabled || !item.IsVisible)
            {
                return false;
            }
            if (item.IsCheckable)
            {
                // Unlike Android, checking an item here never unchecks the other items in a group
                // whose checkableBehavior is "single".
                item.SetChecked(true);
            }
            return OnItemSelected?.Invoke(item) ?? false;
        }
    }

    public class SimpleSubMenu : SimpleMenu, ISubMenu
    {
        internal SimpleSubMenu(SimpleMenuItem item) { Item = item; }

        public IMenuItem Item { get; }

        internal override bool Select(IMenuItem item) => ((SimpleMenu)((SimpleMenuItem)Item).Menu).Select(item);
    }

    public class SimpleMenuItem : Java.Lang.Object, IMenuItem
    {
        internal SimpleMenuItem(IMenu menu, int groupId, int itemId, int order, string title)
        {
            Menu = menu;
            GroupId = groupId;
            ItemId = itemId;
            Order = order;
            Title = title ?? "";
        }

        public IMenu Menu { get; }
        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string Title { get; private set; }
        public ICharSequence TitleFormatted => new Java.Lang.String(Title);
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; internal set; }
        public int IconResource { get; private set; }
        internal SimpleSubMenu SubMenuInternal { get; set; }
        public bool HasSubMenu => SubMenuInternal != null;
        public ISubMenu SubMenu => SubMenuInternal;

        public IMenuItem SetTitle(string title) { Title = title ?? ""; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetIcon(int iconRes) { IconResource = iconRes; return this; }

        public override string ToString() => Title;
    }

    // Fills a menu from the app's Resources/menu/<name>.xml (items, groups and sub-menus with their ids, titles and visibility).
    public class MenuInflater : Java.Lang.Object
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";

        public MenuInflater(Context context) { Context = context; }

        public Context Context { get; }

        public void Inflate(int menuRes, IMenu menu)
        {
            var path = AppResources.FindResourceFile("menu", menuRes);
            if (path == null)
            {
                throw new InflateException("Resource ID #0x" + menuRes.ToString("x") + " (menu) is not valid: no Resources/menu file for it");
            }
            var root = XDocument.Load(path).Root;
            AddItems(root, menu, 0);
        }

        void AddItems(XElement parent, IMenu menu, int groupId)
        {
            foreach (var element in parent.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "group":
                        AddItems(element, menu, AppResources.IdValue(Attr(element, "id")));
                        break;
                    case "item":
                        AddItem(element, menu, groupId, parent);
                        break;
                }
            }
        }

        void AddItem(XElement element, IMenu menu, int groupId, XElement parent)
        {
            int id = AppResources.IdValue(Attr(element, "id"));
            int order = int.TryParse(Attr(element, "orderInCategory"), out var o) ? o : 0;
            string title = AppResources.ResolveText(Attr(element, "title"));
            var subMenuElement = element.Element("menu");
            IMenuItem item;
            if (subMenuElement != null)
            {
                var sub = menu.AddSubMenu(groupId, id, order, title);
                AddItems(subMenuElement, sub, 0);
                item = sub.Item;
            }
            else
            {
                item = menu.Add(groupId, id, order, title);
            }
            if (Attr(element, "visible") == "false" || Attr(parent, "visible") == "false")
            {
                item.SetVisible(false);
            }
            if (Attr(element, "enabled") == "false" || Attr(parent, "enabled") == "false")
            {
                item.SetEnabled(false);
            }
            if (item is SimpleMenuItem simple)
            {
                var checkable = Attr(element, "checkable") ?? Attr(parent, "checkableBehavior");
                // Android treats "single" and "all" differently, but this stub treats both as
                // plain checkable and does not make "single" items exclusive.
                simple.IsCheckable = checkable != null && checkable != "false" && checkable != "none";
            }
            if (Attr(element, "checked") == "true")
            {
                item.SetChecked(true);
            }
        }

        /// <summary>
        /// Android reads only the attributes in the android namespace, while this stub also accepts
        /// the same names without a namespace.
        /// </summary>
        static string Attr(XElement element, string name) => (string)element.Attribute(XName.Get(name, AndroidNs)) ?? (string)element.Attribute(name);
    }
}
