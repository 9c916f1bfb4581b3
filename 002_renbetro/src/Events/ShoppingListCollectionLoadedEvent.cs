/*
 * Delivers the loaded shopping lists as an observable collection.
 */
using System.Collections.ObjectModel;
using EventBus.Maui.Interfaces;
using renbetro.Services.ShoppingList.Models;

namespace renbetro.Events;

public class ShoppingListCollectionLoadedEvent : IMessage {

	public ShoppingListCollectionLoadedEvent(ObservableCollection<ShoppingListModel> shoppingListCollection, bool main)
    {
        ShoppingListCollection = shoppingListCollection;
        IsOnMainThread = main;
    }

	/// <summary>
	/// Because the collection is observable, a subscriber that binds to it will see later additions
	/// and removals made through this same instance.
	/// </summary>
	public ObservableCollection<ShoppingListModel> ShoppingListCollection { get; set; }
	public bool IsOnMainThread { get; set; }

}
