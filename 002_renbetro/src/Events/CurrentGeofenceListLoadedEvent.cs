/*
 * Delivers the current list of geofence regions. The alias makes GeofenceRegion resolve to the
 * backend model type, even if another namespace in scope defines a type with the same name.
 */
using EventBus.Maui.Interfaces;
using VelreVel.AppBackend.Model;
using GeofenceRegion = VelreVel.AppBackend.Model.GeofenceRegion;

namespace renbetro.Events;

public class CurrentGeofenceListLoadedEvent : IMessage
{

	public CurrentGeofenceListLoadedEvent(List<GeofenceRegion> geofenceRegions, bool main = false)
    {
        GeofenceRegions = geofenceRegions;
        IsOnMainThread = main;
    }

    public List<GeofenceRegion> GeofenceRegions { get; set; }
	public bool IsOnMainThread { get; set; }

}
