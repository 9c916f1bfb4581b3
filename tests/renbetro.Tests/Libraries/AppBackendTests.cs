/*
 * Calls the backend client library's API interfaces, resolved through Lib.Api, against the server
 * that AppFixture started, and checks either the returned values or the event args that Lib.Next
 * returns for a named event on ApiEvents.Instance. Calls that only write on the server are checked
 * through app.Data, sometimes by polling with Lib.Until. All tests share the fixture's server
 * data, so users created, coupons activated and push users added persist for the rest of the run.
 */
using QualaLia.Schemas.Offers.Categories;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using Xunit;

namespace renbetro.Tests.Libraries;

/// <summary>001's jobs, through its services as UseAppBackend registers them, against the server stand-in.</summary>
[Collection("app")]
public class AppBackendTests(AppFixture app)
{
    /// <summary>
    /// One events instance, shared by every test, that Lib.Next is given as the source of the named
    /// event.
    /// </summary>
    static readonly ApiEvents Events = ApiEvents.Instance;

    [Fact]
    public async Task Ads_for_a_store_and_position()
    {
        var ads = Lib.Api<AdsApiInterface>();
        Task<AdEventArgs> Ads(string bkz, string position, string lang) =>
            Lib.Next<AdEventArgs>(Events.Advertisements, nameof(AdEvents.RequestComplete), () => ads.GetAdsForPosition(bkz, position, lang), ads);

        // A language of en-GB gives English titles.
        var e = await Ads("4021", "offers", "en-GB");
        Assert.Equal(["AD1", "AD2"], e.Items.Select(a => a.Id));
        Assert.Equal("Fresh fruit to start the week", e.Items[0].Title);
        // An unknown language such as "xx", like the null language below, gives the German title.
        e = await Ads("4106", "offers", "xx");
        Assert.Equal("Frisches Obst zum Wochenstart", Assert.Single(e.Items).Title);
        e = await Ads("4021", "payback", null);
        Assert.Equal("Punkte sammeln mit PAYBACK", Assert.Single(e.Items).Title);
        // Store 1011 has no ads; the request still succeeds and its message reports "No Content".
        e = await Ads("1011", "offers", "en");
        Assert.True(e.IsSuccess);
        Assert.Contains("No Content", e.Message);
    }

    [Fact]
    public async Task Remote_app_config_names_this_server()
    {
        var api = Lib.Api<AppConfigApiInterface>();
        var cfg = await api.GetConfig("com.example.mobileapp", "Android");
        // Every service base URL in the remote config is BackendUrl, so the app talks to this test
        // server.
        Assert.All(new[] { cfg.CatalogServiceBaseUrl, cfg.StoreInfoServiceBaseUrl, cfg.StoreSearchServiceBaseUrl, cfg.OffersServiceBaseUrl, cfg.AaaSBaseUrl },
            url => Assert.Equal(AppFixture.BackendUrl, url));
        Assert.Equal("Android", cfg.Platform);
        Assert.Equal("https://payback.example.com", cfg.PaybackBaseURL);
        // An unknown app id returns null rather than throwing.
        Assert.Null(await api.GetConfig("com.example.other", "Android"));
    }

    [Fact]
    public async Task App_user_by_id_number_request_create_update()
    {
        var api = Lib.Api<AppUserApiInterface>();
        Task<AppUserEventArgs> Request(Func<Task> call) => Lib.Next<AppUserEventArgs>(Events.AppUser, nameof(AppUserApiEvents.RequestComplete), call, api);

        Assert.Equal("Max", (await Request(() => api.GetUserById("u-1001"))).User.FirstName);
        // A lookup by id also sets UserData on the API object.
        Assert.Equal("u-1001", api.UserData.Id);
        Assert.Equal("u-1002", (await Request(() => api.GetUserByAccountNumber("7009876543"))).User.Id);
        // An unknown account number gives a null user and a "Not Found" message.
        var missing = await Request(() => api.GetUserByAccountNumber("1111111111"));
        Assert.Null(missing.User);
        Assert.Contains("Not Found", missing.Message);

        Assert.Equal("u-1001", (await Request(() => api.RequestUser(RequestType.OnlineRegistration, "7001234567"))).User.Id);
        // An unknown player id registers a new user; the same request again returns that user
        // instead of a second one.
        var registered = (await Request(() => api.RequestUser(RequestType.OneSignal, "os-new-77"))).User;
        Assert.Equal("os-new-77", registered.OneSignalPlayerId);
        Assert.Equal(registered.Id, (await Request(() => api.RequestUser(RequestType.OneSignal, "os-new-77"))).User.Id);

        var created = (await Request(() => api.CreateUser(new AppUser { FirstName = "Lea", LastName = "Neu", Email = "lea@example.com", PushDevices = [] }))).User;
        Assert.Equal("Lea", created.FirstName);
        Assert.True(app.Data.Users.ContainsKey(created.Id));
        created.LastName = "Neumann";
        // Updating raises OperationComplete, not RequestComplete.
        var updated = await Lib.Next<AppUserEventArgs>(Events.AppUser, nameof(AppUserApiEvents.OperationComplete), () => api.UpdateUser(created), api);
        Assert.True(updated.IsSuccess);
        Assert.Equal("Neumann", (string)app.Data.Users[created.Id]["lastName"]);
    }

    [Fact]
    public async Task Coupons_list_count_view_and_campaign_activation()
    {
        var api = Lib.Api<CouponApiInterface>();
        Task<CouponDetailsEventArgs> List(string lang) => Lib.Next<CouponDetailsEventArgs>(Events.Coupon, nameof(CouponApiEvents.RequestComplete), () => api.GetCoupons("u-1002", lang), api);
        Task<CouponsAvailableEventArgs> Count(string user) => Lib.Next<CouponsAvailableEventArgs>(Events.Coupon, nameof(CouponApiEvents.AvailableRequestComplete), () => api.HasCoupons(user), api);

        var coupons = (await List("en")).Coupons;
        Assert.Equal(["C100", "C101"], coupons.Select(c => c.Id));
        Assert.Equal("10x PAYBACK points", coupons[0].Title);
        Assert.Equal("u-1002", coupons[0].AppUserId);
        Assert.Equal(2, (await Count("u-1002")).Current.CouponsAvailable);

        // Activating the campaign adds coupon C200, which raises the count from 2 to 3.
        await api.ActivateCoupon("u-1002", "SOMMER");
        coupons = (await List("fr")).Coupons;
        Assert.Equal("Offre d'été : 20 % sur les grillades", coupons.Single(c => c.Id == "C200").Title);
        Assert.Equal(3, (await Count("u-1002")).Current.CouponsAvailable);
        // An empty user id gets the count without the activated campaign.
        Assert.Equal(2, (await Count("")).Current.CouponsAvailable);

        await api.SendCouponViewEvent("u-1002", "C200");
        Assert.Contains(app.Data.CouponViews, v => v.User == "u-1002" && v.Coupon == "C200");
    }

    [Fact]
    public async Task Employee_verification()
    {
        var api = Lib.Api<EmployeeApiInterface>();
        var ok = await api.Verify("100234", "8812");
        Assert.True(ok.IsVerified);
        Assert.Equal(("Jana", "Schulz"), (ok.Firstname, ok.Lastname));
        Assert.False((await api.Verify("999999", "8812")).IsVerified);
        // A matching first value with a different second value is not verified and returns no
        // name.
        var wrongId = await api.Verify("100234", "0000");
        Assert.False(wrongId.IsVerified);
        Assert.Null(wrongId.Firstname);
    }

    [Fact]
    public async Task Feed_and_translated_feed_for_a_store_and_dates()
    {
        var api = Lib.Api<FeedApiInterface>();
        Task<FeedEventArgs> Feed(Func<Task> call) => Lib.Next<FeedEventArgs>(Events.Feed, nameof(FeedApiEvents.RequestComplete), call, api);
        var today = DateTime.Today;

        var items = (await Feed(() => api.GetFeed("4106", today, today))).Items;
        // The server's order, not sorted by id.
        Assert.Equal(["F2", "F5", "F3", "F1"], items.Select(i => i.Id));
        Assert.Equal("Der neue Wochenprospekt ist da", items[0].FeedItemTitle);

        items = (await Feed(() => api.GetFeedTranslated("4021", today, today, "en"))).Items;
        Assert.Equal(5, items.Select(i => (int)i.FeedItemType).Distinct().Count());
        Assert.Equal("New in Bilk: the fish counter", items.Single(i => i.Id == "F4").FeedItemTitle);

        // Eight days after the data's Monday is the Tuesday of the next week, which has a single
        // feed item.
        var nextWeek = app.Data.Monday.AddDays(8);
        items = (await Feed(() => api.GetFeedTranslated("4021", nextWeek, nextWeek, "fr"))).Items;
        Assert.Equal("La semaine prochaine : barbecue", Assert.Single(items).FeedItemTitle);
    }

    [Fact]
    public async Task Geofence_list_and_event()
    {
        var api = Lib.Api<GeofenceApiInterface>();
        var regions = (await api.GetGeofences()).ToList();
        Assert.Equal(3, regions.Count);
        // The radius is 0.3 km.
        Assert.Equal((51.2231, 0.3), (regions[0].Position.Latitude, regions[0].Radius.TotalKilometers));

        // Sent without awaiting, so the test polls the server data for the event.
        api.SendGeofenceEvent("u-1001", "gf-4106", (GeofenceState)1);
        await Lib.Until(() => app.Data.GeofenceEvents.Any(g => (string)g["geofenceId"] == "gf-4106" && (int)g["state"] == 1));
    }

    [Fact]
    public async Task App_notice()
    {
        var api = Lib.Api<NoticeApiInterface>();
        Task<AppNoticeEventArgs> Notice(string platform) =>
            Lib.Next<AppNoticeEventArgs>(Events.AppNotice, nameof(NoticeApiEvents.RequestComplete), () => api.GetNotice("com.example.mobileapp", platform), api);

        var e = await Notice("Android");
        Assert.True(e.IsAvailable);
        Assert.Equal("Wartungsarbeiten", e.Notice.NoticeHeader);
        Assert.False((await Notice("iOS")).IsAvailable);
    }

    [Fact]
    public async Task Offers_page_categories_and_one_category()
    {
        var api = Lib.Api<OffersApiInterface>();
        var all = await api.GetOffers("4021", 1, "en");
        Assert.Equal("ok", all.Stat);
        // Page 1 holds 11 offers, page 2 is empty, and store 1011 has none at all.
        Assert.Equal(11, all.Result.Angebote.Count);
        Assert.Equal("Organic apples", all.Result.Angebote[0].Titel);
        Assert.Empty((await api.GetOffers("4021", 2, "en")).Result.Angebote);
        Assert.Empty((await api.GetOffers("1011", 1, "de")).Result.Angebote);

        var food = await api.GetCategories(OfferCategoryType.Food, "4021", "fr");
        Assert.Equal(["101", "102", "103"], food.Result.Kategorien.Select(c => c.id));
        // count_offers comes back as a string.
        Assert.Equal(("Fruits et légumes", "2"), (food.Result.Kategorien[0].titel, food.Result.Kategorien[0].count_offers));
        var nonFood = await api.GetCategories(OfferCategoryType.NonFood, "4021", "en");
        Assert.Equal(["Household", "Garden", "Electronics"], nonFood.Result.Kategorien.Select(c => c.titel));

        var garden = await api.GetOffersByCategory("202", "4021", "en");
        Assert.Equal(["Garden hose", "Potting soil"], garden.Result.Angebote.Select(o => o.Titel));
    }

    [Fact]
    public async Task Push_user_crud_and_onesignal_send()
    {
        var api = Lib.Api<PushApiInterface>();
        Task<PushUserReceivedEventArgs> Get() => Lib.Next<PushUserReceivedEventArgs>(Events.Push, nameof(PushApiEvents.PushUserReceived), () => api.GetPushUser("p-1"), api);

        await api.AddPushUser(new RegisteredPushUser { Id = "p-1", OneSignalPlayerId = "os-p1", AppUserId = "u-1001", Platform = "Android" });
        Assert.Equal("os-p1", (await Get()).PushUser.OneSignalPlayerId);
        await api.UpdatePushUser("p-1", new RegisteredPushUser { OneSignalPlayerId = "os-p1", AppUserId = "u-1001", Platform = "iOS" });
        Assert.Equal("iOS", (await Get()).PushUser.Platform);

        // One known and one unknown player id; only the known one appears in the recipients.
        await api.SendViaOneSignal(new OneSignalUserNotificationModel { PlayerIds = ["os-p1", "os-unknown"], OneSignalAppId = "app-1", TemplateId = "tpl-1" });
        var sent = app.Data.Notifications.Last();
        Assert.Equal("tpl-1", (string)sent["templateId"]);
        Assert.Equal(["os-p1"], sent["recipients"].AsArray().Select(r => (string)r));

        await api.DeletePushUser("p-1", null);
        // After deletion the lookup returns no push user.
        Assert.Null((await Get()).PushUser);
    }

    [Fact]
    public async Task All_stores_and_one_store()
    {
        var api = Lib.Api<StoresApiInterface>();
        Task<StoreEventArgs> Stores(Func<Task> call) => Lib.Next<StoreEventArgs>(Events.Stores, nameof(StoreEvents.RequestComplete), call, api);

        var all = await Stores(api.GetAllStores);
        Assert.Equal(["4021", "4106", "4705", "1011"], all.Items.Select(s => s.StoreId));
        Assert.True(all.Items.Single(s => s.StoreId == "4705").IsClosed);
        Assert.True(all.Items.Single(s => s.StoreId == "1011").IsNotAdvertising);
        Assert.Equal("renbetro Mönchengladbach", Assert.Single((await Stores(() => api.GetStore("4106"))).Items).Name);
        // An unknown store id makes the request fail.
        Assert.False((await Stores(() => api.GetStore("9999"))).IsSuccess);
    }

    [Fact]
    public async Task Versions_and_device_info()
    {
        var api = Lib.Api<VersionApiInterface>();
        Task<VersionReceivedEventArgs> Latest(string platform) =>
            Lib.Next<VersionReceivedEventArgs>(Events.Version, nameof(VersionApiEvents.LatestVersionReceived), () => api.GetLatestVersion("com.example.mobileapp", platform), api);

        var android = (await Latest("Android")).VersionInfo;
        Assert.Equal(("5.0.0", "500"), (android.VersionNumber, android.BuildNumber));
        Assert.True((await Latest("iOS")).VersionInfo.Mandatory);
        // Four versions are listed across the platforms.
        Assert.Equal(4, (await Lib.Next<VersionListReceivedEventArgs>(Events.Version, nameof(VersionApiEvents.VersionListReceived), api.GetVersions, api)).Versions.Count);
        var one = await Lib.Next<VersionReceivedEventArgs>(Events.Version, nameof(VersionApiEvents.RequestedVersionReceived), () => api.GetVersion("v-510a"), api);
        Assert.Equal("5.1.0", one.VersionInfo.VersionNumber);

        // Sent without awaiting, so the test polls until the device appears on the server.
        api.SendDeviceInfo(new DeviceData("com.example.mobileapp", "5.0.0", "500", "Android", "device-42", DateTime.Now, "7001234567", ""));
        await Lib.Until(() => app.Data.Devices.ContainsKey("device-42"));
        Assert.Equal("7001234567", (string)app.Data.Devices["device-42"]["accountNumber"]);
    }
}
