/*
 * Carries two required strings, RecordA and RecordB, with the request time.
 */
namespace VelreVel.AppBackend.Model;

public class EmployeeVerificationRequest
{
    public string RecordA { get; set; } = default!;

    public string RecordB { get; set; } = default!;

    public DateTime Timestamp { get; set; }
}
