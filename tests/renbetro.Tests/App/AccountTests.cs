/*
 * Drives the customer app's account area through its shell inside a shared app fixture. It covers
 * the settings switches for push and geofence radar, their explanation dialogs, the legal pages,
 * the customer-service tiles, the language switcher, the employee card login and the rate-app
 * command. Each test navigates by route with Open and finds controls by name or by walking
 * Descendants. It then waits with Lib.Until for asynchronous effects in storage, the fixture's
 * backend data, or the Snackbar and DeviceRequests logs. The tests share one app, so those that
 * change language or position set them back to German and Berlin afterwards.
 */
using Backend;
using CommunityToolkit.Maui.Alerts;
using EventBus.Maui;
using Microsoft.Extensions.DependencyInjection;
using OneSignalSDK.DotNet;
using Plugin.Maui.ScreenBrightness;
using Plugin.StoreReview;
using renbetro.Components.Views;
using renbetro.Customer;
using renbetro.Customer.Account.Views;
using renbetro.Customer.Language.Views;
using renbetro.Customer.Shared.ViewModels;
using renbetro.Customer.Shared.Views;
using renbetro.Employee.Account.Views;
using renbetro.Events;
using renbetro.Services.Employee;
using renbetro.Services.FeedApi;
using renbetro.Services.Language;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Tests.Libraries;
using Shiny.Locations;
using Xunit;
using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;

namespace renbetro.Tests.App;

[Collection("app")]
public class AccountTests(AppFixture app)
{
    /// <summary>
    /// Resolved through the fixture on each access; Open and the assertions read CurrentPage from
    /// it after every navigation.
    /// </summary>
    CustomerAppShell Shell => app.Get<CustomerAppShell>();

    /// <summary>
    /// The value follows the language last passed to SwitchLanguage, so expectations built from it
    /// hold in whichever language is active. The cast fails if the key is missing or holds no
    /// string.
    /// </summary>
    static string Text(string key) => (string)Application.Current.Resources[key];

    /// <summary>
    /// Fires the view's first gesture recognizer as a tap; this throws if the view has no
    /// recognizer or the first one is not a TapGestureRecognizer.
    /// </summary>
    static void Tap(View view) => ((TapGestureRecognizer)view.GestureRecognizers[0]).SendTapped(view);

    /// <summary>
    /// Fails the test right after navigation if the shell lands on any page other than T, and
    /// otherwise returns that page already typed.
    /// </summary>
    async Task<T> Open<T>(string route) where T : Page
    {
        await Shell.GoToAsync(route);
        return Assert.IsType<T>(Shell.CurrentPage);
    }

    [Fact]
    public async Task Settings_push_and_radar_on_and_off()
    {
        // Both consents are cleared first so the push switch starts off, which the first IsToggled
        // assertion checks.
        var storage = app.Get<IStorageService>();
        var geofences = app.Get<IGeofenceManager>();
        storage.SetOneSignalConsent(false);
        storage.SetRadarConsent(false);
        // The radar monitors regions near this position, so store-1011 is expected further down.
        Geolocation.SetDevicePosition(new Location(52.52, 13.405));
        var page = await Open<SettingsPage>("//LegalPage/SettingsPage");
        var push = (Switch)page.FindByName("NotificationSwitch");
        var radar = (Switch)page.FindByName("GeofenceSwitch");
        Assert.False(push.IsToggled);

        push.IsToggled = true;
        // Stored consent and the push state change asynchronously after the switch handler runs,
        // so the wait needs both of them.
        await Lib.Until(() => storage.GetOneSignalConsent() && OneSignal.Default.PushEnabled);
        Assert.Equal("Push-Mitteilungen aktiviert.", Snackbar.Shown[^1]);
        // The page must show the subscription's player id, and the backend user record must
        // eventually carry the same id, which proves registration reached the server.
        var playerId = OneSignal.Default.PushSubscriptionState.userId;
        Assert.False(string.IsNullOrEmpty(playerId));
        Assert.Contains(page.Descendants().OfType<Label>(), l => l.Text == playerId);
        await Lib.Until(() => app.Data.Users.Values.Any(u => BackendData.S(u["oneSignalPlayerId"]) == playerId));

        push.IsToggled = false;
        await Lib.Until(() => !storage.GetOneSignalConsent() && !OneSignal.Default.PushEnabled);
        Assert.Equal("Push-Mitteilungen deaktiviert.", Snackbar.Shown[^1]);

        radar.IsToggled = true;
        // Turning the radar on registers the nearby region; turning it off must leave no monitored
        // regions at all, not just remove that one.
        await Lib.Until(() => storage.GetRadarConsent() && geofences.GetMonitorRegions().Any(r => r.Identifier == "store-1011"));
        radar.IsToggled = false;
        await Lib.Until(() => !storage.GetRadarConsent() && geofences.GetMonitorRegions().Count == 0);

        Geolocation.SetDevicePosition(new Location(51.2231, 6.7801)); // moved to Düsseldorf: the radar monitors the stores there
        radar.IsToggled = true;
        // Order() makes the comparison independent of the order in which regions were registered.
        await Lib.Until(() => geofences.GetMonitorRegions().Select(r => r.Identifier).Order().SequenceEqual(["store-4021", "store-4106"]));
        radar.IsToggled = false;
        await Lib.Until(() => geofences.GetMonitorRegions().Count == 0);
        // Restores the first position so that later tests expecting store-1011 start from the same
        // place.
        Geolocation.SetDevicePosition(new Location(52.52, 13.405));
    }

    [Fact]
    public async Task Settings_explanations_and_system_settings()
    {
        var page = await Open<SettingsPage>("//LegalPage/SettingsPage");
        var labels = page.Descendants().OfType<Label>().ToList();
        // Clears the recorded dialogs so that Shown holds only the two alerts these taps raise.
        DialogAnswers.Clear();
        Tap(labels.Single(l => l.Text == Text("ViewsSettingsPageNotificationsDescriptionLabelText")));
        Tap(labels.Single(l => l.Text == Text("ViewsSettingsPageGeofenceDescriptionLabelText")));
        // Each recorded alert reads "Title: Message [Ok]". The expected strings are built from the
        // same resource keys with Title and Message suffixes, in tap order.
        Assert.Equal(new[] { "ViewsSettingsPageAboutNotificationsAlert", "ViewsSettingsPageAboutGeofenceAlert" }
            .Select(k => $"{Text(k + "Title")}: {Text(k + "Message")} [{Text("ViewsBaseDefaultOkButtonText")}]"), DialogAnswers.Shown);

        // Only one label has FormattedText; its second span carries the link, and tapping it must
        // request the system settings UI.
        var span = labels.Select(l => l.FormattedText).Single(f => f != null).Spans[1];
        ((TapGestureRecognizer)span.GestureRecognizers[0]).SendTapped(span);
        Assert.Equal("ShowSettingsUI", DeviceRequests.Log[^1]);
    }

    [Fact]
    public async Task Legal_pages_and_deepl_credit()
    {
        var legal = await Open<LegalPage>("//LegalPage");
        // Each tuple pairs a named frame with the expected web page title and the path the URL
        // must end in.
        foreach (var (frame, title, url) in new[] { ("AGBFrame", "AGB", "agb"), ("DatenschutzFrame", "Datenschutzerklärung", "datenschutz"), ("ImpressumFrame", "Impressum", "impressum") })
        {
            Tap((View)legal.FindByName(frame));
            // Navigation after the tap completes asynchronously, so the test waits for the web
            // page before reading it.
            await Lib.Until(() => Shell.CurrentPage is WebViewPage);
            var web = (WebViewPage)Shell.CurrentPage;
            Assert.Equal(title, web.Title);
            Assert.Equal($"https://www.renbetro.example/{url}", ((UrlWebViewSource)((WebView)web.Content).Source).Url);
            // Pops back to the legal page so the next frame can be found and tapped on it.
            await Shell.GoToAsync("..");
        }

        // The credit row is the only horizontal stack layout with a gesture recognizer; Single
        // fails if there is none or more than one.
        var credit = legal.Descendants().OfType<HorizontalStackLayout>().Single(h => h.GestureRecognizers.Count > 0);
        Tap(credit);
        Assert.Equal("Browser https://www.deepl.com", DeviceRequests.Log[^1]);
    }

    [Fact]
    public async Task Customer_service_mail_call_copy_in_any_language_and_cancel()
    {
        var page = await Open<CustomerServicePage>("//CustomerServicePage");
        // Tiles are used by position: indexes 0 and 2 send mail to two different addresses, and
        // index 1 is the phone tile.
        var tiles = page.Descendants().OfType<ButtonTile>().ToList();
        Tap(tiles[0]);
        Assert.StartsWith("Email to=service@helpdesk.example subject=Kontakt aus der App", DeviceRequests.Log[^1]);
        Tap(tiles[2]);
        Assert.StartsWith("Email to=app-support@helpdesk.example subject=Kontakt aus der App", DeviceRequests.Log[^1]);

        // The phone tile opens a choice dialog. DialogAnswers.Enqueue preloads the option index it
        // answers with: 0 dials and 1 copies the number.
        var language = app.Get<ILanguageService>();
        try
        {
            // Running the same answers in both languages checks that the choice goes by index and
            // not by localized text.
            foreach (var code in new[] { "de", "en" })
            {
                language.SwitchLanguage(code);
                DialogAnswers.Enqueue(0);
                Tap(tiles[1]);
                Assert.Equal("Dial 08001234567", DeviceRequests.Log[^1]);
                DialogAnswers.Enqueue(1);
                Tap(tiles[1]);
                // The clipboard copy finishes asynchronously and so is awaited, while dialing is
                // checked at once.
                await Lib.Until(() => DeviceRequests.Log[^1] == "Clipboard 08001234567");
                Assert.Equal(Text("ViewsCustomerServicePageToastCopiedPhoneToClipboardText"), Snackbar.Shown[^1]);
            }

            // With the answer queue now empty, another tap must add nothing to the device request
            // log.
            int requests = DeviceRequests.Log.Count;
            Tap(tiles[1]);
            Assert.Equal(requests, DeviceRequests.Log.Count);
        }
        finally
        {
            // Runs even when an assertion fails, so no queued answer or English text carries into
            // the next test.
            DialogAnswers.Clear();
            language.SwitchLanguage("de");
        }
    }

    [Fact]
    public async Task Language_switch_through_the_page()
    {
        // Feed and offers only load for a chosen store, so the test makes sure one is saved first.
        var storage = await WithStore();
        var language = app.Get<ILanguageService>();
        await Open<LegalPage>("//LegalPage");
        // A standalone switcher view is enough here: tapping its content makes the shell navigate
        // to the language page.
        var switcher = new LangSwitcherView();
        try
        {
            Tap(switcher.Content);
            var page = Assert.IsType<LangSwitcherPage>(Shell.CurrentPage);
            // Tick returns the check image of a language frame, which is visible only for the
            // active language.
            Assert.True(Tick(page, "German").IsVisible);
            // The flag is reset so the later assertion proves that the switch itself sets it.
            storage.OffersRequireRefresh = false;

            // Choosing English swaps the resources at once and returns the shell to the legal
            // page.
            Tap(page.Descendants().OfType<Frame>().Single(f => f.AutomationId == "EnglishFrame"));
            Assert.Equal("Legal", Text("ViewsLegalPageTitle"));
            Assert.IsType<LegalPage>(Shell.CurrentPage);
            Assert.True(storage.OffersRequireRefresh);
            // Feed and offers reload after the switch; the waits look for their English titles.
            await Lib.Until(() => app.Get<IFeedApiService>().FeedItemsList?.Any(f => f.FeedItemTitle == "Our promise on sustainability") == true);
            await Lib.Until(() => storage.CurrentOfferAdvertisements?.Items?.Any(a => a.Title == "Fresh fruit to start the week") == true);

            // A second LanguageService is built from the same container, and its Init must pick up
            // the stored choice of English.
            var restarted = ActivatorUtilities.CreateInstance<LanguageService>(app.Services);
            restarted.Init();
            Assert.Equal("en", restarted.CurrentCulture.TwoLetterISOLanguageName);

            Tap(switcher.Content);
            page = Assert.IsType<LangSwitcherPage>(Shell.CurrentPage);
            Assert.True(Tick(page, "English").IsVisible);
            Assert.False(Tick(page, "German").IsVisible);
            Tap(page.Descendants().OfType<Frame>().Single(f => f.AutomationId == "GermanFrame"));
            Assert.Equal("Rechtliches", Text("ViewsLegalPageTitle"));
        }
        finally
        {
            // Puts German back even if an assertion fails.
            language.SwitchLanguage("de");
        }
    }

    /// <summary>
    /// The tick is the last Image inside the frame whose AutomationId is the language name followed
    /// by "Frame".
    /// </summary>
    static Image Tick(LangSwitcherPage page, string language) =>
        page.Descendants().OfType<Frame>().Single(f => f.AutomationId == language + "Frame").Descendants().OfType<Image>().Last();

    [Fact]
    public void Every_language_has_its_texts_and_an_unoffered_one_changes_nothing()
    {
        var language = app.Get<ILanguageService>();
        // Holds the expected legal-page title for each two-letter code, with German placed last so
        // the loop ends on the default.
        var titles = new Dictionary<string, string>
        {
            ["cs"] = "Právní informace", ["en"] = "Legal", ["fr"] = "Informations légales", ["nl"] = "Juridisch", ["pl"] = "Informacje prawne",
            ["ro"] = "Informații legale", ["tr"] = "Yasal bilgiler", ["uk"] = "Правова інформація", ["de"] = "Rechtliches"
        };
        try
        {
            foreach (var (code, title) in titles)
            {
                language.SwitchLanguage(code);
                Assert.Equal((code, title), (language.CurrentCulture.TwoLetterISOLanguageName, Text("ViewsLegalPageTitle")));
            }
            // Spanish is not in the dictionary. Switching to it must leave German, set last in the
            // loop, as the current culture and the active texts.
            language.SwitchLanguage("es");
            Assert.Equal(("de", "Rechtliches"), (language.CurrentCulture.TwoLetterISOLanguageName, Text("ViewsLegalPageTitle")));
        }
        finally
        {
            language.SwitchLanguage("de");
        }
    }

    [Fact]
    public async Task Employee_card_login_overview_restart_logout()
    {
        var employees = app.Get<IEmployeeService>();
        // Logs out first so the test starts unverified whatever earlier tests did.
        employees.Logout();
        var legal = await Open<LegalPage>("//LegalPage");
        ((Button)legal.FindByName("EmployeeLoginButton")).SendClicked();
        await Lib.Until(() => Shell.CurrentPage is AccountEmployeeScanPage);
        var scan = (AccountEmployeeScanPage)Shell.CurrentPage;
        var camera = (CameraBarcodeReaderView)scan.FindByName("BarcodeView");
        var staffNumber = (Entry)scan.FindByName("StaffNumberEntry");
        var submit = (Button)scan.FindByName("EmployeeLoginButton");

        int toasts = Snackbar.Shown.Count;
        // Feeding a card barcode must be accepted and must reveal the staff number entry.
        Assert.True(camera.Feed("8812", BarcodeFormat.Ean13));
        Assert.True(staffNumber.IsVisible);
        staffNumber.Text = "100871";
        submit.SendClicked();
        // Skip(toasts) looks only at toasts shown since this test began. A staff number the server
        // rejects keeps the scan page, shows the camera again and leaves the service unverified.
        await Lib.Until(() => Snackbar.Shown.Skip(toasts).Contains("Wir konnten dich nicht verifizieren."));
        Assert.Same(scan, Shell.CurrentPage);
        Assert.True(camera.IsVisible);
        Assert.False(employees.IsVerified);

        // The same card with the matching staff number reaches the overview, which shows the card
        // barcode and sets brightness to full.
        camera.Feed("8812", BarcodeFormat.Ean13);
        staffNumber.Text = "100234";
        submit.SendClicked();
        await Lib.Until(() => Shell.CurrentPage is AccountEmployeeOverviewPage);
        var overview = (AccountEmployeeOverviewPage)Shell.CurrentPage;
        Assert.Equal("Schulz, Jana", ((Label)overview.FindByName("EmployeeFullNameLabel")).Text);
        Assert.Equal("8812", ((BarcodeGeneratorView)overview.FindByName("BarcodeView")).Value);
        Assert.Equal(1f, ScreenBrightness.Default.Brightness);

        // A second EmployeeService from the same container. Start is retried inside the wait until
        // it loads the stored verified employee.
        var restarted = ActivatorUtilities.CreateInstance<EmployeeService>(app.Services);
        await Lib.Until(() => { restarted.Start(); return restarted.IsVerified; });
        Assert.Equal("Jana", restarted.Employee.Firstname);

        ((Button)overview.FindByName("EmployeeLoginButton")).SendClicked();
        // The overview's button logs out: the shell returns to the legal page, brightness goes
        // back down, and a fresh Start finds no employee.
        await Lib.Until(() => Shell.CurrentPage is LegalPage);
        Assert.NotEqual(1f, ScreenBrightness.Default.Brightness);
        Assert.Null(employees.Employee);
        restarted.Start();
        Assert.False(restarted.IsVerified);

        // a card the server no longer verifies is not loaded again at the next start
        await employees.Verify("100234", "8812");
        // A successful verification stores the card again, so a stored card exists before the
        // rejected attempt below.
        await Lib.Until(() => { restarted.Start(); return restarted.IsVerified; });
        // This verification is rejected for the same card, and the following Start must then not
        // load it.
        await employees.Verify("100871", "8812");
        restarted.Start();
        Assert.False(restarted.IsVerified);
    }

    [Fact]
    public void Rate_app_from_the_shell()
    {
        // Only requests made after this count are checked; Single fails if the command makes none
        // or more than one.
        int asked = CrossStoreReview.Requests.Count;
        ((CustomerAppShellViewModel)Shell.BindingContext).RateAppCommand.Execute(null);
        Assert.Equal("RequestReview", CrossStoreReview.Requests.Skip(asked).Single());
    }

    /// <summary>
    /// Returns storage with MyStore set, saving the first store from the server list if none is
    /// saved. The subscription is made before GetAllStores so the event cannot be missed, and it is
    /// removed in finally. WaitAsync throws a TimeoutException after 20 seconds.
    /// </summary>
    async Task<IStorageService> WithStore()
    {
        var storage = app.Get<IStorageService>();
        if (storage.MyStore != null) return storage;
        var received = new TaskCompletionSource<StoresReceivedEvent>(TaskCreationOptions.RunContinuationsAsynchronously);
        var sub = MessageBus.Instance.Subscribe<StoresReceivedEvent>(e => received.TrySetResult(e));
        try
        {
            app.Get<IStoreSearchService>().GetAllStores();
            storage.SaveMyStore((await received.Task.WaitAsync(TimeSpan.FromSeconds(20))).Stores.First());
        }
        finally
        {
            MessageBus.Instance.UnSubscribe(sub);
        }
        return storage;
    }
}
