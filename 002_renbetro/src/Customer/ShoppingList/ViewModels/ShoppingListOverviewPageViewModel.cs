/*
 * Keeps the overview page's list of shopping lists in step with the shopping list service. The
 * constructor takes the service's current collection, and a message-bus subscription replaces it
 * whenever a ShoppingListCollectionLoadedEvent is published later.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Resources.Strings;
using renbetro.Services.ShoppingList;
using renbetro.Services.ShoppingList.Models;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using Real.AppAnalytics;

namespace renbetro.Customer.ShoppingList.ViewModels;

/// <summary>
/// MVVM ViewModel for OverviewPage.
/// </summary>
public partial class ShoppingListOverviewPageViewModel : ViewModelBase
{
    #region private members
    IShoppingListService _shoppingListService;
    #endregion

    #region Observable Properties
    /// <summary>
    /// These generate ShoppingListCollection, IsShoppingListTapped and CreateShoppingListIsRunning
    /// properties that raise change notifications. Only the collection is assigned in this class.
    /// </summary>
    [ObservableProperty] private ObservableCollection<ShoppingListModel> shoppingListCollection;
    [ObservableProperty] private bool isShoppingListTapped;
    [ObservableProperty] private bool createShoppingListIsRunning;
    #endregion

    private ISubscription<ShoppingListCollectionLoadedEvent> ShoppingListCollectionLoadedSub;

    #region constructors & destructors
    public ShoppingListOverviewPageViewModel(IShoppingListService shoppingListService)
    {
        _shoppingListService = shoppingListService;
        // The subscription is made before the service's collection is copied, so load events
        // published after this point replace the initial value.
        SubscribeEvents();
        ShoppingListCollection = _shoppingListService.ShoppingListCollection;
    }
    #endregion

    #region public & private members

    public void SubscribeEvents()
    {
        string tag = this?.ToString() + ".SubscribeEvents";
        try
        {
            // The subscription is kept in a field. Because this runs from the constructor, a
            // failure is reported through Track instead of being thrown out of construction.
            ShoppingListCollectionLoadedSub = MessageBus.Instance.Subscribe<ShoppingListCollectionLoadedEvent>(OnShoppingListCollectionLoaded);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    private void OnShoppingListCollectionLoaded(ShoppingListCollectionLoadedEvent e)
    {
        string tag = this?.ToString() + ".OnShoppingListCollectionLoaded";
        try
        {
            // Assigning through the generated property raises PropertyChanged, so bound views
            // switch to the new collection instance as a whole.
            ShoppingListCollection = e.ShoppingListCollection;
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    #endregion
}
