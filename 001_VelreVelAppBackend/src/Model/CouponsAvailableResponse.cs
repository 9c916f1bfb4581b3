/*
 * Reports how many coupons are available for an account at a timestamp.
 */
namespace VelreVel.AppBackend.Model;

public class CouponsAvailableResponse
{
    public string AccountNumber { get; set; } = default!;

    public DateTime Timestamp { get; set; }

    public long CouponsAvailable { get; set; }
}
