/*
 * Wraps the remote app-user endpoints for looking users up, requesting them, creating them and
 * updating them, and reports each outcome through ApiEvents rather than through return values.
 * Each public task method follows the same path. It reports an offline state as an event, requires
 * a non-empty auth token from the shared config, calls a private helper, then maps the helper's
 * status and payload onto an AppUserEventArgs raised on ApiEvents.Instance.AppUser. The helpers
 * run the Refit call through Policy.ExecuteAndCaptureAsync and collapse the outcome into an
 * HttpStatusCode plus payload, sending exceptions to Sentry and turning them into status codes.
 * Successful lookups store the returned user in UserData, and CreateUser chains into GetUserById
 * to load the user it just made.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Refit;
using Polly;
using Sentry;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;

namespace VelreVel.AppBackend.Api
{
    /// <summary>
    /// The last successfully loaded user is kept in UserData, while the auth token and base URL are
    /// read from the injected config service on every call.
    /// </summary>
    public class AppUserApi : ApiBase, AppUserApiInterface
    {
        /// <summary>
        /// Supplies AuthToken, checked before each request, and BaseUrl, used each time a service
        /// instance is fetched.
        /// </summary>
        ISharedApiConfigService _apiConfig;

        public AppUserApi(ISharedApiConfigService apiConfigService) 
        {
            _apiConfig = apiConfigService;
        }

        /// <summary>
        /// Written only after a lookup returns a user with OK. Failures and offline results leave
        /// the previous value, update never touches it, and create sets it only through its
        /// follow-up GetUserById.
        /// </summary>
        AppUser _userData;
        public AppUser UserData 
        { 
            get 
            { 
                return _userData; 
            } 
            set 
            { 
                _userData = value;
            }
        }

        /// <summary>
        /// Shared by RandomString to pick the padding digits for every generated reference.
        /// </summary>
        Random random = new Random();

        public async Task GetUserById(string id)
        {
            // Offline is checked before the token, so an offline call with no token raises a
            // failure event instead of throwing.
            if (!IsOnline)
            {
                ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(DateTime.Now, false, "APP CURRENTLY OFFLINE"));
                return;
            }
            else
            {
                // Thrown outside the try block, so this reaches the caller instead of being sent
                // to Sentry like the other errors.
                if (string.IsNullOrEmpty(_apiConfig.AuthToken))
                    throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");

                try
                {
                    // Taken before the await so the event carries the time the request started,
                    // not when it finished.
                    var dateRequested = DateTime.Now;

                    var response = await UserByIdGET(_apiConfig.AuthToken, id);

                    if (response.appUser != null && response.httpCode == HttpStatusCode.OK)
                    {
                        // The event is raised before UserData is assigned, so a handler that reads
                        // UserData during the event still sees the previous user.
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, response.appUser));
                        UserData = response.appUser;
                    }
                    else if (response.appUser == null && response.httpCode == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, true, $"{response.httpCode} - No Content"));
                    }
                    else
                    {
                        // The message carries the helper's status name; for example, an
                        // ArgumentException mapped by the helper arrives here as "BadGateway -
                        // FAILED".
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, false, $"{response.httpCode} - FAILED"));
                    }
                }
                catch(Exception ex)
                {
                    // Anything thrown inside the try is only reported to Sentry, and this catch
                    // raises no completion event.
                    SentrySdk.CaptureException(ex);
                }
            }
        }
        /// <summary>
        /// Collapses the Refit result into a status and user. A non-null Content means OK and
        /// anything else means BadRequest, so the status reflects whether a body arrived rather
        /// than the server's own code.
        /// </summary>
        private async Task<(HttpStatusCode httpCode, AppUser appUser)> UserByIdGET(string authToken, string id)
        {
            var caller = this.ToString();
            var method = $"{caller}.UserByIdGET";
            try
            {
                // A service instance for the current BaseUrl is fetched from the base class on
                // each call.
                var apiResponse = GetRestService<IAppUserApi>(_apiConfig.BaseUrl);

                PolicyResult<ApiResponse<AppUser>> policyResult = null;
                // ExecuteAndCaptureAsync captures a failure into the PolicyResult instead of
                // throwing. When the call itself failed, Result is left null, reading Content then
                // throws, and the final catch maps that to InternalServerError.
                policyResult = await Policy.ExecuteAndCaptureAsync(() => apiResponse.GetUserById(authToken, id));
                if (policyResult.Result.Content != null)
                {
                    return (HttpStatusCode.OK, policyResult.Result.Content);
                }
                else
                {
                    return (HttpStatusCode.BadRequest, null);
                }
            }
            catch (UriFormatException ex)
            {
                // Each exception type gets its own code so the caller's FAILED message tells them
                // apart: URI problems give BadRequest, argument problems BadGateway, and anything
                // else InternalServerError.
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


        /// <summary>
        /// Looks a user up by account number. Unlike GetUserById, it also reports a NotFound
        /// status, as an event with the flag set to true and the message "NotFound - Not Found".
        /// </summary>
        public async Task GetUserByAccountNumber(string number)
        {
            if (!IsOnline)
            {
                ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(DateTime.Now, false, "APP CURRENTLY OFFLINE"));
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(_apiConfig.AuthToken))
                    throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");

                try
                {
                    // The number is not sent as is; it goes out as an encoded reference together
                    // with the app id and a UTC timestamp.
                    AppUserByRossoRequest request = new AppUserByRossoRequest();
                    {
                        var appId = "com.example.mobileapp";

                        // Ticks are 100-nanosecond intervals, so this is a large long value, not
                        // Unix seconds.
                        var utc = DateTime.UtcNow.Ticks;

                        request.AppId = appId;
                        request.Timestamp = utc;
                        request.Reference = GenerateReference(number);
                    }

                    var dateRequested = DateTime.Now;

                    // Requests made at the same moment for the same number still differ, because
                    // the reference carries fresh random padding.
                    var response = await UserByNumberGET(_apiConfig.AuthToken, request);

                    if (response.appUser != null && response.httpCode == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, response.appUser));
                        UserData = response.appUser;
                    }
                    else if (response.appUser == null && response.httpCode == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, true, $"{response.httpCode} - No Content"));
                    }
                    else if (response.httpCode == HttpStatusCode.NotFound)
                    {
                        // NotFound passes true, grouping it with the empty result rather than with
                        // the FAILED cases.
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, true, $"{response.httpCode} - Not Found"));
                    }
                    else
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, false, $"{response.httpCode} - FAILED"));
                    }
                }
                catch (Exception ex)
                {
                    SentrySdk.CaptureException(ex);
                }
            }
        }
        /// <summary>
        /// Unlike UserByIdGET, this helper checks the response StatusCode when there is no body, so
        /// a 404 survives as NotFound; every other empty response becomes BadRequest.
        /// </summary>
        private async Task<(HttpStatusCode httpCode, AppUser appUser)> UserByNumberGET(string authToken, AppUserByRossoRequest body)
        {
            var caller = this.ToString();
            var method = $"{caller}.UserByIdGET";
            try
            {
                var apiResponse = GetRestService<IAppUserApi>(_apiConfig.BaseUrl);
                PolicyResult<ApiResponse<AppUser>> policyResult = null;
                // The body holds the encoded reference, not the raw number.
                policyResult = await Policy.ExecuteAndCaptureAsync(() => apiResponse.GetUserByNumber(authToken, body));

                if (policyResult.Result.Content != null)
                {
                    return (HttpStatusCode.OK, policyResult.Result.Content);
                }
                else if (policyResult.Result.StatusCode == HttpStatusCode.NotFound)
                {
                    return (HttpStatusCode.NotFound, null);
                }
                else
                {
                    return (HttpStatusCode.BadRequest, null);
                }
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

        /// <summary>
        /// Sends a POST asking for a user by number, tagged with the kind of request; its result
        /// handling matches GetUserByAccountNumber.
        /// </summary>
        public async Task RequestUser(Model.RequestType reqType, string number)
        {
            if (!IsOnline)
            {
                ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(DateTime.Now, false, "APP CURRENTLY OFFLINE"));
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(_apiConfig.AuthToken))
                    throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");

                try
                {
                    // The two recognised RequestType values map to single letters; any other value
                    // sends an empty ReferenceType.
                    var requestType = "";
                    if(reqType == RequestType.OnlineRegistration)
                        requestType = "r";
                    else if (reqType == RequestType.OneSignal)
                        requestType = "o";

                    AppUserRequest body = new AppUserRequest();
                    {
                        var appId = "com.example.mobileapp";

                        var utc = DateTime.UtcNow.Ticks;

                        body.AppId = appId;
                        body.Timestamp = utc;
                        // The reference is regenerated for this call with new random padding.
                        body.Reference = GenerateReference(number);
                        body.ReferenceType = requestType;
                    }

                    var dateRequested = DateTime.Now;
                    // Only the body differs from the by-number lookup; the token comes from the
                    // same shared config.
                    var response = await RequestUserPOST(_apiConfig.AuthToken, body);

                    if (response.appUser != null && response.httpCode == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, response.appUser));
                        UserData = response.appUser;
                    }
                    else if (response.appUser == null && response.httpCode == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, true,$"{response.httpCode} - No Content"));
                    }
                    else if(response.httpCode == HttpStatusCode.NotFound)
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, true, $"{response.httpCode} - Not Found"));
                    }
                    else
                    {
                        ApiEvents.Instance.AppUser.RaiseRequestCompleteEvent(this, new AppUserEventArgs(dateRequested, false, $"{response.httpCode} - FAILED"));
                    }
                }
                catch (Exception ex)
                {
                    SentrySdk.CaptureException(ex);
                }
            }
        }
        /// <summary>
        /// Uses the same status mapping as UserByNumberGET, but the request goes through the
        /// RequestUser endpoint with the full body.
        /// </summary>
        private async Task<(HttpStatusCode httpCode, AppUser appUser)> RequestUserPOST(string authToken, AppUserRequest body)
        {
            var caller = this.ToString();
            var method = $"{caller}.UserByIdGET";
            try
            {
                var apiResponse = GetRestService<IAppUserApi>(_apiConfig.BaseUrl);
                PolicyResult<ApiResponse<AppUser>> policyResult = null;
                policyResult = await Policy.ExecuteAndCaptureAsync(() => apiResponse.RequestUser(authToken, body));
                
                if (policyResult.Result.Content != null)
                {
                    return (HttpStatusCode.OK, policyResult.Result.Content);
                }
                else if (policyResult.Result.StatusCode == HttpStatusCode.NotFound)
                {
                    return (HttpStatusCode.NotFound, null);
                }
                else
                {
                    return (HttpStatusCode.BadRequest, null);
                }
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

        //Creates a new User record
        public async Task CreateUser(AppUser user)
        {
            // Create and update report through RaiseOperationCompleteEvent rather than the request
            // event used by the lookups.
            if (!IsOnline)
            {
                ApiEvents.Instance.AppUser.RaiseOperationCompleteEvent(this, new AppUserEventArgs(DateTime.Now, false, "APP CURRENTLY OFFLINE"));
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(_apiConfig.AuthToken))
                    throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");

                try
                {
                    var dateRequested = DateTime.Now;
                    var response = await CreateUserPOST(_apiConfig.AuthToken, user);

                    // Success requires the string Content from CreateUserPOST, which is treated as
                    // the new user's id.
                    if (response.newIdString != null && response.httpCode == HttpStatusCode.OK)
                    {
                        // The id is passed on exactly as it arrived, quotes included; only the
                        // follow-up lookup uses the stripped form.
                        ApiEvents.Instance.AppUser.RaiseOperationCompleteEvent(this, new AppUserEventArgs(dateRequested, true, response.newIdString));

                        // Blocks the calling thread for 100 ms before the follow-up lookup; this
                        // is a thread sleep, not an awaited delay.
                        System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));

                        // Removing double quotes turns a raw JSON string body such as "42" into 42
                        // before it is used as the id. The lookup then raises its own request
                        // event and sets UserData on success.
                        await GetUserById(response.newIdString.Replace("\"",""));
                    }
                    else if (response.newIdString == null && response.httpCode == HttpStatusCode.OK)
                    {
                        ApiEvents.Instance.AppUser.RaiseOperationCompleteEvent(this, new AppUserEventArgs(dateRequested, false, $"{response.httpCode} - No Content"));
                    }
                    else
                    {
                        ApiEvents.Instance.AppUser.RaiseOperationCompleteEvent(this, new AppUserEventArgs(dateRequested, false, $"{response.httpCode} - FAILED"));
                    }
                }
                catch (Exception ex)
                {
                    SentrySdk.CaptureException(ex);
                }
            }
        }
        /// <summary>
        /// Returns the raw string body as the new id with OK, or BadRequest when there is no body;
        /// exceptions map to the same codes as in the other helpers.
        /// </summary>
        private async Task<(HttpStatusCode httpCode, string newIdString)> CreateUserPOST(string authToken, AppUser body)
        {
            var caller = this.ToString();
            var method = $"{caller}.CreateUserPOST";
            try
            {
                var apiResponse = GetRestService<IAppUserApi>(_apiConfig.BaseUrl);
                PolicyResult<ApiResponse<string>> policyResult = null;
                policyResult = await Policy.ExecuteAndCaptureAsync(() => apiResponse.CreateNewUser(authToken, body));
                
                if (policyResult.Result.Content != null)
                {
                    return (HttpStatusCode.OK, policyResult.Result.Content);
                }
                else
                {
                    return (HttpStatusCode.BadRequest, null);
                }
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

        //Updates a User record
        public async Task UpdateUser(AppUser user)
        {
            if (!IsOnline)
            {
                ApiEvents.Instance.AppUser.RaiseOperationCompleteEvent(this, new AppUserEventArgs(DateTime.Now, false, "APP CURRENTLY OFFLINE"));
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(_apiConfig.AuthToken))
                    throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");

                try
                {
                    var dateRequested = DateTime.Now;
                    var response = await UpdateUserPUT(_apiConfig.AuthToken, user);

                    // Only the status is checked. The string body from UpdateUserPUT is discarded,
                    // and UserData is not refreshed.
                    if (response.httpCode == HttpStatusCode.OK)
                    {
                        // The success message is built from the status name, so it reads "OK - No
                        // Content".
                        ApiEvents.Instance.AppUser.RaiseOperationCompleteEvent(this, new AppUserEventArgs(dateRequested, true, $"{response.httpCode} - No Content"));
                    }
                    else
                    {
                        ApiEvents.Instance.AppUser.RaiseOperationCompleteEvent(this, new AppUserEventArgs(dateRequested, false, $"{response.httpCode} - FAILED"));
                    }
                }
                catch (Exception ex)
                {
                    SentrySdk.CaptureException(ex);
                }
            }
        }
        /// <summary>
        /// The user's own Id selects the record to update, and the whole object is sent as the
        /// body.
        /// </summary>
        private async Task<(HttpStatusCode httpCode, string newIdString)> UpdateUserPUT(string authToken, AppUser body)
        {
            var caller = this.ToString();
            var method = $"{caller}.UpdateUserPUT";
            try
            {
                var apiResponse = GetRestService<IAppUserApi>(_apiConfig.BaseUrl);
                PolicyResult<ApiResponse<string>> policyResult = null;
                policyResult = await Policy.ExecuteAndCaptureAsync(() => apiResponse.UpdateUser(authToken, body.Id, body));
               
                if (policyResult.Result.Content != null)
                {
                    return (HttpStatusCode.OK, policyResult.Result.Content);
                }
                else
                {
                    return (HttpStatusCode.BadRequest, null);
                }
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

        /// <summary>
        /// Pads the number with ten random digits on each side and passes the result to
        /// Base64Encode. For example, "12345" becomes a 25-character string such as 0381946275 +
        /// 12345 + 7720194638 before encoding.
        /// </summary>
        private string GenerateReference(string number)
        {
            // Each call draws fresh digits, so the same number gives a different reference every
            // time.
            string randomStart = RandomString(10);
            string randomEnd = RandomString(10);
            string request = $"{randomStart}{number}{randomEnd}";
            return Base64Encode(request);
        }

        private string RandomString(int length)
        {
            const string chars = "0123456789";
            // Repeat yields the digit alphabet length times, and each copy contributes one
            // character chosen by random.Next(10), so every character is a digit from 0 to 9.
            return new string(Enumerable.Repeat(chars, length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }
    }
}
