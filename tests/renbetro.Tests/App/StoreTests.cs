/*
 * End-to-end tests drive the running app from the shared fixture through first-run consent, the
 * store choice, the shell and the store details. They check storage, preferences, message bus
 * events, shown dialogs and logged device requests. All tests share one app, so the ones that swap
 * the main page or change the store put things back. WithMainPage restores the previous main page
 * and clears queued dialog answers and modal pages. Several tests end by choosing store 4021
 * again. Choose takes a store from the search service's full list and waits until its store
 * information has been replaced before returning.
 */
using System.Globalization;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.Input;
using EventBus.Maui;
using Microsoft.Maui.Storage;
using renbetro.Customer;
using renbetro.Customer.Account.Views;
using renbetro.Customer.Shared.ViewModels;
using renbetro.Customer.StoreDetail.ViewModels;
using renbetro.Customer.StoreDetail.Views;
using renbetro.Events;
using renbetro.Features.OnBoarding.ViewModels;
using renbetro.Features.OnBoarding.Views;
using renbetro.Services.Configuration;
using renbetro.Services.FeedApi;
using renbetro.Services.Language;
using renbetro.Services.Notification;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Services.StoreInfo.Models;
using renbetro.Tests.Libraries;
using Xunit;

namespace renbetro.Tests.App;

/// <summary>
/// The "app" collection makes xUnit run this class serially with the other classes of that
/// collection, which the tests need because they change global state such as MainPage,
/// Shell.Current and MessageBus.Instance.
/// </summary>
[Collection("app")]
public class StoreTests(AppFixture app)
{
    /// <summary>
    /// Resolved from the fixture on every access rather than cached.
    /// </summary>
    IStorageService Storage => app.Get<IStorageService>();

    /// <summary>
    /// Looks up a text of the current language in the app resources, so assertions follow a
    /// language switch; the cast throws if the key holds no string.
    /// </summary>
    static string Text(string key) => (string)Application.Current.Resources[key];

    /// <summary>
    /// The modal stack of this navigation is where the tests find the pages the app opened.
    /// </summary>
    static INavigation Nav => Shell.Current.Navigation;

    /// <summary>Shows <paramref name="page"/> as the app's main page, as App does before the closing-down date; puts the closing-down page back.</summary>
    async Task WithMainPage(Page page, Func<Task> run)
    {
        // Saved before the swap so that the finally block can restore it even when run throws.
        var closingDown = app.App.MainPage;
        app.App.MainPage = page;
        try { await run(); }
        finally
        {
            app.App.MainPage = closingDown;
            // Drops answers that a failed test left unused, so they cannot answer the next test's
            // dialogs.
            DialogAnswers.Clear();
            while (Nav.ModalStack.Count > 0) await Nav.PopModalAsync();
        }
    }

    /// <summary>Waits for the store choice's list and taps the card of store <paramref name="bkz"/>.</summary>
    static async Task TapStore(OnBoardingPage page, string bkz, bool nearest = false)
    {
        var vm = page.BindingContext;
        // With nearest set, the wait also holds until that store has the smallest Distance in the
        // list, not just until it appears.
        await Lib.Until(() => vm.Stores.Any(s => s.Bkz == bkz) && (!nearest || Nearest(vm) == bkz));
        // Builds a fresh card from the CollectionView's ItemTemplate instead of finding a realized
        // cell. Single() requires exactly one CollectionView on the page and one tap recognizer on
        // the card.
        var card = (StoreCardView)page.Descendants().OfType<CollectionView>().Single().ItemTemplate.CreateContent();
        card.BindingContext = vm.Stores.Single(s => s.Bkz == bkz);
        card.Content.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(card.Content);
    }

    /// <summary>
    /// Returns null on an empty list; among equal distances MinBy takes the first.
    /// </summary>
    static string Nearest(OnBoardingPageViewModel vm) => vm.Stores.Count == 0 ? null : vm.Stores.MinBy(s => s.Distance).Bkz;

    /// <summary>MyStore chosen as the store choice does (the search server's stores, SaveMyStore), with its store information loaded.</summary>
    async Task<Store> Choose(string bkz)
    {
        // The current info is captured so the later wait can detect that a new one replaced it.
        var info = Storage.MyStoreInfo;
        // RunContinuationsAsynchronously keeps the awaiting test from continuing inline inside the
        // bus handler.
        var received = new TaskCompletionSource<StoresReceivedEvent>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Subscribing before GetAllStores ensures the event cannot be published before anyone
        // listens.
        var sub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(e => received.TrySetResult(e));
        app.Get<IStoreSearchService>().GetAllStores();
        // Throws TimeoutException after 20 seconds without stores, and Single throws if the store
        // is missing or listed twice.
        var store = (await received.Task.WaitAsync(TimeSpan.FromSeconds(20))).Stores.Single(s => s.Bkz == bkz);
        MessageBus.Instance.UnSubscribe(sub);
        Storage.SaveMyStore(store);
        // Compares references, so the wait ends once the store information object has been
        // replaced after SaveMyStore.
        await Lib.Until(() => Storage.MyStoreInfo != info);
        return store;
    }

    [Fact]
    public async Task First_run_consent_opens_privacy_and_settings_stores_the_consents_and_moves_on_to_the_store_choice()
    {
        var vm = app.Get<PermissionsPageViewModel>();
        var nav = new NavigationPage(new PermissionsPage(vm, true));
        await WithMainPage(nav, async () =>
        {
            // Opening the privacy policy pushes a WebViewPage onto this NavigationPage.
            vm.OpenPrivacyPolicyCommand.Execute(null);
            var web = Assert.IsType<WebViewPage>(nav.CurrentPage);
            Assert.Equal(app.Get<IConfigurationService>().Configuration.Legal.Privacy, web.BindingContext.Url);
            await nav.Navigation.PopAsync();
            vm.OpenServiceSettingsCommand.Execute(null);
            Assert.IsType<SettingsPage>(nav.CurrentPage);
            await nav.Navigation.PopAsync();

            // Both consents are cleared first so that the assertion below proves the command set
            // them.
            Storage.SetOneSignalConsent(false);
            Storage.SetRadarConsent(false);
            // Recording the prompt count lets the test check that accepting caused exactly one
            // more permission prompt.
            var prompts = app.Get<IOneSignalService>().Instance.PermissionPrompts;
            DialogAnswers.Enqueue(0); // location: always
            await vm.AcceptAllConsentsCommand.ExecuteAsync(null);

            Assert.True(Storage.GetOneSignalConsent() && Storage.GetRadarConsent());
            Assert.Equal(prompts + 1, app.Get<IOneSignalService>().Instance.PermissionPrompts);
            // DialogAnswers.Shown records the dialogs the app showed; StartsWith matches the
            // location sheet by its title text.
            Assert.Contains(DialogAnswers.Shown, d => d.StartsWith(Text("ViewsPermissionsPageActionSheetLocationAlwaysTitle")));
            // After accepting, the page moves on to the store choice.
            Assert.IsType<OnBoardingPage>(nav.CurrentPage);
        });
    }

    [Fact]
    public async Task First_store_choice_by_position_saves_my_store_completes_onboarding_and_loads_the_store()
    {
        Geolocation.SetDevicePosition(new Location(51.19, 6.44)); // Mönchengladbach
        var choice = new OnBoardingPage(app.Get<OnBoardingPageViewModel>(), true);
        var changed = new List<string>();
        var sub = MessageBus.Instance.Subscribe<MyStoreChangedEvent>(e => changed.Add(e.Store.Bkz));
        await WithMainPage(new NavigationPage(choice), async () =>
        {
            await TapStore(choice, "4106", nearest: true);
            // Stores sorted by ascending distance from the set position must come in this order.
            Assert.Equal(["4106", "4021", "4705", "1011"], choice.BindingContext.Stores.OrderBy(s => s.Distance).Select(s => s.Bkz));

            await Lib.Until(() => app.App.MainPage is CustomerAppShell); // after the feed of the store has come
            Assert.Equal("4106", Storage.MyStore.Bkz);
            // The "currentStore" preference holds the store as JSON text containing its bkz.
            Assert.Contains("\"bkz\":\"4106\"", Preferences.Get("currentStore", null));
            Assert.True(app.Get<renbetro.Services.Manager.IServiceManager>().IsOnBoardingComplete());
            Assert.Contains("4106", changed);
            Assert.NotNull(app.Get<IFeedApiService>().FeedItemsList);
            // Store information arrives after the shell is shown, so it is awaited separately.
            await Lib.Until(() => Storage.MyStoreInfo?.Petrolstation?.Id == "ts-4106");
        });
        MessageBus.Instance.UnSubscribe(sub);
    }

    [Fact]
    public async Task Changing_the_store_from_the_shell_by_town_or_postcode_with_an_empty_search_in_between()
    {
        var shell = app.Get<CustomerAppShell>();
        await WithMainPage(shell, async () =>
        {
            // Making 4021 current first lets the later change to 4106 be observed.
            await Choose("4021");
            Geolocation.SetDevicePosition(new Location(52.52, 13.40)); // Berlin
            // Queues a yes answer for a confirmation dialog expected when the shell opens the
            // store choice.
            DialogAnswers.Enqueue(true);
            shell.OnBoardingClicked(null, EventArgs.Empty);
            // The store choice opens as a modal page on top of the shell.
            var choice = Assert.IsType<OnBoardingPage>(Nav.ModalStack.Last());
            var vm = choice.BindingContext;
            await Lib.Until(() => Nearest(vm) == "1011");

            // A town search must replace the position results, making a Duisburg store the
            // nearest.
            vm.SearchButtonPressedCommand.Execute("duisburg");
            await Lib.Until(() => Nearest(vm) == "4705");

            vm.SearchButtonPressedCommand.Execute("Atlantis"); // a town the geocoder doesn't know
            // Checked without waiting: a search for an unknown place empties the list at once.
            Assert.Empty(vm.Stores);
            var empty = (Label)choice.Descendants().OfType<CollectionView>().Single().EmptyView;
            Assert.Equal("Keine Märkte gefunden", empty.Text);

            // A postcode search leads to the Mönchengladbach store.
            vm.SearchButtonPressedCommand.Execute("41061");
            await TapStore(choice, "4106", nearest: true);
            Assert.Equal("4106", Storage.MyStore.Bkz);
            // Choosing a store closes the modal store choice.
            Assert.Empty(Nav.ModalStack); // back on the dashboard
        });
        // Puts store 4021 back for the other tests.
        await Choose("4021");
    }

    [Fact]
    public async Task Store_details_show_the_store_its_hours_fuel_and_services_and_navigate_call_and_copy()
    {
        var store = await Choose("4021");
        try
        {
            var shellVm = (CustomerAppShellViewModel)app.Get<CustomerAppShell>().BindingContext;
            await shellVm.ShowStoreCommand.ExecuteAsync(null);
            var page = Assert.IsType<StoreDetailPage>(Nav.ModalStack.Last());
            var vm = page.BindingContext;
            var texts = page.Descendants().OfType<Label>().Select(l => l.Text).ToList();
            // Sunday has no regular hours; every other day the store is open until 22:00.
            var today = DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? "Heute geschlossen" : "Heute bis 22:00 Uhr geöffnet";
            // Superset only requires these texts to be among all label texts on the page.
            Assert.Superset(new HashSet<string> { "renbetro Düsseldorf", "Friedrichstraße 129", "40213 Düsseldorf", today }, texts.ToHashSet());

            vm.OpeningHoursCommand.Execute(null);
            Assert.True(vm.ShowOverlay && vm.ShowOpeningHoursFrame);
            // Six labels carry the regular hours, one each from Monday to Saturday.
            Assert.Equal(6, page.Descendants().OfType<Label>().Count(l => l.Text == "07:00 - 22:00")); // Monday to Saturday
            vm.CloseOverlayCommand.Execute(null);

            // a special period from yesterday to tomorrow: its hours hold today and on its days of this week
            var epoch = new DateTime(1970, 1, 1);
            // Start and end are Unix seconds as strings, from midnight yesterday to 20:00
            // tomorrow. Both differences are whole seconds, so the interpolated double carries no
            // decimal separator in any culture.
            var special = new SpecialOpeningHour { Starttime = $"{(DateTime.Today.AddDays(-1) - epoch).TotalSeconds}", Endtime = $"{(DateTime.Today.AddDays(1).AddHours(20) - epoch).TotalSeconds}" };
            // Every property whose name contains "day" is set through reflection: names ending in
            // "Start" get 10:00 and all others get 14:00.
            foreach (var p in typeof(SpecialOpeningHour).GetProperties().Where(p => p.Name.Contains("day")))
                p.SetValue(special, p.Name.EndsWith("Start") ? "10:00" : "14:00");
            store.SpecialOpeningHours = [special];
            // Recomputes today's text, which must now come from the special period instead of the
            // regular hours.
            store.SetCurrentDayOpeningHours();
            Assert.Equal("Heute bis 14:00 Uhr geöffnet", store.CurrentDayOpeningHours);
            await shellVm.ShowStoreCommand.ExecuteAsync(null);
            var week = ISOWeek.GetWeekOfYear(DateTime.Today);
            // Counts how many of yesterday, today and tomorrow fall in this ISO week. On a Monday,
            // yesterday belongs to the previous week, so 2 labels are expected; on a Wednesday all
            // 3 are expected.
            Assert.Equal(new[] { -1, 0, 1 }.Count(d => ISOWeek.GetWeekOfYear(DateTime.Today.AddDays(d)) == week),
                Nav.ModalStack.Last().Descendants().OfType<Label>().Count(l => l.Text == "10:00 - 14:00"));
            // Closes the second details page; the first stays open for the following steps.
            await Nav.PopModalAsync();

            vm.GasPricesCommand.Execute(null);
            Assert.True(vm.IsPetrolstationAvailable && vm.ShowGasPricesFrame);
            var fuel = page.Descendants().OfType<CollectionView>().Single().ItemsSource.Cast<Fuel2>().ToList();
            // Prices are shown with a comma and two decimals, plus a separate last digit.
            Assert.Contains(fuel, f => f.Name == "diesel" && f.ValueWithTwoDigitsAfterComma == "1,65" && f.ValueLastDigit == "9");
            Assert.Equal(6, fuel.Count);
            vm.CloseOverlayCommand.Execute(null);

            // Services and partners load asynchronously, so the test waits for both flags.
            await Lib.Until(() => vm.OtherServicesAvailable && vm.OtherPartnersAvailable);
            vm.OtherServicesCommand.Execute(null);
            var services = Assert.IsType<ServicesPage>(Nav.ModalStack.Last());
            Assert.Equal(["Paketshop", "Lieferservice", "Kostenloses WLAN"], services.Descendants().OfType<CollectionView>().Single().ItemsSource.Cast<string>());
            await Nav.PopModalAsync();

            // coordinates from the server are invariant, whatever the device's culture
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            await vm.NavigateToStoreCommand.ExecuteAsync(null);
            // Even under en-US, the map request carries the coordinates with dots and the store
            // name.
            Assert.Equal("Map 51.2231,6.7801 renbetro Düsseldorf", DeviceRequests.Log.Last());

            // the answers are compared with the texts of the current language
            app.Get<ILanguageService>().SwitchLanguage("en");
            // The phone label is formatted for display, while dialing and copying use the number
            // without spaces.
            Assert.Equal("+49 211 9876540", store.PhoneLabel);
            // Action sheet answer 0 dials the number; answer 1 copies it to the clipboard.
            DialogAnswers.Enqueue(0);
            await vm.CallStoreCommand.ExecuteAsync(null);
            Assert.Equal("Dial +492119876540", DeviceRequests.Log.Last());
            DialogAnswers.Enqueue(1);
            await vm.CallStoreCommand.ExecuteAsync(null);
            Assert.Equal("Clipboard +492119876540", DeviceRequests.Log.Last());
            var count = DeviceRequests.Log.Count;
            // With no answer queued, the sheet is cancelled and no device request may be logged.
            await vm.CallStoreCommand.ExecuteAsync(null); // cancelled
            Assert.Equal(count, DeviceRequests.Log.Count);
        }
        finally
        {
            // Switches back to German so the German text assertions in other tests still hold.
            app.Get<ILanguageService>().SwitchLanguage("de");
            DialogAnswers.Clear();
            while (Nav.ModalStack.Count > 0) await Nav.PopModalAsync();
        }
    }

    [Fact]
    public async Task Store_details_of_a_store_without_petrol_station_show_its_own_services_and_no_fuel()
    {
        // Choosing 4021 first makes 1011 a different store from the current one.
        await Choose("4021");
        await Choose("1011");
        // The view model resolved from the app reflects the store that is currently chosen.
        var vm = app.Get<StoreDetailPageViewModel>();
        await Lib.Until(() => vm.OtherServicesAvailable);
        Assert.False(vm.IsPetrolstationAvailable);
        Assert.Equal(["Click & Collect"], vm.Services.OtherServices);
        Assert.Equal(["Blumen Lotus"], vm.Services.OtherPartners);
        await Choose("4021");
    }

    [Fact]
    public async Task Flyout_store_info_greeting_and_welcome_follow_my_store()
    {
        var shell = app.Get<CustomerAppShell>();
        var vm = (CustomerAppShellViewModel)shell.BindingContext;
        // The store info view sits inside the flyout header and is found once, then watched as the
        // store changes.
        var info = ((Element)shell.FlyoutHeader).Descendants().OfType<FlyoutStoreInfoView>().Single();
        await Choose("4021");
        await Choose("4106");
        await Lib.Until(() => info.Descendants().OfType<Label>().Any(l => l.Text == "renbetro Mönchengladbach"));
        Assert.Contains(info.Descendants().OfType<Label>(), l => l.Text == "41061 Mönchengladbach");
        Assert.Equal("4106", vm.MyStore.Bkz);
        // Snackbar.Shown records the welcome toast shown after the store change.
        Assert.Contains($"{Text("AppShellToastWelcomeText")} renbetro Mönchengladbach!", Snackbar.Shown);
        var hour = DateTime.Now.Hour;
        // From 18:00 to 05:59 the greeting is evening, from 12:00 to 17:59 day, otherwise morning;
        // at 13:00 it is "Guten Tag!".
        Assert.Equal((hour >= 18 || hour < 6 ? "Guten Abend" : hour >= 12 ? "Guten Tag" : "Guten Morgen") + "!", vm.GreetingsText);
        await Choose("4021");
    }

    [Fact]
    public async Task Store_status_closed_or_without_offers_and_a_closed_store_leads_to_the_store_choice()
    {
        var updates = app.Get<IStoreUpdateService>();
        // App.OnStart asked for the statuses before any store was chosen
        await Lib.Until(() => updates.HasUpdates);
        // Comparing one tuple checks all four status answers in a single assertion.
        Assert.Equal((true, false, true, false), (updates.StoreIsClosed("4705"), updates.StoreIsClosed("4021"), updates.StoreWithoutOffers("1011"), updates.StoreWithoutOffers("4021")));

        var shell = app.Get<CustomerAppShell>();
        try
        {
            await Choose("4705");
            // Reloading the statuses while the closed store 4705 is current must open the store
            // choice as a modal page.
            updates.LoadUpdates();
            await Lib.Until(() => Nav.ModalStack.LastOrDefault() is OnBoardingPage);
        }
        finally
        {
            while (Nav.ModalStack.Count > 0) await Nav.PopModalAsync();
            // Restores store 4021 whether or not the test passed.
            await Choose("4021");
        }
    }

    [Fact]
    public async Task Searches_that_found_no_place_leave_no_handlers_and_a_store_refresh_saves_my_store_once()
    {
        await Choose("4021");
        var search = app.Get<IStoreSearchService>();
        var received = 0;
        var sub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(_ => Interlocked.Increment(ref received));
        // Two postcode searches that find no place publish nothing; only the coordinate search
        // should publish stores.
        search.GetStoresNearMe("99999", 10);
        search.GetStoresNearMe("99998", 10);
        search.GetStoresNearMe(51.2254, 6.7763, 10);
        await Lib.Until(() => received > 0);
        // The pause gives late events time to arrive, so a count of one shows the failed searches
        // published nothing afterwards.
        await Task.Delay(500);
        MessageBus.Instance.UnSubscribe(sub);
        Assert.Equal(1, received);

        var changed = 0;
        var changedSub = MessageBus.Instance.Subscribe<MyStoreChangedEvent>(_ => Interlocked.Increment(ref changed));
        // A refresh must publish exactly one store change and keep 4021 as my store.
        search.RefreshCurrentStore();
        await Lib.Until(() => changed > 0);
        await Task.Delay(500);
        MessageBus.Instance.UnSubscribe(changedSub);
        Assert.Equal(1, changed);
        Assert.Equal("4021", Storage.MyStore.Bkz);
    }
}
