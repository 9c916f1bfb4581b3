/*
 * Tests the coupon centre against the fixture backend: activation, listing in the current
 * language, the empty state, counting of available coupons, the details page and campaign links.
 * User loads the app user, makes sure a store is chosen, and sets coupon-centre enablement both
 * locally and on the server record so the two agree. Counted subscribes to CouponsAvailableEvent,
 * runs an action and returns the first count published afterwards. That is how the tests observe
 * the asynchronous coupon check. Card builds a list card from the page's item template for one
 * coupon, so its labels can be read without the collection rendering it.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Text.Json.Nodes;
using EventBus.Maui;
using Plugin.Maui.ScreenBrightness;
using renbetro.Customer;
using renbetro.Events;
using renbetro.Features.CouponCenter.Views;
using renbetro.Services.CouponCenter;
using renbetro.Services.CouponCenter.Models;
using renbetro.Services.Identity;
using renbetro.Services.Language;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Services.StoreInfo.Models;
using renbetro.Tests.Libraries;
using VelreVel.AppBackend.Model;
using Xunit;

namespace renbetro.Tests.App;

[Collection("app")]
public class CouponTests(AppFixture app)
{
    IAppUserService Users => app.Get<IAppUserService>();

    ICouponCenterService Coupons => app.Get<ICouponCenterService>();

    /// <summary>
    /// Reads a localized resource in whatever language is active; the cast fails for a missing key.
    /// </summary>
    static string R(string key) => (string)Application.Current.Resources[key];

    /// <summary>The app user (fetched by a push player id as the service manager does, when there is none yet), with a store chosen.</summary>
    async Task<AppUser> User(bool couponCenterEnabled)
    {
        // GetViaOneSignalPlayerId is not awaited, so the method waits until the user data arrives.
        if (Users.Data == null)
            Users.GetViaOneSignalPlayerId("coupon-tests");
        await Lib.Until(() => Users.Data != null);
        var storage = app.Get<IStorageService>();
        if (storage.MyStore == null)
        {
            // The subscription is made before GetAllStores so the StoresReceivedEvent cannot be
            // missed.
            var stores = new TaskCompletionSource<ObservableCollection<Store>>(TaskCreationOptions.RunContinuationsAsynchronously);
            var sub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(e => stores.TrySetResult(e.Stores));
            app.Get<IStoreSearchService>().GetAllStores();
            storage.SaveMyStore((await stores.Task.WaitAsync(TimeSpan.FromSeconds(20))).First(s => s.Bkz == "4021"));
            MessageBus.Instance.UnSubscribe(sub);
        }
        // Setting both sides means the app and the server start each test from the requested
        // coupon-centre state.
        Users.Data.IsCouponCenterEnabled = couponCenterEnabled;
        ServerUser(Users.Data.Id)["isCouponCenterEnabled"] = couponCenterEnabled;
        return Users.Data;
    }

    /// <summary>
    /// The indexer throws if the backend has no user with this id.
    /// </summary>
    JsonObject ServerUser(string id) => app.Data.Users[id];

    /// <summary>Runs <paramref name="call"/> and waits for the coupon count it makes the coupon service publish.</summary>
    async Task<long> Counted(Action call)
    {
        // TrySetResult keeps only the first count; later events are ignored. WaitAsync throws a
        // TimeoutException after 20 seconds.
        var counted = new TaskCompletionSource<long>(TaskCreationOptions.RunContinuationsAsynchronously);
        var sub = MessageBus.Instance.Subscribe<CouponsAvailableEvent>(e => counted.TrySetResult(e.CouponsAvailable));
        try
        {
            call();
            return await counted.Task.WaitAsync(TimeSpan.FromSeconds(20));
        }
        finally
        {
            MessageBus.Instance.UnSubscribe(sub);
        }
    }

    static CouponListCardView Card(CouponCenterPage page, CouponDetailsModel coupon)
    {
        // CreateContent returns a fresh card each time, and its BindingContext is set here by
        // hand, so the card is not part of the page.
        var card = (CouponListCardView)page.Descendants().OfType<CollectionView>().Single().ItemTemplate.CreateContent();
        card.BindingContext = coupon;
        return card;
    }

    /// <summary>
    /// The cast fails if the named element is not a Label.
    /// </summary>
    static string Text(Element view, string name) => ((Label)view.FindByName(name)).Text;

    [Fact]
    public async Task For_a_user_without_the_coupon_centre_its_activation_view_activates_it_on_the_server_and_lists_the_coupons()
    {
        var user = await User(couponCenterEnabled: false);
        var page = app.Get<CouponCenterPage>();
        var vm = page.BindingContext;
        var activation = page.Descendants().OfType<CouponCenterActivationContentView>().Single();
        var list = page.Descendants().OfType<CollectionView>().Single();
        // The activation view shares the page's view model, so the confirmation changes the same
        // IsActivated and list that the assertions read.
        Assert.Same(vm, activation.BindingContext);

        ((Button)activation.FindByName("ConfirmButton")).SendClicked();

        // Waits for both the server flag and the loaded coupons; after that the activation view
        // hides and the list shows.
        await Lib.Until(() => ServerUser(user.Id)["isCouponCenterEnabled"]?.GetValue<bool>() == true && vm.CouponsCollection.Count > 0);
        Assert.True(user.IsCouponCenterEnabled);
        Assert.True(vm.IsActivated);
        Assert.False(activation.IsVisible);
        Assert.True(list.IsVisible);
        Assert.Contains(vm.CouponsCollection, c => c.Title == "10-fach PAYBACK Punkte");
    }

    [Fact]
    public async Task The_coupon_centre_by_its_route_lists_the_users_coupons_in_the_current_language_as_cards()
    {
        await User(couponCenterEnabled: true);
        app.Get<ILanguageService>().SwitchLanguage("en");
        try
        {
            // Counted makes sure the user has coupons before the page is opened.
            Assert.True(await Counted(Coupons.CheckCoupons) > 0);
            app.Get<CustomerAppShell>();
            await Shell.Current.GoToAsync("//DashboardPage/CouponCenterPage");
            // The coupon centre is the top of the navigation stack after the route.
            var page = Assert.IsType<CouponCenterPage>(Shell.Current.Navigation.NavigationStack.Last());
            var vm = page.BindingContext;
            await Lib.Until(() => vm.CouponsCollection.Count > 0);

            Assert.False(vm.IsCouponListEmpty);
            // C102 exists but must not be among the user's listed coupons.
            Assert.DoesNotContain(vm.CouponsCollection, c => c.Id == "C102");
            var card = Card(page, vm.CouponsCollection.Single(c => c.Id == "C101"));
            // The card texts are the English ones because the language was switched above.
            Assert.Equal("2 € off coffee", Text(card, "TitleLabel"));
            Assert.Equal("from 500 g", Text(card, "SubtitleLabel"));
            Assert.Contains(R("ViewsCouponListCardViewValidFromTillText"), Text(card, "ValidityLabel"));
            await Shell.Current.Navigation.PopAsync();
        }
        finally
        {
            app.Get<ILanguageService>().SwitchLanguage("de");
        }
    }

    [Fact]
    public async Task When_the_server_has_no_coupons_left_the_list_shows_its_empty_state()
    {
        await User(couponCenterEnabled: true);
        Assert.True(await Counted(Coupons.CheckCoupons) > 0);
        var page = app.Get<CouponCenterPage>();
        var vm = page.BindingContext;
        // Appearing starts a load; Disappearing follows so that the next Appearing loads again.
        page.SendAppearing();
        await Lib.Until(() => vm.CouponsCollection.Count > 0);
        page.SendDisappearing();

        // Keeps a copy of the server coupons, which the finally block restores for later tests.
        var coupons = app.Data.Coupons.ToList();
        app.Data.Coupons.Clear();
        try
        {
            page.SendAppearing();
            await Lib.Until(() => vm.CouponsCollection.Count == 0);
            Assert.True(vm.IsCouponListEmpty);
        }
        finally
        {
            foreach (var c in coupons) app.Data.Coupons.Add(c);
        }
    }

    [Fact]
    public async Task Available_coupons_are_counted_after_launch_on_resume_and_when_the_app_user_changes()
    {
        var user = await User(couponCenterEnabled: true);
        ServerUser(user.Id)["oneSignalPlayerId"] = "coupon-tests-back"; // a push id that finds this user again afterwards
        try
        {
            // a new user (a push id the server doesn't know yet) has only the two general coupons that are valid now
            Assert.Equal(2, await Counted(() => Users.GetViaOneSignalPlayerId("coupon-tests-new")));
            // A new user was fetched, which replaces the current app user.
            Assert.NotEqual(user.Id, Users.Data.Id);
        }
        finally
        {
            // Switching back is awaited through its count, so the swap has finished before the
            // next assertions.
            await Counted(() => Users.GetViaOneSignalPlayerId("coupon-tests-back"));
        }
        Assert.Equal(user.Id, Users.Data.Id);

        // Resuming publishes a count that the status must also hold, and the start event must
        // publish the same value.
        long resumed = await Counted(app.App.SendResume);
        Assert.True(resumed >= 2);
        Assert.Equal(resumed, Coupons.Status.CouponsAvailable);
        Assert.Equal(resumed, await Counted(app.App.SendStart));
    }

    [Fact]
    public async Task Coupon_details_show_the_coupon_its_barcode_and_disclaimer_raise_the_brightness_and_count_the_view()
    {
        var user = await User(couponCenterEnabled: true);
        var page = app.Get<CouponCenterPage>();
        var vm = page.BindingContext;
        vm.GetCoupons();
        await Lib.Until(() => vm.CouponsCollection.Count > 0);
        app.Get<CustomerAppShell>();
        var brightness = app.Get<IScreenBrightness>();
        // The brightness is saved to check it is restored after the details page closes.
        float before = brightness.Brightness;

        var coupon = vm.CouponsCollection.Single(c => c.Id == "C100");
        // The card's single button opens the details page, which sets brightness to full.
        Card(page, coupon).Descendants().OfType<Button>().Single().SendClicked();
        var details = Assert.IsType<CouponDetailsPage>(Shell.Current.Navigation.NavigationStack.Last());
        Assert.Equal(1.0f, brightness.Brightness);
        Assert.Equal("10-fach PAYBACK Punkte", Text(details, "TitleLabel"));
        Assert.Equal("auf Ihren gesamten Einkauf", Text(details, "SubtitleLabel"));
        // The validity text ends with the coupon's end date in dd.MM.yyyy format.
        Assert.EndsWith($"{coupon.ValidTill:dd.MM.yyyy}", Text(details, "ValidityLabel"));
        Assert.Equal("2400000001001", ((ZXing.Net.Maui.Controls.BarcodeGeneratorView)details.FindByName("BarcodeView")).Value);
        Assert.Equal("Einmal einlösbar ab 2 € Einkaufswert.", details.BindingContext.DisclaimerText1);
        Assert.Equal(R("ViewsCouponDetailsPagePbGenericDisclaimerText2"), details.BindingContext.DisclaimerText2);
        // Opening the details must record a view of C100 for this user on the backend.
        await Lib.Until(() => app.Data.CouponViews.Any(v => v.User == user.Id && v.Coupon == "C100"));

        await Shell.Current.Navigation.PopAsync();
        // Closing the details must put the brightness back to its earlier value.
        Assert.Equal(before, brightness.Brightness);

        // a coupon of another type carries that type's disclaimers
        Card(page, vm.CouponsCollection.Single(c => c.Id == "C101")).Descendants().OfType<Button>().Single().SendClicked();
        details = Assert.IsType<CouponDetailsPage>(Shell.Current.Navigation.NavigationStack.Last());
        Assert.Equal(R("ViewsCouponDetailsPageRealbarDisclaimerText1"), details.BindingContext.DisclaimerText1);
        await Shell.Current.Navigation.PopAsync();
    }

    [Fact]
    public async Task A_campaign_link_activates_the_campaign_for_the_user_and_its_coupon_is_then_listed()
    {
        var user = await User(couponCenterEnabled: true);
        // Every published count is collected, not just the first, so the last one can be compared
        // with the list size.
        var counted = new ConcurrentQueue<long>();
        var sub = MessageBus.Instance.Subscribe<CouponsAvailableEvent>(e => counted.Enqueue(e.CouponsAvailable));
        try
        {
            // Both links carry a campaign code in the c query value. Each must activate that
            // campaign for the user on the backend and publish a count.
            app.App.SendOnAppLinkRequestReceived(new Uri("https://www.renbetro.example/coupons/?c=SOMMER"));
            app.App.SendOnAppLinkRequestReceived(new Uri("real://coupons?c=FAMILIE")); // the app's own scheme
            await Lib.Until(() => app.Data.Activations.ContainsKey((user.Id, "SOMMER")) && app.Data.Activations.ContainsKey((user.Id, "FAMILIE")) && counted.Count >= 2);
        }
        finally
        {
            MessageBus.Instance.UnSubscribe(sub);
        }

        var page = app.Get<CouponCenterPage>();
        page.BindingContext.GetCoupons();
        await Lib.Until(() => page.BindingContext.CouponsCollection.Count > 0);
        Assert.Contains(page.BindingContext.CouponsCollection, c => c.Id == "C200" && c.Title == "Sommeraktion: 20 % auf Grillgut");
        // The last published count must equal the number of coupons listed once the campaign
        // coupon appears.
        Assert.Equal(page.BindingContext.CouponsCollection.Count, counted.Last());
    }
}
