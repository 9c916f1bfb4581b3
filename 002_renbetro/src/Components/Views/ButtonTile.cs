/*
 * Draws a tile as a Border whose rounded shape, fill and stroke follow the tile's properties. The
 * Border holds one centred Image whose source, size and tint also follow them. All wiring is done
 * once in the constructor through bindings whose source is the tile itself, so changing any
 * property later restyles the parts without rebuilding them.
 */
using Microsoft.Maui.Controls.Shapes;

namespace renbetro.Components.Views;

/// <summary>A square tile with a border and a tinted icon in its middle.</summary>
public class ButtonTile : ContentView
{
    public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(ButtonTile), 0.0);
    public static readonly BindableProperty TileColorProperty = BindableProperty.Create(nameof(TileColor), typeof(Color), typeof(ButtonTile), null);
    public static readonly BindableProperty TileBorderStrokeProperty = BindableProperty.Create(nameof(TileBorderStroke), typeof(Brush), typeof(ButtonTile), null);
    public static readonly BindableProperty TileBorderThicknessProperty = BindableProperty.Create(nameof(TileBorderThickness), typeof(double), typeof(ButtonTile), 0.0);
    public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(ButtonTile), null);
    /// <summary>
    /// -1 is the default for the height and width requests, which leaves the image at its natural
    /// size until a value is set.
    /// </summary>
    public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(nameof(ImageHeight), typeof(double), typeof(ButtonTile), -1.0);
    public static readonly BindableProperty ImageWidthProperty = BindableProperty.Create(nameof(ImageWidth), typeof(double), typeof(ButtonTile), -1.0);
    public static readonly BindableProperty ImageColorProperty = BindableProperty.Create(nameof(ImageColor), typeof(Color), typeof(ButtonTile), null);

    public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    public Color TileColor { get => (Color)GetValue(TileColorProperty); set => SetValue(TileColorProperty, value); }
    public Brush TileBorderStroke { get => (Brush)GetValue(TileBorderStrokeProperty); set => SetValue(TileBorderStrokeProperty, value); }
    public double TileBorderThickness { get => (double)GetValue(TileBorderThicknessProperty); set => SetValue(TileBorderThicknessProperty, value); }
    public string Image { get => (string)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
    public double ImageHeight { get => (double)GetValue(ImageHeightProperty); set => SetValue(ImageHeightProperty, value); }
    public double ImageWidth { get => (double)GetValue(ImageWidthProperty); set => SetValue(ImageWidthProperty, value); }
    public Color ImageColor { get => (Color)GetValue(ImageColorProperty); set => SetValue(ImageColorProperty, value); }

    public ButtonTile()
    {
        var image = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        // Image.SourceProperty is written out in full because, inside this class, Image names the
        // string property and not the control type.
        image.SetBinding(Microsoft.Maui.Controls.Image.SourceProperty, new Binding(nameof(Image), source: this));
        // HeightRequestProperty and WidthRequestProperty come from VisualElement, so the same
        // static fields apply to the image.
        image.SetBinding(HeightRequestProperty, new Binding(nameof(ImageHeight), source: this));
        image.SetBinding(WidthRequestProperty, new Binding(nameof(ImageWidth), source: this));

        // Recolours the image with ImageColor through the toolkit behaviour. It is bound like the
        // other parts, so later colour changes apply too.
        var tint = new CommunityToolkit.Maui.Behaviors.IconTintColorBehavior();
        tint.SetBinding(CommunityToolkit.Maui.Behaviors.IconTintColorBehavior.TintColorProperty, new Binding(nameof(ImageColor), source: this));
        image.Behaviors.Add(tint);

        var shape = new RoundRectangle();
        // CornerRadius is a single double, so all four corners of the shape get the same radius.
        shape.SetBinding(RoundRectangle.CornerRadiusProperty, new Binding(nameof(CornerRadius), source: this));

        var border = new Border { StrokeShape = shape, Content = image };
        // This is the Border's BackgroundColor, so TileColor fills the whole tile behind the
        // image.
        border.SetBinding(BackgroundColorProperty, new Binding(nameof(TileColor), source: this));
        border.SetBinding(Border.StrokeProperty, new Binding(nameof(TileBorderStroke), source: this));
        border.SetBinding(Border.StrokeThicknessProperty, new Binding(nameof(TileBorderThickness), source: this));
        Content = border;
    }
}
