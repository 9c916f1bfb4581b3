/*
 * Reports a state change for one geofence, with an optional user and the event time.
 */
namespace VelreVel.AppBackend.Model;

public class GeofenceEventRequest
{
    public string? AppUserId { get; set; }

    public string GeofenceId { get; set; } = default!;

    public GeofenceState State { get; set; }

    public DateTime Timestamp { get; set; }
}
