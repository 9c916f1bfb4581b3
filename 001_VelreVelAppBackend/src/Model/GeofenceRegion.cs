/*
 * Describes one geofence by two ids, a centre position and a radius distance.
 */
namespace VelreVel.AppBackend.Model;

public class GeofenceRegion
{
    public string? Id { get; set; }

    public string? Identifier { get; set; }

    public GeofencePosition Position { get; set; } = default!;

    public GeofenceDistance Radius { get; set; } = default!;
}
