/*
 * A request keyed by app id, a numeric timestamp and an optional reference.
 */
namespace VelreVel.AppBackend.Model;

public class AppUserByRossoRequest
{
    public string AppId { get; set; } = default!;

    public long Timestamp { get; set; }

    public string? Reference { get; set; }
}
