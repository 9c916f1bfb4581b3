/*
 * Builds the language picker page in code: a description, a tappable row for each of nine
 * languages and an underlined credit label bound to a command, all inside a scroll view. Each
 * row's tick image is handed back through an out parameter into its matching field, so every tick
 * stays reachable by field once the build is done, and every row's tap goes to the same
 * LanguageSelected handler.
 */
using renbetro.Customer.Language.ViewModels;

namespace renbetro.Customer.Language.Views;

// LangSwitcherPage has no XAML: its layout, built in code. One frame per language (AutomationId "<Language>Frame",
// tapped -> LanguageSelected) with its flag, its name and the "<Language>SelectedIcon" tick; below them the DeepL credit.
public partial class LangSwitcherPage
{
    private Image CzechSelectedIcon;
    private Image GermanSelectedIcon;
    private Image EnglishSelectedIcon;
    private Image FrenchSelectedIcon;
    private Image DutchSelectedIcon;
    private Image PolishSelectedIcon;
    private Image RomanianSelectedIcon;
    private Image TurkishSelectedIcon;
    private Image UkrainianSelectedIcon;

    private void InitializeComponent()
    {
        SetDynamicResource(TitleProperty, "ViewsLangSwitcherPageTitle");

        var description = new Label { Margin = new Thickness(0, 0, 0, 10) };
        description.SetDynamicResource(Label.TextProperty, "ViewsLangSwitcherPageLanguageSelectionDescriptionLabelText");

        var languages = new VerticalStackLayout { Padding = new Thickness(16), Spacing = 10, Children = { description } };
        languages.Add(CreateLanguageFrame("Czech", "cs", out CzechSelectedIcon));
        languages.Add(CreateLanguageFrame("German", "de", out GermanSelectedIcon));
        languages.Add(CreateLanguageFrame("English", "en", out EnglishSelectedIcon));
        languages.Add(CreateLanguageFrame("French", "fr", out FrenchSelectedIcon));
        languages.Add(CreateLanguageFrame("Dutch", "nl", out DutchSelectedIcon));
        languages.Add(CreateLanguageFrame("Polish", "pl", out PolishSelectedIcon));
        languages.Add(CreateLanguageFrame("Romanian", "ro", out RomanianSelectedIcon));
        languages.Add(CreateLanguageFrame("Turkish", "tr", out TurkishSelectedIcon));
        languages.Add(CreateLanguageFrame("Ukrainian", "uk", out UkrainianSelectedIcon));

        var deepL = new Label { TextDecorations = TextDecorations.Underline };
        deepL.SetDynamicResource(Label.TextProperty, "ViewsLangSwitcherTranslatedWithDeepLLabelText");
        var deepLTap = new TapGestureRecognizer();
        deepLTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LangSwitcherViewModel.VisitDeepLWebsiteCommand));
        deepL.GestureRecognizers.Add(deepLTap);
        languages.Add(deepL);

        Content = new ScrollView { Content = languages };
    }

    private Frame CreateLanguageFrame(string language, string code, out Image selectedIcon)
    {
        // The code picks the flag file, e.g. cs loads flag_cs.png, while the language name picks
        // the text resource, e.g. AppShellLanguageCzech.
        var flag = new Image { Source = $"flag_{code}.png", HeightRequest = 24, WidthRequest = 24 };
        var name = new Label { VerticalOptions = LayoutOptions.Center };
        name.SetDynamicResource(Label.TextProperty, $"AppShellLanguage{language}");
        // Hidden at build; it sits right-aligned in the third column, after the flag and the
        // stretching name.
        selectedIcon = new Image { Source = "check.png", HeightRequest = 20, WidthRequest = 20, IsVisible = false, HorizontalOptions = LayoutOptions.End };

        var row = new Grid
        {
            ColumnSpacing = 10,
            ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) }
        };
        row.Add(flag, 0, 0);
        row.Add(name, 1, 0);
        row.Add(selectedIcon, 2, 0);

        var frame = new Frame { AutomationId = $"{language}Frame", HasShadow = false, Padding = new Thickness(10), Content = row };
        var tap = new TapGestureRecognizer();
        tap.Tapped += LanguageSelected;
        frame.GestureRecognizers.Add(tap);
        return frame;
    }
}
