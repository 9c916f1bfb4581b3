// Stands in for the platform code (Platforms/Android/Helpers) that asks for tracking consent.
// Android has no system prompt: it asks the shell to show the app's own consent prompt (CustomerAppShellViewModel).
using EventBus.Maui;
using renbetro.Events;

namespace renbetro.Platforms.Android.Helpers;

public static class TrackingTransparencyHelper
{
    /// <summary>
    /// Returns nothing. How tracking consent is handled is left entirely to subscribers of the
    /// published event.
    /// </summary>
    public static void CheckTrackingPermission()
    {
        MessageBus.Instance.Publish(new TrackingTransparencyCheckEvent(true));
    }
}
