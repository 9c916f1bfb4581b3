/*
 * Carries the coupon details returned for a request, together with a success flag and a message.
 * Every constructor sets Coupons to a list, either the given one or an empty one, so subscribers
 * can enumerate without a null check unless a caller passes null.
 */
using VelreVel.AppBackend.Model;
using System;
using System.Collections.Generic;

namespace VelreVel.AppBackend.Events.Models
{
    public class CouponDetailsEventArgs : EventArgs
    {
        public DateTime RequestedAt { get; set; }
        public List<CouponDetails> Coupons { get; set; }
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        public CouponDetailsEventArgs()
        {
            RequestedAt = new DateTime();
            Coupons = new List<CouponDetails>();
        }

        /// <summary>
        /// Success is implied here, with Message fixed to "Success".
        /// </summary>
        public CouponDetailsEventArgs(DateTime requestedAt, List<CouponDetails> coupons)
        {
            RequestedAt = requestedAt;
            Coupons = coupons;
            IsSuccess = true;
            Message = "Success";
        }

        public CouponDetailsEventArgs(DateTime requestedAt, bool isSuccess, string message)
        {
            RequestedAt = requestedAt;
            Coupons = new List<CouponDetails>();
            IsSuccess = isSuccess;
            Message = message;
        }
    }
}
