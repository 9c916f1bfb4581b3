/*
 * Drives the shopping list overview and list pages, checking both what the list service holds in
 * memory and what lands in the stored "shoppingListCollection" preference. Overview resolves the
 * shell and shows the overview page. Create answers the name prompt by tapping the last card,
 * which is the add card, and Open taps a list's card and takes the page pushed on the shell's
 * navigation stack. Cards and entries are built from the collection views' templates and tapped
 * through their first tap gesture recognizer. Dialog answers are queued before the tap that
 * prompts and cleared after it, and each test removes any list it created.
 */
using System.Collections.ObjectModel;
using System.Net;
using EventBus.Maui;
using renbetro.Customer;
using renbetro.Customer.ShoppingList.ViewModels;
using renbetro.Customer.ShoppingList.Views;
using renbetro.Events;
using renbetro.Services.BarcodeSearch;
using renbetro.Services.BarcodeSearch.Models;
using renbetro.Services.ShoppingList;
using renbetro.Services.ShoppingList.Models;
using renbetro.Tests.Libraries;
using Xunit;

namespace renbetro.Tests.App;

[Collection("app")]
public class ShoppingListTests(AppFixture app)
{
    IShoppingListService Lists => app.Get<IShoppingListService>();

    static string R(string key) => (string)Application.Current.Resources[key];

    /// <summary>
    /// This is null while nothing has been stored under the key.
    /// </summary>
    static string Stored => Preferences.Get("shoppingListCollection", null);

    /// <summary>
    /// First throws when the view has no tap gesture recognizer.
    /// </summary>
    static void Tap(object view) => ((View)view).GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped();

    /// <summary>The overview page as the shell shows it; its cards are realized as its CollectionView does.</summary>
    ShoppingListOverviewPage Overview()
    {
        app.Get<CustomerAppShell>();
        var page = app.Get<ShoppingListOverviewPage>();
        page.SendAppearing();
        return page;
    }

    static void TapCard(ShoppingListOverviewPage page, ShoppingListModel list)
    {
        var cv = page.Descendants().OfType<CollectionView>().Single();
        var card = (ShoppingListCardView)cv.ItemTemplate.CreateContent();
        // Setting the parent gives the card the place in the tree that a realised item would have
        // under the collection view.
        card.Parent = cv;
        card.BindingContext = list;
        Tap(card.FindByName("ShoppingListCardViewFrame"));
    }

    ShoppingListModel Create(ShoppingListOverviewPage page, string name)
    {
        DialogAnswers.Enqueue(name);
        // The last card is the add card (IsLastItem), and tapping it opens the name prompt.
        TapCard(page, Lists.ShoppingListCollection.Last());
        DialogAnswers.Clear();
        page.SendDisappearing(); // the add card stays blocked until the overview appears again
        page.SendAppearing();
        // This returns null when the name was refused and no list was created.
        return Lists.ShoppingListCollection.SingleOrDefault(l => l.Name == name);
    }

    async Task<ShoppingListPage> Open(ShoppingListOverviewPage overview, ShoppingListModel list)
    {
        TapCard(overview, list);
        // The page that opening a card pushes is the last one on the shell's navigation stack.
        var page = Assert.IsType<ShoppingListPage>(Shell.Current.Navigation.NavigationStack.Last());
        await Lib.Until(() => page.BindingContext.ShoppingList == list);
        return page;
    }

    static ShoppingListViewItem Item(ShoppingListPage page, ShoppingListEntry entry)
    {
        var item = (ShoppingListViewItem)page.Descendants().OfType<CollectionView>().First().ItemTemplate.CreateContent();
        item.BindingContext = entry;
        return item;
    }

    [Fact]
    public async Task Overview_shows_the_lists_and_the_add_card_creates_a_list_from_the_prompt_and_opens_it()
    {
        var overview = Overview();
        var lists = overview.BindingContext.ShoppingListCollection;
        // The default list exists and is not flagged as the add card.
        Assert.Contains(lists, l => l.Name == "Meine Einkaufsliste" && !l.IsLastItem);
        Assert.True(lists.Last().IsLastItem);

        var list = Create(overview, "Wocheneinkauf");
        Assert.NotNull(list);
        // A new list is inserted just before the add card, so it is second to last.
        Assert.Same(list, lists[^2]);
        Assert.Contains("Wocheneinkauf", Stored);

        var page = await Open(overview, list);
        Assert.Contains(page.Descendants().OfType<Label>(), l => l.Text == "Wocheneinkauf");
        await Shell.Current.Navigation.PopAsync();
        Lists.RemoveShoppingList(list);
    }

    [Fact]
    public void Creating_a_list_refuses_an_empty_or_taken_name()
    {
        var overview = Overview();
        int count = Lists.ShoppingListCollection.Count;

        // An empty name creates no list.
        Create(overview, "");
        Assert.Equal(count, Lists.ShoppingListCollection.Count);
        DialogAnswers.Enqueue("Meine Einkaufsliste");
        // "true" answers the name-in-use alert that the taken name triggers.
        DialogAnswers.Enqueue(true);
        TapCard(overview, Lists.ShoppingListCollection.Last());
        Assert.Contains(DialogAnswers.Shown, s => s.StartsWith(R("ViewsShoppingListOverviewPageNameAlreadyInUseAlertTitle")));
        DialogAnswers.Clear();

        Assert.Equal(count, Lists.ShoppingListCollection.Count);
        Assert.Single(Lists.ShoppingListCollection, l => l.Name == "Meine Einkaufsliste");
    }

    [Fact]
    public async Task Entries_are_added_edited_ticked_unticked_and_removed_and_saved_each_time()
    {
        var overview = Overview();
        var list = Create(overview, "Drogerie");
        var page = await Open(overview, list);
        var vm = page.BindingContext;

        var newItem = (Entry)page.Descendants().OfType<ShoppingListView>().Single().FindByName("NewItemEntry");
        newItem.Focus();
        newItem.Text = "Zahnpasta";
        // Completing the entry adds its text to the list and empties the field for the next item.
        newItem.SendCompleted();
        Assert.Equal("", newItem.Text);
        var entry = Assert.Single(list.Entries);
        Assert.Contains("Zahnpasta", Stored);

        var item = Item(page, entry);
        var edit = (Entry)item.FindByName("EditEntry");
        edit.Focus();
        edit.Text = "Zahnseide";
        // The edit is written to the entry only when the field loses focus.
        edit.Unfocus();
        Assert.Equal("Zahnseide", entry.Text);
        Assert.Contains("Zahnseide", Stored);

        var frames = item.Descendants().OfType<Frame>().ToList();
        // The first frame toggles completion: one tap moves the entry to CompletedEntries, and a
        // second tap moves it back.
        Tap(frames[0]);
        Assert.Empty(list.Entries);
        Assert.True(Assert.Single(list.CompletedEntries).IsCompleted);
        Assert.True(vm.IsAnyProductCompleted);
        Assert.Contains("\"IsCompleted\":true", Stored);

        Tap(frames[0]);
        Assert.Same(entry, Assert.Single(list.Entries));
        Assert.Empty(list.CompletedEntries);
        Assert.False(vm.IsAnyProductCompleted);

        Tap(frames[0]);
        // The last frame removes the entry, here from the completed entries, and the removal is
        // saved too.
        Tap(frames[^1]);
        Assert.Empty(list.Entries);
        Assert.Empty(list.CompletedEntries);
        Assert.DoesNotContain("Zahnseide", Stored);

        // the Disappearing handler named in the XAML lets the view model go: entries typed afterwards don't reach the list
        await Shell.Current.Navigation.PopAsync();
        MessageBus.Instance.Publish(new ShoppingListEntryOperationEvent(new ShoppingListEntry("Seife"), ShoppingListEntryOperation.Add, false));
        Assert.Empty(list.Entries);
        Lists.RemoveShoppingList(list);
    }

    [Fact]
    public async Task A_list_is_renamed_and_after_confirmation_deleted_from_its_menu()
    {
        var overview = Overview();
        var list = Create(overview, "Grillen");
        var page = await Open(overview, list);
        var menu = page.FindByName("MenuImage");

        DialogAnswers.Enqueue(R("ViewsShoppingListPageChooseOptionPromptUpdate"));
        // The first answer picks the rename option, and the second gives the new name.
        DialogAnswers.Enqueue("Grillabend");
        Tap(menu);
        Assert.Equal("Grillabend", list.Name);
        Assert.Contains("Grillabend", Stored);

        DialogAnswers.Enqueue(R("ViewsShoppingListPageChooseOptionPromptUpdate"));
        DialogAnswers.Enqueue("Meine Einkaufsliste");
        // Renaming to a taken name shows the alert and keeps the old name.
        Tap(menu);
        Assert.Contains(DialogAnswers.Shown, s => s.StartsWith(R("ViewsShoppingListPageNameAlreadyInUseAlertTitle")));
        Assert.Equal("Grillabend", list.Name);

        DialogAnswers.Enqueue(R("ViewsShoppingListPageChooseOptionPromptDelete"));
        // A declined confirmation keeps the list.
        DialogAnswers.Enqueue(false);
        Tap(menu);
        Assert.Contains(list, Lists.ShoppingListCollection);

        DialogAnswers.Enqueue(R("ViewsShoppingListPageChooseOptionPromptDelete"));
        DialogAnswers.Enqueue(true);
        Tap(menu);
        DialogAnswers.Clear();
        Assert.DoesNotContain(list, Lists.ShoppingListCollection);
        Assert.DoesNotContain("Grillabend", Stored);
        // Deleting the list also pops its page off the navigation stack.
        Assert.DoesNotContain(page, Shell.Current.Navigation.NavigationStack);
    }

    [Fact]
    public void Lists_and_entries_are_back_after_a_restart_and_changes_are_saved_again()
    {
        var overview = Overview();
        var list = Create(overview, "Vorrat");
        list.Entries.Add(new ShoppingListEntry("Reis"));
        list.CompletedEntries.Add(new ShoppingListEntry("Salz", true));
        // Adding to the entry collections directly is already expected to reach preferences.json,
        // without any other save call.
        Assert.Contains("Salz", File.ReadAllText(Path.Combine(FileSystem.AppDataDirectory, "preferences.json")));

        // a new start: the service holds its first two cards until the app loads what was stored (App.OnStart)
        Lists.ShoppingListCollection = new ObservableCollection<ShoppingListModel>
        {
            new("Meine Einkaufsliste", new(), new()),
            new("", new(), new(), true)
        };
        // Loading replaces the two start-up cards with what was stored.
        Lists.LoadShoppingListCollection();

        var loaded = Lists.ShoppingListCollection.Single(l => l.Name == "Vorrat");
        // The loaded lists are new instances built from storage, not the objects saved earlier.
        Assert.NotSame(list, loaded);
        Assert.Equal("Reis", Assert.Single(loaded.Entries).Text);
        Assert.True(Assert.Single(loaded.CompletedEntries).IsCompleted);
        Assert.True(Lists.ShoppingListCollection.Last().IsLastItem);
        // The overview's binding context must share the service's collection instance, or it would
        // not see the loaded lists.
        Assert.Same(Lists.ShoppingListCollection, overview.BindingContext.ShoppingListCollection);

        loaded.Entries.Add(new ShoppingListEntry("Nudeln"));
        Assert.NotNull(Create(Overview(), "Backwaren"));
        Assert.Contains("Nudeln", Stored);
        Assert.Contains("Backwaren", Stored);
        // ToList copies the matches first, because removing lists while enumerating the live
        // collection would fail.
        foreach (var l in Lists.ShoppingListCollection.Where(l => l.Name is "Vorrat" or "Backwaren").ToList()) Lists.RemoveShoppingList(l);
    }

    [Fact]
    public async Task A_barcode_the_AaaS_host_knows_comes_back_as_its_product()
    {
        // Continuations run asynchronously so the awaiting code does not resume inside the bus
        // callback.
        var result = new TaskCompletionSource<BarcodeSearchResultReceivedEvent>(TaskCreationOptions.RunContinuationsAsynchronously);
        var sub = MessageBus.Instance.Subscribe<BarcodeSearchResultReceivedEvent>(e => result.TrySetResult(e));
        try
        {
            // The search is not awaited; its result arrives only as a
            // BarcodeSearchResultReceivedEvent.
            app.Get<BarcodeSearchService>().SearchBarcodeProduct("4001234500011");
            var e = await result.Task.WaitAsync(TimeSpan.FromSeconds(20));
            Assert.Equal(HttpStatusCode.OK, e.Result.Code);
            // The response must be an AaaSResultJSON holding exactly one product.
            var product = Assert.Single(Assert.IsType<AaaSResultJSON>(e.Result.Response).Products);
            Assert.Equal("Bio-Äpfel", product.Titel);
            Assert.Equal("1,99", product.Preis);
        }
        finally
        {
            MessageBus.Instance.UnSubscribe(sub);
        }
    }
}
