// Stand-in for Mono.Android's Android.Views.LayoutInflater: builds stand-in views from the app's Resources/layout/<name>.xml (element name to view class, android:id to the app's Resource.Id value, and the common attributes text, hint, orientation, visibility, sizes, weight, gravity, colours).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class InflateException : Exception
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message, inner) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly string[] ShortNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        static Dictionary<string, Type> typesByLowerName;

        protected LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>
        /// Android's LayoutInflater.from asks the context for its layout inflater service, while
        /// this stub builds a new LayoutInflater on every call, so callers never share one
        /// instance.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var path = AppResources.FindResourceFile("layout", resource);
            if (path == null)
            {
                var name = AppResources.NameOf("layout", resource);
                throw new InflateException("Resource ID #0x" + resource.ToString("x") + (name != null ? " (layout/" + name + ")" : "")
                    + " is not valid: no Resources/layout file for it next to the app");
            }
            XElement element;
            try
            {
                element = XDocument.Load(path, LoadOptions.SetLineInfo).Root;
            }
            catch (XmlException e)
            {
                throw new InflateException("Binary XML file " + path + ": " + e.Message, e);
            }
            return Inflate(element, root, attachToRoot);
        }

        View Inflate(XElement element, ViewGroup root, bool attachToRoot)
        {
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(element, root);
                return root;
            }
            var view = CreateView(element);
            if (root != null)
            {
                var layoutParams = LayoutParamsFor(element, root);
                if (attachToRoot)
                {
                    root.AddView(view, layoutParams);
                    return root;
                }
                view.LayoutParameters = layoutParams;
            }
            return view;
        }

        View CreateView(XElement element)
        {
            var view = Instantiate(element);
            Apply(element, view);
            if (view is ViewGroup group)
            {
                AddChildren(element, group);
            }
            return view;
        }

        void AddChildren(XElement parent, ViewGroup group)
        {
            foreach (var child in parent.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "requestFocus":
                        group.RequestFocus();
                        break;
                    case "include":
                        Include(child, group);
                        break;
                    default:
                        // Android throws when an AdapterView is given child views in a layout,
                        // while this stub skips those children without an error.
                        if (group is AdapterView)
                        {
                            break;
                        }
                        var view = CreateView(child);
                        group.AddView(view, LayoutParamsFor(child, group));
                        break;
                }
            }
        }

        void Include(XElement include, ViewGroup group)
        {
            var layout = (string)include.Attribute("layout");
            var name = layout?.Substring(layout.IndexOf('/') + 1);
            var path = name == null ? null : AppResources.FindResourceFile("layout", name);
            if (path == null)
            {
                throw new InflateException("<include /> names no layout file: " + layout);
            }
            // A malformed included file throws XmlException straight out of this stub, while a
            // malformed top-level file is wrapped in InflateException; Android wraps both in
            // InflateException.
            var element = XDocument.Load(path, LoadOptions.SetLineInfo).Root;
            if (element.Name.LocalName == "merge")
            {
                AddChildren(element, group);
                return;
            }
            var view = CreateView(element);
            var id = Attr(include, "id");
            if (id != null)
            {
                view.Id = AppResources.IdValue(id);
            }
            var visibility = Attr(include, "visibility");
            if (visibility != null)
            {
                view.Visibility = ParseVisibility(visibility);
            }
            group.AddView(view, LayoutParamsFor(Attr(include, "layout_width") != null ? include : element, group));
        }

        View Instantiate(XElement element)
        {
            var name = element.Name.LocalName;
            if (name == "view")
            {
                name = (string)element.Attribute("class") ?? name;
            }
            if (name == "fragment")
            {
                // Android creates the named fragment class and inflates its view here, while this
                // stub puts an empty FrameLayout in its place, so no fragment is created and its
                // layout never appears.
                return new FrameLayout(Context);
            }
            var type = FindViewType(name);
            if (type == null)
            {
                throw new InflateException("Binary XML file line #" + Line(element) + ": Error inflating class " + name + " (no stand-in for it)");
            }
            try
            {
                // Android looks only for a public (Context, IAttributeSet) constructor and fails
                // without one, while this stub also accepts non-public constructors and falls back
                // to a plain (Context) one.
                var withAttrs = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
                if (withAttrs != null)
                {
                    // The attribute set is passed as null rather than the parsed XML, so a view's
                    // own constructor cannot read its layout attributes in this stub; only the
                    // attributes that Apply sets reach it.
                    return (View)withAttrs.Invoke(new object[] { Context, null });
                }
                var plain = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null);
                if (plain != null)
                {
                    return (View)plain.Invoke(new object[] { Context });
                }
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException("Binary XML file line #" + Line(element) + ": Error inflating class " + name, e.InnerException ?? e);
            }
            throw new InflateException("Binary XML file line #" + Line(element) + ": Error inflating class " + name + " (no (Context) constructor)");
        }

        // A short name is an android.widget/android.view/android.webkit class; a dotted one is looked up by full name, ignoring case,
        // in the loaded assemblies (android.support.v7.widget.Toolbar is Android.Support.V7.Widget.Toolbar, app views keep their names).
        internal static Type FindViewType(string name)
        {
            if (typesByLowerName == null)
            {
                var map = new Dictionary<string, Type>();
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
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
                    foreach (var type in types)
                    {
                        if (type.FullName != null && typeof(View).IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            map[type.FullName.Replace('+', '.').ToLowerInvariant()] = type;
                        }
                    }
                }
                typesByLowerName = map;
            }
            // Class names are matched ignoring case in this stub, while Android's class lookup is
            // case-sensitive.
            var candidates = name.Contains('.') ? new[] { name } : ShortNamespaces.Select(ns => ns + name);
            foreach (var candidate in candidates)
            {
                if (typesByLowerName.TryGetValue(candidate.ToLowerInvariant(), out var type))
                {
                    return type;
                }
            }
            return null;
        }

        void Apply(XElement element, View view)
        {
            var id = Attr(element, "id");
            if (id != null)
            {
                view.Id = AppResources.IdValue(id);
            }
            var visibility = Attr(element, "visibility");
            if (visibility != null)
            {
                view.Visibility = ParseVisibility(visibility);
            }
            if (Attr(element, "enabled") == "false")
            {
                view.Enabled = false;
            }
            var background = ParseColor(Attr(element, "background"));
            if (background.HasValue)
            {
                view.SetBackgroundColor(background.Value);
            }
            var padding = Attr(element, "padding");
            if (padding != null)
            {
                int p = ParseDimension(padding) ?? 0;
                view.SetPadding(p, p, p, p);
            }
            if (view is TextView text)
            {
                var value = Attr(element, "text");
                if (value != null)
                {
                    text.Text = AppResources.ResolveText(value);
                }
                var hint = Attr(element, "hint");
                if (hint != null)
                {
                    text.Hint = AppResources.ResolveText(hint);
                }
                var color = ParseColor(Attr(element, "textColor"));
                if (color.HasValue)
                {
                    text.SetTextColor(color.Value);
                }
                var size = Attr(element, "textSize");
                if (size != null)
                {
                    text.SetTextSize(ComplexUnitType.Px, ParseDimension(size) ?? text.TextSize);
                }
                var gravity = Attr(element, "gravity");
                if (gravity != null)
                {
                    text.Gravity = ParseGravity(gravity);
                }
                if (view is CompoundButton compound && Attr(element, "checked") == "true")
                {
                    compound.Checked = true;
                }
            }
            if (view is LinearLayout linear)
            {
                var orientation = Attr(element, "orientation");
                if (orientation != null)
                {
                    linear.Orientation = orientation == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                }
                if (float.TryParse(Attr(element, "weightSum"), NumberStyles.Float, CultureInfo.InvariantCulture, out var weightSum))
                {
                    linear.WeightSum = weightSum;
                }
                var gravity = Attr(element, "gravity");
                if (gravity != null)
                {
                    linear.Gravity = ParseGravity(gravity);
                }
            }
            if (view is ProgressBar progress)
            {
                if (int.TryParse(Attr(element, "max"), out var max))
                {
                    progress.Max = max;
                }
                if (int.TryParse(Attr(element, "progress"), out var value))
                {
                    progress.Progress = value;
                }
                if (Attr(element, "indeterminate") == "true")
                {
                    progress.Indeterminate = true;
                }
            }
        }

        ViewGroup.LayoutParams LayoutParamsFor(XElement element, ViewGroup parent)
        {
            int width = ParseSize(Attr(element, "layout_width"));
            int height = ParseSize(Attr(element, "layout_height"));
            var layoutParams = parent.CreateLayoutParams(width, height);
            if (layoutParams is ViewGroup.MarginLayoutParams margins)
            {
                int all = ParseDimension(Attr(element, "layout_margin")) ?? 0;
                margins.SetMargins(
                    ParseDimension(Attr(element, "layout_marginLeft") ?? Attr(element, "layout_marginStart") ?? Attr(element, "layout_marginHorizontal")) ?? all,
                    ParseDimension(Attr(element, "layout_marginTop") ?? Attr(element, "layout_marginVertical")) ?? all,
                    ParseDimension(Attr(element, "layout_marginRight") ?? Attr(element, "layout_marginEnd") ?? Attr(element, "layout_marginHorizontal")) ?? all,
                    ParseDimension(Attr(element, "layout_marginBottom") ?? Attr(element, "layout_marginVertical")) ?? all);
            }
            var gravity = Attr(element, "layout_gravity");
            if (layoutParams is LinearLayout.LayoutParams linear)
            {
                if (float.TryParse(Attr(element, "layout_weight"), NumberStyles.Float, CultureInfo.InvariantCulture, out var weight))
                {
                    linear.Weight = weight;
                }
                if (gravity != null)
                {
                    linear.Gravity = ParseGravity(gravity);
                }
            }
            else if (layoutParams is FrameLayout.LayoutParams frame && gravity != null)
            {
                frame.Gravity = ParseGravity(gravity);
            }
            return layoutParams;
        }

        static string Attr(XElement element, string name) => (string)element.Attribute(XName.Get(name, AndroidNs));

        static int Line(XElement element) => ((IXmlLineInfo)element).LineNumber;

        static ViewStates ParseVisibility(string value) => value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        int ParseSize(string value)
        {
            switch (value)
            {
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                case null:
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
                default:
                    return ParseDimension(value) ?? ViewGroup.LayoutParams.WrapContent;
            }
        }

        // "16dp", "12sp", "3px" or "@dimen/x" to pixels at the context's density; null when it is none of these.
        int? ParseDimension(string value)
        {
            if (value == null)
            {
                return null;
            }
            if (value.StartsWith("@", StringComparison.Ordinal))
            {
                value = AppResources.Value(value);
                if (value == null)
                {
                    return null;
                }
            }
            var number = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var amount))
            {
                return null;
            }
            var unit = value.Substring(number.Length);
            float density = Context?.Resources?.DisplayMetrics?.Density ?? 1f;
            // Both "sp" and "dp" are scaled by Density here, and so is any unit other than "px"
            // (such as "pt" or "mm"); Android scales sp by the font-scaled density and converts
            // pt, in and mm by the screen's physical dpi.
            float scale = unit == "px" ? 1f : density;
            return (int)Math.Round(amount * scale);
        }

        static Color? ParseColor(string value)
        {
            if (value == null)
            {
                return null;
            }
            if (value.StartsWith("@", StringComparison.Ordinal))
            {
                value = AppResources.Value(value);
            }
            if (value == null || !value.StartsWith("#", StringComparison.Ordinal))
            {
                return null;
            }
            var hex = value.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            if (hex.Length == 6)
            {
                hex = "FF" + hex;
            }
            return uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb) ? new Color(unchecked((int)argb)) : (Color?)null;
        }

        static GravityFlags ParseGravity(string value)
        {
            GravityFlags flags = GravityFlags.NoGravity;
            foreach (var part in value.Split('|'))
            {
                var name = string.Concat(part.Trim().Split('_').Select(w => w.Length == 0 ? w : char.ToUpperInvariant(w[0]) + w.Substring(1)));
                if (Enum.TryParse(name, out GravityFlags flag))
                {
                    flags |= flag;
                }
            }
            return flags;
        }
    }
}
