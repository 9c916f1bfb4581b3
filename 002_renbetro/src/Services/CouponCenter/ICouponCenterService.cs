/*
 * Declares coupon handling: the status and persistent-coupon flag, start and resume hooks,
 * fetching and checking coupons, and per-coupon view tracking.
 */
using renbetro.Services.CouponCenter.Models;

namespace renbetro.Services.CouponCenter {
    public interface ICouponCenterService {
        CouponCenterStatusModel Status { get; }

        bool HasPersistentCoupons { get; }

        void Start();

        void Resume();

        void GetCoupons();

        void GetPersistentCoupons();

        void CheckCoupons();

        void TrackCouponView(string couponId);
    }
}
