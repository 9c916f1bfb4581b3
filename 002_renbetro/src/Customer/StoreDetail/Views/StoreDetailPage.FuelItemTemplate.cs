/*
 * Builds the row template for a fuel list, where each item becomes a horizontal row of three
 * labels bound to its Name, ValueWithTwoDigitsAfterComma and ValueLastDigit properties.
 */
using Microsoft.Maui.Controls;
using renbetro.Base;
using renbetro.Base.Views;
using renbetro.Customer.StoreDetail.ViewModels;
using renbetro.Resources;
using renbetro.Services.StoreInfo.Models;
using Sentry.Protocol;

namespace renbetro.Customer.StoreDetail.Views
{
    public partial class StoreDetailPage : BaseContentPage<StoreDetailPageViewModel>
    {
        private static DataTemplate CreateFuelItemTemplate()
        {
            // The factory runs for each rendered item, so every row gets its own labels, and the
            // bindings resolve against that item's BindingContext.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, new Binding(nameof(Fuel2.Name)));

                var priceLabel = new Label();
                priceLabel.SetBinding(Label.TextProperty, new Binding(nameof(Fuel2.ValueWithTwoDigitsAfterComma)));

                var lastDigitLabel = new Label();
                lastDigitLabel.SetBinding(Label.TextProperty, new Binding(nameof(Fuel2.ValueLastDigit)));

                // The order in which labels are added sets the left-to-right display order.
                var layout = new HorizontalStackLayout();
                layout.Children.Add(nameLabel);
                layout.Children.Add(priceLabel);
                layout.Children.Add(lastDigitLabel);
                return layout;
            });
        }
    }
}
