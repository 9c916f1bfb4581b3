namespace renbetro.Services.ShoppingList.Models;

/// <summary>
/// What was done to a shopping list entry (ShoppingListEntryOperationEvent).
/// </summary>
public enum ShoppingListEntryOperation
{
    Add,
    Edit,
    Move,
    Remove
}
