/*
 * Exercises the weekly offers page against the fixture's backend data: leaflets, the ad, the
 * category filter, paging of the product list, product details, adding products to shopping lists
 * and switching store by link. Offers picks a store the way the store choice does and waits on bus
 * events for the stores, the categories and the offers-position ads. It then polls until the page
 * and storage agree on that store's catalog, with the default category and 11 products. Tests that
 * add rows to app.Data, change the culture, or switch store or language undo it in finally blocks,
 * since the fixture data is shared.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using CommunityToolkit.Maui.Alerts;
using EventBus.Maui;
using renbetro.Customer;
using renbetro.Customer.ImageGallery.Views;
using renbetro.Customer.WeeklyOffers.ViewModels;
using renbetro.Customer.WeeklyOffers.Views;
using renbetro.Events;
using renbetro.Services.AdvertisementApi;
using renbetro.Services.Language;
using renbetro.Services.ShoppingList;
using renbetro.Services.Storage;
using renbetro.Services.StoreInfo;
using renbetro.Services.WeeklyOffers;
using renbetro.Tests.Libraries;
using Xunit;
using Product = renbetro.Services.WeeklyOffers.Models.Product;

namespace renbetro.Tests.App;

/// <summary>This week's leaflets, the offers with their categories, product details and the store switch by link.</summary>
[Collection("app")]
public class OffersTests(AppFixture app)
{
    /// <summary>
    /// These properties resolve the service on each access instead of caching it.
    /// </summary>
    CustomerAppShell Shell => app.Get<CustomerAppShell>();
    IStorageService Storage => app.Get<IStorageService>();
    /// <summary>
    /// The resource must be a string, or the cast throws.
    /// </summary>
    string T(string key) => (string)app.App.Resources[key];

    [Fact]
    public async Task Leaflets_of_my_store_are_stored_kept_over_a_restart_and_open_at_a_tapped_or_linked_page()
    {
        var (page, vm) = await Offers("4021");
        var catalog = Storage.CurrentCatalog;
        // Leaflet image URLs are built from the fixture backend, the store bkz and the ISO year
        // and two-digit week; pages are numbered from 0.
        string prefix = $"https://127.0.0.1:5080/images/leaflets/4021-hz-{ISOWeek.GetYear(app.Data.Monday)}{ISOWeek.GetWeekOfYear(app.Data.Monday):00}-";
        Assert.Equal(("Wochenprospekt", ISOWeek.GetWeekOfYear(app.Data.Monday)), (catalog.Name, catalog.Week));
        // Store 4021's leaflet has four pages, numbered 0 to 3.
        Assert.Equal(Enumerable.Range(0, 4).Select(i => $"{prefix}{i}.png"), catalog.Pages.Select(p => p.ImageUrl));

        // Clearing the catalog and calling Start again checks that the catalog comes back from
        // what was stored, as after a restart.
        Storage.CurrentCatalog = null;
        Storage.Start();
        Assert.Equal(catalog.Pages.Select(p => p.ImageUrl), Storage.CurrentCatalog.Pages.Select(p => p.ImageUrl));

        page.OnBookIconTapped(null, EventArgs.Empty);
        var overview = Assert.IsType<WeeklyOffersOverviewPage>(Shell.CurrentPage);
        var pages = overview.FindByName<CollectionView>("WeeklyOffersOverviewCollectionView");
        Assert.Equal(4, pages.ItemsSource.Cast<object>().Count());
        // The third page's item is built from the overview's template and bound to the third
        // source item, as the list would realise it.
        var third = (PageItemView)pages.ItemTemplate.CreateContent();
        third.BindingContext = pages.ItemsSource.Cast<object>().ElementAt(2);
        third.OnPageTapped(third, EventArgs.Empty);
        // The position label counts from 1 (3), while the carousel below counts from 0 (2).
        await Lib.Until(() => Shell.CurrentPage == page && vm.CurrentPagePositionLabel == 3);
        Assert.Equal(2, Header(page).Descendants().OfType<CarouselView>().Single().Position);

        // The pageNumber route query opens the leaflet at that one-based page.
        await Shell.GoToAsync("//WeeklyOffersPage?pageNumber=4");
        await Lib.Until(() => vm.CurrentPagePositionLabel == 4);
    }

    [Fact]
    public async Task Offers_header_shows_leaflet_ad_and_filter_and_a_chosen_or_linked_category_until_reset()
    {
        var (page, vm) = await Offers("4021");
        var header = Header(page);
        var texts = header.Descendants().OfType<Label>().Where(l => l.IsVisible).Select(l => l.Text).ToList();
        // This yields, for example, "KW 07" for ISO week 7.
        var week = $"KW {ISOWeek.GetWeekOfYear(app.Data.Monday):00}";
        Assert.Contains(texts, t => t.Contains(week));
        Assert.Contains($"{T("ViewsWeeklyOffersPageCategoryText")}: {T("ViewsWeeklyOffersPageDefaultCategoryTitle")}", texts);
        // While the network is online, the offline notice must not be among the visible labels.
        Assert.DoesNotContain(T("ViewsWeeklyHeaderViewOfflineNoticeLabelText"), texts);
        Assert.Equal(4, header.Descendants().OfType<CarouselView>().Single().ItemsSource.Cast<object>().Count());
        await Lib.Until(() => vm.CurrentAdvertisement?.Id == "AD1" && vm.IsAdsAvailable);

        // The answer is queued right before the command and cleared right after, so a leftover
        // answer cannot reach a later prompt.
        DialogAnswers.Enqueue("Obst & Gemüse");
        vm.OpenCategorySelectionCommand.Execute(null);
        DialogAnswers.Clear();
        await Lib.Until(() => Titles(vm).SequenceEqual(["Bio-Äpfel", "Rispentomaten"]));
        // With a category chosen, the ad switches to that category's image.
        Assert.EndsWith("/images/categories/101.png", vm.CurrentAdvertisement.ImageUrl);
        int opened = DeviceRequests.Log.Count;
        vm.OnAdsItemTapped.Execute(null);
        // Skip(opened) looks only at requests logged after the tap.
        await Lib.Until(() => DeviceRequests.Log.Skip(opened).Contains($"Browser {AppFixture.BackendUrl}/realangebote/kategorien/101/"));

        // The categoryId route query sets the filter directly; category 202 in the fixture is
        // "Garten".
        await Shell.GoToAsync("//WeeklyOffersPage?categoryId=202");
        await Lib.Until(() => Titles(vm).SequenceEqual(["Gartenschlauch", "Blumenerde"]));
        Assert.Equal($"{T("ViewsWeeklyOffersPageCategoryText")}: Garten", vm.CategoryFilterLabelText);

        DialogAnswers.Enqueue(T("ViewsWeeklyOffersPageDefaultCategoryTitle"));
        vm.OpenCategorySelectionCommand.Execute(null);
        DialogAnswers.Clear();
        // Choosing the default category brings back all 11 products and the AD1 ad.
        await Lib.Until(() => vm.CurrentCatalogProducts.Count == 11 && vm.CurrentAdvertisement.Id == "AD1");

        Connectivity.SetNetworkAccess(NetworkAccess.None);
        // The network is restored in finally so that later tests are not left offline.
        try { Assert.True(header.Descendants().OfType<Label>().Single(l => l.Text == T("ViewsWeeklyHeaderViewOfflineNoticeLabelText")).IsVisible); }
        finally { Connectivity.SetNetworkAccess(NetworkAccess.Internet); }
    }

    [Fact]
    public async Task Offers_list_loads_the_next_page_at_its_threshold_until_a_page_comes_back_empty()
    {
        var (page, vm) = await Offers("4021");
        // These 45 clones of the first offer get ids X00 to X44, so the default category then
        // holds 11 + 45 = 56 offers.
        var extra = Enumerable.Range(0, 45).Select(i => { var o = (JsonObject)app.Data.Offers[0].DeepClone(); o["id"] = $"X{i:00}"; return o; }).ToList();
        extra.ForEach(app.Data.Offers.Add);
        try
        {
            DialogAnswers.Enqueue(T("ViewsWeeklyOffersPageDefaultCategoryTitle"));
            vm.OpenCategorySelectionCommand.Execute(null);
            DialogAnswers.Clear();
            // The first page of results holds 50 products.
            await Lib.Until(() => vm.CurrentCatalogProducts.Count == 50);

            var list = page.FindByName<ProductsCollectionView>("ProductsCollectionView");
            // Scrolling to index 48 crosses the remaining-items threshold and loads the next page,
            // which adds 6 products (56) and leaves a threshold of 2.
            list.SendScrolled(new ItemsViewScrolledEventArgs { LastVisibleItemIndex = 48 });
            await Lib.Until(() => vm.CurrentCatalogProducts.Count == 56 && list.RemainingItemsThreshold == 2);
            list.SendScrolled(new ItemsViewScrolledEventArgs { LastVisibleItemIndex = 55 });
            // Scrolling to the end requests a page that comes back empty, which sets the threshold
            // to -1 and stops further loads.
            await Lib.Until(() => list.RemainingItemsThreshold == -1);
            // 56 distinct ids show that paging added no product twice.
            Assert.Equal(56, vm.CurrentCatalogProducts.Select(p => p.Id).Distinct().Count());

            ScrollToRequestEventArgs scrolled = null;
            list.ScrollToRequested += (_, e) => scrolled = e;
            // Tapping the move-to-top control must ask the list to scroll to index 0, aligned at
            // the start.
            page.FindByName<Frame>("MoveToTopControl").GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped();
            Assert.Equal((0, ScrollToPosition.Start), (scrolled.Index, scrolled.ScrollToPosition));
        }
        finally
        {
            extra.ForEach(o => app.Data.Offers.Remove(o));
        }
    }

    [Fact]
    public async Task Offers_ad_opens_its_link_and_new_ads_replace_it_without_leaving_the_page()
    {
        var (page, vm) = await Offers("4021");
        vm.OnAdsItemTapped.Execute(null);
        await Lib.Until(() => DeviceRequests.Log.Any(l => l.StartsWith("Browser") && l.Contains("https://www.example.com/obst")));

        // ads asked for again (as on a language or store change) until the newest answer is the one shown
        Task Shown(string id) => Lib.Until(() => { if (vm.CurrentAdvertisement?.Id != id) app.Get<IAdsApiService>().GetAds(); return vm.CurrentAdvertisement?.Id == id; });
        var first = app.Data.Ads[0];
        // With the first ad removed, AD2 becomes the first ad served.
        app.Data.Ads.RemoveAt(0);
        try
        {
            await Shown("AD2");
            Assert.Same(page, Shell.CurrentPage);
        }
        finally
        {
            app.Data.Ads.Insert(0, first);
            // AD1 is put back and the test waits until it shows, so later tests start from the
            // usual ad.
            await Shown("AD1");
        }
    }

    [Fact]
    public async Task Product_details_show_price_unit_price_validity_and_image_and_share_the_product()
    {
        var (page, vm) = await Offers("4021");
        // The first product of store 4021's default list is "Bio-Äpfel"; the card is bound to it
        // without a list around it.
        var card = Card(vm.CurrentCatalogProducts[0]);
        card.OnProductTapped(card, EventArgs.Empty);
        var details = Assert.IsType<ProductDetailsPage>(Shell.CurrentPage);
        try
        {
            var header = details.Descendants().OfType<ProductDetailsHeaderView>().Single();
            var texts = header.Descendants().OfType<Label>().Select(l => l.Text).ToList();
            Assert.Contains("Bio-Äpfel", texts);
            Assert.Contains("1 kg = 1,99", texts);
            // The price is split into a units label and a cents label.
            Assert.Equal(("1", "99"), (header.FindByName<Label>("PriceInUnits").Text, header.FindByName<Label>("PriceInCents").Text));
            // Validity runs from the fixture's Monday through the sixth day after it, in
            // dd.MM.yyyy format.
            Assert.Equal($"{T("ViewsProductDetailsPageValidityDateOfCurrentCatalogString1")} {app.Data.Monday:dd.MM.yyyy} {T("ViewsProductDetailsPageValidityDateOfCurrentCatalogString2")} {app.Data.Monday.AddDays(6):dd.MM.yyyy}",
                header.FindByName<Label>("ValidityLabel").Text);
            var image = (UriImageSource)header.FindByName<Image>("ProductDetailImage").Source;
            Assert.Equal($"{AppFixture.BackendUrl}/images/offers/A1001.png", image.Uri.ToString());

            details.Descendants().OfType<Components.Views.ShareButton>().Single().Descendants().OfType<Image>().Single()
                .GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped();
            // The share request carries the product image URI and its title, followed by the
            // shop's leaflet URL on a new line.
            await Lib.Until(() => DeviceRequests.Log.Contains($"Share {image.Uri}: Bio-Äpfel{Environment.NewLine}https://www.shop.example/markt/wochenprospekte/ "));
        }
        finally
        {
            // Popping the details page restores the offers page for later tests.
            await Shell.Navigation.PopAsync();
        }
    }

    [Fact]
    public async Task Product_goes_to_the_shopping_list_chosen_in_the_prompt_from_card_and_details()
    {
        var (_, vm) = await Offers("4021");
        var service = app.Get<IShoppingListService>();
        var lists = service.ShoppingListCollection;
        // Only the collection's last item, the add card, remains, so no real list exists. With no
        // dialog answer queued, the name prompt that follows is cancelled.
        service.ShoppingListCollection = new() { lists.Last() }; // no list yet: the name prompt is cancelled, nothing is added
        DialogAnswers.Clear();
        Card(vm.CurrentCatalogProducts[1]).OnAddProductToShoppingListTapped(null, EventArgs.Empty);
        // The original collection comes back before the list is created, so "Angebote" joins the
        // real lists.
        service.ShoppingListCollection = lists;
        Assert.Empty(lists.Last().Entries);
        DialogAnswers.Enqueue("Angebote");
        // Publishing this event with a queued name creates the list through the same prompt the
        // app uses.
        MessageBus.Instance.Publish(new CreateShoppingListEvent(false));
        DialogAnswers.Clear();
        var chosen = lists.Single(l => l.Name == "Angebote");
        try
        {
            var product = vm.CurrentCatalogProducts[1];
            // Each add asks which list to use, so an answer is queued before each of the two taps.
            DialogAnswers.Enqueue("Angebote");
            Card(product).OnAddProductToShoppingListTapped(null, EventArgs.Empty);
            DialogAnswers.Enqueue("Angebote");
            var details = new ProductDetailsPage(product);
            details.Descendants().OfType<ProductDetailsHeaderView>().Single().OnAddProductToShoppingListTapped(null, EventArgs.Empty);
            DialogAnswers.Clear();
            // Both adds, one from the card and one from the details header, land in the chosen
            // list.
            Assert.Equal(["Rispentomaten", "Rispentomaten"], chosen.Entries.Select(e => e.Text));
            Assert.All(lists.Where(l => l != chosen), l => Assert.DoesNotContain(l.Entries, e => e.Text == "Rispentomaten"));
            // Snackbar.Shown records the messages shown; [^1] is the newest one.
            Assert.Equal(T("ViewsShoppingListOverviewPageToastProductAddedToListText"), Snackbar.Shown[^1]);
        }
        finally
        {
            app.Get<IShoppingListService>().RemoveShoppingList(chosen);
        }
    }

    [Fact]
    public async Task Offers_link_for_another_store_asks_in_the_app_language_and_makes_it_my_store()
    {
        var (_, vm) = await Offers("4021");
        var language = app.Get<ILanguageService>();
        try
        {
            language.SwitchLanguage("en");
            // "Yes" answers the prompt that asks whether the linked store should become my store.
            DialogAnswers.Enqueue("Yes");
            await Shell.GoToAsync("//WeeklyOffersPage?bkz=4106");
            await Lib.Until(() => Storage.MyStore?.Bkz == "4106" && vm.CurrentCatalog?.Bkz == "4106");
            DialogAnswers.Clear();
        }
        finally
        {
            DialogAnswers.Clear();
            language.SwitchLanguage("de");
            // Offers("4021") makes 4021 my store again and waits until the page has reloaded it.
            await Offers("4021");
        }
    }

    [Fact]
    public async Task Downloads_before_the_language_is_loaded_ask_in_German_and_a_non_numeric_leaflet_week_falls_back_to_its_validity()
    {
        await Offers("4021");
        // The cast to the concrete service gives access to DownloadSingleCategoryProducts and
        // GetCatalog.
        var service = (WeeklyOffersService)app.Get<IWeeklyOffersService>();
        var culture = Storage.CurrentCulture;
        // A null culture stands for the state before the language is loaded; the download is still
        // expected to return category 101's products.
        Storage.CurrentCulture = null;
        try
        {
            Assert.Equal(["Bio-Äpfel", "Rispentomaten"], (await service.DownloadSingleCategoryProducts("101")).Select(p => p.Titel));
        }
        finally
        {
            Storage.CurrentCulture = culture;
        }
        // "KW 7" cannot be parsed as a number, so the week is expected to come from ValidFromDate,
        // whose ISO week is 7.
        var flyer = new QualaLia.Schemas.Catalog.Flyer { Week = "KW 7", Pages = 1, ImagesBaseURL = "http://host/", ValidFromDate = new DateTime(2026, 2, 9) };
        Assert.Equal(7, service.GetCatalog(flyer).Week);
    }

    [Fact]
    public async Task Image_gallery_shows_the_image_its_route_names()
    {
        // The image URL is escaped so that its own query string travels as the single image route
        // parameter.
        await Shell.GoToAsync("ImageGalleryPage?image=" + Uri.EscapeDataString("https://127.0.0.1:5080/images/offers/A1002.png?w=1&h=2"));
        var gallery = Assert.IsType<ImageGalleryPage>(Shell.CurrentPage);
        try
        {
            // The gallery is expected to show the URL unescaped, including its own query.
            Assert.Equal("https://127.0.0.1:5080/images/offers/A1002.png?w=1&h=2", ((UriImageSource)gallery.FindByName<Image>("ImageControl").Source).Uri.ToString());
        }
        finally
        {
            await Shell.Navigation.PopAsync();
        }
    }

    static List<string> Titles(WeeklyOffersPageViewModel vm) => vm.CurrentCatalogProducts.Select(p => p.Titel).ToList();

    /// <summary>
    /// The card is built without a list, bound directly to the product.
    /// </summary>
    static ProductCardView Card(Product product) => new() { BindingContext = product };

    /// <summary>The offers list's header as its template builds it, on the list's header object.</summary>
    static View Header(WeeklyOffersPage page)
    {
        var list = page.FindByName<ProductsCollectionView>("ProductsCollectionView");
        // The header view is created from the template and bound to the list's Header object by
        // hand, since the list is not rendered.
        var header = (View)list.HeaderTemplate.CreateContent();
        header.BindingContext = list.Header;
        return header;
    }

    /// <summary>MyStore chosen from the server's stores as the store choice does; then the offers page of the shell, loaded.</summary>
    async Task<(WeeklyOffersPage, WeeklyOffersPageViewModel)> Offers(string bkz)
    {
        app.Get<IWeeklyOffersService>();
        // The shell is sent Appearing only once across tests.
        if (!Shell.IsAppeared) Shell.SendAppearing();
        await Shell.GoToAsync("//WeeklyOffersPage");
        var page = Assert.IsType<WeeklyOffersPage>(Shell.CurrentPage);
        var vm = page.BindingContext;

        // One source per awaited event; TrySetResult ignores repeats.
        var stores = new TaskCompletionSource<StoresReceivedEvent>();
        TaskCompletionSource categories = new(), ads = new();
        var subs = (MessageBus.Instance.Subscribe<StoresReceivedEvent>(e => stores.TrySetResult(e)),
                    MessageBus.Instance.Subscribe<AllOffersCategoriesLoadedEvent>(_ => categories.TrySetResult()),
                    MessageBus.Instance.Subscribe<AdsReceivedEvent>(e => { if (e.AdsReceivedData.Position == "offers") ads.TrySetResult(); }));
        try
        {
            app.Get<IStoreSearchService>().GetAllStores();
            // First is used here rather than Single, so a duplicate bkz in the store list does not
            // fail this helper.
            Storage.SaveMyStore((await stores.Task.WaitAsync(TimeSpan.FromSeconds(20))).Stores.First(s => s.Bkz == bkz));
            await Task.WhenAll(categories.Task, ads.Task).WaitAsync(TimeSpan.FromSeconds(20));
        }
        finally
        {
            // All three handlers are removed even when a wait timed out.
            MessageBus.Instance.UnSubscribe(subs.Item1);
            MessageBus.Instance.UnSubscribe(subs.Item2);
            MessageBus.Instance.UnSubscribe(subs.Item3);
        }
        // The page and storage must both carry the store's catalog, and the default category
        // "00000000" must be selected with 11 products.
        bool Loaded() => vm.CurrentCatalog?.Bkz == bkz && Storage.CurrentCatalog?.Bkz == bkz && vm.HasCategories
                         && vm.SelectedCategory?.Id == "00000000" && vm.CurrentCatalogProducts?.Count == 11;
        await Lib.Until(Loaded);
        await Task.Delay(500); // the leaflet download may still reset the list once
        await Lib.Until(Loaded);
        return (page, vm);
    }
}
