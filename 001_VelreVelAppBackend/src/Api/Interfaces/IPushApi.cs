/*
 * Refit client declaration for creating, reading, updating and deleting a RegisteredPushUser by
 * Id, plus a OneSignal send call, and every method sends authToken as X-API-Authorization.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IPushApi
{
    [Get("/api/v1/Push/{Id}")]
    Task<ApiResponse<RegisteredPushUser?>> GetPushUser([AliasAs("Id")] string id, [Header("X-API-Authorization")] string authToken);

    [Post("/api/v1/Push")]
    Task CreatePushUser([Body] RegisteredPushUser body, [Header("X-API-Authorization")] string authToken);

    [Put("/api/v1/Push/{Id}")]
    Task UpdatePushUser([AliasAs("Id")] string id, [Body] RegisteredPushUser body, [Header("X-API-Authorization")] string authToken);

    /// <summary>
    /// Returns a plain Task, so Refit signals a non-success status by throwing rather than through
    /// a response object.
    /// </summary>
    [Delete("/api/v1/Push/{Id}")]
    Task DeletePushUser([AliasAs("Id")] string id, [Header("X-API-Authorization")] string authToken);

    [Post("/api/v1/Push/send/onesignal")]
    Task SendViaOneSignal([Body] OneSignalUserNotificationModel body, [Header("X-API-Authorization")] string authToken);
}
