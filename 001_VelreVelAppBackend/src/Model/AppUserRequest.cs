/*
 * Like the Rosso request, but adds a required ReferenceType string next to the optional Reference.
 */
namespace VelreVel.AppBackend.Model;

public class AppUserRequest
{
    public string AppId { get; set; } = default!;

    public long Timestamp { get; set; }

    public string? Reference { get; set; }

    public string ReferenceType { get; set; } = default!;
}
