// Stand-in for MAUI's runtime XAML inflater (Microsoft.Maui.Controls.Xaml.XamlLoader): loads a .xaml embedded in the app's assembly
// onto an existing object, creating the elements by reflection. What the stand-in doesn't hold is skipped (one Debug line).
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;

namespace Microsoft.Maui.Controls.Xaml
{
    public static class XamlLoader
    {
        /// <summary>Applies the XAML in manifest resource <paramref name="resourceName"/> of callingType's assembly to <paramref name="view"/>.</summary>
        public static void Load(object view, Type callingType, string resourceName)
        {
            var asm = callingType.Assembly;
            var doc = Read(asm, resourceName)
                ?? throw new InvalidOperationException($"XAML resource '{resourceName}' is not embedded in {asm.GetName().Name}");
            var builder = new XamlBuilder(view, asm, new List<object>(), null);
            builder.Fill(view, doc.Root);
        }

        /// <summary>Reads a XAML resource by its manifest name, else any resource ending with "." + its file name.</summary>
        internal static XDocument Read(Assembly asm, string name)
        {
            var stream = asm.GetManifestResourceStream(name);
            if (stream == null)
            {
                var parts = name.Split('.');
                var file = parts.Length >= 2 ? parts[^2] + "." + parts[^1] : name;
                var found = asm.GetManifestResourceNames().FirstOrDefault(n => n == file || n.EndsWith("." + file, StringComparison.OrdinalIgnoreCase));
                if (found == null) return null;
                stream = asm.GetManifestResourceStream(found);
            }
            using (stream) return XDocument.Load(stream);
        }
    }

    sealed partial class XamlBuilder
    {
        const string X = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly string[] Ignored = { "http://schemas.microsoft.com/expression/blend/2008", "http://schemas.openxmlformats.org/markup-compatibility/2006" };
        internal static readonly object Skip = new();

        readonly object root;
        readonly Assembly asm;
        readonly List<object> parents;   // the objects being built, outermost first (resource lookup)
        readonly INameScope scope;
        readonly INameScope outerScope;

        public XamlBuilder(object root, Assembly asm, List<object> parents, INameScope outerScope, INameScope scope = null)
        {
            this.root = root;
            this.asm = asm;
            this.parents = parents;
            this.outerScope = outerScope;
            this.scope = scope;
            if (scope != null) return;
            if (root is not BindableObject bo) this.scope = new NameScope();
            else if ((this.scope = NameScope.GetNameScope(bo)) == null) NameScope.SetNameScope(bo, this.scope = new NameScope());
        }

        static void Log(string text) => Debug.WriteLine("XAML: " + text);

        static bool IsPropertyElement(XElement e) => e.Name.LocalName.Contains('.');

        /// <summary>Sets the attributes and children of <paramref name="e"/> onto <paramref name="target"/>.</summary>
        public void Fill(object target, XElement e, HashSet<string> consumed = null)
        {
            parents.Add(target);
            try
            {
                var name = (string)e.Attribute(XName.Get("Name", X));
                if (name != null)
                {
                    scope.RegisterName(name, target);
                    if (target is Element el && el.StyleId == null) el.StyleId = name;
                }
                foreach (var p in e.Elements().Where(k => IsPropertyElement(k) && k.Name.LocalName.EndsWith(".Resources")))
                    ApplyPropertyElement(target, p);
                var attrs = e.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.NamespaceName != X
                        && !Ignored.Contains(a.Name.NamespaceName) && consumed?.Contains(a.Name.LocalName) != true)
                    .OrderBy(a => a.Name.LocalName is "TargetType" or "Property" ? 0 : 1);
                foreach (var a in attrs)
                {
                    if (target is ResourceDictionary && a.Name.LocalName == "Source") { LoadSource((ResourceDictionary)target, a.Value); continue; }
                    SetMember(target, a.Name, Value(a.Value, e), e);
                }
                foreach (var k in e.Elements())
                {
                    if (k.Name == XName.Get("Arguments", X) || Ignored.Contains(k.Name.NamespaceName)) continue;
                    if (IsPropertyElement(k)) { if (!k.Name.LocalName.EndsWith(".Resources")) ApplyPropertyElement(target, k); continue; }
                    var v = Create(k);
                    if (v != Skip) AddContent(target, v, k);
                }
                if (!e.HasElements && e.Value.Trim().Length > 0 && e.Name.NamespaceName != X) AddContent(target, e.Value.Trim(), e);
            }
            finally { parents.RemoveAt(parents.Count - 1); }
        }

        /// <summary>Creates the object an element describes (Skip when its type is unknown).</summary>
        public object Create(XElement e)
        {
            var typeArgs = (string)e.Attribute(XName.Get("TypeArguments", X));
            if (e.Name.LocalName == "OnPlatform" && e.Name.NamespaceName == Maui)
                return ResolveTypeName(typeArgs, e) is { } pt ? PlatformValue(e, pt) : Skip;
            var type = ResolveType(e.Name.NamespaceName, e.Name.LocalName, typeArgs, e);
            // An unknown type is logged and left out here, while MAUI stops the load with a
            // XamlParseException.
            if (type == null) { Log($"type {e.Name} not held, skipped"); return Skip; }
            if (e.Name.NamespaceName == X)
                return type == typeof(object) ? null : Convert(e.Value, type, null, e);
            if (type == typeof(DataTemplate)) return Template(e);

            if (!e.HasElements && e.Value.Trim().Length > 0 && ContentProperty(type) == null) return Convert(e.Value, type, null, e);
            object obj;
            var consumed = new HashSet<string>();
            var args = e.Element(XName.Get("Arguments", X));
            try
            {
                if (args != null)
                    obj = Activator.CreateInstance(type, args.Elements().Select(Create).Where(v => v != Skip).ToArray());
                else if (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null)
                    obj = Activator.CreateInstance(type);
                else if (CtorFromAttributes(type, e, consumed) is { } made) obj = made;
                else { Log($"{type.Name} has no constructor the loader can call, skipped"); return Skip; }
            }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
            catch (MissingMethodException) { Log($"{type.Name}: no matching constructor, skipped"); return Skip; }
            Fill(obj, e, consumed);
            return obj;
        }

        // A constructor whose parameters are all named by attributes (Style(Type targetType), LinearItemsLayout(orientation)...).
        object CtorFromAttributes(Type type, XElement e, HashSet<string> consumed)
        {
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var ps = ctor.GetParameters();
                var attrs = ps.Select(p => e.Attributes().FirstOrDefault(a => a.Name.Namespace == XNamespace.None && a.Name.LocalName.Equals(p.Name, StringComparison.OrdinalIgnoreCase))).ToArray();
                if (ps.Length == 0 || attrs.Any(a => a == null)) continue;
                var values = ps.Select((p, i) => Convert(Value(attrs[i].Value, e), p.ParameterType, null, e)).ToArray();
                if (values.Any(v => v == Skip)) continue;
                foreach (var a in attrs) consumed.Add(a.Name.LocalName);
                return ctor.Invoke(values);
            }
            return null;
        }

        object Template(XElement e)
        {
            var content = e.Elements().FirstOrDefault(k => !IsPropertyElement(k) && k.Name.NamespaceName != X);
            if (content == null) return new DataTemplate();
            var snapshot = parents.ToList();
            var (r, a, s) = (root, asm, scope);
            return new DataTemplate(() =>
            {
                // Template content: names go to the content's own scope, events to the XAML file's root object.
                var b = new XamlBuilder(r, a, snapshot.ToList(), s, new NameScope());
                var v = b.Create(content);
                if (v is BindableObject bo && NameScope.GetNameScope(bo) == null) NameScope.SetNameScope(bo, b.scope);
                return v == Skip ? null : v;
            });
        }

        object PlatformValue(XElement e, Type t)
        {
            object pick = null;
            foreach (var on in e.Elements().Where(k => k.Name.LocalName == "On"))
            {
                var platforms = ((string)on.Attribute("Platform") ?? "").Split(',').Select(p => p.Trim());
                // Always takes the first On entry that lists Android, else Default, while MAUI
                // picks the entry for the platform it runs on.
                if (!platforms.Contains("Android", StringComparer.OrdinalIgnoreCase)) continue;
                pick = on.Attribute("Value") is { } va ? Value(va.Value, on) : on.Elements().Select(Create).FirstOrDefault();
                break;
            }
            pick ??= e.Attribute("Default") is { } d ? Value(d.Value, e) : null;
            return pick == null || pick == Skip ? Skip : Convert(pick, t, null, e);
        }

        void LoadSource(ResourceDictionary rd, string source)
        {
            var doc = XamlLoader.Read(asm, source.TrimStart('/').Replace('/', '.').Replace('\\', '.'));
            if (doc == null) { Log($"ResourceDictionary Source '{source}' not embedded, skipped"); return; }
            new XamlBuilder(rd, asm, parents, null).Fill(rd, doc.Root);
        }

        // ---- members -------------------------------------------------------------------------------------------

        sealed class Member
        {
            public BindableProperty Bp;
            public PropertyInfo Pi;
            public MethodInfo StaticSetter;
            public EventInfo Ev;
            public Type Type;
            public string Name;
        }

        Member FindMember(object target, XName name, XElement ctx)
        {
            var local = name.LocalName;
            var dot = local.LastIndexOf('.');
            var type = target.GetType();
            if (dot > 0)
            {
                var ns = name.Namespace == XNamespace.None ? ctx.GetDefaultNamespace() : name.Namespace;
                var owner = ResolveType(ns.NamespaceName, local[..dot], null, ctx);
                local = local[(dot + 1)..];
                if (owner == null) return null;
                if (!owner.IsInstanceOfType(target))
                {
                    var m = new Member { Name = local, Bp = FindBindable(owner, local) };
                    m.StaticSetter = owner.GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(s => s.Name == "Set" + local && s.GetParameters().Length == 2);
                    m.Type = m.Bp?.ReturnType ?? m.StaticSetter?.GetParameters()[1].ParameterType;
                    return m.Type == null ? null : m;
                }
            }
            var r = new Member { Name = local, Bp = target is BindableObject ? FindBindable(type, local) : null, Pi = FindProperty(type, local) };
            r.Type = r.Bp?.ReturnType ?? r.Pi?.PropertyType;
            if (r.Type == null) r.Ev = type.GetEvent(local, BindingFlags.Public | BindingFlags.Instance);
            return r.Type == null && r.Ev == null ? null : r;
        }

        static BindableProperty FindBindable(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
                if (t.GetField(name + "Property", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetValue(null) is BindableProperty bp)
                    return bp;
            return null;
        }

        static PropertyInfo FindProperty(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
                if (t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is { } p) return p;
            return null;
        }

        object GetMember(object target, Member m)
        {
            if (m.Bp != null && target is BindableObject bo) return bo.GetValue(m.Bp);
            return m.Pi?.CanRead == true && m.Pi.GetIndexParameters().Length == 0 ? m.Pi.GetValue(target) : null;
        }

        void SetMember(object target, XName name, object value, XElement ctx)
        {
            var m = FindMember(target, name, ctx);
            // A member that can't be found is only logged, while MAUI fails the load with a
            // XamlParseException.
            if (m == null) { Log($"{target.GetType().Name}.{name.LocalName} not held, skipped"); return; }
            if (m.Ev != null) { WireEvent(target, m.Ev, value as string); return; }
            if (value == Skip) return;
            var type = m.Type;
            if (m.Name == "Value" && FindProperty(target.GetType(), "Property")?.GetValue(target) is BindableProperty vp) type = vp.ReturnType;
            if (value is DynamicRef dr)
            {
                if (m.Bp != null && target is BindableObject dbo) { dbo.SetDynamicResource(m.Bp, dr.Key); return; }
                if (!TryFindResource(dr.Key, out value)) { Log($"DynamicResource {dr.Key} not found"); return; }
            }
            if (value is BindingBase binding)
            {
                if (m.Bp != null && target is BindableObject bbo) { bbo.SetBinding(m.Bp, binding); return; }
                if (!m.Type.IsInstanceOfType(binding)) { Log($"binding on {target.GetType().Name}.{m.Name} not possible, skipped"); return; }
                type = m.Type;
            }
            var v = type == typeof(BindableProperty) && value is string s ? ResolveBindable(s, target, ctx) : Convert(value, type, target, ctx);
            if (v == Skip) { Log($"value '{value}' for {target.GetType().Name}.{m.Name} not converted, skipped"); return; }
            try
            {
                if (m.Bp != null && target is BindableObject bo) bo.SetValue(m.Bp, v);
                else if (m.StaticSetter != null) m.StaticSetter.Invoke(null, new[] { target, v });
                else if (m.Pi?.CanWrite == true) m.Pi.SetValue(target, v);
                else Log($"{target.GetType().Name}.{m.Name} is read-only, skipped");
            }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
        }

        void WireEvent(object target, EventInfo ev, string handler)
        {
            if (handler == null) return;
            for (var t = root.GetType(); t != null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == handler))
                    if (Delegate.CreateDelegate(ev.EventHandlerType, root, mi, false) is { } d) { ev.AddEventHandler(target, d); return; }
            // A handler method that isn't found is only logged, while MAUI fails the load with a
            // XamlParseException.
            Log($"handler {handler} for {ev.Name} not found on {root.GetType().Name}");
        }

        /// <summary>"Prop" on the TargetType of the nearest Style/Trigger, or "Owner.Prop".</summary>
        object ResolveBindable(string text, object target, XElement ctx)
        {
            var dot = text.LastIndexOf('.');
            Type owner = null;
            if (dot > 0) owner = ResolveTypeName(text[..dot], ctx);
            else
                foreach (var p in new[] { target }.Concat(Enumerable.Reverse(parents)))
                    if (FindProperty(p.GetType(), "TargetType")?.GetValue(p) is Type tt) { owner = tt; break; }
            var bp = owner == null ? null : FindBindable(owner, text[(dot + 1)..]);
            return bp ?? Skip;
        }

        void ApplyPropertyElement(object target, XElement pe)
        {
            var kids = pe.Elements().Where(k => k.Name.NamespaceName != X || xTypes.ContainsKey(k.Name.LocalName)).ToList();
            if (kids.Count == 0) { SetMember(target, pe.Name, pe.Value.Trim(), pe); return; }
            var m = FindMember(target, pe.Name, pe);
            if (m == null || m.Ev != null) { Log($"{target.GetType().Name}.{pe.Name.LocalName} not held, skipped"); return; }
            object collection = null;
            foreach (var k in kids)
            {
                var v = Create(k);
                if (v == Skip) continue;
                if (!IsCollection(m.Type) || kids.Count == 1 && m.Type.IsInstanceOfType(v) && (v is ResourceDictionary || !Accepts(GetMember(target, m), v)))
                { SetMember(target, pe.Name, v, pe); continue; }
                collection ??= GetOrCreate(target, m, pe);
                if (collection == null) { Log($"{target.GetType().Name}.{m.Name} has no collection, skipped"); return; }
                AddTo(collection, v, k);
            }
        }

        static bool IsCollection(Type t) => typeof(IEnumerable).IsAssignableFrom(t) && t != typeof(string);

        static bool Accepts(object collection, object item)
            => collection != null && collection.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Any(a => a.Name == "Add" && a.GetParameters().Length == 1 && a.GetParameters()[0].ParameterType.IsInstanceOfType(item));

        object GetOrCreate(object target, Member m, XElement ctx)
        {
            var c = GetMember(target, m);
            if (c != null || m.Type.IsAbstract || m.Type.IsInterface || m.Type.GetConstructor(Type.EmptyTypes) == null) return c;
            c = Activator.CreateInstance(m.Type);
            SetMember(target, ctx.Name, c, ctx);
            return c;
        }

        void AddContent(object target, object value, XElement k)
        {
            if (target is ResourceDictionary rd) { AddTo(rd, value, k); return; }
            var cp = ContentProperty(target.GetType());
            if (cp == null)
            {
                if (target is IEnumerable && target is not string) AddTo(target, value, k);
                else Log($"{target.GetType().Name} has no content property, child {k.Name.LocalName} skipped");
                return;
            }
            var name = XName.Get(cp);
            var m = FindMember(target, name, k);
            if (m == null) { Log($"content property {cp} of {target.GetType().Name} not held"); return; }
            var c = IsCollection(m.Type) ? GetOrCreate(target, m, k) : null;
            if (c != null && (Accepts(c, value) || !m.Type.IsInstanceOfType(value))) AddTo(c, value, k);
            else SetMember(target, name, value, k);
        }

        void AddTo(object collection, object item, XElement k)
        {
            if (collection is ResourceDictionary rd)
            {
                var key = (string)k.Attribute(XName.Get("Key", X));
                if (key != null) rd[key] = item;
                else if (item is Style st) rd.Add(st);
                else if (item is ResourceDictionary merged) rd.MergedDictionaries.Add(merged);
                else Log($"resource {k.Name.LocalName} without x:Key skipped");
                return;
            }
            foreach (var add in collection.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(a => a.Name == "Add" && a.GetParameters().Length == 1))
            {
                var pt = add.GetParameters()[0].ParameterType;
                var v = pt.IsInstanceOfType(item) ? item : Convert(item, pt, null, k);
                if (v == Skip) continue;
                try { add.Invoke(collection, new[] { v }); }
                catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
                return;
            }
            Log($"{item?.GetType().Name} can't be added to {collection.GetType().Name}, skipped");
        }

        static readonly Dictionary<Type, string> contentProperties = new();

        static string ContentProperty(Type type)
        {
            lock (contentProperties)
            {
                if (contentProperties.TryGetValue(type, out var name)) return name;
                for (var t = type; t != null && name == null; t = t.BaseType)
                    name = CustomAttributeData.GetCustomAttributes(t).FirstOrDefault(a => a.AttributeType.Name == "ContentPropertyAttribute")
                        ?.ConstructorArguments.FirstOrDefault().Value as string;
                return contentProperties[type] = name;
            }
        }

        // ---- resources --------------------------------------------------------------------------------------------

        bool TryFindResource(string key, out object value)
        {
            for (var i = parents.Count - 1; i >= 0; i--)
            {
                var rd = parents[i] switch
                {
                    ResourceDictionary d => d,
                    IResourcesProvider p => p.IsResourcesCreated ? p.Resources : null,
                    var o => FindProperty(o.GetType(), "Resources")?.GetValue(o) as ResourceDictionary,
                };
                if (rd != null && rd.TryGetValue(key, out value)) return true;
            }
            value = null;
            return Application.Current?.Resources is { } app && app.TryGetValue(key, out value);
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException here, while MAUI reports it as a
        /// XamlParseException.
        /// </summary>
        object StaticResource(string key)
            => TryFindResource(key, out var v) ? v : throw new KeyNotFoundException($"StaticResource not found for key {key}");

        /// <summary>
        /// An unknown name gives Skip, so the member stays unset, while MAUI's x:Reference throws a
        /// XamlParseException.
        /// </summary>
        object Reference(string name)
            => scope.FindByName(name) ?? outerScope?.FindByName(name) ?? Skip;

        sealed class DynamicRef
        {
            public string Key;
        }
    }
}
