/*
 * Keeps the app's shopping lists in memory, persists them through the storage service whenever the
 * list collection or any list's entries change, and handles message-bus events that create a list,
 * remove one or add a product to one. The collection is seeded to end with an item that has an
 * empty name and IsLastItem set; new lists are inserted before it, the existence check counts past
 * it and the list picker skips it. Names are kept unique because lists are found by exact name
 * with SingleOrDefault, which throws on duplicates. User input comes from MAUI dialogs on the main
 * page, with labels read from application resources.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Base;
using renbetro.Events;
using renbetro.Resources.Strings;
using renbetro.Services.ShoppingList.Models;
using renbetro.Services.Storage;
using Microsoft.Maui.Controls;
using Real.AppAnalytics;
using System.Collections.ObjectModel;

namespace renbetro.Services.ShoppingList
{
    /// <summary>
    /// The service responsible for handling shopping lists.
    /// </summary>
    public class ShoppingListService : IShoppingListService
    {
        #region private
        //Services
        private IStorageService _storageService;
        #endregion

        #region public
        //Properties

        public ObservableCollection<ShoppingListModel> ShoppingListCollection { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ShoppingListService"/> class.
        /// </summary>
        /// <param name="storageService">Storage service.</param>
        public ShoppingListService(IStorageService storageService)
        {
            _storageService = storageService;

            SubscribeEvents();
            // Seeds one default list plus the trailing empty-named item; these are added before
            // the save hook below is attached, so seeding triggers no save.
            ShoppingListCollection = new()
            {
                new ShoppingListModel("Meine Einkaufsliste", new ObservableCollection<ShoppingListEntry>(), new ObservableCollection<ShoppingListEntry>()),
                new ShoppingListModel("", new ObservableCollection<ShoppingListEntry>(), new ObservableCollection<ShoppingListEntry>(), true)
            };
            // Adding, removing, moving or replacing whole lists saves the full collection.
            ShoppingListCollection.CollectionChanged += SaveShoppingListCollection;
        }

        //Functions

        private ISubscription<ShoppingListCollectionLoadedEvent> ShoppingListCollectionLoadedSub;
        private ISubscription<AddProductToShoppingListEvent> AddProductToShoppingListEventSub;
        private ISubscription<RemoveShoppingListEvent> RemoveShoppingListSub;
        private ISubscription<CreateShoppingListEvent> CreateShoppingListSub;
        /// <summary>
        /// Stores the subscription handles in fields; for the add-product event every existing
        /// subscription of that type is cleared first, so only this handler receives it, while the
        /// other three events are subscribed without clearing.
        /// </summary>
        private void SubscribeEvents()
        {
            string tag = $"{this}.SubscribeEvents";
            try
            {
                ShoppingListCollectionLoadedSub = MessageBus.Instance.Subscribe<ShoppingListCollectionLoadedEvent>(OnShoppingListCollectionLoaded);
                RemoveShoppingListSub = MessageBus.Instance.Subscribe<RemoveShoppingListEvent>(OnRemoveShoppingList);
                CreateShoppingListSub = MessageBus.Instance.Subscribe<CreateShoppingListEvent>(OnCreateShoppingList);
                MessageBus.Instance.ClearSubscriptions(typeof(AddProductToShoppingListEvent));
                AddProductToShoppingListEventSub = MessageBus.Instance.Subscribe<AddProductToShoppingListEvent>(OnAddProductToShoppingList);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Loads the information.
        /// </summary>
        public void LoadShoppingListCollection()
        {
            string tag = $"{this}.LoadShoppingListCollection";
            try
            {
                // Storage is asked to load only while the collection holds at most the two seeded
                // items, and its return value is not used here; the loaded event is published
                // either way, carrying this collection.
                if (ShoppingListCollection.Count <= 2)
                    _storageService.GetShoppingListCollection();

                MessageBus.Instance.Publish<ShoppingListCollectionLoadedEvent>(new ShoppingListCollectionLoadedEvent(ShoppingListCollection, false));
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Saves the shopping list collection.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        public void SaveShoppingListCollection(object sender, EventArgs e)
        {
            string tag = $"{this}.SaveShoppingListCollection";
            try
            {
                // Sender and args are ignored and the whole collection is written, which lets the
                // same method handle list-level and entry-level changes.
                _storageService.SaveShoppingListCollection(ShoppingListCollection);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Removes a shopping list from the collection.
        /// </summary>
        /// <param name="shoppingList">Shopping list.</param>
        public void RemoveShoppingList(ShoppingListModel shoppingList)
        {
            string tag = $"{this}.RemoveShoppingList";
            try
            {
                // If the list is not in the collection, Remove returns false and raises no event,
                // but the explicit save below still writes the collection.
                ShoppingListCollection.Remove(shoppingList);
                SaveShoppingListCollection(this, new EventArgs());
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Runs for each published loaded event, including the one LoadShoppingListCollection
        /// sends, and makes every list's open and completed entries save the collection on change.
        /// </summary>
        private void OnShoppingListCollectionLoaded(ShoppingListCollectionLoadedEvent e)
        {
            string tag = $"{this}.OnShoppingListCollectionLoaded";
            try
            {
                if (e?.ShoppingListCollection is null)
                    return;

                foreach (ShoppingListModel list in e.ShoppingListCollection)
                {
                    list.Entries.CollectionChanged += SaveShoppingListCollection;
                    list.CompletedEntries.CollectionChanged += SaveShoppingListCollection;
                }
                // Removing before adding keeps repeated load events from stacking this handler on
                // the outer collection.
                e.ShoppingListCollection.CollectionChanged -= SaveShoppingListCollection;
                e.ShoppingListCollection.CollectionChanged += SaveShoppingListCollection;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
        /// <summary>
        /// Leaves the current page first, then removes the list and records analytics; as an async
        /// void handler, failures end in the catch rather than reaching the publisher.
        /// </summary>
        private async void OnRemoveShoppingList(RemoveShoppingListEvent obj)
        {
            string tag = $"{this}.OnRemoveShoppingList";
            try
            {
                await Shell.Current.Navigation.PopAsync();
                RemoveShoppingList(obj.ShoppingList);

                Analytics.Instance.OnCustomEvent(CustomEvents.ShoppinglistDeleteList);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
        /// <summary>
        /// Analytics is recorded whenever CreateShoppingList completes, including when the prompt
        /// was cancelled and it returned null.
        /// </summary>
        private async void OnCreateShoppingList(CreateShoppingListEvent obj)
        {
            string tag = $"{this}.OnAddShoppingList";
            try
            {
                await CreateShoppingList();

                Analytics.Instance.OnCustomEvent(CustomEvents.ShoppinglistAddList);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Picks a target list and appends the product title as a new open entry, which saves
        /// through the entries' change hooks. With no user lists the user is alerted and asked to
        /// name one, and cancelling ends here. With no requested name, exactly one user list and
        /// IsOnScanner set, that list is used without asking; with no requested name otherwise, an
        /// action sheet offers the user lists.
        /// </summary>
        private async void OnAddProductToShoppingList(AddProductToShoppingListEvent obj)
        {
            string tag = $"{this}.OnAddProductToShoppingList";
            try
            {
                ShoppingListModel currentShoppingList = null;

                if (!ShoppingListsExist())
                {
                    await Application.Current.MainPage.DisplayAlert(
                        (string)Application.Current.Resources["ViewsShoppingListOverviewPageNoShoppingListAlertTitle"],
                        (string)Application.Current.Resources["ViewsShoppingListOverviewPageNoShoppingListAlertMessage"],
                        (string)Application.Current.Resources["ViewsBaseDefaultOkButtonText"]);

                    currentShoppingList = await CreateShoppingList();
                    if (currentShoppingList is null) return;
                }
                string chosenShoppingListName = obj.CurrentShoppingListName;
                if (currentShoppingList is null)
                {
                    // SkipLast(1) drops the trailing empty-named item so it is never offered as a
                    // choice.
                    string[] shoppingListNames = ShoppingListCollection.Select(x => x.Name).SkipLast(1).ToArray();

                    // Example: lists [Home, trailing] give names [Home]; from the scanner with no
                    // requested name Home is used directly, elsewhere the sheet still asks.
                    if (string.IsNullOrEmpty(chosenShoppingListName) && shoppingListNames.Count() == 1 && obj.IsOnScanner)
                    {
                        chosenShoppingListName = shoppingListNames[0];
                        currentShoppingList = ShoppingListCollection.SingleOrDefault(x => x.Name.Equals(chosenShoppingListName));
                    }
                    else if (string.IsNullOrEmpty(chosenShoppingListName) && shoppingListNames.Any())
                    {
                        // The sheet returns the tapped name or the cancel label, and the
                        // comparisons below filter out the cancel label.
                        string chosenShoppingList = await Application.Current.MainPage.DisplayActionSheet(
                            (string)Application.Current.Resources["ViewsShoppingListOverviewPageChooseShoppingListPromptTitle"],
                            (string)Application.Current.Resources["ViewsShoppingListOverviewPageChooseShoppingListPromptAnswerCancel"],
                            null,
                            shoppingListNames);
                        chosenShoppingListName = chosenShoppingList;
                        currentShoppingList = ShoppingListCollection.SingleOrDefault(x => x.Name.Equals(chosenShoppingListName));
                    }
                }
                // Calling Equals on the cancel label copes with a null chosen name; this branch
                // handles a list already resolved by creation or selection.
                if (!((string)Application.Current.Resources["ViewsShoppingListOverviewPageChooseShoppingListPromptAnswerCancel"]).Equals(chosenShoppingListName) && currentShoppingList is not null)
                {
                    currentShoppingList.Entries.Add(new ShoppingListEntry(obj.Product.Titel));
                    Toast.MakeText(
                        (string)Application.Current.Resources["ViewsShoppingListOverviewPageToastProductAddedToListText"],
                        CommunityToolkit.Maui.Core.ToastDuration.Long);
                }
                else if (!((string)Application.Current.Resources["ViewsShoppingListOverviewPageChooseShoppingListPromptAnswerCancel"]).Equals(chosenShoppingListName) && currentShoppingList is null)
                {
                    // Reached when a name is known but no list is resolved yet, as with a
                    // non-empty CurrentShoppingListName in the event.
                    currentShoppingList = ShoppingListCollection.SingleOrDefault(x => x.Name.Equals(chosenShoppingListName));
                    currentShoppingList.Entries.Add(new ShoppingListEntry(obj.Product.Titel));
                    Toast.MakeText(
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageToastProductAddedToListText"],
                        CommunityToolkit.Maui.Core.ToastDuration.Long);
                }
                // Recorded whether or not a product was added.
                Analytics.Instance.OnCustomEvent(CustomEvents.ShoppinglistAddToList);
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        private bool ShoppingListsExist()
        {
            string tag = $"{this}.ShoppingListsExist";
            try
            {
                // More than one, because the trailing item counts toward Count; a null collection
                // gives false.
                return ShoppingListCollection?.Count > 1;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
                return false;
            }
        }
        /// <summary>
        /// Prompts for an unused name and inserts the new list; returns null on cancel, blank
        /// input, a null collection or any exception.
        /// </summary>
        private async Task<ShoppingListModel> CreateShoppingList()
        {
            string tag = $"{this}.CreateShoppingList";
            try
            {
                string shoppingListName = await EnterShoppingListName();
                if (string.IsNullOrEmpty(shoppingListName)) return null;
                if (ShoppingListCollection is null) return null;

                var newList = new ShoppingListModel(shoppingListName,
                    new ObservableCollection<ShoppingListEntry>(),
                    new ObservableCollection<ShoppingListEntry>());

                // Inserting at Count - 1 keeps the trailing item last: [Default, trailing] becomes
                // [Default, New, trailing]; the insert raises CollectionChanged, which saves the
                // collection.
                ShoppingListCollection.Insert(ShoppingListCollection.Count - 1, newList);

                return newList;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
                return null;
            }
        }
        /// <summary>
        /// Returns the entered name as typed when no list already uses it, and null for cancel,
        /// empty or whitespace input. A taken name shows an alert and calls this method again, so
        /// the user is asked until they give a free name or cancel.
        /// </summary>
        private async Task<string> EnterShoppingListName()
        {
            string tag = $"{this}.EnterShoppingListName";
            try
            {
                string shoppingListName = await Application.Current.MainPage.DisplayPromptAsync(
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageCreateListPromptTitle"],
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageCreateListPromptMessage"],
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageCreateListPromptButtonOk"],
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageCreateListPromptButtonCancel"],
                    null,
                    -1,
                    null,
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageCreateListPromptPlaceholder"]);

                if (string.IsNullOrWhiteSpace(shoppingListName)) return null;
                if (IsShoppingListNameAvailable(shoppingListName)) return shoppingListName;

                await Application.Current.MainPage.DisplayAlert(
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageNameAlreadyInUseAlertTitle"],
                    (string)Application.Current.Resources["ViewsShoppingListOverviewPageNameAlreadyInUseAlertMessage"],
                    (string)Application.Current.Resources["ViewsBaseDefaultOkButtonText"]);

                shoppingListName = await EnterShoppingListName();

                return shoppingListName;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
                return null;
            }
        }
        /// <summary>
        /// Ordinal, case-sensitive comparison against every list including the trailing item, so
        /// names differing only in case both count as available; a null collection or an exception
        /// reports the name as taken.
        /// </summary>
        private bool IsShoppingListNameAvailable(string name)
        {
            string tag = $"{this}.IsShoppingListNameAvailable";
            try
            {
                if (ShoppingListCollection is null) return false;
                foreach (ShoppingListModel shoppingList in ShoppingListCollection)
                {
                    if (shoppingList.Name.Equals(name)) return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
                return false;
            }
        }
    }
}
