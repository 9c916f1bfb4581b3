/*
 * Describes an operation on a single shopping list entry, pairing the entry with the kind of
 * operation to apply.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.ShoppingList.Models;

namespace renbetro.Events;

public class ShoppingListEntryOperationEvent : IMessage {
    
    public ShoppingListEntryOperationEvent(ShoppingListEntry entry, ShoppingListEntryOperation operation, bool main)
    {
        Entry = entry;
        Operation = operation;
        IsOnMainThread = main;
    }
    
    public bool IsOnMainThread { get; set; }
    /// <summary>
    /// A subscriber should branch on this value to decide what to do with Entry.
    /// </summary>
    public ShoppingListEntryOperation Operation { get; set; }
    public ShoppingListEntry Entry { get; set; }

}
