/*
 * Fetches the app configuration for an app id and platform and returns it directly. Null stands
 * for offline, failure or empty content alike, so callers cannot tell these cases apart. GetConfig
 * needs the shared auth token to be set first and accepts only an OK result with a non-null model.
 * ConfigGET runs the Refit call through Polly and maps the outcome to a status code in the same
 * way as the ads request. No event is raised for any outcome.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Polly;
using Refit;
using Sentry;
using System.Text.Json;

using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;

namespace VelreVel.AppBackend.Api
{
    public class AppConfigApi : ApiBase, AppConfigApiInterface
    {
        private readonly ISharedApiConfigService _apiConfig;

        public AppConfigApi(ISharedApiConfigService apiConfigService) : base()
        {
            _apiConfig = apiConfigService;
        }

        /// <summary>
        /// Calls the REST service to get the app configuration
        /// </summary>
        /// <param name="appId">the application id</param>
        /// <param name="platform">the platform of the app</param>
        public async Task<AppConfigModel> GetConfig(string appId, string platform)
        {
            // When offline, null is returned without contacting the service.
            if (!this.IsOnline)
            {
                return null;
            }

            // This check is outside the try block, so a missing token is thrown to the caller, not
            // sent to Sentry.
            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
                throw (new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first."));

            try
            {
                var requestedAt = DateTime.Now;
                var result = await ConfigGET(_apiConfig.AuthToken, appId, platform);
                if (result.Item2 != null && result.Item1 == HttpStatusCode.OK)
                {
                    return result.Item2;
                }
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
            return null;
        }

        /// <summary>
        /// The status code is assigned here. Non-null content gives OK. Null content or a bad base
        /// URL (UriFormatException) gives BadRequest. An ArgumentException gives BadGateway, and
        /// anything else gives InternalServerError.
        /// </summary>
        private async Task<(HttpStatusCode, AppConfigModel)> ConfigGET(string authToken, string appId, string platform)
        {
            var methodName = $"{this?.ToString()}.ConfigGET";
            try
            {
                var apiResponse = GetRestService<IAppConfigApi>(_apiConfig.BaseUrl);
                PolicyResult<ApiResponse<AppConfigModel>> result = null;
                // A failure captured by Polly leaves result.Result at its default, so the Content
                // access below throws and is reported as InternalServerError.
                result = await Policy.ExecuteAndCaptureAsync(async () =>
                {
                    return await apiResponse.GetConfig(authToken, appId, platform);
                });

                if (result.Result.Content != null)
                {
                    ApiResponse<AppConfigModel> resp = result.Result;
                    return (HttpStatusCode.OK, resp.Content);
                }
                else
                {
                    return (HttpStatusCode.BadRequest, null);
                }
            }
            catch (UriFormatException uex)
            {
                SentrySdk.CaptureException(uex);
                return (HttpStatusCode.BadRequest, null);
            }
            catch (ArgumentException aex)
            {
                SentrySdk.CaptureException(aex);
                return (HttpStatusCode.BadGateway, null);
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
                return (HttpStatusCode.InternalServerError, null);
            }
        }
    }
}
