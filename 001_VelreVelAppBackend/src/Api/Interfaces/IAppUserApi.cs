/*
 * Refit client declaration for AppUser endpoints, where every method passes authToken in the
 * X-API-Authorization header and returns an ApiResponse, so callers check the status and Content
 * rather than catching exceptions.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IAppUserApi
{
    [Get("/api/v1/AppUser/{id}")]
    Task<ApiResponse<AppUser>> GetUserById([Header("X-API-Authorization")] string authToken, [AliasAs("id")] string id);

    [Post("/api/v1/AppUser/account")]
    Task<ApiResponse<AppUser>> GetUserByNumber([Header("X-API-Authorization")] string authToken, [Body] AppUserByRossoRequest body);

    [Post("/api/v1/AppUser/request")]
    Task<ApiResponse<AppUser>> RequestUser([Header("X-API-Authorization")] string authToken, [Body] AppUserRequest body);

    [Post("/api/v1/AppUser")]
    Task<ApiResponse<string>> CreateNewUser([Header("X-API-Authorization")] string authToken, [Body] AppUser body);

    /// <summary>
    /// The id travels in the route while the full AppUser goes in the body.
    /// </summary>
    [Put("/api/v1/AppUser/{id}")]
    Task<ApiResponse<string>> UpdateUser(
        [Header("X-API-Authorization")] string authToken, [AliasAs("id")] string id, [Body] AppUser body);
}
