/*
 * Declares four coupon calls keyed by an app user id, and each returns a plain Task, so none hands
 * a result back through its return value.
 */
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface CouponApiInterface
{
    Task GetCoupons(string appUserId, string langCode);
    Task HasCoupons(string appUserId);
    Task SendCouponViewEvent(string appUserId, string couponId);
    Task ActivateCoupon(string appUserId, string campaignId);
}
