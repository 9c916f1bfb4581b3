/*
 * Runs the catalog library's singletons against the test backend once Lib.PointLibraries has aimed
 * them at the hosts from the remote app config. Leaflet and catalogue calls return nothing useful
 * themselves. The tests wait for the singleton's event, then read its Catalog or Catalogs
 * property, which the next call overwrites. Offer lookups instead return tasks whose Result is
 * checked directly.
 */
using System.Globalization;
using Microsoft.Maui.Networking;
using QualaLia;
using QualaLia.Models;
using QualaLia.Schemas.Offers.Categories;
using Xunit;

namespace renbetro.Tests.Libraries;

/// <summary>003's jobs, through its singletons pointed at the hosts the remote config names.</summary>
[Collection("app")]
public class CatalogTests(AppFixture app)
{
    /// <summary>
    /// No from argument is passed, so an event from any sender counts. The handler is attached
    /// before call runs, so a fast reply is not missed.
    /// </summary>
    static Task Leaflets(Action call) => Lib.Next<EventArgs>(StoreCatalogService.Instance, nameof(StoreCatalogService.StoreCatalogReceived), call);

    [Fact]
    public async Task Store_leaflets_this_week_and_for_a_given_week()
    {
        await Lib.PointLibraries();
        var catalogs = StoreCatalogService.Instance;
        await Leaflets(() => catalogs.GetStoreCatalog("4021"));
        var flyer = Assert.Single(catalogs.Catalog.Flyers);
        // The flyer's week is the ISO week of the fixture's Monday, compared as a string.
        Assert.Equal(("Wochenprospekt", 4, ISOWeek.GetWeekOfYear(app.Data.Monday).ToString()), (flyer.Name, flyer.Pages, flyer.Week));
        Assert.Equal("Gartenbeilage", Assert.Single(catalogs.Catalog.SpecialCatalogs).Name);

        var next = app.Data.Monday.AddDays(7);
        // ISOWeek.GetYear is used rather than the calendar year, because a late-December Monday
        // can lie in week 1 of the next ISO year.
        await Leaflets(() => catalogs.GetStoreCatalogForWeek("4021", ISOWeek.GetYear(next), ISOWeek.GetWeekOfYear(next)));
        Assert.Equal(("Wochenprospekt (Vorschau)", 3), (catalogs.Catalog.Flyers[0].Name, catalogs.Catalog.Flyers[0].Pages));
        Assert.Empty(catalogs.Catalog.SpecialCatalogs);

        // A store without leaflets gives an empty Flyers list, not null.
        await Leaflets(() => catalogs.GetStoreCatalog("4705"));
        Assert.Empty(catalogs.Catalog.Flyers);
    }

    [Fact]
    public async Task Catalogue_pages_with_their_offers()
    {
        await Lib.PointLibraries();
        // a load while offline leaves nothing behind that answers the next load a second time
        Connectivity.SetNetworkAccess(NetworkAccess.None);
        CatalogService.Instance.LoadCatalogData("4021");
        Connectivity.SetNetworkAccess(NetworkAccess.Internet);
        // Counts only events raised by the library's own singleton. Interlocked is used because
        // the handler may run on another thread.
        int ready = 0;
        EventHandler<EventArgs> count = (sender, _) => { if (sender == CatalogService.Instance) Interlocked.Increment(ref ready); };
        CatalogService.Instance.CatalogDataReady += count;
        // the app listens to the same singletons and may answer first: wait for the library's own pages with their offers
        CatalogService.Instance.LoadCatalogData("4021");
        // Lib.Until polls every 100 ms for about ten seconds. Both conditions are needed because
        // Catalogs may already hold pages before this load's event arrives.
        await Lib.Until(() => ready > 0 && CatalogService.Instance.Catalogs?.Any(c => c.Kind == CatalogType.StoreCatalog && c.Pages.Any(p => p.Products?.Count > 0)) == true);
        // The extra second gives a leftover reply from the offline load time to raise a second
        // event, which the count of 1 below would catch.
        await Task.Delay(1000);
        CatalogService.Instance.CatalogDataReady -= count;
        Assert.Equal(1, ready);
        var leaflet = CatalogService.Instance.Catalogs.Single(c => c.Kind == CatalogType.StoreCatalog);
        Assert.Equal([2, 3, 3, 3], leaflet.Pages.Select(p => p.Products.Count));
        Assert.Equal("Rinderhackfleisch", leaflet.Pages[1].Products[0].Titel);
        Assert.EndsWith("-0.png", leaflet.Pages[0].ImageUrl);
        Assert.Equal(2, CatalogService.Instance.Catalogs.Single(c => c.Kind == CatalogType.SpecialCatalog).Pages.Count);
    }

    [Fact]
    public async Task Offers_of_a_page_and_a_category_and_categories()
    {
        await Lib.PointLibraries();
        var offers = OffersService.Instance;
        Assert.Equal(["A1006", "A2001", "A2002"], (await offers.GetOffersForPage("4021", 3)).Result.Angebote.Select(o => o.Id));
        Assert.Equal(["Bio-Äpfel", "Rispentomaten"], (await offers.GetOffersForCategory("101", "1", "4021")).Result.Angebote.Select(o => o.Titel));
        var nonFood = await offers.GetOfferCategories(OfferCategoryType.NonFood, "4106");
        Assert.Equal(["Haushalt", "Garten", "Elektronik"], nonFood.Result.Kategorien.Select(c => c.Title));
        Assert.Empty((await offers.GetOffersForPage("1011", 1)).Result.Angebote);
    }
}
