using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.ShoppingList.Models;

namespace renbetro.Customer.ShoppingList.Views;

public partial class ShoppingListViewItem : ContentView
{
    /// <summary>
    /// Constructor of the shopping list viewitem
    /// </summary>
    public ShoppingListViewItem()
    {
        // Runs before InitializeComponent, so it must not touch named elements, which do not exist
        // yet.
        SubscribeEvents();
        InitializeComponent();
    }

    /// <summary>
    /// Register events to listen to
    /// </summary>
    public void SubscribeEvents()
    {
    }

    /// <summary>
    /// Handler when edit entry unfocused
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    /// </summary>
    public void OnEditEntryUnfocused(object sender, EventArgs e)
    {
        var source = $"{this}.OnEditEntryUnfocused";
        try
        {
            // Publishes the bound entry as an Edit; the view model deletes it if its text is blank
            // and saves it otherwise.
            if (EditEntry.BindingContext is not ShoppingListEntry viewEntry) return;
            MessageBus.Instance.Publish(new ShoppingListEntryOperationEvent(viewEntry, ShoppingListEntryOperation.Edit, true));
        }
        catch (Exception ex)
        {
            Track.Exception(source, ex);
        }
    }

    /// <summary>
    /// Handler when edit entry focused
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    /// </summary>
    public void OnEditEntryFocused(object sender, EventArgs e)
    {
        var source = $"{this}.OnEditEntryFocused";
        try
        {
            // Focusing an entry closes any open item menu.
            MessageBus.Instance.Publish(new CloseMenuItemEvent(true));
        }
        catch (Exception ex)
        {
            Track.Exception(source, ex);
        }
    }

    /// <summary>
    /// Handler when edit area tapped
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    /// </summary>
    public void OnEditFrameTapped(object sender, EventArgs e)
    {
        var source = $"{this}.OnEditFrameTapped";
        try
        {
            // Focusing the entry also raises OnEditEntryFocused, which closes open menus.
            EditEntry.Focus();
        }
        catch (Exception ex)
        {
            Track.Exception(source, ex);
        }
    }

    /// <summary>
    /// Handler on completed frame tapped
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    /// </summary>
    public void OnCompletedFrameTapped(object sender, EventArgs e)
    {
        var source = $"{this}.OnCompletedFrameTapped";
        try
        {
            // The menu is closed even when the binding context is not an entry.
            MessageBus.Instance.Publish(new CloseMenuItemEvent(true));

            if (EditEntry.BindingContext is not ShoppingListEntry viewEntry) return;
            // The view model toggles the entry's completed state and moves it to the other list.
            MessageBus.Instance.Publish(new ShoppingListEntryOperationEvent(viewEntry, ShoppingListEntryOperation.Move, true));
        }
        catch (Exception ex)
        {
            Track.Exception(source, ex);
        }
    }

    /// <summary>
    /// Handler when remove entry tapped
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    /// </summary>
    public void OnRemoveEntryTapped(object sender, EventArgs e)
    {
        var source = $"{this}.OnRemoveEntryTapped";
        try
        {
            // The menu is closed before the entry is removed.
            MessageBus.Instance.Publish(new CloseMenuItemEvent(true));

            if (EditEntry.BindingContext is not ShoppingListEntry viewEntry) return;
            MessageBus.Instance.Publish(new ShoppingListEntryOperationEvent(viewEntry, ShoppingListEntryOperation.Remove, true));
        }
        catch (Exception ex)
        {
            Track.Exception(source, ex);
        }
    }
}
