/*
 * Provides a title bar view whose title text, icon, logo, image size, tint color and
 * dashboard/default flags are two-way bindable properties. The IsDashboard wrapper also sets
 * ShowDefault to the opposite value. SetupImageSize must run after TitleImage is set, because it
 * returns early while the image source is empty. OnTitleViewGridPropertyChanged waits for the
 * grid's first positive width, then unsubscribes and gives TitleViewBox the remaining screen
 * width, aligned to the end. Each method catches its exceptions and reports them to
 * Track.Exception under a label built from the instance and method name.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using System;
using Color = Microsoft.Maui.Graphics.Color;

namespace renbetro.Base.Views;

public partial class CustomTitleView : ContentView

{

    #region Properties
    public static readonly BindableProperty TitleImageProperty = BindableProperty.Create(
    nameof(TitleImage),
    typeof(string),
    typeof(CustomTitleView), null
    , BindingMode.TwoWay, null, null, null, null, null);

    public static readonly BindableProperty TitleLogoImageProperty = BindableProperty.Create(
    nameof(TitleLogoImage),
    typeof(string),
    typeof(CustomTitleView), null
    , BindingMode.TwoWay, null, null, null, null, null);

    public static readonly BindableProperty TitleImageHeightProperty = BindableProperty.Create(
        nameof(TitleImageHeight), typeof(double), typeof(CustomTitleView), null
        , BindingMode.TwoWay, null, null, null,
        null, null);

    public static readonly BindableProperty TitleImageWidthProperty = BindableProperty.Create(
        nameof(TitleImageWidth), typeof(double), typeof(CustomTitleView), null
        , BindingMode.TwoWay, null, null, null,
        null, null);
    public static readonly BindableProperty TitleImageColorProperty = BindableProperty.Create(
        nameof(TitleImageColor), typeof(Color), typeof(CustomTitleView),
        Colors.Transparent
        , BindingMode.TwoWay, null, null, null,
        null, null);
    public static readonly BindableProperty LogoImageTranslationProperty = BindableProperty.Create(
           nameof(LogoImageTranslation), typeof(double), typeof(CustomTitleView), 0.0
           , BindingMode.TwoWay, null, null, null,
           null, null);

    public static readonly BindableProperty TitleProperty = BindableProperty.Create(
        nameof(Title),
        typeof(string),
        typeof(CustomTitleView), null
        , BindingMode.TwoWay, null, null, null, null, null);

    public static readonly BindableProperty IsDashboardProperty = BindableProperty.Create(
        nameof(IsDashboard),
        typeof(bool),
        typeof(CustomTitleView), false
        , BindingMode.TwoWay, null, null, null, null, null);

    public static readonly BindableProperty ShowDefaultProperty = BindableProperty.Create(
        nameof(ShowDefault), typeof(bool), typeof(CustomTitleView), true
        , BindingMode.TwoWay, null, null, null,
        null, null);

    public double TitleImageHeight
    {
        get => (double)GetValue(TitleImageHeightProperty);
        set => SetValue(TitleImageHeightProperty, value);
    }

    public double TitleImageWidth
    {
        get => (double)GetValue(TitleImageWidthProperty);
        set => SetValue(TitleImageWidthProperty, value);
    }

    public Color TitleImageColor
    {
        get => (Color)GetValue(TitleImageColorProperty);
        set => SetValue(TitleImageColorProperty, value);
    }

    public string TitleImage
    {
        get => (string)GetValue(TitleImageProperty);
        set => SetValue(TitleImageProperty, value);
    }

    public string TitleLogoImage
    {
        get => (string)GetValue(TitleLogoImageProperty);
        set => SetValue(TitleLogoImageProperty, value);
    }
 public double LogoImageTranslation
      {
          get => (double)GetValue(LogoImageTranslationProperty);
          set => SetValue(LogoImageTranslationProperty, value);
      }
    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public bool IsDashboard
    {
        get => (bool)GetValue(IsDashboardProperty);
        // ShowDefault stays the opposite of IsDashboard only when this wrapper runs. A binding or
        // a direct SetValue writes IsDashboardProperty without passing through it.
        set
        {
            SetValue(IsDashboardProperty, value);
            ShowDefault = !value;
        }
    }

    public bool ShowDefault
    {
        get => (bool)GetValue(ShowDefaultProperty);
        set => SetValue(ShowDefaultProperty, value);
    }



    #endregion properties

    public CustomTitleView()
    {
        InitializeComponent();

    }


    /// <summary>
    /// Reads TitleImage, the image size and TitleImageColor, so those should already have their
    /// values when this is called.
    /// </summary>
    public void SetupImageSize()
    {
        var MethodName = this + ".SetupImageSize";

        try
        {
            if (string.IsNullOrWhiteSpace(TitleImage))
                return;

            // A height of zero counts as unset, and then both sides become 25. For example, height
            // 0 and width 40 end up as 25 by 25, because the width is overwritten as well.
            if (TitleImageHeight == 0)
            {
                TitleImageHeight = 25;
                TitleImageWidth = 25;
            }

            // Compares hex strings, so a tint behavior is added only when the color's hex equals
            // white's. With the Transparent default, no tint is applied.
            if (TitleImageColor.ToHex() == Colors.White.ToHex())
            {
                var tintColorBehavior = new CommunityToolkit.Maui.Behaviors.IconTintColorBehavior()
                {
                    TintColor = TitleImageColor
                };

               TitleImageFFImageLoading.Behaviors.Add(tintColorBehavior);
            }
        }
        catch (Exception e) { Track.Exception(MethodName, e); }
    }



    /// <summary>
    /// Handles PropertyChanged, which fires for every grid property, so the width check is what
    /// makes it act.
    /// </summary>
    public void OnTitleViewGridPropertyChanged(object sender, EventArgs e)
    {
        var MethodName = this + ".OnTitleViewGridPropertyChanged";

        try
        {
            Track.Info(MethodName, "called");

            if (TitleViewGrid.Width > 0)
            {
                // Unsubscribing first means the box is sized once only. Later changes to the grid
                // width are not followed.
                TitleViewGrid.PropertyChanged -= OnTitleViewGridPropertyChanged;

               
                // Dividing screen pixels by density gives device-independent units, the same units
                // as the grid width. For example, 1080 / 2.625 ≈ 411.4, minus a 300-wide grid
                // leaves about 111.4.
                var titleViewWidth = (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density) - TitleViewGrid.Width;

                SetTitleViewBox(titleViewWidth);
            }
        }
        catch (Exception exc) { Track.Exception(MethodName, exc); }
    }

    /// <summary>
    /// The box gets the width left over beside the grid. Aligning it to the end keeps it against
    /// the right edge of the title bar.
    /// </summary>
    private void SetTitleViewBox(double width)
    {

        var MethodName = this + ".SetTitleViewBox";

        try
        {
            TitleViewBox.WidthRequest = width;
            TitleViewBox.HorizontalOptions = LayoutOptions.End;
        }
        catch (Exception e) { Track.Exception(MethodName, e); }
    }
}
