/*
 * Holds a count of available coupons and two flags about coupon state.
 */
namespace renbetro.Customer.Dashboard.Models
{
    public class CouponStatusModel
    {
        public long CouponsAvailable { get; set; }
        
        public bool HasCoupons { get; set; }
        
        public bool IsMyFamily { get; set; }
    }
}
