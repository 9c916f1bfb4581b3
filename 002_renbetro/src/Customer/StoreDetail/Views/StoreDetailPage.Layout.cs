/*
 * Takes the prebuilt store detail layout and reworks it: pairs of children become two-column
 * service grids, a close label is added, the opening hours panel is completed and a fuel prices
 * panel is appended.
 */
using renbetro.Customer.StoreDetail.ViewModels;

namespace renbetro.Customer.StoreDetail.Views;

// StoreDetailPage has no XAML: its layout, built in code from the builders its pieces hold.
public partial class StoreDetailPage
{
    private void InitializeComponent()
    {
        var layout = (Grid)CreateStoreDetailLayout();
        var content = (VerticalStackLayout)layout.Children[0];

        // services (food services, food partners) and other services (other partners, other services) as two grids
        var servicesGrid = CreateServicesGrid(content, 8, OnServicesGridPropertyChanged);
        var otherServicesGrid = CreateServicesGrid(content, 8, OnOtherServicesGridPropertyChanged);
        content.Children.Insert(8, servicesGrid);
        content.Children.Insert(9, otherServicesGrid);
        ((Button)content.Children[content.Children.Count - 1]).SetDynamicResource(Button.TextProperty, "ViewsStoreDetailPageChangeStoreButtonText");

        var close = new Label { Text = "X", HorizontalOptions = LayoutOptions.End, Margin = new Thickness(16) };
        var closeTap = new TapGestureRecognizer();
        closeTap.Tapped += OnCloseTapped;
        close.GestureRecognizers.Add(closeTap);
        content.Children.Insert(0, close);

        // opening hours: Monday to Wednesday come from the builder, Thursday to Sunday and the close button here
        var openingHours = (VerticalStackLayout)((Frame)layout.Children[2]).Content;
        var openingHoursHeader = new Label();
        openingHoursHeader.SetDynamicResource(Label.TextProperty, "ViewsStoreDetailPageOpeningHoursHeaderLabelText");
        openingHours.Children.Insert(0, openingHoursHeader);
        var thursdaysLabel = new Label();
        var fridaysLabel = new Label();
        var saturdaysLabel = new Label();
        var sundaysLabel = new Label();
        var closeOpeningHoursButton = new Button { Text = "OK" };
        openingHours.Children.Add(thursdaysLabel);
        openingHours.Children.Add(fridaysLabel);
        openingHours.Children.Add(saturdaysLabel);
        openingHours.Children.Add(sundaysLabel);
        openingHours.Children.Add(closeOpeningHoursButton);

        // fuel prices
        var gasPricesHeader = new Label();
        gasPricesHeader.SetDynamicResource(Label.TextProperty, "ViewsStoreDetailPageGasPricesHeaderLabelText");
        var fuelList = new CollectionView { ItemTemplate = CreateFuelItemTemplate() };
        var closeGasPricesButton = new Button { Text = "OK" };
        var gasPricesFrame = new Frame { Content = new VerticalStackLayout { Children = { gasPricesHeader, fuelList, closeGasPricesButton } } };
        layout.Children.Add(gasPricesFrame);

        ApplyOpeningHoursAndGasPricesBindings(thursdaysLabel, fridaysLabel, saturdaysLabel, sundaysLabel, closeOpeningHoursButton, gasPricesFrame, fuelList, closeGasPricesButton);

        Content = layout;
    }

    private static Grid CreateServicesGrid(VerticalStackLayout content, int index, System.ComponentModel.PropertyChangedEventHandler propertyChanged)
    {
        var grid = new Grid { ColumnDefinitions = { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star) } };
        for (var column = 0; column < 2; column++)
        {
            // Removing at the same index shifts the next child into it, so each call takes two
            // consecutive children.
            var button = (View)content.Children[index];
            content.Children.RemoveAt(index);
            grid.Add(button, column, 0);
        }
        grid.PropertyChanged += propertyChanged;
        return grid;
    }
}
