/*
 * Latest coupon availability snapshot: the count, when it was reported, and account flags.
 */
using System;

namespace renbetro.Services.CouponCenter.Models {
    public class CouponCenterStatusModel {
        public string AccountNumber { get; set; }
        public bool IsMyFamily { get; set; }
        public DateTime LastUpdate { get; set; }
        public long CouponsAvailable { get; set; }
    }
}
