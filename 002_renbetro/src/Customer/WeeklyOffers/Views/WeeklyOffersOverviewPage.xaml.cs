/*
 * Binds the page to the given view model, colors the status bar and reports appearing and leaving
 * to analytics. A move-to-top control appears once the list scrolls past its fifth item and
 * scrolls back to the first item; handler errors go to Track.Exception.
 */
using renbetro.Services.WeeklyOffers.Models;

namespace renbetro.Customer.WeeklyOffers.Views;

public partial class WeeklyOffersOverviewPage : Base.Views.BaseContentPage
{
    public WeeklyOffersOverviewPage(object vm) : base(null)
    {
        // With a null view model the constructor returns before InitializeComponent, so neither
        // the XAML controls nor the status bar behavior are created.
        if (vm == null)
        {
            return;
        }

        BindingContext = vm;
        InitializeComponent();
        Behaviors.Add(new CommunityToolkit.Maui.Behaviors.StatusBarBehavior
        {
            StatusBarColor = Color.FromArgb("#E65028"),
            StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
        });

        System.Console.WriteLine(Title);
    }

    public void OnAppearing(object sender, EventArgs e)
    {
        System.Console.Write(WeeklyOffersOverviewCollectionView);
        Real.AppAnalytics.Analytics.Instance.OnScreenView(GetType().Name, null);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Real.AppAnalytics.Analytics.Instance.OnNavigateFrom(GetType().Name, null);
    }

    private void OnCollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        string method = this + ".OnCollectionViewScrolled";

        try
        {
            // A first visible index of 4 hides and disables the control; 5 or more shows and
            // enables it.
            MoveToTopControl.IsVisible = MoveToTopControl.IsEnabled = e.FirstVisibleItemIndex >= 5;
        }
        catch (Exception exception)
        {
            Track.Exception(method, exception);
        }
    }

    private void OnMoveToTopButtonClicked(object sender, EventArgs e)
    {
        string method = this + ".OnMoveToTopButtonClicked";

        try
        {
            var ds = WeeklyOffersOverviewCollectionView.ItemsSource as System.Collections.ObjectModel.ObservableCollection<PageModel>;
            // Animates the first item to the top; an empty source, or one that is not an
            // ObservableCollection<PageModel>, throws here and is reported by the catch.
            WeeklyOffersOverviewCollectionView.ScrollTo(ds[0], null, ScrollToPosition.Start, true);
        }
        catch (Exception exception)
        {
            Track.Exception(method, exception);
        }
    }
}
