using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Events;
using renbetro.Services.Language;
using Microsoft.Maui.Controls;

namespace renbetro.Customer.Shared.Views;

/// <summary>
/// A reusable flyout menu item view with configurable image, text, and color.
/// </summary>
public partial class FlyoutMenuItemView : ContentView
{
    private ISubscription<LanguageResourcesLoadedEvent> LangResourcesLoadedSub;

    /// <summary>
    /// Bindable property for the image source.
    /// </summary>
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(string), typeof(FlyoutMenuItemView), default(string), BindingMode.OneWay);

    /// <summary>
    /// Bindable property for whether the image is tinted.
    /// </summary>
    public static readonly BindableProperty SetImageColorProperty =
        BindableProperty.Create(nameof(SetImageColor), typeof(bool), typeof(FlyoutMenuItemView), true, BindingMode.OneWay);

    /// <summary>
    /// Bindable property for the menu item text.
    /// </summary>
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(FlyoutMenuItemView), default(string), BindingMode.OneWay);

    /// <summary>
    /// Bindable property for the resource key used to fill Text.
    /// </summary>
    public static readonly BindableProperty TranslationKeyProperty =
        BindableProperty.Create(nameof(TranslationKey), typeof(string), typeof(FlyoutMenuItemView), default(string), BindingMode.OneWay);
        
    /// <summary>
    /// Bindable property for the text color.
    /// </summary>
    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(FlyoutMenuItemView), Colors.Transparent, BindingMode.OneWay);
    
    
    /// <summary>
    /// Gets or sets the image source URI.
    /// </summary>
    public string Source
    {
        get => (string)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    /// <summary>
    /// Gets or sets the menu item text.
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string TranslationKey
    {
        get => (string)GetValue(TranslationKeyProperty);
        set => SetValue(TranslationKeyProperty, value);
    }
    
    /// <summary>
    /// Gets or sets whether the image is tinted.
    /// </summary>
    public bool SetImageColor
    {
        get => (bool)GetValue(SetImageColorProperty);
        set => SetValue(SetImageColorProperty, value);
    }

    /// <summary>
    /// Gets or sets the text color.
    /// </summary>
    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    /// <summary>
    /// Resolved from the container on every access. The null-forgiving operator assumes
    /// ILanguageService is registered; if it is not, the lookups below throw and the exception is
    /// only logged.
    /// </summary>
    private ILanguageService languageService => Ioc.Default.GetService<ILanguageService>()!;
    
    public FlyoutMenuItemView()
    {
        InitializeComponent();
        // The subscription re-translates Text whenever language resources finish loading, so views
        // created before loading, or shown across a language change, pick up the new strings.
        LangResourcesLoadedSub = MessageBus.Instance.Subscribe<LanguageResourcesLoadedEvent>(OnLanguageResourcesLoaded);
    }
    
    /// <summary>
    /// TranslationKey may arrive through a binding, so the lookup is repeated whenever the binding
    /// context changes.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        string funcName = $"{this}.OnBindingContextChanged";
        try
        {
            base.OnBindingContextChanged();

            // An empty or null key leaves Text as set directly. Any non-empty key overwrites a
            // directly set Text.
            if (!string.IsNullOrEmpty(TranslationKey))
            {
                Text = languageService.GetResource(TranslationKey);   
            }
        }
        catch (Exception ex)
        {
            // Failures are logged and not rethrown, so the item keeps its previous Text.
            Track.Exception(funcName, ex);
        }
    }
    
    protected void OnLanguageResourcesLoaded(LanguageResourcesLoadedEvent e)
    {
        string funcName =
            $"{this}.OnLanguageResourcesLoaded";
        try
        {
            if (!string.IsNullOrEmpty(TranslationKey))
            {
                Text = languageService.GetResource(TranslationKey);   
            }
        }
        catch (Exception ex)
        {
            Track.Exception(funcName, ex);
        }
        
    }
}
