/*
 * Wraps the backend's coupon endpoints. Each public method checks connectivity and the shared auth
 * token, passes the app user id through Base64Encode, and hands off to a private POST helper. The
 * helper builds a Refit ICouponApi client for the shared base URL and runs the call through
 * Polly's ExecuteAndCaptureAsync. Helpers fold every outcome into a (status, payload) tuple
 * instead of throwing. The list and availability queries turn that tuple into a completion event
 * on ApiEvents.Instance.Coupon, while the view and activation calls report nothing back. An online
 * call made before the auth token is set throws InvalidOperationException to the caller.
 */
using Polly;
using Refit;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using Sentry;
using System.Net;

namespace VelreVel.AppBackend.Api
{
    /// <summary>
    /// CouponApi
    /// </summary>
    public class CouponApi : ApiBase, CouponApiInterface
    {
        /// <summary>
        /// Supplies the auth token that each public method checks once online, and the base URL
        /// every helper builds its Refit client from.
        /// </summary>
        private ISharedApiConfigService _apiConfig;

        /// <summary>
        /// ContructorD
        /// </summary>
        /// <param name="apiConfigService"></param>
        public CouponApi(ISharedApiConfigService apiConfigService)
        {
            _apiConfig = apiConfigService;
        }

        #region Implementation of CouponApiInterface
        public async Task GetCoupons(string appUserId, string langCode)
        {
            // Offline is reported through the failure event and returns before the token check, so
            // an offline call never throws.
            if (!IsOnline)
            {
                ApiEvents.Instance.Coupon.RaiseRequestCompleteEvent(this, new Events.Models.CouponDetailsEventArgs(DateTime.Now, false, "APP CURRENTLY OFFLINE"));
                return;
            }

            // This check sits outside the try block, so the exception reaches the caller instead
            // of being sent to Sentry.
            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                // The same local time serves as the request Timestamp and as the event time, so
                // listeners can pair an event with its request.
                DateTime requestedAt = DateTime.Now;
                string? base64AppUserId = null;

                // A null or empty id is not encoded; AppUserId stays null and the request is sent
                // anyway.
                if (!string.IsNullOrEmpty(appUserId))
                {
                    base64AppUserId = Base64Encode(appUserId);
                }

                var response = await CouponsPOST(_apiConfig.AuthToken!, langCode, new AppUserBasedRequest { AppUserId = base64AppUserId, Timestamp = requestedAt });

                // Three outcomes: a non-empty list with OK carries the details; OK with a null or
                // empty list raises success true with "OK - No Content"; anything else raises
                // false, e.g. (BadRequest, null) becomes "BadRequest - FAILED".
                if(response.CouponDetails != null && response.CouponDetails.Any() && response.StatusCode == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Coupon.RaiseRequestCompleteEvent(this, new Events.Models.CouponDetailsEventArgs(requestedAt, response.CouponDetails.ToList()));
                }
                else if ((response.CouponDetails == null || !response.CouponDetails.Any()) && response.StatusCode == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Coupon.RaiseRequestCompleteEvent(this, new Events.Models.CouponDetailsEventArgs(requestedAt, true, $"{response.StatusCode} - No Content"));
                }
                else
                {
                    ApiEvents.Instance.Coupon.RaiseRequestCompleteEvent(this, new Events.Models.CouponDetailsEventArgs(requestedAt, false, $"{response.StatusCode} - FAILED"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions caught here are only reported to Sentry; no completion event is
                // raised for them.
                SentrySdk.CaptureException(ex);
            }
        }

        private async Task<(HttpStatusCode StatusCode, IEnumerable<CouponDetails>? CouponDetails)> CouponsPOST(string authToken, string langCode, AppUserBasedRequest body)
        {
            string function = $"{this}.CouponsPOST";

            try
            {
                // A new Refit client is created on every call from the current BaseUrl, so a
                // changed URL takes effect on the next request.
                var apiResponse = RestService.For<ICouponApi>(_apiConfig.BaseUrl);

                PolicyResult<ApiResponse<IEnumerable<CouponDetails>>>? response = null;

                // ExecuteAndCaptureAsync records a thrown exception in the PolicyResult rather
                // than rethrowing it.
                response = await Policy.ExecuteAndCaptureAsync(async () =>
                {
                    return await apiResponse.GetCoupons(authToken, langCode, body);
                });

                // OK is derived only from the content being non-null; the real HTTP status is
                // never read, and an empty list still counts as OK.
                if (response!.Result.Content != null)
                {
                    return (HttpStatusCode.OK, response.Result.Content);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException ex)
            {
                // The catch blocks map exception types to synthetic statuses (UriFormatException
                // to BadRequest, ArgumentException to BadGateway, anything else to
                // InternalServerError); callers only see them as text such as "InternalServerError
                // - FAILED".
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.InternalServerError, null);
            }
        }

        public async Task HasCoupons(string appUserId)
        {
            if (!IsOnline)
            {
                // Same offline handling as GetCoupons, but raised on the availability event.
                ApiEvents.Instance.Coupon.RaiseAvailableRequestCompleteEvent(this, new Events.Models.CouponsAvailableEventArgs(DateTime.Now, false, "APP CURRENTLY OFFLINE"));
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                DateTime requestedAt = DateTime.Now;
                string? base64AppUserId = null;

                if (!string.IsNullOrEmpty(appUserId))
                {
                    base64AppUserId = Base64Encode(appUserId);
                }

                var response = await HasCouponsPOST(_apiConfig.AuthToken!, new AppUserBasedRequest { AppUserId = base64AppUserId, Timestamp = requestedAt });

                // Any non-null availability response with OK counts as success; its contents are
                // passed on unexamined.
                if (response.CouponsAvailable != null && response.StatusCode == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Coupon.RaiseAvailableRequestCompleteEvent(this, new Events.Models.CouponsAvailableEventArgs(requestedAt, response.CouponsAvailable));
                }
                else if (response.CouponsAvailable == null && response.StatusCode == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Coupon.RaiseAvailableRequestCompleteEvent(this, new Events.Models.CouponsAvailableEventArgs(requestedAt, true, $"{response.StatusCode} - No Content"));
                }
                else
                {                    
                    ApiEvents.Instance.Coupon.RaiseAvailableRequestCompleteEvent(this, new Events.Models.CouponsAvailableEventArgs(requestedAt, false, $"{response.StatusCode} - FAILED"));
                }
            }
            catch (Exception ex)
            {
                // As in GetCoupons, a failure here produces no availability event.
                SentrySdk.CaptureException(ex);
            }
        }

        private async Task<(HttpStatusCode StatusCode, CouponsAvailableResponse? CouponsAvailable)> HasCouponsPOST(string authToken, AppUserBasedRequest body)
        {
            string function = $"{this}.HasCouponsPOST";

            try
            {
                // Uses the same per-call client pattern as CouponsPOST, with no language code in
                // the request.
                var apiResponse = RestService.For<ICouponApi>(_apiConfig.BaseUrl);

                PolicyResult<ApiResponse<CouponsAvailableResponse>>? response = null;

                response = await Policy.ExecuteAndCaptureAsync(async () =>
                {
                    return await apiResponse.GetAvailableCoupons(authToken, body);
                });

                // The status is again inferred from the content alone: non-null gives OK, null
                // gives BadRequest.
                if (response!.Result.Content != null)
                {
                    return (HttpStatusCode.OK, response.Result.Content);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.InternalServerError, null);
            }
        }

        public async Task SendCouponViewEvent(string appUserId, string couponId)
        {
            // Unlike the query methods, going offline drops the view event silently, with no event
            // and no error.
            if (!IsOnline)
            {
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                DateTime requestedAt = DateTime.Now;
                string? base64AppUserId = null;

                if (!string.IsNullOrEmpty(appUserId))
                {
                    base64AppUserId = Base64Encode(appUserId);
                }

                // The returned tuple is discarded, so the caller cannot tell whether the view was
                // recorded.
                var response = await SendCouponViewEventPOST(_apiConfig.AuthToken!, new CouponViewEvent
                { 
                    AppUserId = base64AppUserId, 
                    CouponId = couponId, 
                    Timestamp = requestedAt }
                );
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }

        private async Task<(HttpStatusCode StatusCode, bool IsSuccess)> SendCouponViewEventPOST(string authToken, CouponViewEvent data)
        {
            string function = $"{this}.SendCouponViewEventPOST";

            try
            {
                var apiResponse = RestService.For<ICouponApi>(_apiConfig.BaseUrl);

                
                // The wrapped Refit call returns a plain Task; a non-success HTTP status makes
                // Refit throw, which Polly captures as a failed outcome.
                var response = await Policy.ExecuteAndCaptureAsync(async () =>
                {
                    await apiResponse.SendCouponViewEvent(authToken, data);
                });

                // Success means only that the call completed without an exception; no response
                // body is involved.
                if(response.Outcome == OutcomeType.Successful)
                {
                    return (HttpStatusCode.OK, true);
                }

                return (HttpStatusCode.BadRequest, false);
            }
            catch (UriFormatException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadRequest, false);
            }
            catch (ArgumentException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadGateway, false);
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.InternalServerError, false);
            }
        }

        public async Task ActivateCoupon(string appUserId, string campaignId)
        {
            if (!IsOnline)
            {
                // Offline activation is dropped silently, like the view event.
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                // No Timestamp is set on the activation request, unlike the other requests in this
                // class.
                string? base64AppUserId = null;

                if (!string.IsNullOrEmpty(appUserId))
                {
                    base64AppUserId = Base64Encode(appUserId);
                }

                // The result is discarded; failures are visible only through Sentry reports made
                // inside the helper.
                var response = await SActivateCouponPOST(_apiConfig.AuthToken!, new CouponActivationRequest
                {
                    AppUserId = base64AppUserId,
                    CouponCampaign = campaignId
                }
                );
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }

        private async Task<(HttpStatusCode StatusCode, bool IsSuccess)> SActivateCouponPOST(string authToken, CouponActivationRequest data)
        {
            string function = $"{this}.SActivateCouponPOST";

            try
            {
                var apiResponse = RestService.For<ICouponApi>(_apiConfig.BaseUrl);


                // Same capture pattern as the view event: a non-success status throws inside Refit
                // and becomes a failed outcome.
                var response = await Policy.ExecuteAndCaptureAsync(async () =>
                {
                    await apiResponse.Activatecoupon(authToken, data);
                });

                // A failed outcome maps to (BadRequest, false), whatever status the server
                // actually returned.
                if (response.Outcome == OutcomeType.Successful)
                {
                    return (HttpStatusCode.OK, true);
                }

                return (HttpStatusCode.BadRequest, false);
            }
            catch (UriFormatException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadRequest, false);
            }
            catch (ArgumentException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadGateway, false);
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.InternalServerError, false);
            }
        }
        #endregion
    }
}
