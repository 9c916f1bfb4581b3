// Stand-in for Microsoft.Maui.Controls.Binding, BindingBase, RelativeSource and IValueConverter, with the engine that
// follows a dotted property path over INotifyPropertyChanged sources and writes TwoWay/OneWayToSource changes back.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
        public object FallbackValue { get; set; }
        public object TargetNullValue { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding() { }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            Path = path; Mode = mode; Converter = converter; ConverterParameter = converterParameter; StringFormat = stringFormat; Source = source;
        }

        public string Path { get; set; } = SelfPath;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }
    }

    public enum RelativeBindingSourceMode { TemplatedParent = 1, Self = 2, FindAncestor = 3, FindAncestorBindingContext = 4 }

    public sealed class RelativeSource
    {
        public RelativeSource() { }
        public RelativeSource(RelativeBindingSourceMode mode) { Mode = mode; }

        public RelativeBindingSourceMode Mode { get; set; } = RelativeBindingSourceMode.FindAncestor;
        public Type AncestorType { get; set; }
        public int AncestorLevel { get; set; } = 1;

        public static RelativeSource Self { get; } = new(RelativeBindingSourceMode.Self);
        public static RelativeSource TemplatedParent { get; } = new(RelativeBindingSourceMode.TemplatedParent);
    }

    /// <summary>One binding of one target property: resolves its source, walks the path and listens along it.</summary>
    internal sealed class BindingExpression
    {
        readonly BindableObject target;
        readonly BindableProperty property;
        readonly List<(INotifyPropertyChanged source, PropertyChangedEventHandler handler)> listened = new();
        object leafOwner;
        PropertyInfo leafProperty;
        bool applying, detached;

        public BindingExpression(BindableObject target, BindableProperty property, Binding binding)
        {
            this.target = target; this.property = property; Binding = binding;
        }

        public Binding Binding { get; }
        public bool IsRelative => Binding.Source is RelativeSource;
        BindingMode Mode => Binding.Mode == BindingMode.Default ? property.DefaultBindingMode : Binding.Mode;

        public void Detach() { lock (this) { detached = true; Unlisten(); } }

        void Unlisten()
        {
            foreach (var (source, handler) in listened) source.PropertyChanged -= handler;
            listened.Clear();
        }

        object ResolveSource()
        {
            if (Binding.Source is RelativeSource rs)
            {
                if (rs.Mode == RelativeBindingSourceMode.Self) return target;
                // In this stub a TemplatedParent source always resolves to null, so the binding
                // falls back to FallbackValue or the property default. MAUI resolves it to the
                // control whose ControlTemplate contains the target.
                if (rs.Mode == RelativeBindingSourceMode.TemplatedParent || rs.AncestorType == null) return null;
                bool wantsContext = rs.Mode == RelativeBindingSourceMode.FindAncestorBindingContext || !typeof(Element).IsAssignableFrom(rs.AncestorType);
                int level = Math.Max(1, rs.AncestorLevel);
                for (var e = (target as Element)?.Parent; e != null; e = e.Parent)
                {
                    object candidate = wantsContext ? e.BindingContext : e;
                    if (candidate != null && rs.AncestorType.IsInstanceOfType(candidate) && --level == 0) return candidate;
                }
                return null;
            }
            if (Binding.Source != null) return Binding.Source;
            return property == BindableObject.BindingContextProperty ? target.InheritedContext : target.BindingContext;
        }

        public void Apply()
        {
            object value;
            bool resolved;
            lock (this)
            {
                if (detached) return;
                Unlisten();
                leafOwner = null; leafProperty = null;
                value = ResolveSource();
                resolved = value != null;
                var path = (Binding.Path ?? "").Trim();
                if (resolved && path != "" && path != Binding.SelfPath)
                {
                    var parts = path.Split('.');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (value == null) { resolved = false; break; }
                        var name = parts[i].Trim();
                        // Listeners are added whatever the mode, so a OneTime binding here keeps
                        // updating on source changes, as OneWay does. In MAUI a OneTime binding
                        // updates only when the binding context changes.
                        if (value is INotifyPropertyChanged npc)
                        {
                            PropertyChangedEventHandler handler = (_, e) => { if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name) Apply(); };
                            npc.PropertyChanged += handler;
                            listened.Add((npc, handler));
                        }
                        var pi = value.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                        // An indexer path such as Items[0] finds no property here and leaves the
                        // binding unresolved. MAUI's binding paths do support indexers.
                        if (pi == null || pi.GetIndexParameters().Length > 0) { resolved = false; break; }
                        if (i == parts.Length - 1) { leafOwner = value; leafProperty = pi; }
                        value = pi.GetValue(value);
                    }
                }
            }
            var mode = Mode;
            if (mode == BindingMode.OneWayToSource) { TargetChanged(); return; }
            if (!resolved) value = Binding.FallbackValue ?? property.DefaultValue;
            else
            {
                if (Binding.Converter != null)
                    value = Binding.Converter.Convert(value, property.ReturnType, Binding.ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == null && Binding.TargetNullValue != null) value = Binding.TargetNullValue;
                if (value == BindableProperty.UnsetValue) value = Binding.FallbackValue ?? property.DefaultValue;
                if (Binding.StringFormat != null && value != null) value = string.Format(CultureInfo.CurrentCulture, Binding.StringFormat, value);
            }
            if (value != null && !property.ReturnType.IsInstanceOfType(value))
            {
                try { value = ValueConverter.ConvertTo(value, property.ReturnType); }
                catch (Exception) { value = property.DefaultValue; }
                if (value != null && !property.ReturnType.IsInstanceOfType(value)) value = property.DefaultValue;
            }
            applying = true;
            try { target.SetValueCore(property, value, true, false); }
            finally { applying = false; }
        }

        /// <summary>The target property changed: TwoWay and OneWayToSource bindings write the value back to the source.</summary>
        public void TargetChanged()
        {
            if (applying || (Mode != BindingMode.TwoWay && Mode != BindingMode.OneWayToSource)) return;
            var owner = leafOwner; var pi = leafProperty;
            if (owner == null || pi == null || !pi.CanWrite) return;
            var value = target.GetValue(property);
            if (Binding.Converter != null)
                value = Binding.Converter.ConvertBack(value, pi.PropertyType, Binding.ConverterParameter, CultureInfo.CurrentUICulture);
            try { pi.SetValue(owner, ValueConverter.ConvertTo(value, pi.PropertyType)); }
            catch (Exception e) when (e is ArgumentException or FormatException or InvalidCastException) { }
        }
    }

    /// <summary>Conversions MAUI's type converters would make (text to numbers, enums, colors, thicknesses, image sources...).</summary>
    internal static class ValueConverter
    {
        public static object ConvertTo(object value, Type type)
        {
            if (value == null || type == typeof(object) || type.IsInstanceOfType(value))
                return value == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : value;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return System.Convert.ToString(value, CultureInfo.CurrentCulture);
            if (value is string s)
            {
                s = s.Trim();
                if (type.IsEnum) return Enum.Parse(type, s, true);
                if (type == typeof(Color)) return Color.Parse(s);
                if (type == typeof(Thickness)) return Thickness.Parse(s);
                if (type == typeof(GridLength)) return ParseGridLength(s);
                if (type == typeof(Uri)) return new Uri(s, UriKind.RelativeOrAbsolute);
                if (type == typeof(TimeSpan)) return TimeSpan.Parse(s, CultureInfo.InvariantCulture);
                if (type == typeof(LayoutOptions)) return LayoutOptions.Parse(s);
                if (type == typeof(Brush)) return new SolidColorBrush(Color.Parse(s));
            }
            if (type == typeof(Brush) && value is Color c) return new SolidColorBrush(c);
            if (type.IsEnum) return Enum.ToObject(type, value);
            var implicitOp = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Concat(value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (implicitOp != null) return implicitOp.Invoke(null, new[] { value });
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return value;
        }

        public static GridLength ParseGridLength(string s)
        {
            if (s.Equals("Auto", StringComparison.OrdinalIgnoreCase)) return GridLength.Auto;
            if (s.EndsWith('*')) return new GridLength(s.Length == 1 ? 1 : double.Parse(s[..^1], CultureInfo.InvariantCulture), GridUnitType.Star);
            return new GridLength(double.Parse(s, CultureInfo.InvariantCulture));
        }
    }
}
