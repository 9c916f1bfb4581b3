/*
 * Page bound through its base class to a view model; it tints the status bar and reports to a
 * shared analytics instance when it appears and disappears.
 */
using renbetro.Features.Alerts.ViewModels;

namespace renbetro.Features.Alerts.Views;

public partial class MandatoryUpdatePage : renbetro.Base.Views.BaseContentPage<MandatoryUpdatePageViewModel>
{
    public MandatoryUpdatePage(MandatoryUpdatePageViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();

        // Status bar gets an orange-red background with light icons while this page is shown.
        Behaviors.Add(new CommunityToolkit.Maui.Behaviors.StatusBarBehavior
        {
            StatusBarColor = Color.FromArgb("#E65028"),
            StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
        });
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // GetType().Name reports the runtime class name, so a subclass logs its own name.
        Real.AppAnalytics.Analytics.Instance.OnScreenView(GetType().Name);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Real.AppAnalytics.Analytics.Instance.OnNavigateFrom(GetType().Name);
    }
}
