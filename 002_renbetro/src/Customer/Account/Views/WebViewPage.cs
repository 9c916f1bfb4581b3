/*
 * Shows a web page for a named entry. It is reached either through shell navigation with a
 * pageName query or built directly during onboarding. Title and source come from the view model
 * through bindings; the page itself only forwards PageName to the view model and reports screen
 * views to analytics.
 */
using CommunityToolkit.Maui.Behaviors;
using Real.AppAnalytics;
using renbetro.Base.Views;
using renbetro.Customer.Account.ViewModels;

namespace renbetro.Customer.Account.Views;

[QueryProperty(nameof(PageName), "pageName")]
public class WebViewPage : BaseContentPage<WebViewPageViewModel>
{
    public string PageName
    {
        get => BindingContext?.PageName;
        set => BindingContext.PageName = value;
    }

    public WebViewPage(WebViewPageViewModel viewModel) : base(viewModel)
    {
        this.SetBinding(TitleProperty, nameof(WebViewPageViewModel.Title));

        var webView = new WebView();
        webView.SetBinding(WebView.SourceProperty, nameof(WebViewPageViewModel.Source));
        Content = webView;

        Behaviors.Add(new StatusBarBehavior
        {
            StatusBarColor = Color.FromArgb("#E65028"),
            StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
        });
    }

    // onboarding: the page sits on the first-run NavigationPage, not in the shell
    public WebViewPage(WebViewPageViewModel viewModel, string pageName, bool isOnboarding) : this(viewModel)
    {
        viewModel.IsOnboarding = isOnboarding;
        viewModel.PageName = pageName;

        // Only onboarding pages get a fixed background: light grey in the light theme, near-black
        // otherwise.
        if (isOnboarding)
            BackgroundColor = Application.Current!.RequestedTheme == AppTheme.Light ? Color.FromArgb("#F2F2F2") : Color.FromArgb("#121212");
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The screen name carries the page name as a query, e.g. WebViewPage?pageName=imprint when
        // PageName is imprint; a null name leaves nothing after the equals sign.
        Analytics.Instance.OnScreenView($"{GetType().Name}?pageName={PageName}", null);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Analytics.Instance.OnNavigateFrom(GetType().Name, null);
    }
}
