/*
 * Reads version information from the backend and uploads device data, using a Refit IVersionApi
 * client built per request from the shared config's base URL. Each read method follows the same
 * order: return silently when offline, throw if the shared config holds no auth token, then call a
 * private helper. The helper wraps the Refit call in a Polly capture and maps the outcome to an
 * HTTP status and payload. A Version event is raised only when at least one item came back, so
 * empty or failed reads leave subscribers with no signal. The device upload starts its request
 * without waiting for it to finish.
 */
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using Polly;
using Refit;
using System.Net;

namespace VelreVel.AppBackend.Api
{
    /// <summary>
    /// Keeps only the injected shared config; the token and base URL are read from it on every
    /// call.
    /// </summary>
    public class VersionApi : ApiBase, VersionApiInterface
    {
        #region internal sprocket

        private Services.SharedApiConfig.ISharedApiConfigService _apiConfig;

        #endregion

        public VersionApi(Services.SharedApiConfig.ISharedApiConfigService apiConfigService)
        {
            _apiConfig = apiConfigService;
        }

        #region public methods

        /// <summary>
        /// Fetch version details
        /// </summary>
        public async Task GetVersions()
        {
            string className = this?.ToString() + ".GetVersions";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, "--> ENTERED");

            // When offline this returns with no event, unlike the store calls, so anything waiting
            // for a version list gets no signal.
            if (!IsOnline)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN, "--> NOT Online");
                return;
            }

            // Checked after the online test and outside the try. Offline calls never throw, but an
            // online call without a token throws InvalidOperationException to the caller.
            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                var FeedResult = await VersionsGET(_apiConfig.AuthToken);

                // The list is delivered only if it is non-null and non-empty. The status in Item1
                // is not examined, since the helper pairs every non-null body with OK anyway.
                if (FeedResult.Item2 != null && FeedResult.Item2.Any())
                {
                    ApiEvents.Instance.Version.RaiseVersionListReceivedEvent(this, new VersionListReceivedEventArgs(FeedResult.Item2));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and sent to Sentry, not rethrown, and no event is raised for
                // them.
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, ex.Message);
                Sentry.SentrySdk.CaptureException(ex);
            }

        }

        #endregion

        #region Private network calls

        /// <summary>
        /// Make the GET request for all versions. 
        /// </summary>
        private async Task<(System.Net.HttpStatusCode statusCode, IEnumerable<VersionInfo>? result)> VersionsGET(string authToken)
        {
            var proName = $"{this?.ToString()}.ServerCartRequestAsync";

            try
            {
                // Refit's RestService.For generates a fresh IVersionApi client for the base URL on
                // each call.
                var apiResponse = RestService.For<IVersionApi>(_apiConfig.BaseUrl);

                PolicyResult<Refit.ApiResponse<IEnumerable<VersionInfo>>>? policyResult = null;

                // ExecuteAndCaptureAsync records the call's outcome in a PolicyResult rather than
                // throwing; only Result.Content is read afterwards.
                policyResult = await Policy.ExecuteAndCaptureAsync(async () =>
                                                                {
                                                                    return await apiResponse.GetVersions(authToken);
                                                                }
                                                               );


                // A non-null body means OK, even when the sequence is empty; a null body becomes
                // 400 regardless of the server's real status.
                if (policyResult.Result.Content != null)
                {
                    return (System.Net.HttpStatusCode.OK, policyResult.Result.Content);
                }
                else
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }
            }
            catch (Exception ex)
            {
                Sentry.SentrySdk.CaptureException(ex);

                // UriFormatException gives 400, other ArgumentExceptions (including
                // ArgumentNullException) give 502, and anything else gives 500. Unlike the public
                // methods, these helpers send the exception to Sentry without writing a log line.
                if (ex is UriFormatException)
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }
                else if (ex is ArgumentException)
                {
                    return (System.Net.HttpStatusCode.BadGateway, null); // HTTP - 502
                }
                else
                {
                    return (System.Net.HttpStatusCode.InternalServerError, null); // HTTP - 500
                }
            }
        }

        /// <summary>
        /// Package up the device information adn send to server for data
        /// </summary>
        public void SendDeviceInfo(DeviceData data)
        {
            string className = this?.ToString() + ".SendDeviceInfo";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, "--> Entered");

            // When offline nothing is sent and the data is dropped; the condition is only logged
            // at ERROR level.
            if (!IsOnline)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, "--> App Offline!");
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {

                // DeviceInfoPOST is called without await, so this method returns as soon as the
                // request has started and never inspects its outcome.
                var FeedResult = DeviceInfoPOST(data, _apiConfig.AuthToken);
            }
            catch (Exception ex)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, $"--> ERROR {ex.Message}");
                Sentry.SentrySdk.CaptureException(ex);
            }
        }

        /// <summary>
        /// Upload the devie information
        /// </summary>
        /// <param name="body"></param>
        /// <param name="authToken"></param>
        private async Task<(System.Net.HttpStatusCode statusCode, DeviceData? result)> DeviceInfoPOST(DeviceData body, string authToken)
        {
            var proName = $"{this?.ToString()}.ServerCartRequestAsync";

            try
            {
                // Same per-call client and Polly capture as the read helpers, posting the
                // DeviceData body together with the token.
                var apiResponse = RestService.For<IVersionApi>(_apiConfig.BaseUrl);

                PolicyResult<Refit.ApiResponse<DeviceData>>? policyResult = null;

                policyResult = await Policy.ExecuteAndCaptureAsync(async () =>
                                                                {
                                                                    return await apiResponse.UploadDeviceInfo(body, authToken);
                                                                }
                                                               );


                // The DeviceData body returned by the server, when present, is passed back with
                // OK; a missing body gives 400.
                if (policyResult.Result.Content != null)
                {
                    return (System.Net.HttpStatusCode.OK, policyResult.Result.Content);
                }
                else
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }
            }
            catch (Exception ex)
            {
                Sentry.SentrySdk.CaptureException(ex);

                // Same exception-to-status mapping as VersionsGET.
                if (ex is UriFormatException)
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }
                else if (ex is ArgumentException)
                {
                    return (System.Net.HttpStatusCode.BadGateway, null); // HTTP - 502
                }
                else
                {
                    return (System.Net.HttpStatusCode.InternalServerError, null); // HTTP - 500
                }
            }
        }

        /// <summary>
        /// Fetch latest version details
        /// </summary>
        public async Task GetLatestVersion(string appId, string platform)
        {
            string className = this?.ToString() + ".GetLatestVersion";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, $"--> Entered >> AppId: {appId} >> Platform: {platform}");

            // Offline returns without an event; appId and platform have already been written to
            // the entry log line.
            if (!IsOnline)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, $"--> ERROR App Offline");
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                var FeedResult = await LatestVersionGET(appId, platform, _apiConfig.AuthToken);

                // Only the first VersionInfo in the returned sequence is delivered. If the server
                // sends three, the other two are dropped. Empty or failed results are logged as NO
                // Content and raise nothing.
                if (FeedResult.Item2 != null && FeedResult.Item2.Any())
                {
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, $"--> SUCCESS");
                    ApiEvents.Instance.Version.RaiseLatestVersionReceivedEvent(this, new VersionReceivedEventArgs(FeedResult.Item2.First()));
                }
                else
                {
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, $"--> NO Content");
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, ex.Message);
                Sentry.SentrySdk.CaptureException(ex);
            }

        }

        #endregion

        #region Private network calls

        /// <summary>
        /// Make the GET request for the latest version. 
        /// </summary>
        private async Task<(System.Net.HttpStatusCode statusCode, IEnumerable<VersionInfo>? result)> LatestVersionGET(string appid, string platform, string authToken)
        {
            var proName = $"{this?.ToString()}.ServerCartRequestAsync";

            try
            {
                var apiResponse = RestService.For<IVersionApi>(_apiConfig.BaseUrl);

                PolicyResult<Refit.ApiResponse<IEnumerable<VersionInfo>>>? policyResult = null;

                policyResult = await Policy.ExecuteAndCaptureAsync(async () =>
                                                                {
                                                                    // appid and platform are passed to the Refit method
                                                                    // along with the token. The response is a sequence,
                                                                    // and the caller picks its first element.
                                                                    return await apiResponse.GetLatestVersion(appid, platform, authToken);
                                                                }
                                                               );

                if (policyResult.Result.Content != null)
                {
                    return (System.Net.HttpStatusCode.OK, policyResult.Result.Content);
                }
                else
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }

            }
            catch (Exception ex)
            {
                Sentry.SentrySdk.CaptureException(ex);

                if (ex is UriFormatException)
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }
                else if (ex is ArgumentException)
                {
                    return (System.Net.HttpStatusCode.BadGateway, null); // HTTP - 502
                }
                else
                {
                    return (System.Net.HttpStatusCode.InternalServerError, null); // HTTP - 500
                }
            }
        }

        /// <summary>
        /// Fetches one version by id and raises RequestedVersionReceived with the first item the
        /// server returns. Offline, empty and failed requests raise no event, and a missing token
        /// throws before the request.
        /// </summary>
        public async Task GetVersion(string versionId)
        {
            string className = this?.ToString() + ".GetVersion";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, $"--> Entered >> {versionId}");

            if (!IsOnline)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, $"--> ERROR App Offline");
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                var FeedResult = await VersionGET(versionId, _apiConfig.AuthToken);

                // Same rule as GetLatestVersion: a non-empty result is required, only its first
                // item is delivered, and the status code is not checked.
                if (FeedResult.Item2 != null && FeedResult.Item2.Any())
                {
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, $"--> SUCCESS");
                    ApiEvents.Instance.Version.RaiseRequestedVersionReceivedEvent(this, new VersionReceivedEventArgs(FeedResult.Item2.First()));
                }
                else
                {
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO, $"--> NO Content");
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, ex.Message);
                Sentry.SentrySdk.CaptureException(ex);
            }

        }

        /// <summary>
        /// GET for a single version id. It returns the sequence unchanged with OK when a body is
        /// present, 400 when not, and uses the same exception mapping as the other helpers.
        /// </summary>
        private async Task<(System.Net.HttpStatusCode statusCode, IEnumerable<VersionInfo>? result)> VersionGET(string id, string authToken)
        {
            var proName = $"{this?.ToString()}.ServerCartRequestAsync";

            try
            {
                var apiResponse = RestService.For<IVersionApi>(_apiConfig.BaseUrl);

                PolicyResult<Refit.ApiResponse<IEnumerable<VersionInfo>>>? policyResult = null;

                policyResult = await Policy.ExecuteAndCaptureAsync(async () =>
                                                                {
                                                                    return await apiResponse.GetVersion(id, authToken);
                                                                }
                                                               );

                if (policyResult.Result.Content != null)
                {
                    return (System.Net.HttpStatusCode.OK, policyResult.Result.Content);
                }
                else
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }


            }
            catch (Exception ex)
            {
                Sentry.SentrySdk.CaptureException(ex);
                if (ex is UriFormatException)
                {
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }
                else if (ex is ArgumentException)
                {
                    return (System.Net.HttpStatusCode.BadGateway, null); // HTTP - 502
                }
                else
                {
                    return (System.Net.HttpStatusCode.InternalServerError, null); // HTTP - 500
                }
            }
        }

        #endregion

    }
}
