/*
 * Contract for the weekly offers service: the shared catalog and offers singletons, the cached
 * catalog list, validity and store-ownership checks for a catalog, store and catalog event
 * handlers, and offer and category downloads.
 */
using renbetro.Events;

using QualaLia;
using QualaLia.Models;

using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.WeeklyOffers
{
    public interface IWeeklyOffersService
    {
        StoreCatalogService StoreCatalogInstance { get; }

        CatalogService CatalogInstance { get; }

        OffersService OffersInstance { get; }

        List<CatalogModel> Catalogs { get; set; }

        bool CurrentCatalogIsValid(Models.Catalog catalog);

        bool CurrentCatalogIsFromMyStore(Models.Catalog catalog, StoreInfo.Models.Store myStore);

        void OnStoreChanged(MyStoreChangedEvent e);

        void OnCurrentCatalogLoaded(CurrentCatalogLoadedEvent e);

        Task<bool> DownloadAllOffers();

        /// <summary>
        /// Returns the products of one category to the caller without storing them.
        /// </summary>
        Task<List<Models.Product>> DownloadSingleCategoryProducts(string categoryId);

        Task<bool> DownloadAllOfferCategories();
    }
}
