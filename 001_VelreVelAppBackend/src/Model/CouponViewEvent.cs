/*
 * Records that an app user viewed a coupon at a given time.
 */
namespace VelreVel.AppBackend.Model;

public class CouponViewEvent
{
    public string AppUserId { get; set; } = default!;

    public string CouponId { get; set; } = default!;

    public DateTime Timestamp { get; set; }
}
