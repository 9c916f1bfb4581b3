/*
 * Refit client declaration that lists every store or fetches one by id, with each result wrapped
 * in ApiResponse as nullable content.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IStores
{
    [Get("/api/v1/Stores")]
    Task<ApiResponse<List<StoreInfoModel>?>> GetAllStores([Header("X-API-Authorization")] string authToken);

    [Get("/api/v1/Stores/{id}")]
    Task<ApiResponse<StoreInfoModel?>> GetStoreByBkz([Header("X-API-Authorization")] string authToken, [AliasAs("id")] string id);
}
