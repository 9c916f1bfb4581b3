/*
 * Identifies an app user and the time the request was made.
 */
namespace VelreVel.AppBackend.Model;

public class AppUserBasedRequest
{
    public string AppUserId { get; set; } = default!;

    public DateTime Timestamp { get; set; }
}
