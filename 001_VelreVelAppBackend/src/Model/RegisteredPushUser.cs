/*
 * Links a OneSignal player id to an app user id and the device platform.
 */
namespace VelreVel.AppBackend.Model;

public class RegisteredPushUser
{
    public string? Id { get; set; }

    /// <summary>
    /// Onesignal player id
    /// </summary>
    public string? OneSignalPlayerId { get; set; }

    public string? AppUserId { get; set; }

    public string? Platform { get; set; }
}
