/*
 * Holds the shopping lists in an observable collection. SaveShoppingListCollection has an event
 * handler signature, so it can be attached directly to events.
 */
using renbetro.Services.ShoppingList.Models;
using System.Collections.ObjectModel;

namespace renbetro.Services.ShoppingList
{
    /// <summary>
    /// The service responsible for handling shopping lists.
    /// </summary>
    public interface IShoppingListService
    {
        ObservableCollection<ShoppingListModel> ShoppingListCollection { get; set; }

        void LoadShoppingListCollection();

        void SaveShoppingListCollection(object sender, EventArgs e);

        void RemoveShoppingList(ShoppingListModel shoppingList);
    }
}
