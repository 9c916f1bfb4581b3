/*
 * Declares GetGeofences, which yields a possibly null sequence of GeofenceRegion, and
 * SendGeofenceEvent, which returns void and so gives callers nothing to await.
 */
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using Refit;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface GeofenceApiInterface
{
    Task<IEnumerable<GeofenceRegion>?> GetGeofences();

    void SendGeofenceEvent(string appUserId, string geofenceId, GeofenceState state);
}
