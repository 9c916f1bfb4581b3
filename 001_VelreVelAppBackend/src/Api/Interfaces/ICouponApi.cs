/*
 * Refit client declaration for coupon endpoints, all of them POST requests that carry authToken in
 * the X-API-Authorization header and a serialized body.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface ICouponApi
{
    /// <summary>
    /// langCode goes into the query string, while the user identity travels in the body.
    /// </summary>
    [Post("/api/v1/Coupon/get?langCode={langCode}")]
    Task<ApiResponse<IEnumerable<CouponDetails>?>> GetCoupons([Header("X-API-Authorization")] string authToken, [AliasAs("langCode")] string langCode, [Body] AppUserBasedRequest body);

    [Post("/api/v1/Coupon/getavailable")]
    Task<ApiResponse<CouponsAvailableResponse>> GetAvailableCoupons([Header("X-API-Authorization")] string authToken, [Body] AppUserBasedRequest body);

    /// <summary>
    /// A plain Task result means Refit throws on a non-success status instead of returning a
    /// response to inspect.
    /// </summary>
    [Post("/api/v1/Coupon/view")]
    Task SendCouponViewEvent([Header("X-API-Authorization")] string authToken, [Body] CouponViewEvent body);

    [Post("/api/v1/Coupon/manage")]
    Task Activatecoupon([Header("X-API-Authorization")] string authToken, [Body] CouponActivationRequest body);
}
