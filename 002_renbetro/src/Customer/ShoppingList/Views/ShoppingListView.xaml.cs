using System.Diagnostics.CodeAnalysis;
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.ShoppingList.Models;

namespace renbetro.Customer.ShoppingList.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShoppingListView : ScrollView
{
    #region Private Fields

    TapGestureRecognizer? stackLayoutTapped;

    #endregion Private Fields

    #region Public Constructors

    public ShoppingListView()
    {
        InitializeComponent();
        Initialize();
    }

    #endregion Public Constructors

    #region Public Methods

    public void Initialize()
    {
        string methodName = $"{this}.{nameof(Initialize)}";
        try
        {
            // Only Android gets the tap recognizer that closes the menu; on other platforms
            // stackLayoutTapped stays null.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                stackLayoutTapped = new TapGestureRecognizer();
                stackLayoutTapped.Tapped += OnShoppingListViewStackLayoutTapped;
                ShoppingListViewStackLayout.GestureRecognizers.Add(stackLayoutTapped);
            }
        }
        catch (Exception ex)
        {
            // Errors are tracked under methodName and swallowed, so a failure here never stops
            // construction.
            Track.Exception(methodName, ex);
        }
    }

    /// <summary>
    /// Called when [new item button tapped].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    public void OnNewItemGridTapped(object sender, EventArgs e)
    {
        string methodName = $"{this}.OnNewItemFrameTapped";
        try
        {
            NewItemEntry.Focus();
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }

    /// <summary>
    /// Called when [on new item entry focused].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="FocusEventArgs"/> instance containing the event data.</param>
    public void OneNewItemEntryFocused(object sender, EventArgs e)
    {
        string methodName = $"{this}.{nameof(OneNewItemEntryFocused)}";
        try
        {
            // Focusing the new-item entry closes any open menu item, just as tapping the layout
            // does on Android.
            MessageBus.Instance.Publish(new CloseMenuItemEvent(true));
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }

    /// <summary>
    /// Called when [on new item entry unfocused].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="FocusEventArgs"/> instance containing the event data.</param>
    public void OnNewItemEntryUnfocused(object sender, EventArgs e)
    {
        string methodName = $"{this}.{nameof(OnNewItemEntryUnfocused)}";
        try
        {
            var entry = sender as Entry;
            if (entry != null && string.IsNullOrWhiteSpace(entry.Text))
                return;
            // Non-blank text becomes a new unchecked entry; the field is then cleared so a second
            // unfocus adds nothing.
            MessageBus.Instance.Publish(new ShoppingListEntryOperationEvent(new ShoppingListEntry(entry!.Text, false), ShoppingListEntryOperation.Add, true));
            entry.Text = "";
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }

    void OnShoppingListViewStackLayoutTapped(object sender, EventArgs e)
    {
        MessageBus.Instance.Publish(new CloseMenuItemEvent(true));
    }

    /// <summary>
    /// Called when [on new item entry completed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    public void OnNewItemEntryCompleted(object sender, EventArgs e)
    {
        string methodName = $"{this}.{nameof(OnNewItemEntryCompleted)}";
        try
        {
            if (sender is not Entry entry)
                return;

            // Only Android adds the item on Completed. Elsewhere Completed just refocuses, and the
            // item is added when the entry loses focus.
            if (DeviceInfo.Platform == DevicePlatform.Android && !string.IsNullOrWhiteSpace(entry.Text))
            {
                MessageBus.Instance.Publish(new ShoppingListEntryOperationEvent(new ShoppingListEntry(entry.Text, false), ShoppingListEntryOperation.Add, true));
                // Clearing the text means the Unfocused handler later sees blank text and returns,
                // so the same item is not published twice.
                entry.Text = "";
            }
            // Refocusing keeps the entry active so the next item can be typed straight away.
            entry.Focus();
        }
        catch (Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }
}
#endregion Public Methods
