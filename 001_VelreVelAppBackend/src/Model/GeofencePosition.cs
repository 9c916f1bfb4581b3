/*
 * Holds a latitude and longitude pair as doubles.
 */
namespace VelreVel.AppBackend.Model;

public class GeofencePosition
{
    public double Latitude { get; set; }

    public double Longitude { get; set; }
}
