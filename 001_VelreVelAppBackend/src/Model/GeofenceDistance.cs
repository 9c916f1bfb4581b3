/*
 * Holds a distance as a double count of kilometers.
 */
namespace VelreVel.AppBackend.Model;

public class GeofenceDistance
{
    public double TotalKilometers { get; set; }
}
