/*
 * Lists the supported languages as tappable frames and marks the current one with a check icon.
 * Tapping a frame maps its AutomationId to a two-letter code, moves the icon to that entry and
 * asks the view model's language service to switch. While the page is shown, it subscribes to
 * LanguageResourcesLoadedEvent on the message bus and pops itself from Shell navigation when that
 * event arrives. OnAppearing subscribes and OnDisappearing unsubscribes, so the two must stay
 * paired.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Base.Views;
using renbetro.Customer.Language.ViewModels;
using renbetro.Events;

namespace renbetro.Customer.Language.Views;

[XamlFilePath("Customer/Language/Views/LangSwitcherPage.xaml")]
public partial class LangSwitcherPage : BaseContentPage<LangSwitcherViewModel>
{
    /// <summary>
    /// Holds the handle returned by Subscribe so OnDisappearing can remove that same subscription;
    /// it is replaced each time the page appears.
    /// </summary>
    private ISubscription<LanguageResourcesLoadedEvent> LangResourcesLoadedSub;

    public LangSwitcherPage(LangSwitcherViewModel viewModel) : base(viewModel)
    {
        // Builds the frames and icons defined in XAML before the status bar behavior is attached.
        InitializeComponent();

        #region Android Statusbar Behavior

        // Sets the status bar color and a light content style while this page is shown.
        Behaviors.Add(new StatusBarBehavior
        {
            StatusBarColor = Color.FromArgb("#E65028"),
            StatusBarStyle = StatusBarStyle.LightContent
        });

        #endregion
    }

    protected override void OnAppearing()
    {
        // Failures in any step, including base.OnAppearing, are logged under this name instead of
        // being thrown.
        var methodName = $"{this}.OnAppearing";
        try
        {
            base.OnAppearing();

            // BindingContext is typed as the page's view model through the generic base page; when
            // it is null, the method returns before any icon is set or the bus subscription is
            // made.
            var viewModel = BindingContext;
            if (viewModel == null)
            {
                return;
            }

            // For a culture such as de-DE this yields "de", which is matched against the nine
            // codes below.
            var currLang = viewModel.LanguageService.CurrentCulture.TwoLetterISOLanguageName;

            // These branches only turn one icon on and never hide the others; a code outside the
            // nine leaves every icon as it was.
            if (currLang.Equals("cs"))
            {
                CzechSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("de"))
            {
                GermanSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("en"))
            {
                EnglishSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("fr"))
            {
                FrenchSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("nl"))
            {
                DutchSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("pl"))
            {
                PolishSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("ro"))
            {
                RomanianSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("tr"))
            {
                TurkishSelectedIcon.IsVisible = true;
            }
            else if (currLang.Equals("uk"))
            {
                UkrainianSelectedIcon.IsVisible = true;
            }

            // Subscribes only after the icon is set, paired with the UnSubscribe in
            // OnDisappearing.
            LangResourcesLoadedSub = MessageBus.Instance.Subscribe<LanguageResourcesLoadedEvent>(OnLanguageResourcesLoaded);
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }

    protected override void OnDisappearing()
    {
        var methodName = $"{this}.OnDisappearing";
        try
        {
            // base.OnDisappearing runs first; if it throws, the unsubscribe is skipped and only
            // the exception is logged.
            base.OnDisappearing();
            // Removing the subscription keeps a later LanguageResourcesLoadedEvent from popping
            // whatever page is current once this one is no longer shown.
            MessageBus.Instance.UnSubscribe(LangResourcesLoadedSub);
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }

    /// <summary>
    /// Tap handler that expects a Frame sender whose AutomationId is a language name followed by
    /// "Frame"; any other sender, or a missing view model, leaves the selection untouched.
    /// </summary>
    private void LanguageSelected(Object sender, EventArgs e)
    {
        var methodName = $"{this}.LanguageSelected";
        try
        {
            if (sender is not Frame selectedFrame)
            {
                return;
            }

            var viewModel = BindingContext;
            if (viewModel == null)
            {
                return;
            }

            // Strips "Frame", so "GermanFrame" becomes "German" and maps to "de"; every occurrence
            // of "Frame" is removed, not just a trailing one.
            var automationId = selectedFrame.AutomationId.Replace("Frame", "");
            // Stays empty when the name matches none of the nine; then no icon branch runs, but
            // SwitchLanguage is still called with it.
            var languageCode = "";

            if (automationId.Equals("Czech"))
            {
                languageCode = "cs";
            }
            else if (automationId.Equals("German"))
            {
                languageCode = "de";
            }
            else if (automationId.Equals("English"))
            {
                languageCode = "en";
            }
            else if (automationId.Equals("French"))
            {
                languageCode = "fr";
            }
            else if (automationId.Equals("Dutch"))
            {
                languageCode = "nl";
            }
            else if (automationId.Equals("Polish"))
            {
                languageCode = "pl";
            }
            else if (automationId.Equals("Romanian"))
            {
                languageCode = "ro";
            }
            else if (automationId.Equals("Turkish"))
            {
                languageCode = "tr";
            }
            else if (automationId.Equals("Ukrainian"))
            {
                languageCode = "uk";
            }

            // Each branch shows exactly one check icon and hides the other eight, so the mark
            // moves to the tapped language.
            if (languageCode.Equals("cs"))
            {
                CzechSelectedIcon.IsVisible = true;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("de"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = true;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("en"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = true;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("fr"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = true;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("nl"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = true;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("pl"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = true;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("ro"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = true;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("tr"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = true;
                UkrainianSelectedIcon.IsVisible = false;
            }
            else if (languageCode.Equals("uk"))
            {
                CzechSelectedIcon.IsVisible = false;
                GermanSelectedIcon.IsVisible = false;
                EnglishSelectedIcon.IsVisible = false;
                FrenchSelectedIcon.IsVisible = false;
                DutchSelectedIcon.IsVisible = false;
                PolishSelectedIcon.IsVisible = false;
                RomanianSelectedIcon.IsVisible = false;
                TurkishSelectedIcon.IsVisible = false;
                UkrainianSelectedIcon.IsVisible = true;
            }

            // Called after the icons change, so the mark updates before the switch; if a
            // LanguageResourcesLoadedEvent then arrives while subscribed,
            // OnLanguageResourcesLoaded closes the page.
            viewModel.LanguageService.SwitchLanguage(languageCode);
        }
        catch (Exception ex)
        {
            // Any failure, including one from SwitchLanguage, is logged with the method name, and
            // icons already changed stay as set.
            Track.Exception(methodName, ex);
        }
    }

    /// <summary>
    /// Bus callback that closes this page by popping the Shell navigation stack.
    /// </summary>
    private void OnLanguageResourcesLoaded(LanguageResourcesLoadedEvent e)
    {
        var methodName = $"{this}.OnLanguageResourcesLoaded";
        try
        {
            // Navigation is queued on the main thread whatever thread delivers the event, and the
            // task returned by PopAsync is not awaited.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Shell.Current.Navigation.PopAsync();
            });
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }
}
