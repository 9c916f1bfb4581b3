/*
 * Hosts the permissions view model under a fixed status bar style, and on each appearance forwards
 * the event, copies the onboarding flag and clears the busy state.
 */
namespace renbetro.Features.OnBoarding.Views;
using renbetro.Base.Views;
using renbetro.Features.OnBoarding.ViewModels;

public partial class PermissionsPage : BaseContentPage<PermissionsPageViewModel>
{
	public bool IsOnboarding { get; set; }

	public PermissionsPage(PermissionsPageViewModel viewModel) : base(viewModel)
	{
		InitializeComponent();

		Behaviors.Add(new CommunityToolkit.Maui.Behaviors.StatusBarBehavior
		{
			StatusBarColor = Color.FromArgb("#E65028"),
			StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
		});
	}

	public PermissionsPage(PermissionsPageViewModel viewModel, bool isOnboarding) : this(viewModel)
	{
		IsOnboarding = isOnboarding;
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();

		BindingContext.OnAppearing();
		// Copied on every appearance, so a later change to IsOnboarding reaches the view model the
		// next time the page shows.
		BindingContext.IsOnboarding = IsOnboarding;
		BindingContext.IsBusy = false;
	}
	protected override void OnDisappearing()
	{
		base.OnDisappearing();

		BindingContext.OnDisappearing();
	}
}
