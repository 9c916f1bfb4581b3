/*
 * Refit client declaration that fills appId and platform into the AppConfig route and sends
 * authToken as the X-API-Authorization header.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IAppConfigApi
{
    [Get("/api/v1/AppConfig/{appId}/{platform}")]
    Task<ApiResponse<AppConfigModel>> GetConfig([Header("X-API-Authorization")] string authToken, [AliasAs("appId")] string appId, [AliasAs("platform")] string platform);
}
