/*
 * Header of a product detail view. The constructor reads the current catalog's validity dates
 * through the storage service and shows them in a label. A new binding context fills in the price,
 * image and share button from a Product. Tapping "add" publishes an event on the message bus and
 * records an analytics event. Each method catches its own exceptions and reports them through
 * Track.Exception instead of rethrowing.
 */
using renbetro.Components.Views;
using renbetro.Events;
using renbetro.Services.Storage;
using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;

namespace renbetro.Customer.WeeklyOffers.Views;

public partial class ProductDetailsHeaderView : ContentView
{
    IStorageService _storageService;

    string _validityDateOfCurrentCatalogString;

    public ProductDetailsHeaderView()
    {
        string NAME = $"{this}.ctor";
        try
        {
            _storageService = Ioc.Default.GetService<IStorageService>();

            // The format gives a two-digit day and month and a four-digit year, separated by dots.
            var validFrom = _storageService.CurrentCatalog.ValidFromDate.ToString("dd.MM.yyyy") ?? "";
            var validUntil = _storageService.CurrentCatalog.ValidUntilDate.ToString("dd.MM.yyyy") ?? "";
            // The label text alternates two localized resource strings with the dates: first
            // resource, start date, second resource, end date.
            _validityDateOfCurrentCatalogString = $"{Application.Current.Resources["ViewsProductDetailsPageValidityDateOfCurrentCatalogString1"]} {validFrom} {Application.Current.Resources["ViewsProductDetailsPageValidityDateOfCurrentCatalogString2"]} {validUntil}";
            
            InitializeComponent();
            // ValidityLabel exists only after InitializeComponent has built the XAML tree, so this
            // assignment must follow it.
            ValidityLabel.Text = _validityDateOfCurrentCatalogString;
        }
        catch (Exception ex)
        {
            Track.Exception(NAME, ex);
        }
    }
    protected override void OnBindingContextChanged()
    {
        string NAME = $"{this}.OnBindingContextChanged";
        try
        {
            base.OnBindingContextChanged();
            // SetPrice reads BindingContext on its own and returns early when it is not a Product.
            SetPrice();
            var product = BindingContext as renbetro.Services.WeeklyOffers.Models.Product;

            ImageSource source = null;

            // When there is no image reference, the bundled placeholder is shown and the share
            // button keeps its previous values.
            if (string.IsNullOrEmpty(product.BildStandard))
            {
                source = ImageSource.FromFile("placeholder_error.png");
            }
            else
            {
                // The downloaded image is cached for five days, since TimeSpan(5, 0, 0, 0) is 5
                // days.
                source = new UriImageSource()
                {
                    Uri = new Uri(product.BildStandard),
                    CachingEnabled = true,
                    CacheValidity = new TimeSpan(5, 0, 0, 0)
                };
                ShareProductButton.Subject = product.BildStandard;
                // The shared text is the product title, a line break, then a fixed address.
                ShareProductButton.Text = product.Titel + System.Environment.NewLine + "https://www.shop.example/markt/wochenprospekte/ ";
                ShareProductButton.Title = product.Titel;
                ShareProductButton.Reference = product.Id;
            }

            ProductDetailImage.Source = source;
        }
        catch (Exception ex)
        {
            Track.Exception(NAME, ex);
        }
    }

    void SetPrice()
    {
        string NAME = $"{this}.SetPrice";

        try
        {
            var product = BindingContext as renbetro.Services.WeeklyOffers.Models.Product;
            if (product == null)
            {
                return;
            }
            // Preis is split at the dot, so "1.99" gives "1" and "99". A price without a dot makes
            // index 1 throw, and both labels stay unchanged.
            var splitedStrings = product.Preis.Split(".");
            var priceInUnits = splitedStrings[0];
            var priceInCents = splitedStrings[1];

            PriceInUnits.Text = priceInUnits;
            PriceInCents.Text = priceInCents;

        }
        catch (Exception ex)
        {
            Track.Exception(NAME, ex);
        }
    }
    public void OnAddProductToShoppingListTapped(object sender, EventArgs e)
    {
        string NAME = $"{this}.OnAddProductToShoppingListTapped";
        try
        {
            var product = BindingContext as renbetro.Services.WeeklyOffers.Models.Product;
            if (product == null)
            {
                Track.Warning(NAME, "product is null");
                return;
            }
            // Subscribers receive the bound product together with an empty string and true.
            MessageBus
                .Instance
                .Publish(new AddProductToShoppingListEvent(product, "", true));

            // The analytics event is sent only after the publish call returns without an
            // exception.
            Real.AppAnalytics.Analytics.Instance.OnCustomEvent(renbetro.Resources.Strings.CustomEvents.ShoppinglistAddToList);
        }
        catch (Exception ex)
        {
            Track.Exception(NAME, ex);
        }
    }
}
