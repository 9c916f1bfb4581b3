/*
 * Builds the header from bindings to the surrounding view model, stacked top to bottom in a fixed
 * order. The only code-behind logic forwards carousel position changes to the view model's command
 * and passes the carousel itself along. Every other element is a text display, a visibility switch
 * or a tap command, each resolved by property name against the BindingContext the view inherits.
 */
using renbetro.Converters;
using renbetro.Customer.Advertisements.Views;
using renbetro.Customer.WeeklyOffers.ViewModels;

namespace renbetro.Customer.WeeklyOffers.Views;

/// <summary>
/// Header of the offers list (BindingContext: WeeklyOffersPageViewModel): the leaflet's pages, its week,
/// the category's advertisement, the category filter and the offline notice.
/// </summary>
public class WeeklyHeaderView : ContentView
{
    public WeeklyHeaderView()
    {
        var offlineNotice = new Label { Margin = new Thickness(10, 5) };
        offlineNotice.SetDynamicResource(Label.TextProperty, "ViewsWeeklyHeaderViewOfflineNoticeLabelText");
        // The notice is visible only while IsOnline is false, because the inverse converter flips
        // the bool before it reaches IsVisible.
        offlineNotice.SetBinding(IsVisibleProperty, new Binding(nameof(WeeklyOffersPageViewModel.IsOnline), converter: new InverseBooleanConverter()));

        var headerLabel = new Label { Margin = new Thickness(10, 5) };
        headerLabel.SetBinding(Label.TextProperty, nameof(WeeklyOffersPageViewModel.HeaderLabelText));

        var pages = new CarouselView
        {
            ItemTemplate = new DataTemplate(() =>
            {
                var page = new Image { Aspect = Aspect.AspectFit };
                // The binding path "." uses each item of PageImages itself as the image source.
                page.SetBinding(Image.SourceProperty, ".");
                return page;
            })
        };
        pages.SetBinding(ItemsView.ItemsSourceProperty, nameof(WeeklyOffersPageViewModel.PageImages));
        pages.SetBinding(HeightRequestProperty, nameof(WeeklyOffersPageViewModel.WeeklyCarouselViewHeight));
        pages.SetBinding(CarouselView.PositionProperty, nameof(WeeklyOffersPageViewModel.CurrentPagePosition));
        // PropertyChanged fires for every property, so the name check limits the command to
        // position changes. It also fires when the binding itself moves the position. The as-cast
        // skips the call when the context is null or of another type.
        pages.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(CarouselView.Position))
                (BindingContext as WeeklyOffersPageViewModel)?.CarouselViewPositionChangedCommand.Execute(pages);
        };

        var pageCount = new Label { HorizontalOptions = LayoutOptions.Center };
        pageCount.SetBinding(Label.TextProperty, nameof(WeeklyOffersPageViewModel.CurrentPagePositionLabel));
        pageCount.SetBinding(IsVisibleProperty, nameof(WeeklyOffersPageViewModel.PageCountIsVisible));

        var advertisementView = new AdvertisementView { Margin = new Thickness(10) };
        // The inner view takes CurrentAdvertisement as its own context, while its wrapper keeps
        // the page view model, so IsAdsAvailable and the tap command still resolve there.
        advertisementView.SetBinding(BindingContextProperty, nameof(WeeklyOffersPageViewModel.CurrentAdvertisement));
        var advertisement = new ContentView { Content = advertisementView };
        advertisement.SetBinding(IsVisibleProperty, nameof(WeeklyOffersPageViewModel.IsAdsAvailable));
        var adTap = new TapGestureRecognizer();
        adTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(WeeklyOffersPageViewModel.OnAdsItemTapped));
        advertisement.GestureRecognizers.Add(adTap);

        var categoryFilter = new Label { Margin = new Thickness(10, 5) };
        categoryFilter.SetBinding(Label.TextProperty, nameof(WeeklyOffersPageViewModel.CategoryFilterLabelText));
        // The filter label is hidden whenever HasCategories is false, so there is then nothing to
        // tap.
        categoryFilter.SetBinding(IsVisibleProperty, nameof(WeeklyOffersPageViewModel.HasCategories));
        var categoryTap = new TapGestureRecognizer();
        categoryTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(WeeklyOffersPageViewModel.OpenCategorySelectionCommand));
        categoryFilter.GestureRecognizers.Add(categoryTap);

        Content = new VerticalStackLayout
        {
            Children = { offlineNotice, headerLabel, pages, pageCount, advertisement, categoryFilter }
        };
    }
}
