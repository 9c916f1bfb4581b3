/*
 * Shows the current UI language as a flag image and a localized language name, and opens the
 * language picker page when tapped. The constructor renders once, then subscribes to the message
 * bus so that each LanguageResourcesLoadedEvent renders it again with the newly loaded strings.
 * The language service is fetched from the default IoC container each time it is used, not stored.
 */
using EventBus.Maui.Interfaces;
using CommunityToolkit.Mvvm.DependencyInjection;
using renbetro.Services.Language;
using Crowdin.Maui;
using renbetro.Events;

namespace renbetro.Customer.Shared.Views;

public partial class LangSwitcherView : ContentView
{
    /// <summary>
    /// Holds the subscription the message bus returns for the resources-loaded event.
    /// </summary>
    ISubscription<LanguageResourcesLoadedEvent> LangResourcesLoadedSub;
    /// <summary>
    /// Resolved on every read; if no service is registered, the lookups inside the try blocks below
    /// throw and go to Track.Exception.
    /// </summary>
    ILanguageService languageService => Ioc.Default.GetService<ILanguageService>();

    #region Constructor
    public LangSwitcherView()
    {
        InitializeComponent();

        // Runs after InitializeComponent because it writes to FlagIcon and LangNameLabel, which
        // exist only once the XAML is loaded.
        UpdateSwitcher();

        LangResourcesLoadedSub = EventBus.Maui.MessageBus.Instance.Subscribe<LanguageResourcesLoadedEvent>(OnLanguageResourcesLoaded);
    }
    #endregion

    #region Methods
    private void UpdateSwitcher()
    {
        string tag = $"{this}.UpdateSwitcher";

        try
        {
            // For a culture such as de-DE this gives "de", so the image below becomes flag_de.png.
            string lang = languageService.CurrentCulture.TwoLetterISOLanguageName;

            FlagIcon.Source = $"flag_{lang.ToLower()}.png";

            // Maps nine codes to their resource keys; any other code still sets a flag file name
            // but leaves the label text as it was.
            if (lang.ToLower().Equals("cs"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageCzech");
            }
            else if (lang.ToLower().Equals("de"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageGerman");
            }
            else if (lang.ToLower().Equals("en"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageEnglish");
            }
            else if (lang.ToLower().Equals("fr"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageFrench");
            }
            else if (lang.ToLower().Equals("nl"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageDutch");
            }
            else if (lang.ToLower().Equals("pl"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguagePolish");
            }
            else if (lang.ToLower().Equals("ro"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageRomanian");
            }
            else if (lang.ToLower().Equals("tr"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageTurkish");
            }
            else if (lang.ToLower().Equals("uk"))
            {
                LangNameLabel.Text = languageService.GetResource("AppShellLanguageUkrainian");
            }
        }
        catch (Exception exc)
        {
            Track.Exception(tag, exc);
        }
    }
    #endregion

    #region Tap Gestures
    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        string tag = $"{this}.TapGestureRecognizer_Tapped";

        try
        {
            // Closes the shell flyout, if open, before navigating to the page registered under the
            // LangSwitcherPage name.
            if (Shell.Current.FlyoutIsPresented)
            {
                Shell.Current.FlyoutIsPresented = false;
            }

            Shell.Current.GoToAsync(nameof(Language.Views.LangSwitcherPage));
        }
        catch (Exception exc)
        {
            Track.Exception(tag, exc);
        }
    }
    #endregion

    #region EventHandlers
    private void OnLanguageResourcesLoaded(LanguageResourcesLoadedEvent e)
    {
        string tag = $"{this}.OnLanguageResourcesLoaded";

        try
        {
            // Renders again so the label reads its text from the resources that were just loaded.
            UpdateSwitcher();
        }
        catch (Exception exc)
        {
            Track.Exception(tag, exc);
        }
    }
    #endregion
}
