/*
 * Refit client declaration for version data and device uploads, with every call authorized through
 * X-API-Authorization.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IVersionApi
{
    [Get("/api/v1/Version")]
    Task<ApiResponse<IEnumerable<VersionInfo>?>> GetVersions([Header("X-API-Authorization")] string authToken);

    /// <summary>
    /// Shares the /api/v1/Version path with GetVersions, and only the POST verb tells them apart.
    /// </summary>
    [Post("/api/v1/Version")]
    Task<ApiResponse<DeviceData>> UploadDeviceInfo([Body] DeviceData body, [Header("X-API-Authorization")] string authToken);

    /// <summary>
    /// Two route segments select a version list by app and platform, while GetVersion uses a single
    /// id segment on the same base path.
    /// </summary>
    [Get("/api/v1/Version/{appid}/{platform}")]
    Task<ApiResponse<IEnumerable<VersionInfo>?>> GetLatestVersion([AliasAs("appid")] string appid, [AliasAs("platform")] string platform, [Header("X-API-Authorization")] string authToken);

    [Get("/api/v1/Version/{id}")]
    Task<ApiResponse<IEnumerable<VersionInfo>?>> GetVersion([AliasAs("id")] string id, [Header("X-API-Authorization")] string authToken);
}
