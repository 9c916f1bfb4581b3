/*
 * Shows a product's details in a page bound to the product and reports each appearance and
 * departure to analytics under the page's type name. Either constructor reports an exception to
 * Track.Exception instead of throwing, so a failed page can still be created.
 */
using CommunityToolkit.Maui.Behaviors;
using renbetro.Base.Views;
using renbetro.Services.WeeklyOffers.Models;
using Real.AppAnalytics;

namespace renbetro.Customer.WeeklyOffers.Views;

public partial class ProductDetailsPage : BaseContentPage
{
    Product _product;

    public ProductDetailsPage() : base(null)
    {

        var methodName = this + ".ctor";

        try
        {

            InitializeComponent();
            // Only the parameterless constructor sets the orange status bar with light content.
            Behaviors.Add(new StatusBarBehavior
            {
                StatusBarColor = Color.FromArgb("#E65028"),
                StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
            });

        }
        catch (Exception exception)
        {
            Track.Exception(methodName, exception);
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Analytics.Instance.OnScreenView(this.GetType().Name, null);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Analytics.Instance.OnNavigateFrom(this.GetType().Name, null);
    }

    public ProductDetailsPage(Product product):base (null)
    {
        var methodName = this + ".ctor";

        try
        {
            _product = product;
            // Set before InitializeComponent, so the page's bindings see the product as soon as
            // they are created.
            BindingContext = _product;
            InitializeComponent();
        }
        catch (Exception exception)
        {
            Track.Exception(methodName, exception);
        }
    }
}
