/*
 * Refit client declaration that fetches an AppNoticeModel for an appId and platform route, with
 * authorization sent in the X-API-Authorization header.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface INoticeApi
{
    [Get("/api/v1/Notice/{appId}/{platform}")]
    Task<ApiResponse<AppNoticeModel>> GetNotice([Header("X-API-Authorization")] string authToken, [AliasAs("appId")] string appId, [AliasAs("platform")] string platform);
}
