/*
 * Forwards page appearing, disappearing and web navigation events to the binding context, and
 * reports screen entry and exit to analytics.
 */
using Real.AppAnalytics;
using renbetro.Base.Views;
using renbetro.Converters;

namespace renbetro.Customer.Dashboard.Views;

public partial class PromotionPage : BaseContentPage<Dashboard.ViewModels.PromotionPageViewModel>
{

	public PromotionPage(ViewModels.PromotionPageViewModel viewModel) : base(viewModel)
	{
		InitializeComponent();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();

		// The null-conditional call skips forwarding when no binding context is set.
		BindingContext?.OnPageAppearing(EventArgs.Empty);

		// The runtime type name is used, so a subclass reports its own name.
		Analytics.Instance.OnScreenView(GetType().Name, null);
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();

		BindingContext?.OnPageDisappearing(EventArgs.Empty);

		Analytics.Instance.OnNavigateFrom(GetType().Name, null);
	}

	void Handle_Navigated(object sender, WebNavigatedEventArgs e)
	{
		BindingContext?.OnNavigated(e);
	}

}
