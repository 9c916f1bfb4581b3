/*
 * Delivers the received coupon details along with a success flag. A subscriber should check
 * IsSuccess before relying on Coupons.
 */
using EventBus.Maui.Interfaces;
using renbetro.Services.CouponCenter.Models;

namespace renbetro.Events;

public class CouponsReceivedEvent : IMessage
{

	public CouponsReceivedEvent(List<CouponDetailsModel> coupons, bool success, bool main)
    {
        Coupons = coupons;
        IsSuccess = success;
        IsOnMainThread = main;
    }

	public List<CouponDetailsModel> Coupons { get; set; }
	public bool IsSuccess { get; set; }
	public bool IsOnMainThread { get; set; }
}
