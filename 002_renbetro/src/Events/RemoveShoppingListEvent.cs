/*
 * Carries the shopping list model that is to be removed.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.ShoppingList.Models;

namespace renbetro.Events;

public class RemoveShoppingListEvent : IMessage
{

	public RemoveShoppingListEvent(ShoppingListModel shoppingList, bool main)
    {
        ShoppingList = shoppingList;
        IsOnMainThread = main;
    }

    public ShoppingListModel ShoppingList { get; set; }
	public bool IsOnMainThread { get; set; }

}
