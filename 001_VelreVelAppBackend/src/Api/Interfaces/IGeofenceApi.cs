/*
 * Refit client declaration for listing geofences and posting geofence events, and since Refit
 * binds by attribute, putting the body before the header in SubmitGeofenceEvent changes nothing.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IGeofenceApi
{
    [Get("/api/v1/Geofence")]
    Task<ApiResponse<IEnumerable<GeofenceRegion>?>> GetGeofences([Header("X-API-Authorization")] string authToken);

    [Post("/api/v1/Geofence/event")]
    Task SubmitGeofenceEvent([Body] GeofenceEventRequest body, [Header("X-API-Authorization")] string authToken);
}
