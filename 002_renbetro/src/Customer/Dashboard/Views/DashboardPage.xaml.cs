using renbetro.Base.Views;
using renbetro.Customer.Dashboard.ViewModels;
using renbetro.Events;
using renbetro.Services.CloseApplication;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using VelreVel.AppBackend.Model;
using Sentry;
using renbetro.Customer.Account.Views;
using renbetro.Customer.Account.ViewModels;
using System.Net.Http.Json;

namespace renbetro.Customer.Dashboard.Views;

public partial class DashboardPage : BaseContentPage<DashboardPageViewModel>
{
	ICloseApplicationService _closeApplication;

	public DashboardPage(ICloseApplicationService closeApplication, DashboardPageViewModel viewModel) : base(viewModel)
	{
		_closeApplication = closeApplication;
		InitializeComponent();

		UpdateTitleView();
	}

	protected  void UpdateTitleView()
	{
		var LOC = $"{this}.UpdateTitleView";

        try
        {
			var titleView = Shell.GetTitleView(this) as CustomTitleView;
			titleView.IsDashboard = true;
			titleView.ShowDefault = false;
			Shell.SetTitleView(this, titleView);

			this.Behaviors.Add(new CommunityToolkit.Maui.Behaviors.StatusBarBehavior
			{
				StatusBarColor = Color.FromArgb("#FAFAFA"),
				StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
			});
		}
		catch (Exception ex)
		{
			Track.Exception(LOC, ex);
		}        
    }

	protected override void OnAppearing()
    {
		var LOC = $"{this}.OnAppearing";

        try
        {
			base.OnAppearing();

			Connectivity.ConnectivityChanged += OnConnectivityChangedDashboard;

			var viewModel = BindingContext;
			if (viewModel == null)
				return;

			viewModel.OnAppearing();

            try
            {
				Real.AppAnalytics.Analytics.Instance.OnScreenView(this.GetType().Name);
			}
			catch { }

            EventBus.Maui.MessageBus.Instance.Publish(new AppLifecycleEventStartupComplete("dashboard"));

            switch (new Random().Next(3))
            {
                case 1:
                    TeaserGridBackgroundImage.Source = ImageSource.FromFile("bg_waterblue.png");
                    break;

                case 2:
                    TeaserGridBackgroundImage.Source = ImageSource.FromFile("bg_limegreen.png");
                    break;

                case 3:
                    TeaserGridBackgroundImage.Source = ImageSource.FromFile("bg_grapered.png");
                    break;

                default:
                    TeaserGridBackgroundImage.Source = ImageSource.FromFile("bg_grapered.png");
                    break;
            }
        }

        catch (Exception ex)
        {
            Track.Exception(LOC, ex);
        }
    }

    protected override void OnDisappearing()
    {
		var LOC = $"{this}.OnDisappearing";

        try
        {
			base.OnDisappearing();
			Connectivity.ConnectivityChanged -= OnConnectivityChangedDashboard;
			Real.AppAnalytics.Analytics.Instance.OnNavigateFrom(this.GetType().Name);
		}

		catch (Exception ex)
        {
            Track.Exception(LOC, ex);
        }
    }

    protected override bool OnBackButtonPressed()
    {
		var LOC = $"{this}.OnBackButtonPressed";
        
		try
		{
			MainThread.BeginInvokeOnMainThread(async () =>
			{
                if (await DisplayAlert((string)Application.Current.Resources["ViewsDashboardCloseAppPromptTitle"], "", (string)Application.Current.Resources["ViewsDashboardCloseAppPromptAnswerYes"], (string)Application.Current.Resources["ViewsDashboardCloseAppPromptAnswerNo"]))
					_closeApplication.CloseApplication();
			});

			return true;
		}
		catch (Exception ex)
		{
			Track.Exception(LOC, ex);
			return false;
		}

	}

	void OnConnectivityChangedDashboard(object sender, ConnectivityChangedEventArgs e)
	{
		var LOC = $"{this}.OnConnectivtyChanged";

		try
		{
			if (e.NetworkAccess == NetworkAccess.Internet)
			{
				Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
				{
					Application.Current.Resources.TryGetValue("OffWhiteColor", out var offWhiteColor);
					Shell.SetBackgroundColor(this, (Color)offWhiteColor);
				});
			}
		}
		catch (Exception ex)
		{
			Track.Exception(LOC, ex);
		}
	}

#if false // another app's constructor and OnAppearing (IProjectPreferences, Page_NavigatedTo, ViewModel.OnAppearingCommand): kept, not built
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
#endif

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

        var closeButton = new Button();
        closeButton.SetBinding(Button.CommandProperty, nameof(DashboardPageViewModel.OnCloseTappedCommand));
        content.Add(closeButton);

        overlay.Add(content);
        return overlay;
    }
}
