/*
 * Carries a product that is to go onto a shopping list, along with optional context. The defaults
 * are an empty list name and false for both the main-thread and scanner flags.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.WeeklyOffers.Models;

namespace renbetro.Events;

public class AddProductToShoppingListEvent : IMessage
{
    public AddProductToShoppingListEvent(Product product, string currentShoppingListName = "", bool main = false, bool scanner = false)
    {
        Product = product;
        CurrentShoppingListName = currentShoppingListName;
        IsOnMainThread = main;
        IsOnScanner = scanner;
    }

    public Product Product { get; set; }

    public string CurrentShoppingListName { get; set; }
    public bool IsOnMainThread { get; set; }
    public bool IsOnScanner { get; set; }
}
