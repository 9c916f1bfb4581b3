/*
 * Delivers the tracking permission status that resulted from the check.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.Models;

namespace renbetro.Events;

public class TrackingTransparencyPermissionEvent : IMessage
{

	public TrackingTransparencyPermissionEvent(CrossATTStatus permission, bool mainThread = false)
    {
        Permission = permission;
        IsOnMainThread = mainThread;
    }

	public CrossATTStatus Permission { get; set; }
	public bool IsOnMainThread { get; set; }

}
