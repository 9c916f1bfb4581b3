/*
 * Lays out a store picker page in code and loads the stores when the page first appears. The
 * constructor places a prompt, a search bar, a heading and a store list in four grid rows, and
 * forwards search events to view model commands. The second constructor adjusts the page for
 * onboarding. OnAppearing logs a screen view and, if the list is still empty, asks for the
 * location and then loads either nearby stores or all stores.
 */
using Microsoft.Maui.Devices.Sensors;
using Real.AppAnalytics;
using renbetro.Base;
using renbetro.Base.Views;
using renbetro.Features.OnBoarding.ViewModels;

namespace renbetro.Features.OnBoarding.Views;

/// <summary>
/// Store picker: the stores near me (or all stores), a postcode/town search, one StoreCardView per store.
/// </summary>
public class OnBoardingPage : BaseContentPage<OnBoardingPageViewModel>
{
    public bool IsOnboarding { get; set; }

    public OnBoardingPage(OnBoardingPageViewModel viewModel) : base(viewModel)
    {
        var selectLocationLabel = new Label { Margin = new Thickness(16, 16, 16, 0) };
        selectLocationLabel.SetDynamicResource(Label.TextProperty, "ViewsOnBoardingPageSelectLocationLabelText");

        var searchBar = new SearchBar { Margin = new Thickness(10, 0) };
        // The search text is passed at the moment the button is pressed, not through a binding.
        searchBar.SearchButtonPressed += (_, _) => BindingContext?.SearchButtonPressedCommand.Execute(searchBar.Text);
        // The sender and arguments travel together as one command parameter.
        searchBar.Unfocused += (sender, e) => BindingContext?.SearchButtonUnfocusedCommand.Execute(new EventParameterObject(sender, e));

        var storesNearbyLabel = new Label { Margin = new Thickness(16, 10, 16, 0) };
        storesNearbyLabel.SetDynamicResource(Label.TextProperty, "ViewsOnBoardingPageMyStoresNearbyLabelText");

        var noStoresLabel = new Label { Margin = new Thickness(16) };
        noStoresLabel.SetDynamicResource(Label.TextProperty, "ViewsOnBoardingPageNoStoresFoundLabelText");

        // EmptyView shows the no-stores label whenever Stores has no items, including before
        // loading.
        var storeList = new CollectionView { ItemTemplate = new DataTemplate(typeof(StoreCardView)), EmptyView = noStoresLabel };
        storeList.SetBinding(ItemsView.ItemsSourceProperty, nameof(OnBoardingPageViewModel.Stores));

        var layout = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star)
            }
        };
        layout.Add(selectLocationLabel, 0, 0);
        layout.Add(searchBar, 0, 1);
        layout.Add(storesNearbyLabel, 0, 2);
        // The last row takes the remaining height, so the list scrolls inside it while the rows
        // above keep their natural size.
        layout.Add(storeList, 0, 3);
        Content = layout;
    }

    public OnBoardingPage(OnBoardingPageViewModel viewModel, bool isOnboarding) : this(viewModel)
    {
        IsOnboarding = isOnboarding;

        if (IsOnboarding)
        {
            // During onboarding the page hides the back button and uses a background that depends
            // on the light or dark theme.
            NavigationPage.SetHasBackButton(this, false);
            BackgroundColor = Application.Current!.RequestedTheme == AppTheme.Light ? Color.FromArgb("#F2F2F2") : Color.FromArgb("#121212");
        }
    }

    protected override async void OnAppearing()
    {
        var tag = $"{this}.OnAppearing";
        try
        {
            base.OnAppearing();
            Analytics.Instance.OnScreenView(GetType().Name, null);

            var viewModel = BindingContext;
            // Stores that are already loaded are kept, so returning to the page neither reloads
            // them nor asks for the location again.
            if (viewModel == null || viewModel.Stores.Count > 0)
                return;

            // When no location comes back, the page falls back to the full store list.
            Location location = await viewModel.RequestLocation();
            if (location != null)
                viewModel.GetStoresNearMe();
            else
                viewModel.getAllStores();
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Analytics.Instance.OnNavigateFrom(GetType().Name, null);
    }
}
