// Stand-in for Microsoft.Maui.Controls layouts and containers: Layout, StackLayout family, Grid, ContentView, ScrollView,
// Frame, Border, plus LayoutOptions and the shape/brush/shadow holders. Nothing is measured or drawn.
using System.Collections;
using System.Globalization;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    public enum LayoutAlignment { Start, Center, End, Fill }
    public enum StackOrientation { Vertical, Horizontal }
    public enum ScrollOrientation { Vertical, Horizontal, Both, Neither }
    public enum ScrollBarVisibility { Default, Always, Never }
    public enum ScrollToPosition { MakeVisible, Start, Center, End }

    public readonly struct LayoutOptions : IEquatable<LayoutOptions>
    {
        public LayoutOptions(LayoutAlignment alignment, bool expands) { Alignment = alignment; Expands = expands; }
        public LayoutAlignment Alignment { get; }
        public bool Expands { get; }

        public static readonly LayoutOptions Start = new(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new(LayoutAlignment.Fill, true);

        public static LayoutOptions Parse(string text)
        {
            var t = text.Trim().Replace("LayoutOptions.", "");
            bool expands = t.EndsWith("AndExpand", StringComparison.Ordinal);
            return new LayoutOptions(Enum.Parse<LayoutAlignment>(expands ? t[..^9] : t, true), expands);
        }

        public bool Equals(LayoutOptions o) => Alignment == o.Alignment && Expands == o.Expands;
        public override bool Equals(object obj) => obj is LayoutOptions o && Equals(o);
        public override int GetHashCode() => HashCode.Combine(Alignment, Expands);
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout : View, IList<IView>
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), Thickness.Zero);
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(Layout), false);

        protected Layout() { Children = new ElementList<IView>(this); }

        public IList<IView> Children { get; }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsClippedToBounds { get => (bool)GetValue(IsClippedToBoundsProperty); set => SetValue(IsClippedToBoundsProperty, value); }
        public bool IgnoreSafeArea { get; set; }

        public IView this[int index] { get => Children[index]; set => Children[index] = value; }
        public int Count => Children.Count;
        public bool IsReadOnly => false;
        public void Add(IView child) => Children.Add(child);
        public void Clear() => Children.Clear();
        public bool Contains(IView item) => Children.Contains(item);
        public void CopyTo(IView[] array, int arrayIndex) => Children.CopyTo(array, arrayIndex);
        public int IndexOf(IView item) => Children.IndexOf(item);
        public void Insert(int index, IView item) => Children.Insert(index, item);
        public bool Remove(IView item) => Children.Remove(item);
        public void RemoveAt(int index) => Children.RemoveAt(index);
        public IEnumerator<IView> GetEnumerator() => Children.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class StackBase : Layout
    {
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackBase), 0.0);
        public double Spacing { get => (double)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }
    }

    public class StackLayout : StackBase
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }

    public class VerticalStackLayout : StackBase { }
    public class HorizontalStackLayout : StackBase { }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star);
        public RowDefinition() { }
        public RowDefinition(GridLength height) { Height = height; }
        public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);
        public ColumnDefinition() { }
        public ColumnDefinition(GridLength width) { Width = width; }
        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
    }

    public sealed class RowDefinitionCollection : List<RowDefinition>
    {
        public RowDefinitionCollection() { }
        public RowDefinitionCollection(params RowDefinition[] definitions) : base(definitions) { }
    }

    public sealed class ColumnDefinitionCollection : List<ColumnDefinition>
    {
        public ColumnDefinitionCollection() { }
        public ColumnDefinitionCollection(params ColumnDefinition[] definitions) : base(definitions) { }
    }

    public class Grid : Layout
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 0.0);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 0.0);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid),
            defaultValueCreator: _ => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid),
            defaultValueCreator: _ => new ColumnDefinitionCollection());

        public double RowSpacing { get => (double)GetValue(RowSpacingProperty); set => SetValue(RowSpacingProperty, value); }
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }
        public RowDefinitionCollection RowDefinitions { get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty); set => SetValue(RowDefinitionsProperty, value); }
        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty); set => SetValue(ColumnDefinitionsProperty, value); }

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);
        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty);
        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);
        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty);
        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        public void Add(IView view, int column, int row = 0)
        {
            if (view is BindableObject b) { SetColumn(b, column); SetRow(b, row); }
            Add(view);
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView),
            propertyChanged: (b, o, n) => ((Element)b).ReplaceChild((Element)o, (Element)n));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(ContentView), Thickness.Zero);
        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(ContentView), false);

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public bool IsClippedToBounds { get => (bool)GetValue(IsClippedToBoundsProperty); set => SetValue(IsClippedToBoundsProperty, value); }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame));

        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
    }

    public sealed class DoubleCollection : List<double>
    {
        public DoubleCollection() { }
        public DoubleCollection(double[] values) : base(values) { }
        public static implicit operator DoubleCollection(double[] values) => new(values);
        public static implicit operator DoubleCollection(string text)
            => new(text.Split(',', ' ').Where(s => s.Length > 0).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray());
    }

    [ContentProperty(nameof(Content))]
    public class Border : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Border),
            propertyChanged: (b, o, n) => ((Element)b).ReplaceChild((Element)o, (Element)n));
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Border), Thickness.Zero);
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Brush), typeof(Border));
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Border), 1.0);
        public static readonly BindableProperty StrokeDashArrayProperty = BindableProperty.Create(nameof(StrokeDashArray), typeof(DoubleCollection), typeof(Border));
        public static readonly BindableProperty StrokeDashOffsetProperty = BindableProperty.Create(nameof(StrokeDashOffset), typeof(double), typeof(Border), 0.0);
        public static readonly BindableProperty StrokeShapeProperty = BindableProperty.Create(nameof(StrokeShape), typeof(Shape), typeof(Border));

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
        public DoubleCollection StrokeDashArray { get => (DoubleCollection)GetValue(StrokeDashArrayProperty); set => SetValue(StrokeDashArrayProperty, value); }
        public double StrokeDashOffset { get => (double)GetValue(StrokeDashOffsetProperty); set => SetValue(StrokeDashOffsetProperty, value); }
        public Shape StrokeShape { get => (Shape)GetValue(StrokeShapeProperty); set => SetValue(StrokeShapeProperty, value); }
    }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y) { ScrollX = x; ScrollY = y; }
        public double ScrollX { get; }
        public double ScrollY { get; }
    }

    [ContentProperty(nameof(Content))]
    public class ScrollView : View
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView),
            propertyChanged: (b, o, n) => ((Element)b).ReplaceChild((Element)o, (Element)n));
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(ScrollView), ScrollBarVisibility.Default);

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); set => SetValue(VerticalScrollBarVisibilityProperty, value); }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); set => SetValue(HorizontalScrollBarVisibilityProperty, value); }
        public double ScrollX { get; private set; }
        public double ScrollY { get; private set; }

        public event EventHandler<ScrolledEventArgs> Scrolled;

        /// <summary>
        /// Sets the offsets at once to the given values, with no clamping to the content size, and
        /// ignores animated. It raises Scrolled before returning an already finished task. MAUI
        /// instead scrolls the platform view and reports the offsets it reaches.
        /// </summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            ScrollX = x; ScrollY = y;
            Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Ignores element and position: it only re-reports the current offsets and raises Scrolled
        /// again. MAUI scrolls until the element sits at the given position.
        /// </summary>
        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated) => ScrollToAsync(ScrollX, ScrollY, animated);
    }

    public abstract class Brush : Element
    {
        public static Brush Transparent => new SolidColorBrush(Colors.Transparent);
    }

    public class SolidColorBrush : Brush
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SolidColorBrush));
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    public class Shadow : Element
    {
        public static readonly BindableProperty BrushProperty = BindableProperty.Create(nameof(Brush), typeof(Brush), typeof(Shadow));
        public static readonly BindableProperty OffsetProperty = BindableProperty.Create(nameof(Offset), typeof(Point), typeof(Shadow));
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(float), typeof(Shadow), 1f);
        public static readonly BindableProperty RadiusProperty = BindableProperty.Create(nameof(Radius), typeof(float), typeof(Shadow), 10f);

        public Brush Brush { get => (Brush)GetValue(BrushProperty); set => SetValue(BrushProperty, value); }
        public Point Offset { get => (Point)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
        public float Opacity { get => (float)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public float Radius { get => (float)GetValue(RadiusProperty); set => SetValue(RadiusProperty, value); }
    }
}

namespace Microsoft.Maui.Controls.Shapes
{
    public abstract class Shape : View { }

    public class RoundRectangle : Shape
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(RoundRectangle), new CornerRadius());
        public CornerRadius CornerRadius { get => (CornerRadius)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }
}
