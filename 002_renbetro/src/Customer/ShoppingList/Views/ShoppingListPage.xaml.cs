using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Base.Views;
using renbetro.Customer.ShoppingList.ViewModels;
using renbetro.Events;
using renbetro.Services.ShoppingList;
using renbetro.Services.ShoppingList.Models;

namespace renbetro.Customer.ShoppingList.Views;


[XamlFilePath("Customer/ShoppingList/Views/ShoppingListPage.xaml")]
public partial class ShoppingListPage : BaseContentPage<ShoppingListPageViewModel>
{
    private readonly IShoppingListService _shoppingListService;
    private ISubscription<CloseMenuItemEvent> CloseMenuItemSub;

    /// <summary>
    /// The flag to indicate whether the scanner view has tapped or not.
    /// </summary>
    private bool IsBarcodeTapped = false;

    public ShoppingListPage(ShoppingListModel shoppingList, ShoppingListPageViewModel viewModel) : base(viewModel)
    {
        // Resolved from the container here, while the view model arrives through the constructor.
        _shoppingListService = Ioc.Default.GetService<IShoppingListService>();

        InitializeComponent();


        #region Behavior and toolbar

        Behaviors.Add(new StatusBarBehavior()
        {
            StatusBarColor = Microsoft.Maui.Graphics.Color.FromArgb("#E65028"),
            StatusBarStyle = StatusBarStyle.LightContent
        });

        #endregion


        // Strips line breaks from every entry, e.g. "Milk\r\n" becomes "Milk"; every entry's Text
        // must be non-null.
        foreach (var entry in shoppingList.Entries)
        {
            entry.Text = entry.Text.Replace("\r", "");
            entry.Text = entry.Text.Replace("\n", "");
        }

        foreach(var entry in shoppingList.CompletedEntries)
        {
            entry.Text = entry.Text.Replace("\r", "");
            entry.Text = entry.Text.Replace("\n", "");
        }

        // Kept only for its Name, which OnAppearing uses to find the stored list.
        _shoppingList = shoppingList;
    }

    private ShoppingListModel _shoppingList { get; set; }

    /// <summary>
    /// The method to reload the shopping list from the service, update the completed state and track the screen view.
    /// </summary>
    /// <param name="sender">
    /// The sender object.
    /// </param>
    /// <param name="e">
    /// The e object.
    /// </param>
    public void OnAppearing(object sender, EventArgs e)
    {
        // Reloads the list by name from the service each time the page appears.
        string methodPath = $"{this?.ToString()}.OnAppearing";

        try
        {
            base.OnAppearing();

            IsBarcodeTapped = false;

#pragma warning disable CS0618 // Type or member is obsolete

            // A one-shot 100 ms timer, stopped by returning false; a list with this name must
            // exist, since the result is used on the next line.
            Dispatcher.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                BindingContext.ShoppingList = _shoppingListService.ShoppingListCollection.Where(x => x.Name.Equals(_shoppingList.Name)).FirstOrDefault();
                // A null CompletedEntries gives false, because the lifted comparison null > 0 is
                // false.
                bool val = BindingContext.ShoppingList.CompletedEntries?.Count > 0;
                BindingContext.IsAnyProductCompleted = val;
                Real.AppAnalytics.Analytics.Instance.OnScreenView(base.GetType().Name, null);
                return false;
            });
#pragma warning restore CS0618 // Type or member is obsolete
        }

        catch (Exception ex)
        {
            Track.Exception(methodPath,ex);
        }

    }

    /// <summary>
    /// The method to unsubscribe the page and view model events and to track leaving the screen.
    /// </summary>
    /// <param name="sender">
    /// The sender object.
    /// </param>
    /// <param name="e">
    /// The e object.
    /// </param>
    public void OnDisappearing(object sender, EventArgs e)
    {
        string methodPath = $"{this?.ToString()}.OnDisappearing";

        try
        {
            // While a barcode tap is flagged, subscriptions are kept for the page's return; the
            // flag is then cleared.
            if (!IsBarcodeTapped)
            {
                MessageBus.Instance.UnSubscribe(CloseMenuItemSub);
                BindingContext.UnsubscribeEvents();
            }
            IsBarcodeTapped = false;
            Real.AppAnalytics.Analytics.Instance.OnNavigateFrom(base.GetType().Name, null);
        }

        catch (Exception ex)
        {
            Track.Exception(methodPath,ex);
        }
    }

    /// <summary>
    /// The handler for a tap on the scanner icon.
    /// </summary>
    /// <param name="sender">
    /// The sender object
    /// </param>
    /// <param name="e">
    /// The e object
    /// </param>
    public async void OnBarcodeScannerIconTapped(object sender, EventArgs e)
    {
    }
}
