using Sentry;
using renbetro.Customer.Dashboard.ViewModels;
using renbetro.Base.Views;
using VelreVel.AppBackend.Model;
using renbetro.Helper;
using renbetro.Customer.Cart.Views;
using renbetro.Customer.Cart.ViewModels;
using renbetro.Customer.Store.Views;
using renbetro.Customer.Store.ViewModels;
using renbetro.Customer.Account.Views;
using renbetro.Customer.Account.ViewModels;
using System.Net.Http.Json;

namespace renbetro.Customer.Dashboard.Views;

public partial class DashboardPage : BaseContentPage<DashboardPageViewModel>
{
    public DashboardPage(DashboardPageViewModel vm, IProjectPreferences preferences) : base(vm)
    {
        InitializeComponent();
        Page_NavigatedTo();
        RefreshDebounceTimer = null;
        navigatable_ = true;
        PreinstallHandler();
        BindingContext = ViewModel;
    }

    public override void OnAppearing()
    {
        base.OnAppearing();
        if (!contentLoaded)
        {
            ViewModel.OnAppearingCommand.ExecuteAsync();
            contentLoaded = true;
        }
        try
        {
            navigatable_ = true;
            RefreshVisibility();
        }
        catch (Exception exc)
        {
            SentrySdk.CaptureException(exc);
        }
    }

    private Boolean viewAppeared = false;
    private Boolean firstTimeOnAppeared = true;

    public bool contentLoaded = false;

    private static Button CreateContentLinkButton(string isVisiblePath, string urlPath, string textPath)
    {
        var linkButton = new Button();
        linkButton.SetBinding(IsVisibleProperty, isVisiblePath);
        linkButton.SetBinding(Button.CommandProperty, nameof(DashboardPageViewModel.OnContentLinkTappedCommand));
        linkButton.SetBinding(Button.CommandParameterProperty, urlPath);
        linkButton.SetBinding(Button.TextProperty, textPath);
        return linkButton;
    }

    private View CreateContentOverlayLinks()
    {
        var links = new VerticalStackLayout();
        links.Add(CreateContentLinkButton(nameof(DashboardPageViewModel.IsContentLink1Visible), "CurrentContentFeedItem.ContentLink1Url", "CurrentContentFeedItem.ContentLink1Text"));
        links.Add(CreateContentLinkButton(nameof(DashboardPageViewModel.IsContentLink2Visible), "CurrentContentFeedItem.ContentLink2Url", "CurrentContentFeedItem.ContentLink2Text"));
        links.Add(CreateContentLinkButton(nameof(DashboardPageViewModel.IsContentLink3Visible), "CurrentContentFeedItem.ContentLink3Url", "CurrentContentFeedItem.ContentLink3Text"));
        links.Add(CreateContentLinkButton(nameof(DashboardPageViewModel.IsContentLink4Visible), "CurrentContentFeedItem.ContentLink4Url", "CurrentContentFeedItem.ContentLink4Text"));

        var closeButton = new Button();
        closeButton.SetBinding(Button.CommandProperty, nameof(DashboardPageViewModel.OnCloseTappedCommand));
        links.Add(closeButton);
        return links;
    }

    private View CreateContent2Overlay()
    {
        var overlay = new Grid();
        overlay.SetBinding(IsVisibleProperty, nameof(DashboardPageViewModel.IsContent2OverlayVisible));

        var content = new VerticalStackLayout();

        var titleImage = new Image();
        titleImage.SetBinding(Image.SourceProperty, "CurrentContentFeedItem.ContentTitleImageUrl");
        content.Add(titleImage);

        var firstText = new Label();
        firstText.SetBinding(Label.TextProperty, "CurrentContentFeedItem.ContentFirstText");
        content.Add(firstText);

        var secondText = new Label();
        secondText.SetBinding(Label.TextProperty, "CurrentContentFeedItem.ContentSecondText");
        content.Add(secondText);

        var bodyImage = new Image();
        bodyImage.SetBinding(IsVisibleProperty, nameof(DashboardPageViewModel.IsContentBodyImageVisible));
        bodyImage.SetBinding(Image.SourceProperty, "CurrentContentFeedItem.ContentBodyImageUrl");
        content.Add(bodyImage);

        content.Add(CreateContentLinkButton(nameof(DashboardPageViewModel.IsContentLink1Visible), "CurrentContentFeedItem.ContentLink1Url", "CurrentContentFeedItem.ContentLink1Text"));
        content.Add(CreateContentLinkButton(nameof(DashboardPageViewModel.IsContentLink2Visible), "CurrentContentFeedItem.ContentLink2Url", "CurrentContentFeedItem.ContentLink2Text"));

        overlay.Add(content);
        return overlay;
    }
}
