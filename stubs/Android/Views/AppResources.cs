// Stand-in for the aapt-generated resource tables: finds the app's DesignLibrary_Tutorial.Resource class by name, maps resource ids to names and back, and reads the app's Resources/<type>/<name>.xml and Resources/values/*.xml files copied next to its dll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Views
{
    internal static class AppResources
    {
        const string ResourceClassName = "DesignLibrary_Tutorial.Resource";
        static Type resourceClass;
        static readonly Dictionary<string, Dictionary<int, string>> namesByKind = new Dictionary<string, Dictionary<int, string>>();
        static Dictionary<string, string> values;
        /// <summary>
        /// Ids for names that the app's Resource class lacks count up from here, one per name, and
        /// are kept for the run; aapt fixes every id at build time.
        /// </summary>
        static int nextGeneratedId = 0x7f7f0000;
        static readonly Dictionary<string, int> generatedIds = new Dictionary<string, int>();

        internal static Type ResourceClass
        {
            get
            {
                if (resourceClass == null)
                {
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        resourceClass = assembly.GetType(ResourceClassName, false);
                        if (resourceClass != null)
                        {
                            break;
                        }
                    }
                }
                return resourceClass;
            }
        }

        // The folder holding the app's Resources/ and Assets/ copies: next to the app's dll, else the program's base folder.
        internal static string AppFolder
        {
            get
            {
                var location = ResourceClass?.Assembly.Location;
                var dir = string.IsNullOrEmpty(location) ? null : Path.GetDirectoryName(location);
                return dir != null && Directory.Exists(Path.Combine(dir, "Resources")) ? dir : AppContext.BaseDirectory;
            }
        }

        static Type Kind(string kind) => ResourceClass?.GetNestedType(char.ToUpperInvariant(kind[0]) + kind.Substring(1), BindingFlags.Public | BindingFlags.NonPublic);

        // The name of the resource constant of this kind ("layout", "menu", "id", ...) that has this value.
        internal static string NameOf(string kind, int id)
        {
            if (!namesByKind.TryGetValue(kind, out var names))
            {
                names = new Dictionary<int, string>();
                var type = Kind(kind);
                if (type != null)
                {
                    foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (field.FieldType == typeof(int) && field.GetValue(null) is int value && !names.ContainsKey(value))
                        {
                            names[value] = field.Name;
                        }
                    }
                }
                namesByKind[kind] = names;
            }
            return names.TryGetValue(id, out var name) ? name : null;
        }

        internal static string FindResourceFile(string kind, int id)
        {
            var name = NameOf(kind, id);
            if (name == null)
            {
                return null;
            }
            var path = Path.Combine(AppFolder, "Resources", kind, name + ".xml");
            return File.Exists(path) ? path : null;
        }

        internal static string FindResourceFile(string kind, string name)
        {
            var path = Path.Combine(AppFolder, "Resources", kind, name + ".xml");
            return File.Exists(path) ? path : null;
        }

        // "@+id/foo", "@id/foo" or "@android:id/foo" to the value of Resource.Id.foo (android ones: android.R.id values);
        // an id the app's Resource class lacks gets a made-up value, the same one each time.
        internal static int IdValue(string reference)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return -1;
            }
            var slash = reference.IndexOf('/');
            var name = slash >= 0 ? reference.Substring(slash + 1) : reference;
            if (reference.StartsWith("@android:", StringComparison.Ordinal))
            {
                switch (name)
                {
                    case "content": return Window.IdAndroidContent;
                    case "home": return 16908332;
                    case "list": return 16908298;
                    case "text1": return 16908308;
                    case "text2": return 16908309;
                }
            }
            var field = Kind("id")?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                return (int)field.GetValue(null);
            }
            if (!generatedIds.TryGetValue(name, out var id))
            {
                id = generatedIds[name] = nextGeneratedId++;
            }
            return id;
        }

        // "@string/foo" to its text from Resources/values/*.xml; anything else is returned as it is.
        internal static string ResolveText(string value)
        {
            if (value == null || !value.StartsWith("@", StringComparison.Ordinal))
            {
                return value;
            }
            // An unknown reference falls back to the text after its slash, so "@string/missing"
            // shows as "missing"; aapt rejects such a reference at build time.
            return Value(value) ?? value.Substring(value.IndexOf('/') + 1);
        }

        // "@string/x", "@color/x", "@dimen/x" or "@bool/x" to the raw text of its entry in Resources/values/*.xml, or null.
        internal static string Value(string reference)
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                var dir = Path.Combine(AppFolder, "Resources", "values");
                if (Directory.Exists(dir))
                {
                    foreach (var file in Directory.GetFiles(dir, "*.xml"))
                    {
                        // A values file that is not well-formed XML is skipped without error,
                        // where the Android build fails on it.
                        try
                        {
                            foreach (var element in XDocument.Load(file).Root.Elements())
                            {
                                var name = (string)element.Attribute("name");
                                if (name != null)
                                {
                                    // Keys are type/name, so <string name="a"> gives "string/a"; a
                                    // <string-array> or <plurals> entry gets its items' texts run
                                    // together into one string, not the list Android gives.
                                    values[element.Name.LocalName + "/" + name] = element.Value;
                                }
                            }
                        }
                        catch (System.Xml.XmlException)
                        {
                        }
                    }
                }
            }
            if (reference == null || !reference.StartsWith("@", StringComparison.Ordinal) || reference.StartsWith("@android:", StringComparison.Ordinal))
            {
                return null;
            }
            var key = reference.Substring(1).Replace("+", "");
            if (!values.TryGetValue(key, out var text))
            {
                return null;
            }
            return text.StartsWith("@", StringComparison.Ordinal) && text != reference ? Value(text) ?? text : text;
        }
    }
}
