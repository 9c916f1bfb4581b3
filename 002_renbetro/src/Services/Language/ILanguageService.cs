/*
 * Declares the current culture, startup, switching by code, text lookup by key and language
 * tracking.
 */
using System.Globalization;

namespace renbetro.Services.Language;

public interface ILanguageService
{
    CultureInfo CurrentCulture { get; }

    void Init();

    void SwitchLanguage(string languageCode);

    string GetResource(string key);

    void TrackCurrentLanguage();
}
