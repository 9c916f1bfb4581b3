/*
 * Shows one weekly-offer product card. When the binding context changes, it splits the price into
 * units and cents labels, picks a cached web image or a bundled placeholder, and fills the share
 * button's data. The tap handlers either publish an add-to-shopping-list event on the message bus
 * and log an analytics event, or open a details page and then publish a navigation event. Handlers
 * log exceptions through Track instead of rethrowing them.
 */
using EventBus.Maui;
using renbetro.Events;
using Strings = renbetro.Resources.Strings;
using renbetro.Services.WeeklyOffers.Models;

namespace renbetro.Customer.WeeklyOffers.Views;

public partial class ProductCardView : ContentView
{
	public ProductCardView()
	{
		InitializeComponent();
	}

	protected override void OnBindingContextChanged()
	{
		var TAG = this + ".OnBindingContextChanged";
		try
		{
			base.OnBindingContextChanged();

			// Runs before the product check and returns by itself when the context is not a
			// Product.
			SetPrice();

			var product = BindingContext as Product;
			ImageSource image = null;

			// When the product is missing or its image path is empty, the card gets a local
			// placeholder and the share button keeps its earlier values.
			if (product == null || string.IsNullOrEmpty(product.BildStandard))
			{
				image = ImageSource.FromFile("placeholder_error.png");
			}
			else
			{
				// A malformed or relative image string makes the Uri constructor throw, and the
				// catch below logs it.
				image = new UriImageSource()
				{
					Uri = new Uri(product.BildStandard),
					CachingEnabled = true,
					CacheValidity = TimeSpan.FromDays(5)
				};

				ShareProductButton.Subject = product.BildStandard;
				ShareProductButton.Text = product.Titel + Environment.NewLine + "https://www.shop.example/markt/wochenprospekte/ ";
				ShareProductButton.Title = product.Titel;
				ShareProductButton.Reference = product.Id;
			}
	
			ProductCardImage.Source = image;
		}
		catch (Exception ex)
		{
			Track.Exception(TAG, ex);
		}
	}

	private void SetPrice()
	{
		var model = BindingContext as Product;

		if (model == null)
		{
			return;
		}

		// For example, "1.99" gives "1" and "99", while "5" gives "5" and an empty cents label.
		string[] parts = model.Preis.Split(".");
		string priceInUnits = parts[0];
		string priceInCents = parts.Length > 1 ? parts[1] : string.Empty;

		PriceInUnits.Text = priceInUnits;
		PriceInCents.Text = priceInCents;
	}

	public void OnAddProductToShoppingListTapped(object sender, EventArgs e)
	{
		var TAG = this + ".OnAddProductToShoppingListTapped";
		try
		{
			var product = BindingContext as Product;
			if (product == null)
			{
				Track.Warning(TAG, "product is null");
				return;
			}

			var eventData = new AddProductToShoppingListEvent(product);

			MessageBus.Instance.Publish(eventData);

			Real.AppAnalytics.Analytics.Instance.OnCustomEvent(Strings.CustomEvents.ShoppinglistAddToList, null);
		}
		catch (Exception ex)
		{
			Track.Exception(TAG, ex);
		}
	}

	public async void OnProductTapped(object sender, EventArgs e)
	{
		string TAG = this + ".OnProductTapped";
		try
		{
			var product = BindingContext as Product;
			if (product == null)
			{
				return;
			}

			// The navigation event is published only after the push has completed.
			await Shell.Current.Navigation.PushAsync(new ProductDetailsPage(product));

			MessageBus.Instance.Publish(new NavigatedEvent("ProductDetailsPage"));
		}
		catch (Exception ex)
		{
			Track.Exception(TAG, ex);
		}
	}
}
