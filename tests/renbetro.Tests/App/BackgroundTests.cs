/*
 * Exercises the app's background work against the fixture backend: the scheduled geofence jobs and
 * their monitored regions, and geofence transitions recorded for the app user. It also covers push
 * consent linking the player id to that user, and deep links routing the shell. LinkedAppUser
 * gives push consent and resumes the app until the backend user carries the player id. SetMyStore
 * picks a store from the server list by its bkz. The geofence test puts the position back to
 * Berlin in finally, and the link test puts the shell back on the dashboard in finally.
 */
using System.Text.Json.Nodes;
using EventBus.Maui;
using OneSignalSDK.DotNet;
using Real.AppAnalytics;
using renbetro.Customer;
using renbetro.Customer.Account.Views;
using renbetro.Customer.Dashboard.Views;
using renbetro.Customer.Language.Views;
using renbetro.Customer.ShoppingList.Views;
using renbetro.Customer.WeeklyOffers.Views;
using renbetro.Events;
using renbetro.Features.CouponCenter.Views;
using renbetro.Services.Configuration;
using renbetro.Services.Identity;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Tests.Libraries;
using Shiny.Jobs;
using Shiny.Locations;
using VelreVel.AppBackend.Model;
using Xunit;
using GeofenceState = Shiny.Locations.GeofenceState;
using Location = Microsoft.Maui.Devices.Sensors.Location;

namespace renbetro.Tests.App;

/// <summary>Geofencing, push registration and deep links: the app's background jobs.</summary>
[Collection("app")]
public class BackgroundTests(AppFixture app)
{
    /// <summary>
    /// The two device positions used to switch which regions are monitored.
    /// </summary>
    static readonly Location Berlin = new(52.52, 13.405), Duesseldorf = new(51.2231, 6.7801);

    /// <summary>
    /// Sorted so assertions compare against fixed lists regardless of registration order.
    /// </summary>
    List<string> Monitored => app.Get<IGeofenceManager>().GetMonitorRegions().Select(r => r.Identifier).Order().ToList();

    [Fact]
    public async Task Weekly_job_monitors_the_regions_within_50_km_and_the_daily_check_resorts_after_a_move()
    {
        var jobs = app.Get<IJobManager>();
        try
        {
            Geolocation.SetDevicePosition(Berlin);
            // After this job runs, only store-1011 is monitored. The full geofence list is also
            // stored locally, and its ids must match the backend's in the same order.
            await jobs.Run("WeeklyGeofenceCallJobs");
            await Lib.Until(() => Monitored.SequenceEqual(["store-1011"]));
            Assert.Equal(app.Data.Geofences.Select(g => (string)g["id"]), app.Get<IStorageService>().LocalDrive.GetCurrentGeofences().Select(g => g.Id));

            Geolocation.SetDevicePosition(Duesseldorf, noticed: false); // the last known position is still Berlin
            // The daily job must read the new position itself and move monitoring to the two
            // regions near the second position.
            await jobs.Run("DailyPositionCheckJob");
            await Lib.Until(() => Monitored.SequenceEqual(["store-4021", "store-4106"]));
        }
        finally
        {
            // Runs the daily job again after resetting the position, so later tests find
            // store-1011 monitored.
            Geolocation.SetDevicePosition(Berlin, noticed: false);
            await jobs.Run("DailyPositionCheckJob");
            await Lib.Until(() => Monitored.SequenceEqual(["store-1011"]));
        }
    }

    [Fact]
    public async Task Entry_exit_and_linger_are_recorded_for_the_app_user_and_an_unknown_region_is_ignored()
    {
        var user = await LinkedAppUser();
        var geofences = (GeofenceManager)app.Get<IGeofenceManager>();
        // Tests run in no fixed order, so the region is set up here when an earlier test has not
        // already done so.
        if (!Monitored.Contains("store-1011"))
        {
            Geolocation.SetDevicePosition(Berlin);
            await app.Get<IJobManager>().Run("DailyPositionCheckJob");
            await app.Get<IJobManager>().Run("WeeklyGeofenceCallJobs");
            await Lib.Until(() => Monitored.Contains("store-1011"));
        }
        // Events are counted from here on, so only those raised below are inspected.
        int before = app.Data.GeofenceEvents.Count;

        // The backend knows no geofence for this region, so raising Entered for it must add no
        // event. It is removed in finally so later Monitored checks don't see it.
        await geofences.StartMonitoring(new Shiny.Locations.GeofenceRegion("store-9999", new Position(52.5, 13.4), Shiny.Distance.FromKilometers(0.2)));
        try { Assert.True(await geofences.RaiseStatusChanged("store-9999", GeofenceState.Entered)); }
        finally { await geofences.StopMonitoring("store-9999"); }

        // Three transitions on the known region, each of which must produce one backend event.
        foreach (var state in new[] { GeofenceState.Entered, GeofenceState.Exited, GeofenceState.Unknown })
            Assert.True(await geofences.RaiseStatusChanged("store-1011", state));

        await Lib.Until(() => app.Data.GeofenceEvents.Count >= before + 3);
        var recorded = app.Data.GeofenceEvents.Skip(before).ToList();
        // Exactly three events also shows that the store-9999 transition recorded nothing.
        Assert.Equal(3, recorded.Count);
        Assert.All(recorded, e => Assert.Equal(("gf-1011", user.Id), ((string)e["geofenceId"], (string)e["appUserId"])));
        // Each state is stored as a number; Order() is needed because events may reach the backend
        // in any order.
        Assert.Equal([1, 2, 3], recorded.Select(e => (int)e["state"]).Order());
    }

    [Fact]
    public async Task With_consent_the_player_id_is_linked_to_the_app_user_and_the_store_tag_is_sent()
    {
        var oneSignal = OneSignal.Default;
        // The push SDK must be set up with the configured app id and must require privacy consent
        // before it is used.
        Assert.Equal(app.Get<IConfigurationService>().Configuration.OneSignal.AppId, oneSignal.AppId);
        Assert.True(oneSignal.RequiresPrivacyConsent);

        var user = await LinkedAppUser();
        Assert.True(oneSignal.PrivacyConsent && oneSignal.PushEnabled);
        Assert.Equal(user.Id, Analytics.Instance.AppUserId);

        // a known user is updated, not registered again
        int users = app.Data.Users.Count;
        // There is no event to await here, so a fixed delay gives the handler time. The user count
        // and the id must stay unchanged.
        MessageBus.Instance.Publish(new AppLifecycleEventFinishedLaunching("again"));
        await Task.Delay(300);
        Assert.Equal(users, app.Data.Users.Count);
        Assert.Equal(user.Id, app.Get<IAppUserService>().Data.Id);

        // Once store 4021 is saved and the dashboard appears, the push tag bkz must carry that
        // store.
        await SetMyStore("4021");
        app.Get<DashboardPage>().SendAppearing();
        Assert.Equal("4021", oneSignal.Tags["bkz"]);
    }

    [Fact]
    public async Task Registered_links_and_app_link_requests_lead_to_their_pages_and_an_unknown_link_does_nothing()
    {
        await SetMyStore("4021");
        var shell = app.Get<CustomerAppShell>();
        // Starts on a page no link leads to, so each wait proves that the link navigated.
        await shell.GoToAsync("//ShoppingListOverviewPage");
        try
        {
            // Sends a link, waits for the page type, then returns to the starting page for the
            // next link.
            async Task Leads<TPage>(string link)
            {
                app.App.SendOnAppLinkRequestReceived(new Uri(link));
                await Lib.Until(() => shell.CurrentPage is TPage);
                await shell.GoToAsync("//ShoppingListOverviewPage");
            }

            await Leads<DashboardPage>("https://www.renbetro.example/markt/");
            await Leads<CouponCenterPage>("https://www.renbetro.example/coupons/");
            await Leads<LangSwitcherPage>("real://language");
            await Leads<SettingsPage>("real://settings/");

            // The same kind of link can also arrive as an AppLink event on the bus. The pageNumber
            // query value ends up in the page's PageNumber.
            MessageBus.Instance.Publish(new AppLifecycleEventAppLink(new Uri("https://www.renbetro.example/markt/wochenprospekte/?pageNumber=3"), false));
            await Lib.Until(() => shell.CurrentPage is WeeklyOffersPage { PageNumber: "3" });
            await shell.GoToAsync("//ShoppingListOverviewPage");
            // A path segment after offers becomes the CategoryId.
            app.App.SendOnAppLinkRequestReceived(new Uri("real://offers/103"));
            await Lib.Until(() => shell.CurrentPage is WeeklyOffersPage { CategoryId: "103" });
            app.App.SendOnAppLinkRequestReceived(new Uri("real://offers/?pageNumber=3"));
            // A pageNumber query without a segment must leave CategoryId null.
            await Lib.Until(() => shell.CurrentPage is WeeklyOffersPage { PageNumber: "3", CategoryId: null });
            await shell.GoToAsync("//ShoppingListOverviewPage");
            // Waits for the offer categories to load before sending the link whose fragment names
            // category 101.
            await Lib.Until(() => app.Get<IStorageService>().AllOffersCategories?.Any() == true);
            app.App.SendOnAppLinkRequestReceived(new Uri("https://www.renbetro.example/markt/wochenprospekte/#kategorie-101"));
            await Lib.Until(() => shell.CurrentPage is WeeklyOffersPage { CategoryId: "101" });
            await shell.GoToAsync("//ShoppingListOverviewPage");

            app.App.SendOnAppLinkRequestReceived(new Uri("https://www.renbetro.example/unbekannt/"));
            app.App.SendOnAppLinkRequestReceived(new Uri("real://unknown"));
            // Unknown links raise nothing to wait for, so a fixed delay is used before checking
            // that the page did not change.
            await Task.Delay(1500);
            Assert.IsType<ShoppingListOverviewPage>(shell.CurrentPage);
        }
        finally
        {
            await shell.GoToAsync("//DashboardPage");
        }
    }

    /// <summary>Push consent given as onboarding gives it, then the app resumes: its player id is linked to the app user.</summary>
    async Task<AppUser> LinkedAppUser()
    {
        app.Get<IStorageService>().SetOneSignalConsent(true);
        app.App.SendResume();
        var users = app.Get<IAppUserService>();
        // Needs both the local user id and a backend record holding the current player id.
        await Lib.Until(() => users.Data?.Id != null && app.Data.Users.TryGetValue(users.Data.Id, out var u)
                              && (string)u["oneSignalPlayerId"] == OneSignal.Default.PushSubscriptionState.userId);
        return users.Data;
    }

    /// <summary>MyStore chosen from the server's stores as the store choice does.</summary>
    async Task SetMyStore(string bkz)
    {
        var storage = app.Get<IStorageService>();
        // Returns early when the requested store is already chosen, which avoids a server round
        // trip.
        if (storage.MyStore?.Bkz == bkz) return;
        var received = new TaskCompletionSource<StoresReceivedEvent>();
        var sub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(e => received.TrySetResult(e));
        try
        {
            app.Get<IStoreSearchService>().GetAllStores();
            var stores = await received.Task.WaitAsync(TimeSpan.FromSeconds(20));
            // First throws if the server list has no store with this bkz.
            storage.SaveMyStore(stores.Stores.First(s => s.Bkz == bkz));
        }
        finally
        {
            MessageBus.Instance.UnSubscribe(sub);
        }
    }
}
