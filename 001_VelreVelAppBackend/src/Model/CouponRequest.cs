/*
 * Carries an account number and a family-member flag for a coupon query.
 */
namespace VelreVel.AppBackend.Model;

public class CouponRequest
{
    public string AccountNumber { get; set; } = default!;

    public bool IsMyFamilyMember { get; set; }
}
