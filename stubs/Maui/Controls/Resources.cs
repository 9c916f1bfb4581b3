// Stand-in for Microsoft.Maui.Controls.ResourceDictionary, Style, Setter, triggers, behaviors, DataTemplate and OnPlatform.
using System.Collections;
using System.Collections.ObjectModel;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui.Controls
{
    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> items = new();
        readonly ObservableCollection<ResourceDictionary> merged = new();

        public ResourceDictionary() { merged.CollectionChanged += (_, _) => BindableObject.ResourcesChanged(); }

        public ICollection<ResourceDictionary> MergedDictionaries => merged;

        /// <summary>The XAML this dictionary was loaded from (the loader fills the dictionary).</summary>
        public Uri Source { get; set; }

        public object this[string key]
        {
            get => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException($"The resource '{key}' is not present in the dictionary.");
            set { lock (items) items[key] = value; BindableObject.ResourcesChanged(); }
        }

        public void Add(string key, object value) { lock (items) items.Add(key, value); BindableObject.ResourcesChanged(); }
        /// <summary>
        /// A style with a Class is stored under the bare class name in this stub, so a second style
        /// of the same class throws on the duplicate key. MAUI instead collects class styles in a
        /// list under a prefixed key.
        /// </summary>
        public void Add(Style style) => Add(style.Class ?? style.TargetType.FullName, style);
        public void Add(ResourceDictionary mergedResourceDictionary) => merged.Add(mergedResourceDictionary);

        public bool TryGetValue(string key, out object value)
        {
            lock (items) if (items.TryGetValue(key, out value)) return true;
            for (int i = merged.Count - 1; i >= 0; i--) if (merged[i].TryGetValue(key, out value)) return true;
            value = null;
            return false;
        }

        public bool ContainsKey(string key) { lock (items) return items.ContainsKey(key); }
        public bool Remove(string key) { bool removed; lock (items) removed = items.Remove(key); if (removed) BindableObject.ResourcesChanged(); return removed; }
        public void Clear() { lock (items) items.Clear(); BindableObject.ResourcesChanged(); }
        public int Count { get { lock (items) return items.Count; } }
        public ICollection<string> Keys { get { lock (items) return items.Keys.ToList(); } }
        public ICollection<object> Values { get { lock (items) return items.Values.ToList(); } }
        public bool IsReadOnly => false;

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) { lock (items) return ((ICollection<KeyValuePair<string, object>>)items).Contains(item); }
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int index) { lock (items) ((ICollection<KeyValuePair<string, object>>)items).CopyTo(array, index); }
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => Remove(item.Key);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { lock (items) return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        public Style(Type targetType) { TargetType = targetType; }

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public Style BasedOn { get; set; }
        public string BaseResourceKey { get; set; }
        public bool ApplyToDerivedTypes { get; set; }
        public bool CanCascade { get; set; }
        public string Class { get; set; }

        internal void Apply(BindableObject target)
        {
            BasedOn?.Apply(target);
            foreach (var setter in Setters) setter.Apply(target, true);
        }

        internal void Unapply(BindableObject target)
        {
            foreach (var setter in Setters) target.ClearStyled(setter.Property);
            BasedOn?.Unapply(target);
        }
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
        public string TargetName { get; set; }

        internal void Apply(BindableObject target, bool fromStyle)
        {
            // Setters with a TargetName are skipped here, while MAUI applies them to the element
            // of that name.
            if (Property == null || TargetName != null) return;
            if (Value is BindingBase binding) target.SetBinding(Property, binding);
            else target.SetValueCore(Property, Value, false, fromStyle);
        }
    }

    /// <summary>Sets its setters on an element while its condition holds and restores the earlier values when it stops holding.</summary>
    [ContentProperty(nameof(Setters))]
    public abstract class TriggerBase : BindableObject, IAttachable
    {
        readonly Dictionary<BindableObject, Dictionary<BindableProperty, object>> applied = new();

        protected TriggerBase(Type targetType) { TargetType = targetType; }

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public bool IsSealed { get; set; }

        void IAttachable.AttachTo(BindableObject bindable) => OnAttached(bindable);
        void IAttachable.DetachFrom(BindableObject bindable) { OnDetached(bindable); Update(bindable, false); }

        internal abstract void OnAttached(BindableObject bindable);
        internal virtual void OnDetached(BindableObject bindable) { }

        internal void Update(BindableObject bindable, bool active)
        {
            if (active == applied.ContainsKey(bindable)) return;
            if (active)
            {
                var saved = applied[bindable] = new Dictionary<BindableProperty, object>();
                foreach (var s in Setters.Where(s => s.Property != null))
                {
                    if (!saved.ContainsKey(s.Property)) saved[s.Property] = bindable.IsSet(s.Property) ? bindable.GetValue(s.Property) : BindableProperty.UnsetValue;
                    s.Apply(bindable, false);
                }
            }
            else
            {
                applied.Remove(bindable, out var saved);
                foreach (var (property, value) in saved)
                {
                    bindable.RemoveBinding(property);
                    if (value == BindableProperty.UnsetValue) bindable.ClearValue(property); else bindable.SetValue(property, value);
                }
            }
        }

        internal static bool Matches(object actual, object expected)
        {
            if (expected is string s && actual != null && actual is not string)
            {
                try { expected = ValueConverter.ConvertTo(s, actual.GetType()); } catch (Exception) { return false; }
            }
            return Equals(actual, expected);
        }
    }

    public sealed class Trigger : TriggerBase
    {
        public Trigger(Type targetType) : base(targetType) { }

        public BindableProperty Property { get; set; }
        public object Value { get; set; }

        internal override void OnAttached(BindableObject bindable)
        {
            bindable.PropertyChanged += (_, e) => { if (e.PropertyName == Property?.PropertyName) Evaluate(bindable); };
            Evaluate(bindable);
        }

        void Evaluate(BindableObject bindable) => Update(bindable, Property != null && Matches(bindable.GetValue(Property), Value));
    }

    public sealed class DataTrigger : TriggerBase
    {
        static int count;
        readonly BindableProperty watched;

        public DataTrigger(Type targetType) : base(targetType)
        {
            watched = BindableProperty.CreateAttached("DataTrigger" + Interlocked.Increment(ref count), typeof(object), typeof(DataTrigger),
                propertyChanged: (b, _, n) => Update(b, Matches(n, Value)));
        }

        public BindingBase Binding { get; set; }
        public object Value { get; set; }

        internal override void OnAttached(BindableObject bindable)
        {
            if (Binding == null) return;
            bindable.SetBinding(watched, Binding);
            Update(bindable, Matches(bindable.GetValue(watched), Value));
        }

        internal override void OnDetached(BindableObject bindable) => bindable.RemoveBinding(watched);
    }

    public abstract class Behavior : BindableObject, IAttachable
    {
        protected Behavior() : this(typeof(BindableObject)) { }
        internal Behavior(Type associatedType) { AssociatedType = associatedType; }

        protected Type AssociatedType { get; }

        void IAttachable.AttachTo(BindableObject bindable) => OnAttachedTo(bindable);
        void IAttachable.DetachFrom(BindableObject bindable) => OnDetachingFrom(bindable);

        protected virtual void OnAttachedTo(BindableObject bindable) { }
        protected virtual void OnDetachingFrom(BindableObject bindable) { }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected override void OnAttachedTo(BindableObject bindable) { base.OnAttachedTo(bindable); OnAttachedTo((T)bindable); }
        protected override void OnDetachingFrom(BindableObject bindable) { OnDetachingFrom((T)bindable); base.OnDetachingFrom(bindable); }

        protected virtual void OnAttachedTo(T bindable) { }
        protected virtual void OnDetachingFrom(T bindable) { }
    }

    public class DataTemplate
    {
        public DataTemplate() { }
        public DataTemplate(Func<object> loadTemplate) { LoadTemplate = loadTemplate; }

        /// <summary>A template naming a type creates it through the running app's services (so pages get their view models).</summary>
        public DataTemplate(Type type)
        {
            LoadTemplate = () =>
            {
                var services = Maui.Hosting.MauiApp.Current?.Services;
                // MAUI's DataTemplate(Type) creates the type with Activator. This stub first asks
                // the app's services and lets ActivatorUtilities fill constructor parameters.
                return services == null ? Activator.CreateInstance(type) : services.GetService(type) ?? ActivatorUtilities.CreateInstance(services, type);
            };
        }

        public Func<object> LoadTemplate { get; set; }

        public object CreateContent() => LoadTemplate?.Invoke();
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            // A selector that returns another selector is followed recursively here. MAUI throws
            // in that case.
            return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    [ContentProperty(nameof(Platforms))]
    public class OnPlatform<T>
    {
        public T Default { get; set; }
        public IList<On> Platforms { get; } = new List<On>();

        /// <summary>The value for Android (the platform the stand-in plays), else Default.</summary>
        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            var on = onPlatform.Platforms.FirstOrDefault(p => p.Platform?.Contains("Android") == true);
            return on == null ? onPlatform.Default : (T)ValueConverter.ConvertTo(on.Value, typeof(T));
        }
    }

    [ContentProperty(nameof(Value))]
    public class On
    {
        public IList<string> Platform { get; set; } = new List<string>();
        public object Value { get; set; }
    }
}
