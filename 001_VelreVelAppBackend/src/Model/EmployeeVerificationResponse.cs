/*
 * Carries an employee check's outcome: verified or not, a message, its time and the person's
 * names.
 */
namespace VelreVel.AppBackend.Model;

public class EmployeeVerificationResponse
{
    public bool IsVerified { get; set; }

    public string? Message { get; set; }

    public DateTime Timestamp { get; set; }

    public string? Firstname { get; set; }

    public string? Lastname { get; set; }
}
