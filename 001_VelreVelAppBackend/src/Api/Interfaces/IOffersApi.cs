/*
 * Refit client declaration for offer endpoints, where each GET puts bkz and langCode in the route
 * or query, sends authToken as X-API-Authorization and returns a nullable schema inside
 * ApiResponse.
 */
using VelreVel.AppBackend.Model;
using Refit;
using QualaLia.Schemas.Offers;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IOffersApi
{
    /// <summary>
    /// page is an int inserted into the query, so a value of 2 is sent as page=2.
    /// </summary>
    [Get("/api/v1/Offers/{bkz}/?page={page}&langCode={langCode}")]
    Task<ApiResponse<OffersSchema?>> GetOffers([Header("X-API-Authorization")] string authToken, [AliasAs("bkz")] string bkz, [AliasAs("page")] int page, [AliasAs("langCode")] string langCode);

    /// <summary>
    /// type is plain text here and fills the route segment ahead of the bkz and langCode query
    /// values.
    /// </summary>
    [Get("/api/v1/Offers/categories/{type}/?bkz={bkz}&langCode={langCode}")]
    Task<ApiResponse<CategorySchemaModel?>> GetCategories([Header("X-API-Authorization")] string authToken, [AliasAs("type")] string type, [AliasAs("bkz")] string bkz, [AliasAs("langCode")] string langCode);

    [Get("/api/v1/Offers/category/{categoryId}/?bkz={bkz}&langCode={langCode}")]
    Task<ApiResponse<OffersSchema?>> GetOffersByCategory([Header("X-API-Authorization")] string authToken, [AliasAs("categoryId")] string categoryId, [AliasAs("bkz")] string bkz, [AliasAs("langCode")] string langCode);
}
