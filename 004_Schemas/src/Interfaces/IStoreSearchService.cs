/*
 * Declares the store search GET endpoints, each returning ApiResponse so that status and body
 * arrive together.
 */
using Real.StoreInfo.Schemas.Search;
using Refit;
using System.Threading.Tasks;

namespace Real.StoreInfo.Interfaces
{
    public interface IStoreSearchService
    {
        [Get("/realmaerkte.json?mode=full")]
        Task<ApiResponse<StoreFinderResult>> GetAllStores();

        /// <summary>
        /// Query keys come from AliasAs, not from the C# parameter names.
        /// </summary>
        [Get("/realmaerkte.json?lat={lat}&lng={lng}&radius={radius}&mode=full")]
        Task<ApiResponse<StoreFinderResult>> GetStoresNearby([AliasAs("lat")] double latitude, [AliasAs("lng")] double longitude, [AliasAs("radius")] int radius);
    }
}
