/*
 * Chooses, applies and tracks the app's language among nine codes, each paired with its resource
 * set and two analytics event names. Init takes the saved code, else the device's UI language,
 * else German; SwitchLanguage checks a code and saves it first. Both end in LoadLanguage, which
 * sets the culture on the service and on storage, copies every German key into the application's
 * resources in the chosen language and publishes LanguageResourcesLoadedEvent. GetResource and
 * TrackCurrentLanguage then look up by CurrentCulture's two-letter code.
 */
using System.Collections;
using System.Globalization;
using System.Resources;
using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;
using Real.AppAnalytics;
using renbetro.Events;
using renbetro.Services.FeedApi;
using renbetro.Resources.Languages;
using renbetro.Resources.Strings;
using renbetro.Services.Storage;

namespace renbetro.Services.Language;

/// <summary>
/// The app's language: the saved choice, else the device's, else German. Its texts go into Application.Current.Resources.
/// </summary>
public class LanguageService : ILanguageService
{
    const string LanguageKey = "app_language";

    /// <summary>
    /// Keys are two-letter codes. Lookups by CurrentCulture rely on each loaded culture reporting
    /// its key again as its two-letter name, as en-GB reports en.
    /// </summary>
    static readonly Dictionary<string, (ResourceManager Resources, string CurrentEvent, string NewEvent)> Languages = new()
    {
        { "de", (Translations.ResourceManager, CustomEvents.CurrentLanguageGerman, CustomEvents.NewLanguageGerman) },
        { "cs", (Translations_cs.ResourceManager, CustomEvents.CurrentLanguageCzech, CustomEvents.NewLanguageCzech) },
        { "en", (Translations_en.ResourceManager, CustomEvents.CurrentLanguageEnglish, CustomEvents.NewLanguageEnglish) },
        { "fr", (Translations_fr.ResourceManager, CustomEvents.CurrentLanguageFrench, CustomEvents.NewLanguageFrench) },
        { "nl", (Translations_nl.ResourceManager, CustomEvents.CurrentLanguageDutch, CustomEvents.NewLanguageDutch) },
        { "pl", (Translations_pl.ResourceManager, CustomEvents.CurrentLanguagePolish, CustomEvents.NewLanguagePolisch) },
        { "ro", (Translations_ro.ResourceManager, CustomEvents.CurrentLanguageRomanian, CustomEvents.NewLanguageRomanian) },
        { "tr", (Translations_tr.ResourceManager, CustomEvents.CurrentLanguageTurkish, CustomEvents.NewLanguageTurkish) },
        { "uk", (Translations_uk.ResourceManager, CustomEvents.CurrentLanguageUkrainian, CustomEvents.NewLanguageUkrainian) }
    };

    private IStorageService _storageService;

    public CultureInfo CurrentCulture { get; private set; }

    public LanguageService(IStorageService storageService)
    {
        _storageService = storageService;
    }

    public void Init()
    {
        var tag = $"{this}.{nameof(Init)}";
        try
        {
            string code = _storageService.LocalDrive.LoadGeneralItem(LanguageKey);
            // A saved code that is not in the table is treated like a missing one, so the device
            // language is tried next.
            if (string.IsNullOrEmpty(code) || !Languages.ContainsKey(code))
            {
                code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }

            // A device language outside the table, e.g. es, ends in German.
            LoadLanguage(Languages.ContainsKey(code) ? code : "de");
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    public void SwitchLanguage(string languageCode)
    {
        var tag = $"{this}.{nameof(SwitchLanguage)}";
        try
        {
            if (string.IsNullOrEmpty(languageCode) || !Languages.ContainsKey(languageCode))
            {
                Track.Warning(tag, $"Language not offered: {languageCode}");
                return;
            }

            // The code is saved before loading, so the next Init starts in it.
            _storageService.LocalDrive.SaveGeneralItem(LanguageKey, languageCode);
            Analytics.Instance.OnCustomEvent(Languages[languageCode].NewEvent);
            LoadLanguage(languageCode);

            // what is fetched per language: the feed now, the offers when shown next (the ads follow LanguageResourcesLoadedEvent)
            _storageService.OffersRequireRefresh = true;
            Ioc.Default.GetService<IFeedApiService>()?.GetFeed();
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    public string GetResource(string key)
    {
        var tag = $"{this}.{nameof(GetResource)}";
        try
        {
            string code = CurrentCulture?.TwoLetterISOLanguageName ?? "de";
            // A key missing in the chosen language falls back to the German text. The result is
            // null when neither set has the key or the lookup throws.
            return Languages[code].Resources.GetString(key, CultureInfo.InvariantCulture)
                ?? Translations.ResourceManager.GetString(key, CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
        return null;
    }

    public void TrackCurrentLanguage()
    {
        var tag = $"{this}.{nameof(TrackCurrentLanguage)}";
        try
        {
            if (CurrentCulture != null)
            {
                Analytics.Instance.OnCustomEvent(Languages[CurrentCulture.TwoLetterISOLanguageName].CurrentEvent);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    void LoadLanguage(string code)
    {
        var tag = $"{this}.{nameof(LoadLanguage)}";

        // English becomes en-GB, which decides its date and number formats, while every other code
        // becomes a neutral culture such as pl.
        CurrentCulture = new CultureInfo(code == "en" ? "en-GB" : code);
        _storageService.CurrentCulture = CurrentCulture;

        // Without a running application only the culture changes, yet the event below is still
        // published.
        if (Application.Current != null)
        {
            // every key of the German texts, in the chosen language where it has the key
            ResourceManager texts = Languages[code].Resources;
            // The German set supplies the keys, so a key present only in another language is never
            // loaded; the chosen language overrides the German texts value by value.
            foreach (DictionaryEntry entry in Translations.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true))
            {
                string key = (string)entry.Key;
                Application.Current.Resources[key] = texts.GetString(key, CultureInfo.InvariantCulture) ?? entry.Value;
            }
        }

        Track.Info(tag, $"Language: {CurrentCulture.Name}");
        MessageBus.Instance.Publish(new LanguageResourcesLoadedEvent(false));
    }
}
