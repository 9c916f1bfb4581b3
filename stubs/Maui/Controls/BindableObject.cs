// Stand-in for Microsoft.Maui.Controls.BindableObject and BindableProperty: a per-object value store with defaults,
// change callbacks, PropertyChanged events, bindings, dynamic resources and a BindingContext inherited down the element tree.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.ApplicationModel;

namespace Microsoft.Maui.Controls
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }

    public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
    public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
    public delegate object CoerceValueDelegate(BindableObject bindable, object value);
    public delegate object CreateDefaultValueDelegate(BindableObject bindable);

    public sealed class BindableProperty
    {
        public static readonly object UnsetValue = new();

        BindableProperty() { }

        public string PropertyName { get; private init; }
        public Type ReturnType { get; private init; }
        public Type DeclaringType { get; private init; }
        public object DefaultValue { get; private init; }
        public BindingMode DefaultBindingMode { get; private init; }
        public bool IsAttached { get; private init; }
        internal ValidateValueDelegate ValidateValue { get; private init; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; private init; }
        internal BindingPropertyChangingDelegate PropertyChanging { get; private init; }
        internal CoerceValueDelegate CoerceValue { get; private init; }
        internal CreateDefaultValueDelegate DefaultValueCreator { get; private init; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => Make(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false);

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
            => Make(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true);

        static BindableProperty Make(string name, Type type, Type declaring, object def, BindingMode mode, ValidateValueDelegate validate,
            BindingPropertyChangedDelegate changed, BindingPropertyChangingDelegate changing, CoerceValueDelegate coerce, CreateDefaultValueDelegate creator, bool attached)
        {
            if (def == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null) def = Activator.CreateInstance(type);
            else if (def != null && !type.IsInstanceOfType(def)) def = ValueConverter.ConvertTo(def, type);
            return new BindableProperty
            {
                PropertyName = name, ReturnType = type, DeclaringType = declaring, DefaultValue = def,
                DefaultBindingMode = mode == BindingMode.Default ? BindingMode.OneWay : mode, ValidateValue = validate,
                PropertyChanged = changed, PropertyChanging = changing, CoerceValue = coerce, DefaultValueCreator = creator, IsAttached = attached,
            };
        }

        public override string ToString() => $"{DeclaringType?.Name}.{PropertyName}";
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty =
            BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject));

        readonly Dictionary<BindableProperty, object> values = new();
        readonly HashSet<BindableProperty> styled = new();
        readonly Dictionary<BindableProperty, BindingExpression> bindings = new();
        Dictionary<BindableProperty, string> dynamicResources;
        object inheritedContext;
        bool ownContext;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => ownContext ? values[BindingContextProperty] : inheritedContext;
            set => SetValue(BindingContextProperty, value);
        }

        internal object InheritedContext => inheritedContext;

        public Dispatching.IDispatcher Dispatcher => Dispatching.Dispatcher.GetForCurrentThread();

        /// <summary>The objects that inherit this one's BindingContext (the logical children of an element).</summary>
        internal virtual IEnumerable<BindableObject> ContextChildren => Array.Empty<BindableObject>();

        public object GetValue(BindableProperty property)
        {
            if (property == BindingContextProperty) return BindingContext;
            lock (values)
            {
                if (values.TryGetValue(property, out var value)) return value;
                if (property.DefaultValueCreator == null) return property.DefaultValue;
                return values[property] = property.DefaultValueCreator(this);
            }
        }

        /// <summary>
        /// MAUI's SetValue removes a OneWay or OneTime binding and a dynamic resource set on the
        /// same property. This stub leaves both in place, so the next source or resource change
        /// overwrites a value set here. A TwoWay binding still writes the value back to its source
        /// through TargetChanged.
        /// </summary>
        public void SetValue(BindableProperty property, object value) => SetValueCore(property, value, false, false);

        internal void ClearStyled(BindableProperty property)
        {
            bool fromStyle;
            lock (values) fromStyle = styled.Contains(property);
            if (fromStyle) ClearValue(property);
        }

        public bool IsSet(BindableProperty property) { lock (values) return values.ContainsKey(property); }

        public void ClearValue(BindableProperty property)
        {
            if (property == BindingContextProperty)
            {
                var before = BindingContext;
                ownContext = false;
                values.Remove(property);
                if (!ReferenceEquals(before, inheritedContext)) ContextChanged();
                return;
            }
            var old = GetValue(property);
            lock (values) { values.Remove(property); styled.Remove(property); }
            var now = GetValue(property);
            if (!Equals(old, now)) Changed(property, old, now);
        }

        internal void SetValueCore(BindableProperty property, object value, bool fromBinding, bool fromStyle)
        {
            if (value == BindableProperty.UnsetValue) { ClearValue(property); return; }
            if (value != null && !property.ReturnType.IsInstanceOfType(value)) value = ValueConverter.ConvertTo(value, property.ReturnType);
            else if (value == null && property.ReturnType.IsValueType && Nullable.GetUnderlyingType(property.ReturnType) == null)
                value = Activator.CreateInstance(property.ReturnType);
            if (property.CoerceValue != null) value = property.CoerceValue(this, value);
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));

            if (property == BindingContextProperty)
            {
                var before = BindingContext;
                lock (values) values[property] = value;
                ownContext = true;
                if (!ReferenceEquals(before, value)) ContextChanged();
                return;
            }

            object old;
            lock (values)
            {
                if (fromStyle && values.ContainsKey(property) && !styled.Contains(property)) return;
                old = GetValue(property);
                if (fromStyle) styled.Add(property); else styled.Remove(property);
                if (Equals(old, value)) { values[property] = value; return; }
            }
            OnPropertyChanging(property.PropertyName);
            property.PropertyChanging?.Invoke(this, old, value);
            lock (values) values[property] = value;
            Changed(property, old, value);
            if (!fromBinding && bindings.TryGetValue(property, out var binding)) binding.TargetChanged();
        }

        void Changed(BindableProperty property, object old, object value)
        {
            property.PropertyChanged?.Invoke(this, old, value);
            OnPropertyChanged(property.PropertyName);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            RemoveBinding(targetProperty);
            // Only a Binding passes this cast. Any other BindingBase, such as a MultiBinding,
            // which MAUI accepts, throws InvalidCastException here after the old binding has
            // already been removed.
            var expression = new BindingExpression(this, targetProperty, (Binding)binding);
            bindings[targetProperty] = expression;
            expression.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (bindings.Remove(property, out var old)) old.Detach();
        }

        internal BindingBase GetBinding(BindableProperty property) => bindings.TryGetValue(property, out var b) ? b.Binding : null;

        public static void SetInheritedBindingContext(BindableObject bindable, object value) => bindable.InheritContext(value);

        /// <summary>Takes the context a parent hands down; re-evaluates the bindings that depend on it or on the ancestors.</summary>
        internal void InheritContext(object context)
        {
            var before = BindingContext;
            inheritedContext = context;
            if (bindings.TryGetValue(BindingContextProperty, out var own)) own.Apply();
            if (!ReferenceEquals(before, BindingContext)) { if (!bindings.ContainsKey(BindingContextProperty)) ContextChanged(); }
            else RefreshRelative();
        }

        void RefreshRelative()
        {
            foreach (var b in bindings.Values.ToList()) if (b.IsRelative) b.Apply();
            foreach (var child in ContextChildren.ToList()) child.InheritContext(BindingContext);
        }

        void ContextChanged()
        {
            foreach (var b in bindings.ToList()) if (b.Key != BindingContextProperty) b.Value.Apply();
            OnBindingContextChanged();
            OnPropertyChanged(nameof(BindingContext));
            foreach (var child in ContextChildren.ToList()) child.InheritContext(BindingContext);
        }

        protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
            => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));

        // Dynamic resources: the key is looked up up the element tree, then in Application.Current.Resources, and again on each change.
        static readonly List<WeakReference<BindableObject>> dynamicUsers = new();

        public void SetDynamicResource(BindableProperty property, string key)
        {
            if (dynamicResources == null)
            {
                dynamicResources = new();
                lock (dynamicUsers) dynamicUsers.Add(new WeakReference<BindableObject>(this));
            }
            dynamicResources[property] = key;
            ResolveDynamic(property, key);
        }

        public void RemoveDynamicResource(BindableProperty property) => dynamicResources?.Remove(property);

        internal void RefreshDynamicResources()
        {
            if (dynamicResources == null) return;
            foreach (var pair in dynamicResources.ToList()) ResolveDynamic(pair.Key, pair.Value);
        }

        void ResolveDynamic(BindableProperty property, string key)
        {
            if (TryFindResource(key, out var value)) SetValueCore(property, value, true, false);
        }

        internal virtual bool TryFindResource(string key, out object value)
        {
            value = null;
            return Application.Current?.Resources.TryGetValue(key, out value) == true;
        }

        internal static void ResourcesChanged()
        {
            List<BindableObject> alive = new();
            lock (dynamicUsers)
            {
                dynamicUsers.RemoveAll(w => !w.TryGetTarget(out _));
                foreach (var w in dynamicUsers) if (w.TryGetTarget(out var o)) alive.Add(o);
            }
            foreach (var o in alive) o.RefreshDynamicResources();
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter converter = null, string stringFormat = null)
            => self.SetBinding(targetProperty, new Binding(path, mode, converter, stringFormat: stringFormat));

        /// <summary>
        /// Sets the value for the theme current at the time of the call, and only once. MAUI binds
        /// the property to the theme, so it follows later theme changes; this stub never does.
        /// </summary>
        public static void SetAppTheme<T>(this BindableObject self, BindableProperty targetProperty, T light, T dark)
            => self.SetValue(targetProperty, Application.Current?.RequestedTheme == AppTheme.Dark ? dark : light);

        public static void SetAppThemeColor(this BindableObject self, BindableProperty targetProperty, Graphics.Color light, Graphics.Color dark)
            => self.SetAppTheme(targetProperty, light, dark);
    }
}
