using renbetro.Base.Views;
using renbetro.Customer.Dashboard.ViewModels;
using renbetro.Events;
using renbetro.Services.CloseApplication;
using renbetro.Services.Localization;
using renbetro.Services.Settings;
using Microsoft.Maui.Graphics;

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
}
