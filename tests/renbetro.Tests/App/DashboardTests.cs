/*
 * Drives the customer app through its dashboard, with every test using the same AppFixture
 * services, shell and recorded device requests. OpenDashboard switches the language, resolves the
 * shell, picks store 4021 through ChooseStore, shows the page and waits until the view model holds
 * the feed service's list. Each test then taps commands or views and checks navigation,
 * DeviceRequests.Log entries, shown dialogs or store-review requests. Tests that change the
 * language, the served version list or the queued dialog answers put them back in finally blocks
 * or at their end, because later tests in the collection see that state.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using EventBus.Maui;
using Plugin.StoreReview;
using renbetro.Customer;
using renbetro.Customer.Dashboard.ViewModels;
using renbetro.Customer.Dashboard.Views;
using renbetro.Customer.Shared.ViewModels;
using renbetro.Customer.WeeklyOffers.Views;
using renbetro.Events;
using renbetro.Features.Alerts.Views;
using renbetro.Features.CouponCenter.Views;
using renbetro.Services.FeedApi;
using renbetro.Services.Language;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Services.StoreInfo.Models;
using renbetro.Base.Hybrid;
using renbetro.Tests.Libraries;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Model;
using Xunit;

namespace renbetro.Tests.App;

/// <summary>
/// Tests in the same xUnit collection never run in parallel, which these tests need because they
/// share one shell and one set of singletons.
/// </summary>
[Collection("app")]
public class DashboardTests(AppFixture app)
{
    /// <summary>Chooses the store as the store choice does (all stores from the search server, then SaveMyStore).</summary>
    async Task<Store> ChooseStore(string bkz)
    {
        var feed = app.Get<IFeedApiService>();
        // The wait at the end needs a different list instance, so a list left over from an earlier
        // store cannot end it early just because it already holds F9.
        var old = feed.FeedItemsList;
        // Continuations run asynchronously so the awaiting code does not resume inline inside the
        // bus callback that completes the source.
        var received = new TaskCompletionSource<ObservableCollection<Store>>(TaskCreationOptions.RunContinuationsAsynchronously);
        // TrySetResult keeps the first StoresReceivedEvent and ignores any later one.
        var sub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(e => received.TrySetResult(e.Stores));
        // The request is not awaited; its answer only arrives through the StoresReceivedEvent
        // subscribed above.
        app.Get<IStoreSearchService>().GetAllStores();
        // WaitAsync fails the test after 20 seconds without an answer, and Single throws when no
        // store, or more than one, carries the bkz.
        var store = (await received.Task.WaitAsync(TimeSpan.FromSeconds(20))).Single(s => s.Bkz == bkz);
        MessageBus.Instance.UnSubscribe(sub);
        // Saving the store triggers the feed reload; F9 serves as the marker that the new store's
        // feed has arrived.
        app.Get<IStorageService>().SaveMyStore(store);
        await Lib.Until(() => feed.FeedItemsList != old && feed.FeedItemsList?.Any(i => i.Id == "F9") == true);
        return store;
    }

    async Task<(DashboardPage, DashboardPageViewModel)> OpenDashboard(string language = "de")
    {
        // German is the default; callers that pass another language switch back to German
        // themselves.
        app.Get<ILanguageService>().SwitchLanguage(language);
        // The shell is resolved before the page so that Shell.Current, read by Current and the
        // navigation checks, exists.
        app.Get<CustomerAppShell>();
        await ChooseStore("4021");
        var page = app.Get<DashboardPage>();
        // This raises Appearing by hand, as if the shell had shown the page.
        page.SendAppearing();
        var vm = page.BindingContext;
        // This is a reference comparison: it waits until the view model has taken over the very
        // list instance the feed service holds.
        await Lib.Until(() => vm.FeedItemsList == app.Get<IFeedApiService>().FeedItemsList);
        return (page, vm);
    }

    /// <summary>
    /// Single throws when the id is missing or appears twice in the feed.
    /// </summary>
    static FeedItem Item(DashboardPageViewModel vm, string id) => vm.FeedItemsList.Single(i => i.Id == id);

    /// <summary>
    /// This is the page on top of the shell, read after each tap to see where navigation went.
    /// </summary>
    static Page Current => Shell.Current.CurrentPage;

    [Fact]
    public async Task Dashboard_shows_my_stores_feed_in_english_the_leaflet_teaser_coupon_count_payback_and_footer()
    {
        var (page, vm) = await OpenDashboard("en");
        try
        {
            // This is the order the list shows for store 4021's feed in the fixture data, not the
            // order of the ids.
            Assert.Equal(["F2", "F5", "F3", "F4", "F1", "F8", "F9"], vm.FeedItemsList.Select(i => i.Id));
            Assert.Equal("New in Bilk: the fish counter", Item(vm, "F4").FeedItemTitle);

            var monday = app.Data.Monday;
            // The path is built from the ISO year and two-digit ISO week of the fixture's Monday.
            // For example, ISO week 7 gives "...-hz-<year>07-0.png", and -0 is the leaflet's first
            // page.
            var leaflet = $"/images/leaflets/4021-hz-{ISOWeek.GetYear(monday)}{ISOWeek.GetWeekOfYear(monday):00}-0.png";
            // The teaser source is set after the leaflet has loaded, so the test polls for it
            // instead of reading it at once.
            await Lib.Until(() => (vm.WeeklyOffersTeaserSource as UriImageSource)?.Uri.AbsolutePath == leaflet);
            Assert.Contains(page.Descendants().OfType<Image>(), i => i.Source == vm.WeeklyOffersTeaserSource);

            await Lib.Until(() => vm.IsCouponVisible);
            var promo = page.Descendants().OfType<CouponCenterPromoView>().Single();
            Assert.True(vm.CouponState.CouponsAvailable > 0);
            Assert.Equal($"{vm.CouponState.CouponsAvailable}", promo.CouponNumberString);
            // The promo view is expected to settle on a font size of 18 for the coupon count it
            // shows.
            Assert.Equal(18.0, promo.UpdatedPromoFontSize);

            Assert.True(page.Descendants().OfType<PaybackView>().Single().IsVisible);
            Assert.Equal("4021", vm.MyStore.Bkz);
            var texts = page.Descendants().OfType<Label>().Select(l => l.Text).ToList();
            Assert.Contains(vm.MyStore.NameLabel, texts);
            Assert.Contains(vm.MyStore.CurrentDayOpeningHours, texts);

            // a feed item as the list shows it: light font in white, dark font in the dark teaser colour
            var feed = page.Descendants().OfType<CollectionView>().Single();
            // This builds one row from the list's item template by hand and binds it to a feed
            // item. It then reads the title label's colour, so no rendering is needed.
            Color Title(string id) { var v = (View)feed.ItemTemplate.CreateContent(); v.BindingContext = Item(vm, id); return ((Label)v.FindByName("FeedItemTitleLabel")).TextColor; }
            Assert.Equal((Color)Application.Current.Resources["WhiteColor"], Title("F8"));
            Assert.Equal((Color)Application.Current.Resources["TeaserDarkFontColor"], Title("F1"));
        }
        finally
        {
            // Restoring German keeps later tests, which assume the default language, unaffected.
            app.Get<ILanguageService>().SwitchLanguage("de");
        }
    }

    [Fact]
    public async Task Feed_items_open_by_type_web_link_deep_link_and_app_link()
    {
        var (_, vm) = await OpenDashboard();

        // F1 is a web link and must reach the browser with its URL.
        vm.OnFeedItemTappedCommand.Execute(Item(vm, "F1"));
        Assert.Contains(DeviceRequests.Log, l => l.StartsWith("Browser") && l.Contains("https://www.example.com/nachhaltigkeit"));

        // F8 is a deep link, and it navigates inside the app instead of logging a request.
        vm.OnFeedItemTappedCommand.Execute(Item(vm, "F8"));
        await Lib.Until(() => Current is CouponCenterPage);

        // F3 is an app link, and it goes to the launcher.
        vm.OnFeedItemTappedCommand.Execute(Item(vm, "F3"));
        Assert.Contains(DeviceRequests.Log, l => l.StartsWith("Launcher") && l.Contains("coupons"));
    }

    [Fact]
    public async Task Content_feed_items_open_their_overlay_in_both_layouts_follow_links_and_close()
    {
        var (page, vm) = await OpenDashboard();
        // Both overlays' buttons are already in the page tree, so the lookups below pick by text,
        // visibility and command.
        var buttons = page.Descendants().OfType<Button>().ToList();

        vm.OnFeedItemTappedCommand.Execute(Item(vm, "F4"));
        Assert.True(vm.IsContent1OverlayVisible && vm.IsContentLink1Visible && !vm.IsContentLink2Visible);
        // The IsVisible filter restricts the search to the link button of the overlay that is
        // shown.
        buttons.First(b => b.Text == "Zum Markt" && b.IsVisible).SendClicked();
        Assert.Contains(DeviceRequests.Log, l => l.StartsWith("Browser") && l.Contains("renbetro://store"));
        // The close button is recognised as the visible button that has a command but no text.
        buttons.First(b => b.Text == null && b.IsVisible && b.Command != null).SendClicked(); // close
        Assert.False(vm.IsContent1OverlayVisible || vm.IsContentLink1Visible);

        vm.OnFeedItemTappedCommand.Execute(Item(vm, "F9"));
        Assert.True(vm.IsContent2OverlayVisible && !vm.IsContent1OverlayVisible);
        buttons.First(b => b.Text == "Zur ersten Seite").SendClicked();
        await Lib.Until(() => Current is WeeklyOffersPage);
        // The second overlay's close button is taken as the last textless button with a command;
        // this relies on its place in the page tree.
        buttons.Last(b => b.Text == null && b.Command != null).SendClicked(); // the second overlay's close
        Assert.False(vm.IsContent2OverlayVisible);
    }

    [Fact]
    public async Task Promotion_feed_item_opens_the_promotion_page_which_plays_it_out_after_the_white_page()
    {
        var (_, vm) = await OpenDashboard();
        var item = Item(vm, "F5");

        vm.OnFeedItemTappedCommand.Execute(item);
        await Lib.Until(() => Current is PromotionPage);
        var promotion = (PromotionPageViewModel)Current.BindingContext;
        var web = Current.Descendants().OfType<HybridView>().Single();
        Assert.Same(item, promotion.PromotionItem);
        // The web view starts on the configured white page, not on the item's link.
        Assert.Equal(app.Get<renbetro.Services.Configuration.IConfigurationService>().Configuration.WhitePage.Live, ((UrlWebViewSource)web.Source).Url);
        Assert.NotNull(promotion.EvaluateJavascript);

        // Simulating the white page finishing its load is what makes the page switch to the
        // promotion's link.
        web.SendNavigated("https://www.renbetro.example/app/empty.html");
        // The tracking parameters are appended with "&", so the expected value assumes that the
        // fixture item's LinkUrl already carries a query.
        Assert.Equal(item.LinkUrl + "&utm_source=real&utm_medium=app", ((UrlWebViewSource)web.Source).Url);
        Assert.Equal(((UrlWebViewSource)web.Source).Url, web.ScriptManager.CurrentUrl);
        // Navigating back leaves the shell on the dashboard for the next test.
        await Shell.Current.GoToAsync("..");
    }

    [Fact]
    public async Task Teaser_promo_payback_cards_and_shell_commands_open_their_targets()
    {
        var (page, vm) = await OpenDashboard();

        vm.OnWeeklyOffersTappedCommand.Execute(null);
        await Lib.Until(() => Current is WeeklyOffersPage);

        await Lib.Until(() => vm.IsCouponVisible);
        // Tapping the promo's first tap gesture stands in for a tap on the coupon promotion.
        page.Descendants().OfType<CouponCenterPromoView>().Single().Descendants().OfType<TapGestureRecognizer>().First().SendTapped();
        await Lib.Until(() => Current is CouponCenterPage);

        // Each card's tap must log a browser request; the loop below checks the four card targets
        // together with the jobs link.
        foreach (var card in page.Descendants().OfType<PaybackView>().Single().Descendants().OfType<TapGestureRecognizer>())
            card.SendTapped();
        var shellVm = (CustomerAppShellViewModel)app.Get<CustomerAppShell>().BindingContext;
        shellVm.OpenPaybackCommand.Execute(null);
        shellVm.OpenJobsCommand.Execute(null);
        foreach (var site in new[] { "id=real_app_collect", "coupons?partnerId=lp21", "id=real_app_pay", "id=real_app_coupon", "https://jobs.example/" })
            Assert.Contains(DeviceRequests.Log, l => l.StartsWith("Browser") && l.Contains(site));

        shellVm.RateAppCommand.Execute(null);
        // CrossStoreReview.Requests records each store-review call the app makes.
        Assert.Contains("RequestReview", CrossStoreReview.Requests);
    }

    [Fact]
    public async Task Newer_build_on_the_server_prompts_in_english_or_forces_the_mandatory_update_page()
    {
        var (_, vm) = await OpenDashboard("en");
        // The entry is cloned from an existing version so that it carries all its other fields;
        // only the build and version number are raised.
        var newer = (System.Text.Json.Nodes.JsonObject)app.Data.Versions[1].DeepClone();
        newer["buildNumber"] = "505";
        newer["versionNumber"] = "5.0.5";
        app.Data.Versions.Add(newer);
        var api = app.Get<VersionApiInterface>();
        try
        {
            CrossStoreReview.Requests.Clear();
            DialogAnswers.Clear();
            // Ten queued "Yes" answers confirm any prompt the update check shows, up to ten.
            for (int i = 0; i < 10; i++) DialogAnswers.Enqueue("Yes");
            await api.GetLatestVersion(AppInfo.PackageName, "Android");
            // The store listing opens only after the prompt has been accepted, so this wait also
            // proves that the prompt appeared.
            await Lib.Until(() => CrossStoreReview.Requests.Contains("OpenStoreListing YOUR_ANDROID_APP_ID"));
            Assert.Contains(DialogAnswers.Shown, s => s.StartsWith("Version 5.0.5"));
            Assert.Equal("5.0.5", app.Get<IStorageService>().VersionInfoDetails.VersionNumber);

            DialogAnswers.Clear();
            // The node already in app.Data.Versions is changed in place, so the next
            // GetLatestVersion call serves it as mandatory.
            newer["mandatory"] = true;
            newer["releaseNotes"] = "Pflichtupdate";
            await api.GetLatestVersion(AppInfo.PackageName, "Android");
            await Lib.Until(() => Current is MandatoryUpdatePage);
            var update = (MandatoryUpdatePage)Current;
            Assert.Contains(update.Descendants().OfType<Label>(), l => l.Text == "Pflichtupdate");
            ((IRelayCommand)update.BindingContext.GetType().GetProperty("UpdateCommand").GetValue(update.BindingContext)).Execute(null);
            Assert.Contains("OpenStoreListing YOUR_ANDROID_PACKAGE_NAME", CrossStoreReview.Requests);
        }
        finally
        {
            // This removes the added version so later update checks see the original list again.
            app.Data.Versions.Remove(newer);
            DialogAnswers.Clear();
            app.Get<ILanguageService>().SwitchLanguage("de");
            // Later tests then start from the dashboard with no modal pages left open, as
            // MandatoryUpdatePage may still be.
            await Shell.Current.GoToAsync("//DashboardPage");
            while (Application.Current.MainPage.Navigation.ModalStack.Count > 0) await Application.Current.MainPage.Navigation.PopModalAsync();
        }
    }

    [Fact]
    public async Task Tracking_consent_prompt_after_start_up_stores_the_answer()
    {
        var storage = app.Get<IStorageService>();
        // Resetting the stored state lets the consent prompt show again on start-up.
        storage.SetTrackingSate(false);
        DialogAnswers.Clear();
        // An index answer picks the action sheet entry at that position.
        DialogAnswers.Enqueue(0); // "much more offers": third-party tracking
        await OpenDashboard();
        // The answer is stored asynchronously after the prompt, hence the poll.
        await Lib.Until(() => storage.GetTrackingState());
        Assert.True(Real.AppAnalytics.Analytics.Instance.IsAdvertisingId);
        Assert.Contains(DialogAnswers.Shown, s => s.StartsWith((string)Application.Current.Resources["AppShellTrackingActionSheetTitle"]));
        DialogAnswers.Clear();
    }

    [Fact]
    public async Task Back_on_the_dashboard_asks_and_closes_the_app_only_when_confirmed()
    {
        var (page, _) = await OpenDashboard();
        // This counts quit requests, so earlier quits in the shared log don't matter; only the
        // difference from before is checked.
        int Quits() => DeviceRequests.Log.Count(l => l == "Application Quit");
        int before = Quits();

        DialogAnswers.Enqueue(false);
        // A declined prompt still reports the back press as handled (true), and nothing is quit.
        Assert.True(page.SendBackButtonPressed());
        Assert.Equal(before, Quits());

        DialogAnswers.Enqueue(true);
        page.SendBackButtonPressed();
        // Only the confirmed prompt adds exactly one quit request.
        Assert.Equal(before + 1, Quits());
        DialogAnswers.Clear();
    }
}
