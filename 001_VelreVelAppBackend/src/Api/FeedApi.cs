/*
 * Fetches feed items for a key and date range, optionally translated, and reports each handled
 * outcome through the shared ApiEvents Feed event instead of returning a value. Each public method
 * checks connectivity and the shared auth token, then calls its private GET helper. The helper
 * builds a Refit client on the configured base URL and reduces the reply to a status code and an
 * item collection. The public method turns that pair into one of three events: items, an empty
 * success, or a failure message. The token must already be set in the shared config before either
 * public method is called.
 */
using System.Net;
using Polly;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using Refit;
using Sentry;

namespace VelreVel.AppBackend.Api
{
    /// <summary>
    /// Holds no state besides the injected config service, which is read on each call, so a token
    /// or base URL set later is picked up.
    /// </summary>
    public class FeedApi(ISharedApiConfigService apiConfigService) : ApiBase, FeedApiInterface
    {
        private readonly ISharedApiConfigService _apiConfig = apiConfigService;

        /// <summary>
        /// The result is delivered only by event, and the returned Task completes once any event
        /// has been raised. An exception inside the try is logged to Sentry and swallowed, so in
        /// that case no event fires at all.
        /// </summary>
        public async Task GetFeed(string bkz, DateTime dateStart, DateTime dateEnd)
        {
            if (!IsOnline)
            {
                // Offline is reported as a failed request stamped with the current time, so
                // listeners still receive an answer.
                ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, DateTime.Now, false, $"APP CURRENTLY OFFLINE"));
                return;
            }

            // This is thrown outside the try block, so a missing token reaches the caller instead
            // of becoming an event.
            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                // Captured before the call, so the event carries the request time rather than the
                // completion time.
                var requestedAt = DateTime.Now;
                var response = await FeedGET(_apiConfig.AuthToken, bkz, dateStart, dateEnd);

                // With a non-empty collection and OK, the items are materialized into a list once
                // and handed to listeners.
                if (response.Item2 != null && response.Item2.Any() && response.Item1 == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, requestedAt, response.Item2.ToList()));
                    return;
                }

                // FeedGET returns OK only with non-null content, so this branch in practice fires
                // for an empty collection. That case is reported as a success with the message "OK
                // - No Content".
                if (response.Item2 == null || response.Item2.Any() == false)
                {
                    if (response.Item1 == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, requestedAt, true, $"{response.Item1} - No Content"));
                        return;
                    }
                }
                // Every other status ends here, and the enum name forms the message; for example,
                // BadGateway gives "BadGateway - FAILED".
                ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, requestedAt, false, $"{response.Item1} - FAILED"));
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
        }

        /// <summary>
        /// The status in the tuple is chosen here, not read from the server. OK means content
        /// arrived, and each catch maps its exception type to a fixed code: UriFormatException to
        /// BadRequest, ArgumentException to BadGateway, anything else to InternalServerError.
        /// </summary>
        private async Task<(HttpStatusCode, IEnumerable<FeedItem>?)> FeedGET(string authToken, string bkz, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                // A new Refit client is built per call from the current base URL.
                var apiResponse = RestService.For<IFeedApi>(_apiConfig.BaseUrl);
                // ExecuteAndCaptureAsync records a thrown exception in the policy result instead
                // of rethrowing it. The result value is then the default, so reading Content falls
                // through to the last catch.
                var policyResult = await Policy.ExecuteAndCaptureAsync<ApiResponse<IEnumerable<FeedItem>>>(async () => { return await apiResponse.GetFeed(authToken, bkz, dateStart, dateEnd); });

                // A null Content, such as on an unsuccessful response, is reported as BadRequest
                // whatever the real status was.
                if (policyResult.Result.Content != null)
                {
                    var apiData = policyResult.Result;
                    return (HttpStatusCode.OK, apiData.Content!);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException e)
            {
                SentrySdk.CaptureException(e);
                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException e)
            {
                SentrySdk.CaptureException(e);
                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
                return (HttpStatusCode.InternalServerError, null);
            }
        }

        /// <summary>
        /// Same flow and event outcomes as GetFeed, but langCode is passed to the translated
        /// endpoint. Both methods raise the same Feed event, and the event arguments carry no
        /// language code.
        /// </summary>
        public async Task GetFeedTranslated(string bkz, DateTime dateStart, DateTime dateEnd, string langCode)
        {
            if (!IsOnline)
            {
                ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, DateTime.Now, false, $"APP CURRENTLY OFFLINE"));
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                var requestedAt = DateTime.Now;
                var response = await FeedTranslatedGET(_apiConfig.AuthToken, bkz, dateStart, dateEnd, langCode);

                if (response.Item2 != null && response.Item2.Any() && response.Item1 == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, requestedAt, response.Item2.ToList()));
                    return;
                }

                if (response.Item2 == null || response.Item2.Any() == false)
                {
                    if (response.Item1 == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, requestedAt, true, $"{response.Item1} - No Content"));
                        return;
                    }
                }
                ApiEvents.Instance.Feed.RaiseRequestCompleteEvent(this, new FeedEventArgs(bkz, dateStart, dateEnd, requestedAt, false, $"{response.Item1} - FAILED"));
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
        }

        /// <summary>
        /// Mirrors FeedGET with the same status mapping, calling the translated endpoint instead.
        /// </summary>
        private async Task<(HttpStatusCode, IEnumerable<FeedItem>?)> FeedTranslatedGET(string authToken, string bkz, DateTime dateStart, DateTime dateEnd, string langCode)
        {
            try
            {
                var apiResponse = RestService.For<IFeedApi>(_apiConfig.BaseUrl);
                var policyResult = await Policy.ExecuteAndCaptureAsync<ApiResponse<IEnumerable<FeedItem>>>(async () => { return await apiResponse.GetTranslatedFeed(authToken, bkz, dateStart, dateEnd, langCode); });

                if (policyResult.Result.Content != null)
                {
                    var apiData = policyResult.Result;
                    return (HttpStatusCode.OK, apiData.Content!);
                }

                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException e)
            {
                SentrySdk.CaptureException(e);
                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException e)
            {
                SentrySdk.CaptureException(e);
                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
                return (HttpStatusCode.InternalServerError, null);
            }
        }
    }
}
