/*
 * Extends the backend coupon details with a validity check and a copying constructor. The coupon
 * service wraps each API coupon with that constructor before publishing the list.
 */
using VelreVel.AppBackend.Model;
using System;

namespace renbetro.Services.CouponCenter.Models {
    public class CouponDetailsModel : VelreVel.AppBackend.Model.CouponDetails {

        /// <summary>
        /// An unset ValidFrom (default DateTime) means active while now is not after ValidTill.
        /// Otherwise now must be strictly after ValidFrom and not after ValidTill.
        /// </summary>
        public bool IsActive
        {
            get{
                if (!this.ValidFrom.Equals(new DateTime())) {
                    if(DateTime.Now > this.ValidFrom && DateTime.Now <= this.ValidTill) {
                        return true;
                    }
                } else if(DateTime.Now <= this.ValidTill) {
                    return true;
                }
                return false;
            }
        }

        public CouponDetailsModel() {
            
        }

        /// <summary>
        /// Copies each field one assignment at a time, so any new field that should carry over
        /// needs its own line here.
        /// </summary>
        public CouponDetailsModel(CouponDetails coupon) {
            AccountNumber = coupon.AccountNumber;
            BarcodeData = coupon.BarcodeData;
            CouponType = coupon.CouponType;
            Id = coupon.Id;
            Image = coupon.Image;
            IsPayback = coupon.IsPayback;
            IsRedeemed = coupon.IsRedeemed;
            Subtitle = coupon.Subtitle;
            Title = coupon.Title;
            ValidTill = coupon.ValidTill;
            ValidFrom = coupon.ValidFrom;
            AppUserId = coupon.AppUserId;
            Disclaimer1 = coupon.Disclaimer1;
            Disclaimer2 = coupon.Disclaimer2;
            Disclaimer3 = coupon.Disclaimer3;
        }
    }
}
