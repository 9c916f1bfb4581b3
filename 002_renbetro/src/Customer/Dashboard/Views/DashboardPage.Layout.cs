/*
 * Builds the dashboard's layout in code, binding each part to the view model.
 */
using renbetro.Customer.Dashboard.ViewModels;

namespace renbetro.Customer.Dashboard.Views;

// DashboardPage has no XAML: its layout, built in code from the builders its pieces hold.
public partial class DashboardPage
{
    private Image TeaserGridBackgroundImage;

    private void InitializeComponent()
    {
        // weekly offers teaser over a background image
        TeaserGridBackgroundImage = new Image { Aspect = Aspect.AspectFill };

        var teaserImage = new Image { Aspect = Aspect.AspectFit, HeightRequest = 160 };
        teaserImage.SetBinding(Image.SourceProperty, nameof(DashboardPageViewModel.WeeklyOffersTeaserSource));

        var teaserText = new Label { TextColor = Colors.White };
        teaserText.SetBinding(Label.TextProperty, nameof(DashboardPageViewModel.WeeklyOffersText));
        teaserText.SetBinding(Label.FontSizeProperty, nameof(DashboardPageViewModel.WeeklyOffersTeaserTextFontSizeLarge));
        teaserText.SetBinding(View.MarginProperty, nameof(DashboardPageViewModel.WeeklyOffersTeaserTextLargeMargin));

        var teaser = new VerticalStackLayout { Children = { teaserText, teaserImage } };
        teaser.SetBinding(IsVisibleProperty, nameof(DashboardPageViewModel.HasOffers));
        var teaserTap = new TapGestureRecognizer();
        teaserTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(DashboardPageViewModel.OnWeeklyOffersTappedCommand));
        teaser.GestureRecognizers.Add(teaserTap);

        var teaserRow = new RowDefinition();
        teaserRow.SetBinding(RowDefinition.HeightProperty, nameof(DashboardPageViewModel.TeaserRowHeight));
        var teaserGrid = new Grid { RowDefinitions = { teaserRow } };
        teaserGrid.Add(TeaserGridBackgroundImage);
        teaserGrid.Add(teaser);

        // coupon centre promo and PAYBACK
        var couponPromo = new CouponCenterPromoView();
        couponPromo.SetBinding(CouponCenterPromoView.CouponStatusProperty, nameof(DashboardPageViewModel.CouponState));
        var couponPromoBox = new ContentView { Content = couponPromo };
        couponPromoBox.SetBinding(IsVisibleProperty, nameof(DashboardPageViewModel.IsCouponVisible));

        var payback = new PaybackView();

        // news feed
        var feed = new CollectionView { ItemTemplate = new DataTemplate(typeof(FeedItemView)) };
        feed.SetBinding(ItemsView.ItemsSourceProperty, nameof(DashboardPageViewModel.FeedItemsList));

        // my store
        var storeName = new Label();
        storeName.SetBinding(Label.TextProperty, "MyStore.NameLabel");
        var storeOpeningHours = new Label();
        storeOpeningHours.SetBinding(Label.TextProperty, "MyStore.CurrentDayOpeningHours");
        var footer = new VerticalStackLayout { Padding = new Thickness(16), Children = { storeName, storeOpeningHours } };
        var footerTap = new TapGestureRecognizer();
        footerTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(DashboardPageViewModel.OnFooterTappedCommand));
        footer.GestureRecognizers.Add(footerTap);

        // content overlays of a Content feed item (Layout1, Layout2)
        var content1Title = new Image();
        content1Title.SetBinding(Image.SourceProperty, "CurrentContentFeedItem.ContentTitleImageUrl");
        var content1FirstText = new Label();
        content1FirstText.SetBinding(Label.TextProperty, "CurrentContentFeedItem.ContentFirstText");
        var content1BodyImage = new Image();
        content1BodyImage.SetBinding(IsVisibleProperty, nameof(DashboardPageViewModel.IsContentBodyImageVisible));
        content1BodyImage.SetBinding(Image.SourceProperty, "CurrentContentFeedItem.ContentBodyImageUrl");
        var content1SecondText = new Label();
        content1SecondText.SetBinding(Label.TextProperty, "CurrentContentFeedItem.ContentSecondText");
        var content1Overlay = new ScrollView
        {
            Content = new VerticalStackLayout
            {
                Children = { content1Title, content1FirstText, content1BodyImage, content1SecondText, CreateContentOverlayLinks() }
            }
        };
        content1Overlay.SetBinding(IsVisibleProperty, nameof(DashboardPageViewModel.IsContent1OverlayVisible));

        var page = new Grid();
        page.Add(new ScrollView
        {
            Content = new VerticalStackLayout { Children = { teaserGrid, couponPromoBox, payback, feed, footer } }
        });
        page.Add(content1Overlay);
        page.Add(CreateContent2Overlay());
        Content = page;
    }
}
