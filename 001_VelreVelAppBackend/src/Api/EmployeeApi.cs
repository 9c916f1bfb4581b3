/*
 * Checks an employee against the backend by sending two Base64Encode-processed identifiers through
 * a Refit IEmployeeApi client run under Polly's ExecuteAndCaptureAsync. Apart from a missing auth
 * token, every path returns an EmployeeVerificationResponse instead of throwing. Each failure
 * becomes IsVerified false with a Message naming the cause.
 */
using Polly;
using Refit;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using Sentry;
using System.Net;

namespace VelreVel.AppBackend.Api
{
    /// <summary>
    /// EmployeeApi
    /// </summary>
    public class EmployeeApi : ApiBase, EmployeeApiInterface
    {
        /// <summary>
        /// Supplies the auth token checked before each online call and the base URL used to build
        /// the Refit client.
        /// </summary>
        private ISharedApiConfigService _apiConfig;

        /// <summary>
        /// ContructorD
        /// </summary>
        /// <param name="apiConfigService"></param>
        public EmployeeApi(ISharedApiConfigService apiConfigService)
        {
            _apiConfig = apiConfigService;
        }

        #region Implementation of EmployeeApiInterface
        public async Task<EmployeeVerificationResponse> Verify(string staffNo, string id)
        {
            // This default is the result when offline, and also when an exception escapes below,
            // in which case the Message still reads "Offline".
            EmployeeVerificationResponse response = new EmployeeVerificationResponse { IsVerified = false, Message = "Offline", Timestamp = DateTime.UtcNow };

            if (!IsOnline)
            {
                return response;
            }

            // Thrown outside the try block, so a missing token reaches the caller rather than
            // Sentry.
            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                // Both values pass through Base64Encode without the empty-string guard the coupon
                // methods use. Timestamps here are UTC, while CouponApi uses local time.
                EmployeeVerificationRequest request = new EmployeeVerificationRequest
                {
                    RecordA = Base64Encode(staffNo),
                    RecordB = Base64Encode(id),
                    Timestamp = DateTime.UtcNow
                };

                (HttpStatusCode StatusCode, EmployeeVerificationResponse? Response) = await VerifyPost(_apiConfig.AuthToken!, request);

                // Every return path of VerifyPost supplies a non-null response, so the
                // null-forgiving operator is backed by that method.
                response = Response!;
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }

            return response;
        }

        private async Task<(HttpStatusCode StatusCode, EmployeeVerificationResponse? Response)> VerifyPost(string authToken, EmployeeVerificationRequest data)
        {
            string function = $"{this}.VerifyPost";

            try
            {
                var apiResponse = RestService.For<IEmployeeApi>(_apiConfig.BaseUrl);

                PolicyResult<ApiResponse<EmployeeVerificationResponse>>? response = null;

                response = await Policy.ExecuteAndCaptureAsync(async () =>
                {
                    return await apiResponse.Verify(authToken, data);
                });

                // Success needs a successful Polly outcome, a non-null Refit response and non-null
                // content; any other case falls through to BadRequest.
                if (response.Outcome == OutcomeType.Successful && response.Result != null && response.Result.Content != null)
                {
                    return (HttpStatusCode.OK, response.Result.Content);
                }

                // Failure responses carry the synthetic status name as Message, e.g. "BadGateway"
                // after an ArgumentException.
                return (HttpStatusCode.BadRequest, new EmployeeVerificationResponse { IsVerified = false, Message = "BadRequest", Timestamp = DateTime.UtcNow });
            }
            catch (UriFormatException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadRequest, new EmployeeVerificationResponse { IsVerified = false, Message = "BadRequest", Timestamp = DateTime.UtcNow });
            }
            catch (ArgumentException ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.BadGateway, new EmployeeVerificationResponse { IsVerified = false, Message = "BadGateway", Timestamp = DateTime.UtcNow });
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);

                return (HttpStatusCode.InternalServerError, new EmployeeVerificationResponse { IsVerified = false, Message = "InternalServerError", Timestamp = DateTime.UtcNow });
            }
        }
        #endregion
    }
}
