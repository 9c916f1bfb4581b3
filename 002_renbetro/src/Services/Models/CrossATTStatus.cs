namespace renbetro.Services.Models;

/// <summary>
/// The answer to the app tracking transparency request (TrackingTransparencyPermissionEvent).
/// </summary>
public enum CrossATTStatus
{
    Authorized,
    Denied,
    NotDetermined,
    Restricted
}
