/*
 * Takes navigation query values (a category id, a catalog page number and a store code) and
 * forwards each to the view model. A value is acted on at once only while the page is visible;
 * otherwise it is kept and read on the next OnAppearing. The view model's StoreChange flag, when
 * set, makes the page drop the pending store code and reset the flag. The page also handles the
 * back-to-top button, its visibility while scrolling, opening the overview page and redirecting
 * the back button to the dashboard.
 */
using CommunityToolkit.Maui.Behaviors;
using EventBus.Maui;
using renbetro.Base.Views;
using renbetro.Customer.WeeklyOffers.ViewModels;
using renbetro.Customer.WeeklyOffers.Views;
using renbetro.Events;
using renbetro.Services.WeeklyOffers.Models;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace renbetro.Customer.WeeklyOffers.Views;

[QueryProperty(nameof(CategoryId), "categoryId")]
[QueryProperty(nameof(PageNumber), "pageNumber")]
[QueryProperty(nameof(NewBkz), "bkz")]
public partial class WeeklyOffersPage : BaseContentPage<WeeklyOffersPageViewModel>
{
    private string _categoryId;
    private string _pageNumber;
    private string _newBkz;
    private WeeklyOffersPageViewModel _viewModel;
    /// <summary>
    /// Set true in OnAppearing and false in OnDisappearing; the query setters check it to decide
    /// whether to act now or leave the value for OnAppearing.
    /// </summary>
    private bool _hasAppeared = false;

    public string CategoryId
    {
        get { return _categoryId; }
        set
        {
            _categoryId = value;
            if (_hasAppeared)
            {
                // While the page is visible a new category is applied right away; otherwise
                // OnAppearing applies it.
                _viewModel.SetOffersCategoryById(CategoryId);
            }
        }
    }

    public string PageNumber
    {
        get => _pageNumber;
        set
        {
            _pageNumber = value;
            // An empty page number is stored but starts no catalog navigation.
            if (_hasAppeared && !string.IsNullOrEmpty(PageNumber))
            {
                GoToCatalogPage();
            }
        }
    }

    public string NewBkz
    {
        get => _newBkz;
        set
        {
            _newBkz = value;
            // While a store change is flagged, the incoming code is discarded and the flag reset,
            // so nothing is forwarded below.
            if (_viewModel.StoreChange)
            {
                _newBkz = null;
                _viewModel.StoreChange = false;
            }

            // Forwarded only while visible, non-empty, and with no store change already in
            // progress.
            if (_hasAppeared && !string.IsNullOrEmpty(NewBkz) && !_viewModel.IsStoreChanging)
            {
                _viewModel.ReceivedNewStoreBkz(_newBkz);
            }
        }
    }

    public WeeklyOffersPage(WeeklyOffersPageViewModel viewModel) : base(viewModel)
    {
        var tag = $"{this}.ctor";
        try
        {
            InitializeComponent();

            _viewModel = viewModel;

            // Gives this page its own status bar colour and dark content style.
            Behaviors.Add(new StatusBarBehavior
            {
                StatusBarColor = Microsoft.Maui.Graphics.Color.FromArgb("#E65028"),
                StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent
            });
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    protected override void OnAppearing()
    {
        var tag = $"{this}.{nameof(OnAppearing)}";
        try
        {
            base.OnAppearing();
            _viewModel.OnAppearing();
            Real.AppAnalytics.Analytics.Instance.OnScreenView(GetType().Name, null);

            // Set before the checks below, so the setter call just after it sees the page as
            // visible.
            _hasAppeared = true;

            if (_viewModel.StoreChange)
            {
                // Goes through the setter with null, which clears the pending code and forwards
                // nothing.
                NewBkz = null;
                _viewModel.StoreChange = false;
            }

            // Only one pending value is applied, in the order category, page, store code; with
            // categoryId "3" and pageNumber "2" both set, only the category is used.
            if (!string.IsNullOrEmpty(CategoryId))
            {
                _viewModel.SetOffersCategoryById(CategoryId);
            }
            else if (!string.IsNullOrEmpty(PageNumber))
            {
                GoToCatalogPage();
            }
            else if (!string.IsNullOrEmpty(NewBkz) && !_viewModel.IsStoreChanging)
            {
                _viewModel.ReceivedNewStoreBkz(NewBkz);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Triggers when the page was disappeared.
    /// </summary>
    protected override void OnDisappearing()
    {
        Real.AppAnalytics.Analytics.Instance.OnNavigateFrom(GetType().Name, null);
        // Later query values are then only stored until the page appears again.
        _hasAppeared = false;

        if (_viewModel.StoreChange)
        {
            // Writes the field directly, so the setter logic is skipped.
            _newBkz = null;
            _viewModel.StoreChange = false;
        }
    }

    /// <summary>
    /// OnButtonClicked handles the onclick event of the back to top button.
    /// It moves to the first offer.
    /// </summary>
    /// <param name="sender"> Button Reference.</param>
    /// <param name="e">EventArgs.</param>
    private void OnMoveToTopButtonClicked(object sender, EventArgs e)
    {
        var tag = $"{this}.{nameof(OnMoveToTopButtonClicked)}";
        try
        {
            // The source is expected to be an ObservableCollection<Product>; if it is empty or of
            // another type, the exception is logged by the catch.
            var collection = ProductsCollectionView.ItemsSource as ObservableCollection<Product>;
            ProductsCollectionView.ScrollTo(collection[0], null, ScrollToPosition.Start);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    private void OnCollectionViewScrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        var tag = $"{this}.{nameof(OnCollectionViewScrolled)}";
        try
        {
            // Shown and enabled once the first visible index is 5 or more, so index 4 hides it and
            // index 5 shows it.
            MoveToTopControl.IsVisible = MoveToTopControl.IsEnabled = e.FirstVisibleItemIndex >= 5;
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }


    public void OnBookIconTapped(object sender, EventArgs e)
    {
        var tag = $"{this}.{nameof(OnBookIconTapped)}";
        try
        {
            Real.AppAnalytics.Analytics.Instance.OnNavigateTo(nameof(WeeklyOffersOverviewPage), null);
            // The overview page gets this page's own view model instance; the push is not awaited.
            Shell.Current.Navigation.PushAsync(new WeeklyOffersOverviewPage(_viewModel));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        var tag = $"{this}.{nameof(OnBackButtonPressed)}";
        try
        {
            // The base result is ignored; returning true marks the press as handled and sends the
            // user to the dashboard route.
            base.OnBackButtonPressed();
            Real.AppAnalytics.Analytics.Instance.OnNavigateTo("DashboardPage", null);
            Shell.Current.GoToAsync("//DashboardPage");
            return true;
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
            return false;
        }
    }

    private void GoToCatalogPage()
    {
        var tag = $"{this}.{nameof(GoToCatalogPage)}";
        try
        {
            Task.Factory.StartNew(() =>
            {
                Track.Info(tag, $"Setting Catalog Page to: {PageNumber}");
                // Non-numeric or non-positive values such as "abc" or "0" start no timer.
                if (int.TryParse(PageNumber, out int pageNumber) && pageNumber > 0)
                {
                    // Polls every 100 ms until the view model has loaded, then publishes the page
                    // selection once.
                    Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
                    {
                        if (_viewModel.HasLoaded)
                        {
                            MessageBus.Instance.Publish(new CatalogPageSelectedEvent(pageNumber, false, true));
                        }

                        // Returning false once loading is done stops the timer after its single
                        // publish.
                        return !_viewModel.HasLoaded;
                    });
                }
            });
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
