using EventBus.Maui.Interfaces;
using VelreVel.AppBackend.Model;

namespace renbetro.Events;

public class CurrentGeofenceListLoadedEvent : IMessage
{

	public CurrentGeofenceListLoadedEvent(List<GeofenceRegion> geofenceRegions, bool main)
    {
        GeofenceRegions = geofenceRegions;
        IsOnMainThread = main;
    }

    public List<GeofenceRegion> GeofenceRegions { get; set; }
	public bool IsOnMainThread { get; set; }

}
