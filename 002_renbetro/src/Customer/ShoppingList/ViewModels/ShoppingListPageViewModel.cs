/*
 * Drives the page for a single shopping list. Its header menu offers rename or delete, and entry
 * operations arriving on the message bus move entries between the list's open and completed
 * collections. ShoppingList has a public setter and is not assigned inside this class. Rename
 * checks names against the service's collection and saves through the service, while delete is
 * only published as a RemoveShoppingListEvent. The constructor clears all bus handlers for entry
 * operations before subscribing, so only the most recently built instance handles them.
 * UnsubscribeEvents removes that handler.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using renbetro.Base;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Resources.Strings;
using AppResources = renbetro.Resources.Languages.Translations;
using renbetro.Services.ShoppingList;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using System.Windows.Input;
using Real.AppAnalytics;
using renbetro.Services.ShoppingList.Models;

namespace renbetro.Customer.ShoppingList.ViewModels;

/// <summary>
/// MVVM ViewModel for ShoppingListPage.
/// </summary>
public partial class ShoppingListPageViewModel : ViewModelBase
{
    #region private members
    IShoppingListService _shoppingListService;
    #endregion

    #region Observable Properties
    [ObservableProperty] private bool isAnyProductCompleted;
    #endregion

    #region Properties
    /// <summary>
    /// Kept so that UnsubscribeEvents can remove exactly this handler.
    /// </summary>
    private ISubscription<ShoppingListEntryOperationEvent> ShoppingListEntryOperationSub { get; set; }

    private ShoppingListModel _shoppingList;
    public ShoppingListModel ShoppingList
    {
        get => _shoppingList;
        set
        {
            // Both height properties are computed from this list and have no setters, so replacing
            // the list must notify them explicitly.
            SetProperty(ref _shoppingList, value);
            OnPropertyChanged(nameof(ShoppingListEntriesCollectionHeight));
            OnPropertyChanged(nameof(ShoppingListCompletedEntriesCollectionHeight));
        }
    }

    public double ShoppingListEntriesCollectionHeight
    {
        // Uses 60 per open entry, or 240 when there is no list, no entry collection or no entries.
        // For example, 3 entries give 180, so short lists are smaller than the empty-state height.
        get { return this.ShoppingList != null && this.ShoppingList.Entries != null && this.ShoppingList.Entries.Any() ? this.ShoppingList.Entries.Count * 60 : 240; }
    }

    public double ShoppingListCompletedEntriesCollectionHeight
    {
        // Follows the same rule for completed entries: 5 completed give 300, and none give 240.
        get => this.ShoppingList != null && this.ShoppingList.CompletedEntries != null && this.ShoppingList.CompletedEntries.Any() ? this.ShoppingList.CompletedEntries.Count * 60 : 240;
    }
    #endregion

    #region constructors & destructors
    public ShoppingListPageViewModel(IShoppingListService shoppingListService)
    {
        _shoppingListService = shoppingListService;
        // Stays false until the first entry operation recomputes it.
        IsAnyProductCompleted = false;
        SubscribeEvents();
    }
    #endregion

    #region public & privat members

    private void SubscribeEvents()
    {
        // Removes every existing handler for this event type, including those of earlier
        // instances, so that one operation is not applied by several view models.
        MessageBus.Instance.ClearSubscriptions(typeof(ShoppingListEntryOperationEvent));
        ShoppingListEntryOperationSub = MessageBus.Instance.Subscribe<ShoppingListEntryOperationEvent>(OnShoppingListEntryOperationReceived);
    }

    public void UnsubscribeEvents()
    {
        MessageBus.Instance.UnSubscribe(ShoppingListEntryOperationSub);
    }

    private async void RenameListCommandAction()
    {
        string tag = this?.ToString() + ".RenameListCommandAction";
        try
        {
            // The prompt shows the current name as placeholder and initial text, and -1 sets no
            // length limit. Cancelling yields null.
            string listName = await Application.Current.MainPage.DisplayPromptAsync((string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageUpdateListPromptTitle)],
            (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageUpdateListPromptMessage)],
            (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageUpdateListPromptButtonOk)],
            (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageUpdateListPromptButtonCancel)],
            this.ShoppingList.Name, -1, null, this.ShoppingList.Name);

            // Null from cancel passes the availability check but fails IsNullOrEmpty, and it
            // matches no branch, so nothing happens. Keeping the unchanged name counts as taken,
            // because the current list is in the service's collection.
            if (IsShoppingListNameAvailable(listName) && !string.IsNullOrEmpty(listName))
            {
                // The service's list is found by the old name, so this lookup must run before
                // this.ShoppingList.Name is changed.
                _shoppingListService.ShoppingListCollection.Where(x => x.Name.Equals(this.ShoppingList.Name)).FirstOrDefault().Name = listName;
                this.ShoppingList.Name = listName;
                _shoppingListService.SaveShoppingListCollection(this, new System.EventArgs());
            }
            else if (!IsShoppingListNameAvailable(listName) && !string.IsNullOrEmpty(listName))
            {
                await Application.Current.MainPage.DisplayAlert((string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageNameAlreadyInUseAlertTitle)],
                (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageNameAlreadyInUseAlertMessage)],
                (string)Application.Current.Resources[nameof(AppResources.ViewsBaseDefaultOkButtonText)]);
                // Reopens the prompt without awaiting it, repeating until a free name is entered
                // or the prompt is cancelled.
                RenameListCommandAction();
            }
            else if (listName == "")
            {
                // An empty entry shows the same alert as a taken name and prompts again.
                await Application.Current.MainPage.DisplayAlert((string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageNameAlreadyInUseAlertTitle)],
                (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageNameAlreadyInUseAlertMessage)],
                (string)Application.Current.Resources[nameof(AppResources.ViewsBaseDefaultOkButtonText)]);
                RenameListCommandAction();
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    private async void RemoveListCommandAction()
    {
        string tag = this?.ToString() + ".RemoveListCommandAction";
        try
        {
            bool answer = await Application.Current.MainPage.DisplayAlert((string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageDeleteListPromptTitle)],
             (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageDeleteListPromptMessage)],
             (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageDeleteListPromptAnswerYes)],
             (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageDeleteListPromptAnswerNo)]);

            // Only a confirmed answer publishes the event and records analytics. The actual
            // removal is left to the event's subscribers.
            if (answer)
            {
                MessageBus.Instance.Publish<RemoveShoppingListEvent>(new RemoveShoppingListEvent(this.ShoppingList, true));

                Analytics.Instance.OnCustomEvent(CustomEvents.ShoppinglistDeleteList);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// A new Command instance is created each time this property is read.
    /// </summary>
    public ICommand OnMenuIconTappedCommand => new Command(OnMenuIconTappedAction);

    [ObservableProperty] private List<string> listOptions;

    public async void OnMenuIconTappedAction()
    {
        string tag = this?.ToString() + ".OnMenuIconTappedCommand";
        try
        {
            // The options are rebuilt from resources on every tap. The returned label is compared
            // against the same resource strings to choose an action, so cancel matches neither
            // branch.
            ListOptions = new List<string>();
            ListOptions.Add((string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageChooseOptionPromptUpdate)]);
            ListOptions.Add((string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageChooseOptionPromptDelete)]);

            string action = await Application.Current.MainPage.DisplayActionSheet(
                (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageChooseOptionPromptTitle)],
                (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageChooseOptionPromptAnswerCancel)],
                null,
                ListOptions.ToArray());

            if (action == (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageChooseOptionPromptUpdate)])
            {
                RenameListCommandAction();
            }
            else if (action == (string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageChooseOptionPromptDelete)])
            {
                RemoveListCommandAction();
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Returns false when the service collection is null, on an exact case-sensitive match, or on
    /// any exception. For example, "Milk" is available if only "milk" exists.
    /// </summary>
    private bool IsShoppingListNameAvailable(string name)
    {
        string tag = this?.ToString() + ".IsShoppingListNameAvailable";
        try
        {
            if (_shoppingListService.ShoppingListCollection == null)
            {
                return false;
            }

            foreach (ShoppingListModel shoppingList in _shoppingListService.ShoppingListCollection)
            {
                if (shoppingList.Name.Equals(name))
                {
                    return false;
                }
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
            return false;
        }

        return true;
    }

    //Called within an EventBus subscription
    private void OnShoppingListEntryOperationReceived(ShoppingListEntryOperationEvent e)
    {
        string tag = this?.ToString() + ".OnShoppingListEntryOperationReceived";
        try
        {
            // Operations without an entry are ignored.
            if (e == null || e.Entry == null)
                return;

            // Collection and property changes are queued to the main thread because bound views
            // observe them. Exceptions thrown inside the queued action fall outside this try
            // block.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                switch (e.Operation)
                {
                    case ShoppingListEntryOperation.Add:
                        this.ShoppingList.Entries.Add(e.Entry);
                        Analytics.Instance.OnCustomEvent(CustomEvents.ShoppinglistAddToList);
                        break;
                    case ShoppingListEntryOperation.Edit:
                        // Edit only acts when the text has become blank. It removes the entry from
                        // the collection matching its IsCompleted flag, and other edits fall
                        // through to the save below.
                        if (string.IsNullOrWhiteSpace(e.Entry.Text))
                        {
                            if (e.Entry.IsCompleted)
                                this.ShoppingList.CompletedEntries.Remove(e.Entry);

                            else
                                this.ShoppingList.Entries.Remove(e.Entry);
                        }
                        break;
                    case ShoppingListEntryOperation.Move:
                        // Move toggles IsCompleted and transfers the entry, appending it to the
                        // end of the other collection.
                        if (!e.Entry.IsCompleted)
                        {
                            e.Entry.IsCompleted = true;
                            this.ShoppingList.Entries.Remove(e.Entry);
                            this.ShoppingList.CompletedEntries.Add(e.Entry);
                        }
                        else
                        {
                            e.Entry.IsCompleted = false;
                            this.ShoppingList.CompletedEntries.Remove(e.Entry);
                            this.ShoppingList.Entries.Add(e.Entry);
                        }
                        break;
                    case ShoppingListEntryOperation.Remove:
                        // Completed entries are tried first. Remove returns false when the entry
                        // is absent, and only then is the open list tried.
                        if (!this.ShoppingList.CompletedEntries.Remove(e.Entry)) this.ShoppingList.Entries.Remove(e.Entry);
                        Toast.MakeText((string)Application.Current.Resources[nameof(AppResources.ViewsShoppingListPageToastProductRemovedFromListText)], ToastDuration.Long);
                        Analytics.Instance.OnCustomEvent(CustomEvents.ShoppinglistRemoveFromList);
                        break;
                }

                // This is recomputed after every operation, whatever kind it was.
                this.IsAnyProductCompleted = this.ShoppingList.CompletedEntries.Count > 0;

                // Only Edit saves here, using the list model's own save handler.
                if (e.Operation == ShoppingListEntryOperation.Edit)
                {
                    this.ShoppingList.SaveShoppingListEntry(this, new System.EventArgs());
                }

                // Changing the collections does not replace the ShoppingList reference, so these
                // notifications are raised manually.
                OnPropertyChanged(nameof(ShoppingList));
                OnPropertyChanged(nameof(ShoppingListEntriesCollectionHeight));
                OnPropertyChanged(nameof(ShoppingListCompletedEntriesCollectionHeight));
            });
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
    #endregion
}
