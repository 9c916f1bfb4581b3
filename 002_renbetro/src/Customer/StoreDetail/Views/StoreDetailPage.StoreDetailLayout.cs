/*
 * Builds the store detail screen in code and returns it for the page to use. Labels and buttons
 * are stacked vertically, and each is bound by property path to a StoreDetailPageViewModel member
 * through the inherited binding context. A tap-to-close overlay and an opening-hours frame are
 * layered over that stack, and view-model flags control whether each is visible. Two static
 * helpers apply the bindings shared by the store labels and by the petrol-station buttons.
 */
using renbetro.Base.Views;
using renbetro.Customer.StoreDetail.ViewModels;
using Microsoft.Maui.Controls;

namespace renbetro.Customer.StoreDetail.Views;

public partial class StoreDetailPage : BaseContentPage<StoreDetailPageViewModel>
{
	/// <summary>
	/// The grid defines no rows or columns, so all three children share one cell and later children
	/// draw above earlier ones: the stack at the bottom, then the overlay, then the frame on top.
	/// </summary>
	private View CreateStoreDetailLayout()
	{
		// Dotted paths walk nested properties, so each of these resolves MyStore first and then
		// the named member.
		var nameLabel = CreateStoreLabel("MyStore.NameLabel");
		var streetLabel = CreateStoreLabel("MyStore.Street");
		var locationLabel = CreateStoreLabel("MyStore.LocationLabel");
		var currentDayOpeningHoursLabel = CreateStoreLabel("MyStore.CurrentDayOpeningHours");

		var navigateToStoreButton = new Button();
		// nameof yields only the member name, here "NavigateToStoreCommand", and the binding
		// resolves that against the current binding context.
		navigateToStoreButton.SetBinding(Button.CommandProperty, nameof(StoreDetailPageViewModel.NavigateToStoreCommand));

		var callStoreButton = new Button();
		callStoreButton.SetBinding(Button.CommandProperty, nameof(StoreDetailPageViewModel.CallStoreCommand));

		var openingHoursButton = new Button();
		openingHoursButton.SetBinding(Button.CommandProperty, nameof(StoreDetailPageViewModel.OpeningHoursCommand));

		// This button and the three created the same way below are hidden whenever
		// IsPetrolstationAvailable is false.
		var gasPricesButton = CreatePetrolstationButton(nameof(StoreDetailPageViewModel.GasPricesCommand));

		var foodServicesButton = new Button();
		// Unlike the other buttons, this one follows the shared Fontsize, as the labels do.
		foodServicesButton.SetBinding(Button.FontSizeProperty, nameof(StoreDetailPageViewModel.Fontsize));
		foodServicesButton.SetBinding(Button.CommandProperty, nameof(StoreDetailPageViewModel.FoodServicesCommand));

		var foodPartnersButton = CreatePetrolstationButton(nameof(StoreDetailPageViewModel.FoodPartnersCommand));
		var otherPartnersButton = CreatePetrolstationButton(nameof(StoreDetailPageViewModel.OtherPartnersCommand));
		var otherServicesButton = CreatePetrolstationButton(nameof(StoreDetailPageViewModel.OtherServicesCommand));

		var changeStoreButton = new Button();
		changeStoreButton.SetBinding(Button.CommandProperty, nameof(StoreDetailPageViewModel.ChangeStoreCommand));

		var content = new VerticalStackLayout
		{
			Children =
			{
				nameLabel,
				streetLabel,
				locationLabel,
				currentDayOpeningHoursLabel,
				navigateToStoreButton,
				callStoreButton,
				openingHoursButton,
				gasPricesButton,
				foodServicesButton,
				foodPartnersButton,
				otherPartnersButton,
				otherServicesButton,
				changeStoreButton
			}
		};

		// Tapping the overlay runs CloseOverlayCommand.
		var overlay = new BoxView();
		overlay.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailPageViewModel.ShowOverlay));
		var closeOverlayTap = new TapGestureRecognizer();
		closeOverlayTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(StoreDetailPageViewModel.CloseOverlayCommand));
		overlay.GestureRecognizers.Add(closeOverlayTap);

		var mondaysLabel = new Label();
		mondaysLabel.SetBinding(Label.TextProperty, "MyStore.OpeningDays.MondaysString");
		var tuesdaysLabel = new Label();
		tuesdaysLabel.SetBinding(Label.TextProperty, "MyStore.OpeningDays.TuesdaysString");
		var wednesdaysLabel = new Label();
		wednesdaysLabel.SetBinding(Label.TextProperty, "MyStore.OpeningDays.WednesdaysString");

		var openingHoursFrame = new Frame
		{
			Content = new VerticalStackLayout
			{
				Children =
				{
					mondaysLabel,
					tuesdaysLabel,
					wednesdaysLabel
				}
			}
		};
		// This visibility flag is separate from ShowOverlay, so the two layers can be shown or
		// hidden independently.
		openingHoursFrame.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailPageViewModel.ShowOpeningHoursFrame));

		return new Grid
		{
			Children =
			{
				content,
				overlay,
				openingHoursFrame
			}
		};
	}

	/// <summary>
	/// Binds both text and font size, so every store label scales with Fontsize.
	/// </summary>
	private static Label CreateStoreLabel(string path)
	{
		var label = new Label();
		label.SetBinding(Label.TextProperty, path);
		label.SetBinding(Label.FontSizeProperty, nameof(StoreDetailPageViewModel.Fontsize));
		return label;
	}

	/// <summary>
	/// Callers pass commandPath as a view-model member name built with nameof.
	/// </summary>
	private static Button CreatePetrolstationButton(string commandPath)
	{
		var button = new Button();
		button.SetBinding(VisualElement.IsVisibleProperty, nameof(StoreDetailPageViewModel.IsPetrolstationAvailable));
		button.SetBinding(Button.CommandProperty, commandPath);
		return button;
	}
}
