/*
 * Exposes the injected language service as an observable LanguageService property for the language
 * page, and offers a command that opens the DeepL website in the system browser.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using renbetro.Base.ViewModels;
using renbetro.Services.Language;

namespace renbetro.Customer.Language.ViewModels;

public partial class LangSwitcherViewModel : ViewModelBase
{
    [ObservableProperty]
    private ILanguageService languageService;

    public LangSwitcherViewModel(ILanguageService languageService)
    {
        LanguageService = languageService;
    }

        [RelayCommand]
        public void VisitDeepLWebsite()
        {
            var mn = $"{this}.VisitDeepLWebsite";

            try
            {
                // The returned task is not awaited, so the method returns before the browser
                // opens.
                Browser.OpenAsync("https://www.deepl.com");
            }
            catch (Exception ex)
            {
                Track.Exception(mn, ex);
            }
        }
}
