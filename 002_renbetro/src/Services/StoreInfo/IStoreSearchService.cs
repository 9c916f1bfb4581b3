using Real.StoreInfo;

namespace renbetro.Services.StoreInfo
{
    public interface IStoreSearchService
    {
        /// <summary>
        /// Hold the last backend search context 
        /// </summary>
        Real.StoreInfo.StoreSearchService StoreSearchBackendService { get; }
        /// <summary>
        /// Get the stores near gps
        /// </summary>
        /// <param name="latitude">The latitude</param>
        /// <param name="longitude">The longitude</param>
        /// <param name="radius">The radius</param>
        void GetStoresNearMe(double latitude, double longitude, int radius);
        /// <summary>
        /// Get the stores near a postcode
        /// </summary>
        /// <param name="text">The postcode</param>
        /// <param name="radius">The radius</param>
        void GetStoresNearMe(string text, int radius);
        /// <summary>
        /// Get all stores
        /// </summary>
        void GetAllStores();
        /// <summary>
        /// Requests details for the current MyStore. The result arrives later and is written to
        /// IStorageService.MyStoreInfo.
        /// </summary>
        void GetStoreInformations();
        /// <summary>
        /// Reloads all stores and saves the entry whose Bkz matches the current store.
        /// </summary>
        void RefreshCurrentStore();
    }
}
