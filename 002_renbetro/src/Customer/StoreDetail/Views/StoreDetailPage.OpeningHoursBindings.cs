/*
 * Binds Thursday–Sunday opening-hours labels, the gas-prices panel's visibility and fuel list, and
 * both overlay close buttons to the store detail page's binding context by string path, so the
 * view model supplies every value.
 */
using renbetro.Base.Views;
using renbetro.Customer.StoreDetail.ViewModels;

namespace renbetro.Customer.StoreDetail.Views;

public partial class StoreDetailPage : BaseContentPage<StoreDetailPageViewModel>
{
    private void ApplyOpeningHoursAndGasPricesBindings(
        Label thursdaysLabel,
        Label fridaysLabel,
        Label saturdaysLabel,
        Label sundaysLabel,
        Button closeOpeningHoursButton,
        VisualElement gasPricesFrame,
        ItemsView fuelList,
        Button closeGasPricesButton)
    {
        // Paths resolve against the page's BindingContext at runtime; a misspelled path yields no
        // text rather than a build error.
        thursdaysLabel.SetBinding(Label.TextProperty, "MyStore.OpeningDays.ThursdaysString");
        fridaysLabel.SetBinding(Label.TextProperty, "MyStore.OpeningDays.FridaysString");
        saturdaysLabel.SetBinding(Label.TextProperty, "MyStore.OpeningDays.SaturdaysString");
        sundaysLabel.SetBinding(Label.TextProperty, "MyStore.OpeningDays.SundaysString");
        closeOpeningHoursButton.SetBinding(Button.CommandProperty, "CloseOverlayCommand");

        gasPricesFrame.SetBinding(VisualElement.IsVisibleProperty, "ShowGasPricesFrame");
        fuelList.SetBinding(ItemsView.ItemsSourceProperty, "MyStoreInfo.Petrolstation.Fuel");
        closeGasPricesButton.SetBinding(Button.CommandProperty, "CloseOverlayCommand");
    }
}
