// Stands in for the platform code (Platforms/Android/Helpers) that asks the device for tracking permission.
// This machine has no tracking permission to ask: the answer is always "not determined".
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.Models;

namespace renbetro.Platforms.Android.Helpers;

public static class TrackingTransparencyHelper
{
    public static void CheckTrackingPermission()
    {
        MessageBus.Instance.Publish(new TrackingTransparencyPermissionEvent(CrossATTStatus.NotDetermined));
    }
}
