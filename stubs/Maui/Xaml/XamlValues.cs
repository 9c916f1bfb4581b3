// Stand-in for MAUI's XAML markup extensions, xmlns type resolution and text-to-value converters (part of the XAML loader).
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls.Xaml
{
    sealed partial class XamlBuilder
    {
        const string Maui = "http://schemas.microsoft.com/dotnet/2021/maui";
        const string Toolkit = "http://schemas.microsoft.com/dotnet/2022/maui/toolkit";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // ---- markup extensions ------------------------------------------------------------------------------------

        sealed class Markup
        {
            public string Name;
            public readonly List<object> Args = new();
            public readonly Dictionary<string, object> Named = new(StringComparer.OrdinalIgnoreCase);
            public object Get(string key, int pos = -1) => Named.TryGetValue(key, out var v) ? v : pos >= 0 && pos < Args.Count ? Args[pos] : null;
        }

        /// <summary>An attribute's value: the text itself, or what its markup extension gives.</summary>
        object Value(string text, XElement ctx)
        {
            if (text.StartsWith("{}")) return text[2..];
            if (!text.StartsWith('{')) return text;
            var i = 0;
            return Evaluate(ParseMarkup(text, ref i), ctx);
        }

        static Markup ParseMarkup(string s, ref int i)
        {
            var m = new Markup();
            var start = ++i;
            while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '}' && s[i] != ',') i++;
            m.Name = s[start..i];
            while (i < s.Length)
            {
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                if (i >= s.Length) break;
                if (s[i] == '}') { i++; break; }
                if (s[i] == ',') { i++; continue; }
                var v = ReadValue(s, ref i, true);
                if (i < s.Length && s[i] == '=' && v is string key)
                {
                    i++;
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    m.Named[key] = i < s.Length ? ReadValue(s, ref i, false) : "";
                }
                else m.Args.Add(v);
            }
            return m;
        }

        static object ReadValue(string s, ref int i, bool stopAtEquals)
        {
            if (s[i] == '{') return ParseMarkup(s, ref i);
            if (s[i] == '\'')
            {
                var end = s.IndexOf('\'', i + 1);
                if (end < 0) end = s.Length;
                var quoted = s[(i + 1)..end];
                i = Math.Min(end + 1, s.Length);
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                return quoted;
            }
            var start = i;
            var depth = 0;
            while (i < s.Length && (depth > 0 || s[i] != ',' && s[i] != '}' && !(stopAtEquals && s[i] == '=')))
            {
                if (s[i] == '{') depth++;
                else if (s[i] == '}') depth--;
                i++;
            }
            return s[start..i].Trim();
        }

        object V(object o, XElement ctx) => o is Markup m ? Evaluate(m, ctx) : o;

        string Str(object o, XElement ctx) => V(o, ctx) is { } v && v != Skip ? v.ToString() : null;

        object Evaluate(Markup m, XElement ctx)
        {
            var name = m.Name;
            var colon = name.IndexOf(':');
            var ns = colon > 0 ? ctx.GetNamespaceOfPrefix(name[..colon])?.NamespaceName : ctx.GetDefaultNamespace().NamespaceName;
            name = name[(colon + 1)..];
            if (name.EndsWith("Extension")) name = name[..^9];
            if (ns == X)
                switch (name)
                {
                    case "Static": return StaticMember(Str(m.Get("Member", 0), ctx), ctx);
                    case "Type": return ResolveTypeName(Str(m.Get("TypeName", 0), ctx), ctx) ?? Skip;
                    case "Reference": return Reference(Str(m.Get("Name", 0), ctx));
                    case "Null": return null;
                }
            else if (ns == Maui)
                switch (name)
                {
                    case "Binding": return MakeBinding(m, ctx);
                    case "StaticResource": return StaticResource(Str(m.Get("Key", 0), ctx));
                    case "DynamicResource": return new DynamicRef { Key = Str(m.Get("Key", 0), ctx) };
                    // Always takes Light, then Default, then Dark, once at load time. MAUI's
                    // AppThemeBinding instead follows the app's current theme and updates when it
                    // changes.
                    case "AppThemeBinding": return V(m.Get("Light") ?? m.Get("Default", 0) ?? m.Get("Dark"), ctx);
                    // Resolves as if running on Android whatever the host is, while MAUI's
                    // OnPlatform picks the value for the platform actually running.
                    case "OnPlatform": return V(m.Get("Android") ?? m.Get("Default", 0), ctx) ?? Skip;
                    // Fixed to the Phone value in the same way, whereas MAUI's OnIdiom follows the
                    // device's idiom.
                    case "OnIdiom": return V(m.Get("Phone") ?? m.Get("Default", 0), ctx) ?? Skip;
                    case "RelativeSource": return MakeRelativeSource(m, ctx);
                    case "DataTemplate":
                        return ResolveTypeName(Str(m.Get("TypeName", 0), ctx), ctx) is { } t ? new DataTemplate(t) : Skip;
                }
            // An unknown markup extension is only logged and then skipped here, while MAUI's XAML
            // loader raises a XamlParseException.
            Log($"markup extension {m.Name} not held, skipped");
            return Skip;
        }

        object MakeBinding(Markup m, XElement ctx)
        {
            object Opt(string key) => V(m.Get(key), ctx) is var v && v == Skip ? null : v;
            var mode = Str(m.Get("Mode"), ctx) is { } ms ? Enum.Parse<BindingMode>(ms, true) : BindingMode.Default;
            var b = new Binding(Str(m.Get("Path", 0), ctx) ?? ".", mode, Opt("Converter") as IValueConverter, Opt("ConverterParameter"),
                Str(m.Get("StringFormat"), ctx), Opt("Source"));
            if (m.Get("FallbackValue") != null) b.FallbackValue = Opt("FallbackValue");
            if (m.Get("TargetNullValue") != null) b.TargetNullValue = Opt("TargetNullValue");
            return b;
        }

        object MakeRelativeSource(Markup m, XElement ctx)
        {
            var type = V(m.Get("AncestorType"), ctx) as Type;
            var mode = Str(m.Get("Mode", 0), ctx) is { } ms ? Enum.Parse<RelativeBindingSourceMode>(ms, true)
                : type != null && typeof(Element).IsAssignableFrom(type) ? RelativeBindingSourceMode.FindAncestor
                : RelativeBindingSourceMode.FindAncestorBindingContext;
            var rs = new RelativeSource(mode) { AncestorType = type };
            if (Str(m.Get("AncestorLevel"), ctx) is { } level) rs.AncestorLevel = int.Parse(level, Inv);
            return rs;
        }

        object StaticMember(string text, XElement ctx)
        {
            var dot = text?.LastIndexOf('.') ?? -1;
            var type = dot > 0 ? ResolveTypeName(text[..dot], ctx) : null;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            var member = text?[(dot + 1)..];
            if (type?.GetField(member, flags) is { } f) return f.GetValue(null);
            if (type?.GetProperty(member, flags) is { } p) return p.GetValue(null);
            // An x:Static member that can't be found is logged and skipped here, while MAUI's XAML
            // loader raises a XamlParseException.
            Log($"x:Static {text} not held, skipped");
            return Skip;
        }

        // ---- types --------------------------------------------------------------------------------------------------

        static readonly ConcurrentDictionary<string, Type> types = new();
        static readonly Dictionary<string, Type> xTypes = new()
        {
            ["String"] = typeof(string), ["Double"] = typeof(double), ["Int32"] = typeof(int), ["Boolean"] = typeof(bool),
            ["Int64"] = typeof(long), ["Single"] = typeof(float), ["Decimal"] = typeof(decimal), ["Char"] = typeof(char),
            ["Byte"] = typeof(byte), ["Object"] = typeof(object), ["TimeSpan"] = typeof(TimeSpan), ["DateTime"] = typeof(DateTime),
            ["Uri"] = typeof(Uri), ["Type"] = typeof(Type),
        };

        /// <summary>"prefix:Name" (or "Name" in the default xmlns) to a CLR type, null when not held.</summary>
        Type ResolveTypeName(string qname, XElement ctx)
        {
            if (string.IsNullOrEmpty(qname)) return null;
            var colon = qname.IndexOf(':');
            var ns = colon > 0 ? ctx.GetNamespaceOfPrefix(qname[..colon]) : ctx.GetDefaultNamespace();
            return ns == null ? null : ResolveType(ns.NamespaceName, qname[(colon + 1)..], null, ctx);
        }

        Type ResolveType(string xmlns, string name, string typeArgs, XElement ctx)
        {
            var args = string.IsNullOrEmpty(typeArgs) ? Type.EmptyTypes : typeArgs.Split(',').Select(a => ResolveTypeName(a.Trim(), ctx)).ToArray();
            if (args.Any(a => a == null)) return null;
            var meta = args.Length > 0 ? name + "`" + args.Length : name;
            var key = xmlns + "|" + meta;
            if (!types.TryGetValue(key, out var t))
            {
                t = FindType(xmlns, meta);
                if (t == null) return null;
                types[key] = t;
            }
            try { return args.Length > 0 ? t.MakeGenericType(args) : t; }
            catch (ArgumentException) { return null; }
        }

        Type FindType(string xmlns, string meta)
        {
            if (xmlns == X) return xTypes.GetValueOrDefault(meta);
            string[] nss;
            IEnumerable<Assembly> asms = AllAssemblies();
            if (xmlns == Maui)
            {
                // For the MAUI xmlns this searches only these four CLR namespaces in two
                // assemblies. MAUI instead maps the xmlns to namespaces through XmlnsDefinition
                // attributes on the assemblies it loads.
                nss = new[] { "Microsoft.Maui.Controls", "Microsoft.Maui.Controls.Shapes", "Microsoft.Maui", "Microsoft.Maui.Graphics" };
                asms = new[] { typeof(XamlLoader).Assembly, typeof(Color).Assembly };
            }
            else if (xmlns == Toolkit)
                nss = new[] { "CommunityToolkit.Maui.Behaviors", "CommunityToolkit.Maui.Views", "CommunityToolkit.Maui.Converters", "CommunityToolkit.Maui" };
            else if (xmlns.StartsWith("using:")) nss = new[] { xmlns[6..] };
            else if (xmlns.StartsWith("clr-namespace:"))
            {
                var parts = xmlns[14..].Split(';');
                nss = new[] { parts[0] };
                var named = parts.Skip(1).FirstOrDefault(p => p.StartsWith("assembly="))?[9..];
                if (named != null) asms = LoadAssembly(named).Concat(asms);
            }
            else return null;
            foreach (var ns in nss)
                foreach (var a in asms)
                    if (a.GetType(ns + "." + meta) is { } t) return t;
            return null;
        }

        static IEnumerable<Assembly> LoadAssembly(string name)
        {
            Assembly a = null;
            try { a = Assembly.Load(name); } catch (Exception ex) when (ex is IOException or BadImageFormatException) { }
            return a == null ? Array.Empty<Assembly>() : new[] { a };
        }

        IEnumerable<Assembly> AllAssemblies()
        {
            var list = new List<Assembly> { asm, typeof(XamlLoader).Assembly };
            foreach (var r in asm.GetReferencedAssemblies()) list.AddRange(LoadAssembly(r.FullName));
            list.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            return list.Distinct();
        }

        // ---- text to value ------------------------------------------------------------------------------------------

        static readonly Dictionary<string, double> namedSizes = new(StringComparer.OrdinalIgnoreCase)
        {
            ["Default"] = 14, ["Micro"] = 10, ["Small"] = 14, ["Medium"] = 17, ["Large"] = 22, ["Body"] = 16,
            ["Header"] = 14, ["Title"] = 24, ["Subtitle"] = 16, ["Caption"] = 12,
        };

        /// <summary>Converts a XAML value (text or object) to <paramref name="type"/>; Skip when it can't.</summary>
        object Convert(object value, Type type, object target, XElement ctx)
        {
            if (value == Skip) return Skip;
            if (type == null || type == typeof(object)) return value;
            if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null ? null : Skip;
            if (type.IsInstanceOfType(value)) return value;
            if (Nullable.GetUnderlyingType(type) is { } u) return Convert(value, u, target, ctx);
            try
            {
                if (value is string s) return FromText(s.Trim(), type, ctx);
                if (value is Color c && type.IsAssignableFrom(typeof(SolidColorBrush))) return new SolidColorBrush(c);
                var op = type.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
                    .FirstOrDefault(o => o.Name == "op_Implicit" && type.IsAssignableFrom(o.ReturnType) && o.GetParameters()[0].ParameterType.IsInstanceOfType(value));
                if (op != null) return op.Invoke(null, new[] { value });
                if (type.IsEnum && value is IConvertible) return Enum.ToObject(type, value);
                if (value is IConvertible && (type.IsPrimitive || type == typeof(decimal) || type == typeof(string))) return System.Convert.ChangeType(value, type, Inv);
            }
            catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException or ArgumentException or NotSupportedException) { }
            return Skip;
        }

        object FromText(string s, Type type, XElement ctx)
        {
            if (type.IsEnum) return Enum.Parse(type, s.Replace('|', ','), true);
            if (type == typeof(bool)) return bool.Parse(s);
            // Named font sizes come from a fixed table here, while MAUI asks the running platform
            // for its named sizes.
            if (type == typeof(double) && namedSizes.TryGetValue(s, out var size)) return size;
            if (type.IsPrimitive || type == typeof(decimal)) return System.Convert.ChangeType(s, type, Inv);
            if (type == typeof(Type)) return ResolveTypeName(s, ctx) ?? Skip;
            if (type == typeof(Uri)) return new Uri(s, UriKind.RelativeOrAbsolute);
            if (type == typeof(TimeSpan)) return TimeSpan.Parse(s, Inv);
            if (type == typeof(Color)) return ParseColor(s) ?? Skip;
            if (type.IsAssignableFrom(typeof(SolidColorBrush))) return ParseColor(s) is { } c ? new SolidColorBrush(c) : Skip;
            var n = type == typeof(Thickness) || type == typeof(CornerRadius) || type == typeof(Point) ? Numbers(s) : null;
            if (type == typeof(Thickness))
                return n.Length switch { 1 => new Thickness(n[0]), 2 => new Thickness(n[0], n[1]), 4 => new Thickness(n[0], n[1], n[2], n[3]), _ => Skip };
            if (type == typeof(CornerRadius))
                return n.Length switch { 1 => new CornerRadius(n[0]), 4 => new CornerRadius(n[0], n[1], n[2], n[3]), _ => Skip };
            if (type == typeof(Point)) return n.Length == 2 ? new Point(n[0], n[1]) : Skip;
            if (type == typeof(GridLength)) return ParseGridLength(s);
            if (type == typeof(ImageSource))
                return s.StartsWith("http://") || s.StartsWith("https://") ? ImageSource.FromUri(new Uri(s)) : ImageSource.FromFile(s);
            if (type == typeof(IItemsLayout) || type == typeof(ItemsLayout))
            {
                var parts = s.Split(',', StringSplitOptions.TrimEntries);
                var o = parts[0].StartsWith("Horizontal") ? ItemsLayoutOrientation.Horizontal : ItemsLayoutOrientation.Vertical;
                return parts[0].EndsWith("Grid") ? new GridItemsLayout(parts.Length > 1 ? int.Parse(parts[1], Inv) : 1, o) : new LinearItemsLayout(o);
            }
            if (Collection(s, type) is { } list) return list;
            const BindingFlags st = BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy;
            if (type.GetField(s, st) is { } f && type.IsAssignableFrom(f.FieldType)) return f.GetValue(null);
            if (type.GetProperty(s, st) is { } p && type.IsAssignableFrom(p.PropertyType)) return p.GetValue(null);
            var tc = TypeDescriptor.GetConverter(type);
            if (tc.CanConvertFrom(typeof(string))) return tc.ConvertFromInvariantString(s);
            if (type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, new[] { typeof(string) }) is { } parse) return parse.Invoke(null, new object[] { s });
            return Skip;
        }

        static double[] Numbers(string s)
            => s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => double.Parse(x, Inv)).ToArray();

        static object ParseGridLength(string s)
        {
            if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return GridLength.Auto;
            if (s.EndsWith('*')) return new GridLength(s.Length == 1 ? 1 : double.Parse(s[..^1], Inv), GridUnitType.Star);
            return new GridLength(double.Parse(s, Inv), GridUnitType.Absolute);
        }

        /// <summary>"Auto,*,50" for row/column definition collections, "2,1" for number collections.</summary>
        static object Collection(string s, Type type)
        {
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var add = type.GetMethods().FirstOrDefault(m => m.Name == "Add" && m.GetParameters().Length == 1);
            var item = add?.GetParameters()[0].ParameterType;
            Func<string, object> make = item == typeof(double) ? x => double.Parse(x, Inv)
                : item?.GetConstructor(new[] { typeof(GridLength) }) is { } ctor ? x => ctor.Invoke(new[] { ParseGridLength(x) })
                : null;
            if (make == null) return null;
            var list = Activator.CreateInstance(type);
            foreach (var part in s.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)) add.Invoke(list, new[] { make(part) });
            return list;
        }

        static Color ParseColor(string s)
        {
            if (s.All(char.IsLetter) && typeof(Colors).GetField(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)?.GetValue(null) is Color named)
                return named;
            return Color.TryParse(s, out var c) ? c : null;
        }
    }
}
