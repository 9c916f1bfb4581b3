// Stand-in for Microsoft.Maui.Controls.Element, NavigableElement, VisualElement, View and the name scope (x:Name lookup).
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public abstract class Element : BindableObject, IElement
    {
        Element parent;
        readonly List<Element> logicalChildren = new();

        public Element Parent
        {
            get => parent;
            set
            {
                if (parent == value) return;
                parent = value;
                OnParentSet();
            }
        }

        public event EventHandler ParentChanged;
        public event EventHandler<ElementEventArgs> ChildAdded;
        public event EventHandler<ElementEventArgs> ChildRemoved;

        public string StyleId { get; set; }
        public string AutomationId { get; set; }
        public string ClassId { get; set; }
        public Guid Id { get; } = Guid.NewGuid();

        public IReadOnlyList<Element> LogicalChildren { get { lock (logicalChildren) return logicalChildren.ToList(); } }

        internal override IEnumerable<BindableObject> ContextChildren => LogicalChildren;

        protected virtual void OnParentSet()
        {
            InheritContext(parent?.BindingContext);
            RefreshTreeResources();
            ParentChanged?.Invoke(this, EventArgs.Empty);
        }

        void RefreshTreeResources()
        {
            RefreshDynamicResources();
            foreach (var child in LogicalChildren) child.RefreshTreeResources();
        }

        internal void AddLogicalChild(Element child)
        {
            if (child == null) return;
            lock (logicalChildren) logicalChildren.Add(child);
            child.Parent = this;
            OnChildAdded(child);
        }

        internal void RemoveLogicalChild(Element child)
        {
            if (child == null) return;
            bool removed;
            lock (logicalChildren) removed = logicalChildren.Remove(child);
            if (child.Parent == this) child.Parent = null;
            if (removed) OnChildRemoved(child);
        }

        protected virtual void OnChildAdded(Element child) => ChildAdded?.Invoke(this, new ElementEventArgs(child));
        protected virtual void OnChildRemoved(Element child) => ChildRemoved?.Invoke(this, new ElementEventArgs(child));

        /// <summary>Replaces one single-child slot (Content, TitleView...) of this element.</summary>
        internal void ReplaceChild(Element oldChild, Element newChild)
        {
            if (oldChild != null) RemoveLogicalChild(oldChild);
            if (newChild != null) AddLogicalChild(newChild);
        }

        public IEnumerable<Element> Descendants()
        {
            foreach (var child in LogicalChildren)
            {
                yield return child;
                foreach (var d in child.Descendants()) yield return d;
            }
        }

        public object FindByName(string name)
        {
            for (Element e = this; e != null; e = e.Parent)
                if (NameScope.GetNameScope(e) is INameScope scope && scope.FindByName(name) is { } found) return found;
            return null;
        }

        internal override bool TryFindResource(string key, out object value)
        {
            for (Element e = this; e != null; e = e.Parent)
                if (e is IResourcesProvider { IsResourcesCreated: true } p && p.Resources.TryGetValue(key, out value)) return true;
            return base.TryFindResource(key, out value);
        }
    }

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element) { Element = element; }
        public Element Element { get; }
    }

    public interface IResourcesProvider
    {
        bool IsResourcesCreated { get; }
        ResourceDictionary Resources { get; set; }
    }

    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
        void UnregisterName(string name);
    }

    public sealed class NameScope : INameScope
    {
        public static readonly BindableProperty NameScopeProperty = BindableProperty.CreateAttached("NameScope", typeof(INameScope), typeof(NameScope));
        readonly Dictionary<string, object> names = new();

        public static INameScope GetNameScope(BindableObject bindable) => (INameScope)bindable.GetValue(NameScopeProperty);
        public static void SetNameScope(BindableObject bindable, INameScope value) => bindable.SetValue(NameScopeProperty, value);

        public object FindByName(string name) => names.TryGetValue(name, out var o) ? o : null;
        public void RegisterName(string name, object scopedElement) => names[name] = scopedElement;
        public void UnregisterName(string name) => names.Remove(name);
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name) => element.FindByName(name) is T t ? t : default;
    }

    /// <summary>A list whose items become logical children of its owner (Children, GestureRecognizers, ToolbarItems...).</summary>
    public class ElementList<T> : Collection<T>
    {
        readonly Element owner;
        public ElementList(Element owner) { this.owner = owner; }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); owner.AddLogicalChild(item as Element); }
        protected override void SetItem(int index, T item) { owner.RemoveLogicalChild(this[index] as Element); base.SetItem(index, item); owner.AddLogicalChild(item as Element); }
        protected override void RemoveItem(int index) { var old = this[index]; base.RemoveItem(index); owner.RemoveLogicalChild(old as Element); }
        protected override void ClearItems() { var old = this.ToList(); base.ClearItems(); foreach (var o in old) owner.RemoveLogicalChild(o as Element); }
    }

    /// <summary>A list that attaches its behaviors/triggers to an owner when added and detaches them when removed.</summary>
    internal sealed class AttachedList<T> : Collection<T> where T : IAttachable
    {
        readonly BindableObject owner;
        public AttachedList(BindableObject owner) { this.owner = owner; }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); item.AttachTo(owner); }
        protected override void SetItem(int index, T item) { this[index].DetachFrom(owner); base.SetItem(index, item); item.AttachTo(owner); }
        protected override void RemoveItem(int index) { var old = this[index]; base.RemoveItem(index); old.DetachFrom(owner); }
        protected override void ClearItems() { var old = this.ToList(); base.ClearItems(); foreach (var o in old) o.DetachFrom(owner); }
    }

    public interface IAttachable
    {
        void AttachTo(BindableObject bindable);
        void DetachFrom(BindableObject bindable);
    }

    public abstract class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(NavigableElement),
            propertyChanged: (b, o, n) => { ((Style)o)?.Unapply(b); ((Style)n)?.Apply(b); });
        public static readonly BindableProperty NavigationProperty = BindableProperty.Create(nameof(Navigation), typeof(INavigation), typeof(NavigableElement));

        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        /// <summary>
        /// StyleClass is a plain property in this stub and applies no class styles. In MAUI,
        /// setting it picks up the styles with matching Class names from the resources.
        /// </summary>
        public IList<string> StyleClass { get; set; }

        public INavigation Navigation
        {
            get => (INavigation)GetValue(NavigationProperty) ?? (Parent as NavigableElement)?.Navigation ?? FallbackNavigation;
            internal set => SetValue(NavigationProperty, value);
        }

        internal virtual INavigation FallbackNavigation => null;
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused) { VisualElement = visualElement; IsFocused = isFocused; }
        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public abstract class VisualElement : NavigableElement, IView, IResourcesProvider
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1.0);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement));
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(Brush), typeof(VisualElement));
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1.0);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0.0);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0.0);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1.0);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0.0);
        public static readonly BindableProperty AnchorXProperty = BindableProperty.Create(nameof(AnchorX), typeof(double), typeof(VisualElement), 0.5);
        public static readonly BindableProperty AnchorYProperty = BindableProperty.Create(nameof(AnchorY), typeof(double), typeof(VisualElement), 0.5);
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty ShadowProperty = BindableProperty.Create(nameof(Shadow), typeof(Shadow), typeof(VisualElement));
        public static readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);

        ResourceDictionary resources;
        IList<Behavior> behaviors;
        IList<TriggerBase> triggers;

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Brush Background { get => (Brush)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double MinimumWidthRequest { get => (double)GetValue(MinimumWidthRequestProperty); set => SetValue(MinimumWidthRequestProperty, value); }
        public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty); set => SetValue(MinimumHeightRequestProperty, value); }
        public double TranslationX { get => (double)GetValue(TranslationXProperty); set => SetValue(TranslationXProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty); set => SetValue(TranslationYProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
        public double Rotation { get => (double)GetValue(RotationProperty); set => SetValue(RotationProperty, value); }
        public double AnchorX { get => (double)GetValue(AnchorXProperty); set => SetValue(AnchorXProperty, value); }
        public double AnchorY { get => (double)GetValue(AnchorYProperty); set => SetValue(AnchorYProperty, value); }
        public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty); set => SetValue(InputTransparentProperty, value); }
        public Shadow Shadow { get => (Shadow)GetValue(ShadowProperty); set => SetValue(ShadowProperty, value); }
        public bool IsFocused => (bool)GetValue(IsFocusedProperty);

        /// <summary>Nothing is laid out: the size is the requested one, else -1 as before a first layout.</summary>
        public double Width => WidthRequest;
        public double Height => HeightRequest;
        /// <summary>
        /// Bounds takes its position from TranslationX and TranslationY and its size from the
        /// requests, so a 100 by 50 request with TranslationX 10 gives (10, 0, 100, 50). In MAUI,
        /// Bounds uses the X and Y assigned by layout and leaves translation out.
        /// </summary>
        public Rect Bounds => new(TranslationX, TranslationY, Width, Height);

        public bool IsResourcesCreated => resources != null;
        public ResourceDictionary Resources
        {
            get => resources ??= new ResourceDictionary();
            set { resources = value; ResourcesChanged(); }
        }

        public IList<Behavior> Behaviors => behaviors ??= new AttachedList<Behavior>(this);
        public IList<TriggerBase> Triggers => triggers ??= new AttachedList<TriggerBase>(this);

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;
        /// <summary>
        /// No code here raises SizeChanged, Loaded or Unloaded, because nothing is laid out or
        /// placed in a window. MAUI raises them on layout and when the element is attached to or
        /// detached from a window.
        /// </summary>
        public event EventHandler SizeChanged;
        public event EventHandler Loaded;
        public event EventHandler Unloaded;

        public bool Focus()
        {
            // Focus sets IsFocused, raises Focused and returns true every time, even on an already
            // focused element. MAUI returns at once for a focused element and can return false
            // when the platform view cannot take focus.
            SetValue(IsFocusedProperty, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (!IsFocused) return;
            SetValue(IsFocusedProperty, false);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }
    }

    public interface IGestureRecognizer { }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), Thickness.Zero);
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        IList<IGestureRecognizer> gestureRecognizers;

        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public IList<IGestureRecognizer> GestureRecognizers => gestureRecognizers ??= new ElementList<IGestureRecognizer>(this);
    }

    /// <summary>Animations finish at once: nothing is drawn, so the end value is set and the task completes.</summary>
    public static class ViewExtensions
    {
        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        { view.TranslationX = x; view.TranslationY = y; return Task.FromResult(true); }

        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
        { view.Scale = scale; return Task.FromResult(true); }

        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        { view.Opacity = opacity; return Task.FromResult(true); }

        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null)
        { view.Rotation = rotation; return Task.FromResult(true); }

        /// <summary>
        /// No animation ever runs, so there is nothing to cancel; the To methods above have already
        /// set their end values.
        /// </summary>
        public static void CancelAnimations(this VisualElement view) { }
    }

    public class Easing
    {
        readonly Func<double, double> f;
        public Easing(Func<double, double> easingFunc) { f = easingFunc; }
        public double Ease(double v) => f(v);
        public static readonly Easing Linear = new(x => x);
    }
}
