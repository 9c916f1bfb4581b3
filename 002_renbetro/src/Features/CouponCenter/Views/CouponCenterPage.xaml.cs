/*
 * Runs the coupon center screen and links its lifecycle to the view model and analytics. The
 * constructor loads the service it needs, builds the page and tints the status bar. On each
 * appearance and disappearance it logs analytics and then notifies the view model. Exceptions are
 * reported to Track.Exception rather than thrown.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Mvvm.DependencyInjection;
using renbetro.Base.Views;
using renbetro.Features.CouponCenter.ViewModels;
using renbetro.Resources.Strings;
using renbetro.Services.Storage;
using Real.AppAnalytics;

namespace renbetro.Features.CouponCenter.Views;

public partial class CouponCenterPage : BaseContentPage<CouponCenterPageViewModel>
{
    /// <summary>
    /// OnAppearing reads this to tag the opened event with the current store.
    /// </summary>
    private IStorageService _storageService;

    public CouponCenterPage(CouponCenterPageViewModel viewModel) : base(viewModel)
    {
        // Labels each tracked exception with the member that failed.
        var methodName = $"{this}.ctor";

        try
        {
            _storageService = Ioc.Default.GetService<IStorageService>();
            InitializeComponent();

            Behaviors.Add(new StatusBarBehavior
            {
                StatusBarColor = Color.FromArgb("#E65028"),
                StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
            });

        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }

    protected override void OnAppearing()
    {
        var methodName = $"{this}.OnAppearing";

        try
        {
            base.OnAppearing();

            var viewModel = BindingContext;

            // With no bound view model, nothing is logged or forwarded.
            if (viewModel is null)
                return;

            Analytics.Instance.OnScreenView(GetType().Name);

            // This map has a single entry, so each opened event carries only the store's Bkz.
            var customProperties =
                new Dictionary<string, string> { { CustomEventProperties.StoreBKZ, _storageService.MyStore.Bkz } };

            Analytics.Instance.OnCustomEvent(CustomEvents.CouponCenterOpened,
                customProperties);


            viewModel.OnAppearing();
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }

    protected override void OnDisappearing()
    {
        var methodName = $"{this}.OnDisappearing";

        try
        {
            base.OnDisappearing();

            var viewModel = BindingContext;

            if (viewModel is null)
                return;

            // Pairs with the screen view logged in OnAppearing.
            Analytics.Instance.OnNavigateFrom(GetType().Name);
            viewModel.OnDisappearing();
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }
}
