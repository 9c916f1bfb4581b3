/*
 * Declares what a weekly offers service must provide: access to catalog and offer services and a
 * list of catalogs, checks on whether a catalog is valid and belongs to a given store, handlers
 * for store, catalog and offer events, and asynchronous downloads of offers, offer categories and
 * one category's products.
 */
using QualaLia;
using QualaLia.Models;
using QualaLia.Schemas.Catalog;
using renbetro.Events;
using renbetro.Services.StoreInfo.Models;

namespace renbetro.Services.WeeklyOffers;

public interface IWeeklyOffersService
{
    /// <summary>
    /// Default member that always returns the shared StoreCatalogService.Instance; it can only be
    /// reached through a reference typed as this interface.
    /// </summary>
    public StoreCatalogService StoreCatalogInstance => StoreCatalogService.Instance;

    CatalogService CatalogInstance { get; }

    OffersService OffersInstance { get; }

    List<CatalogModel> Catalogs { get; set; }

    bool CurrentCatalogIsValid(Models.Catalog catalog);

    bool CurrentCatalogIsFromMyStore(Models.Catalog catalog, Store myStore);

    void OnStoreChanged(MyStoreChangedEvent e);

    void OnCurrentCatalogLoaded(CurrentCatalogLoadedEvent e);

    void OnAllOffersLoaded(AllOffersLoadedEvent e);

    Task<bool> DownloadAllOffers();
    
    Task<List<Models.Product>> DownloadSingleCategoryProducts(string categoryId);

    Task<bool> DownloadAllOfferCategories();

    void OnCatalogDataReady(object sender, EventArgs e);

    void OnStoreCatalogReceived(object sender, EventArgs e);

    CatalogModel GetCatalog(Flyer catalog);

    CatalogModel GetCatalog(SpecialCatalog catalog);
}
