/*
 * Fetches store data from the backend and reports every outcome through the shared Stores event
 * channel instead of return values. Each public method checks connectivity, then requires an auth
 * token from the shared API config, then calls a private GET helper. The helper runs the Refit
 * call inside a Polly capture and folds the response or any exception into a pair of HTTP status
 * and payload. The public method turns that pair into one of three events: data, empty success, or
 * failure. A token must be stored in the shared config before an online call, or the public
 * methods throw.
 */
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Model;
using Polly;
using Sentry;

namespace VelreVel.AppBackend.Api
{
    /// <summary>
    /// Holds no state of its own beyond the injected config service. The auth token and base URL
    /// are read from it at call time, so changes to the shared config take effect on the next
    /// request.
    /// </summary>
    public class StoresApi : ApiBase, StoresApiInterface
    {
        #region internal sprocket

        /// <summary>
        /// Shared configuration supplying AuthToken and BaseUrl; assigned once in the constructor
        /// and read by every request.
        /// </summary>
        private Services.SharedApiConfig.ISharedApiConfigService _apiConfig;

        #endregion

        public StoresApi(Services.SharedApiConfig.ISharedApiConfigService apiConfigService)
        {
            _apiConfig = apiConfigService;
        }

        #region public methods

        /// <summary>
        /// Fetch all stores
        /// </summary>
        public async Task GetAllStores()
        {
            string className = this?.ToString() + ".GetAllStores";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.INFO,"--> ENTERED");

            // When offline, subscribers still get a completion event, marked unsuccessful under
            // the key "all", so a waiting listener gets a reply; no request is made.
            if (!IsOnline)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,"--> NOT Online");

                ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs("all", false, "APP CURRENTLY OFFLINE"));
                return;
            }
            
            // This check sits after the online check and outside the try. An offline call never
            // throws, but an online call without a token throws InvalidOperationException straight
            // to the caller instead of being logged and reported as an event.
            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                var start = DateTime.Now;

                var FeedResult = await AllStoresGET(_apiConfig.AuthToken);

                // Success needs all three conditions: status OK, a non-null list and at least one
                // store. Only then are the stores delivered in the event.
                if (FeedResult.Item2 != null && 
                    FeedResult.Item2.Any() &&
                    FeedResult.Item1 == System.Net.HttpStatusCode.OK
                    )
                {
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,"--> RaiseRequestCompleteEvent - stores returned");

                    ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs("all"
                                                                                            , FeedResult.Item2
                                                                                            ));
                }
                else
                {
                    // An OK status with a null or empty list is reported as a successful but empty
                    // result. The message is built from the status name, for example "OK - No
                    // Content".
                    if ((FeedResult.Item2 == null || FeedResult.Item2.Any() == false) &&
                        FeedResult.Item1 == System.Net.HttpStatusCode.OK
                        )
                    {
                        Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,"--> RaiseRequestCompleteEvent - No Content");

                        ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs("all"
                                                                                            , true
                                                                                            , $"{FeedResult.Item1} - No Content"
                                                                                            ));
                    }
                    else
                    {
                        Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,"--> RaiseRequestCompleteEvent - FAILED");

                        // Every other status ends here, with false passed in place of the true
                        // used for empty results. The enum name goes into the message, so a 400
                        // from the helper reads "BadRequest - FAILED" and a 500 reads
                        // "InternalServerError - FAILED".
                        ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs("all"
                                                                                            , false
                                                                                            , $"{FeedResult.Item1} - FAILED"
                                                                                            ));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised while building or raising events are logged and sent to Sentry
                // but not rethrown, and no completion event follows them.
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, ex.Message);

                SentrySdk.CaptureException(ex);
            }

        }

        #endregion

        #region Private network calls

        /// <summary>
        /// Make the GET request for all stores. 
        /// </summary>
        private async Task<(System.Net.HttpStatusCode statusCode, List<StoreInfoModel>? result)> AllStoresGET(string authToken)
        {
            var className = $"{this?.ToString()}.FeedGET";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> ENTERED");
            Refit.ApiResponse<List<StoreInfoModel>>? result = null;
            try
            {

                // Obtains the IStores client for the configured base URL on every call, through
                // the base class helper.
                var apiResponse = GetRestService<Interfaces.IStores>(_apiConfig.BaseUrl);

                PolicyResult<Refit.ApiResponse<List<StoreInfoModel>>>? policyResult = null;

                // Polly's ExecuteAndCaptureAsync records the call's outcome in a PolicyResult
                // instead of throwing it; the code then reads only Result.Content from it.
                policyResult = await Policy.ExecuteAndCaptureAsync(async () =>
                                                                    {
                                                                        return await apiResponse.GetAllStores(authToken);
                                                                    }
                                                                );

                // A non-null body is the only success test here. The server's real HTTP status is
                // not inspected, and OK is returned for any body, including an empty list.
                if (policyResult.Result.Content != null)
                {
                    result = policyResult.Result;
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> SUCCESS");

                    return (System.Net.HttpStatusCode.OK, result.Content);
                }
                else
                {
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> policyResult.Result.Content == NULL");
                    // A missing body is reported as 400 whatever the server actually answered, and
                    // the caller turns it into a FAILED event.
                    return (System.Net.HttpStatusCode.BadRequest, null); // HTTP - 400
                }

            }
            catch (Exception ex)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, ex.Message);

                SentrySdk.CaptureException(ex);

                // Exceptions are mapped to synthetic statuses. UriFormatException gives 400. Any
                // other ArgumentException, including its null and out-of-range subclasses, gives
                // 502, and everything else gives 500. UriFormatException is not an
                // ArgumentException, so the order of these tests does not change the result.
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


        #region public methods

        /// <summary>
        /// Fetch a single store
        /// </summary>
        public async Task GetStore(string bkz)
        {
            string className = this?.ToString() + ".GetStore";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> Entered");

            // Same offline rule as GetAllStores, but the event is keyed by the requested bkz
            // value, so subscribers can tell which store the reply belongs to.
            if (!IsOnline)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> NOT Online");
                ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs(bkz, false, "APP CURRENTLY OFFLINE"));
                return;
            }

            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
            {
                throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
            }

            try
            {
                var FeedResult = await StoreGET(_apiConfig.AuthToken, bkz);

                // Unlike the all-stores path there is no emptiness test. Any non-null store with
                // status OK is wrapped in a one-element list, giving subscribers the same list
                // shape that the all-stores event carries.
                if (FeedResult.Item2 != null && 
                    FeedResult.Item1 == System.Net.HttpStatusCode.OK
                    )
                {
                    
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> RaiseRequestCompleteEvent - store returned");

                         ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs(bkz
                                                                                        , new List<StoreInfoModel>() { FeedResult.Item2 }
                                                                                        ));
                }
                else
                {
                    // Mirrors the all-stores handling: OK without a store becomes a successful "OK
                    // - No Content" event, and every other status becomes an unsuccessful
                    // "<status> - FAILED" event.
                    if (FeedResult.Item2 == null && 
                        FeedResult.Item1 == System.Net.HttpStatusCode.OK
                        )
                    {
                        Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> RaiseRequestCompleteEvent - store returned");
                        ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs(bkz
                                                                                            , true
                                                                                            , $"{FeedResult.Item1} - No Content"
                                                                                            ));
                    }
                    else
                    {
                        Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> RaiseRequestCompleteEvent - FAILED");
                        ApiEvents.Instance.Stores.RaiseRequestCompleteEvent(this, new StoreEventArgs(bkz
                                                                                            , false
                                                                                            , $"{FeedResult.Item1} - FAILED"
                                                                                            ));
                    }
                }
            }
            catch (Exception ex)
            {
                // As in GetAllStores, errors here are logged and captured but produce no
                // completion event.
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, ex.Message);

                SentrySdk.CaptureException(ex);
            }

        }

        #endregion

        #region Private network calls

        /// <summary>
        /// Make the GET request for a single store. 
        /// </summary>
        private async Task<(System.Net.HttpStatusCode statusCode, StoreInfoModel? result)> StoreGET(string authToken, string bkz)
        {
            var className = $"{this?.ToString()}.FeedGET";
            Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> ENTERED");
            Refit.ApiResponse<StoreInfoModel>? result = null;
            try
            {
                
                // Same client setup and Polly capture as AllStoresGET, with GetStoreByBkz sending
                // bkz along with the token.
                var apiResponse = GetRestService<Interfaces.IStores>(_apiConfig.BaseUrl);

                PolicyResult<Refit.ApiResponse<StoreInfoModel>>? policyResult = null;

                policyResult = await Policy.ExecuteAndCaptureAsync(async () =>
                                                                {
                                                                    return await apiResponse.GetStoreByBkz(authToken, bkz);
                                                                }
                                                               );

                // Again only the presence of a body decides the result; a null body becomes 400
                // regardless of the server's real status.
                if (policyResult.Result.Content != null)
                {
                    result = policyResult.Result;
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> SUCCESS");

                    return (System.Net.HttpStatusCode.OK, result.Content);
                }
                else
                {
                    Logging.Instance.DebugMessage(className, Logging.EventLevel.WARN,$"--> PolicyResult.Result.Content == 'null'");
                    return (System.Net.HttpStatusCode.BadRequest, null);// HTTP - 400
                }
                
            }
            catch (Exception ex)
            {
                Logging.Instance.DebugMessage(className, Logging.EventLevel.ERROR, ex.Message);

                SentrySdk.CaptureException(ex);

                // Same exception-to-status mapping as AllStoresGET: 400 for UriFormatException,
                // 502 for other ArgumentExceptions, 500 otherwise.
                if (ex is UriFormatException)
                {
                    return (System.Net.HttpStatusCode.BadRequest, null);// HTTP - 400
                }else if (ex is ArgumentException)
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
