/*
 * Requests advertisements for one store and ad position and reports the result only through
 * ApiEvents.Instance.Advertisements.RequestComplete, never as a return value. The shorter
 * overloads fill in the app package name and let the language default, then pass on to the
 * four-argument overload. That overload checks connectivity and the shared auth token, builds an
 * AdRequest and calls RequestAdsPOST. RequestAdsPOST runs the Refit call and turns the outcome
 * into a status code and a list. Handlers must be attached before the call, or the result is lost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using RenbeTro.BaseApi.Abstractions;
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
    public class AdsApi : ApiBase, AdsApiInterface
    {
        private readonly ISharedApiConfigService _apiConfig;

        public AdsApi(ISharedApiConfigService apiConfigService) : base()
        {
            _apiConfig = apiConfigService;
        }

        /// <summary>
        /// Calls the REST service to get new Advertisements
        /// </summary>
        /// <param name="bkz">the associated store ID</param>
        /// <param name="position">The position of the ad blocks</param>
        public async Task GetAdsForPosition(string bkz, string position)
        {
            await GetAdsForPosition(bkz, position, null, AppInfo.PackageName);
        }

        public async Task GetAdsForPosition(string bkz, string position, string langCode)
        {
            await GetAdsForPosition(bkz, position, langCode, AppInfo.PackageName);
        }

        public async Task GetAdsForPosition(string bkz, string position, string langCode, string packageName)
        {
            // When offline, a failure event is raised and the method returns normally, with no
            // request and no exception.
            if (!this.IsOnline)
            {
                ApiEvents.Instance.Advertisements.RaiseRequestCompleteEvent(this, new AdEventArgs(bkz, position, false, "APP CURRENTLY OFFLINE"));
                return;
            }

            // This check sits outside the try block, so a missing token reaches the caller as an
            // exception rather than going to Sentry.
            if (string.IsNullOrEmpty(_apiConfig.AuthToken))
                throw (new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first."));

            // A null or empty language code becomes "de".
            if (string.IsNullOrEmpty(langCode))
                langCode = "de";

            try
            {
                var adRequest = new AdRequest
                {
                    AppId = packageName,
                    Position = position,
                    StoreBkz = bkz,
                    LangCode = langCode
                };
                var result = await RequestAdsPOST(_apiConfig.AuthToken, adRequest);
                // There are three outcomes. OK with at least one ad raises a success event with
                // the list. OK with a null or empty list raises a success event whose message
                // reads "OK - No Content". Any other code raises a failure event, for example
                // "BadGateway - FAILED".
                if(result.Item2 != null && result.Item2.Any() && result.Item1 == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Advertisements.RaiseRequestCompleteEvent(this, new AdEventArgs(bkz, position, result.Item2));
                    return;
                }
                else if((result.Item2 == null || !result.Item2.Any()) && result.Item1 == HttpStatusCode.OK)
                {
                    ApiEvents.Instance.Advertisements.RaiseRequestCompleteEvent(this, new AdEventArgs(bkz, position, true, $"{result.Item1} - No Content"));
                    return;
                }
                ApiEvents.Instance.Advertisements.RaiseRequestCompleteEvent(this, new AdEventArgs(bkz, position, false, $"{result.Item1} - FAILED"));
            }
            catch (Exception ex)
            {
                // Handlers run synchronously inside this try, so an exception thrown by a
                // subscriber also ends up here, and no further event follows it.
                SentrySdk.CaptureException(ex);
            }
        }

        /// <summary>
        /// The status code is assigned by this method, not taken from the server. Non-null content
        /// gives OK. Null content or a UriFormatException gives BadRequest. An ArgumentException
        /// gives BadGateway, and any other exception gives InternalServerError.
        /// </summary>
        private async Task<(HttpStatusCode, List<AdvertisementModel>)> RequestAdsPOST(string authToken, AdRequest body)
        {
            var methodName = $"{this?.ToString()}.FeedGET";
            try
            {
                // Each call builds a new Refit client and HttpClient through GetRestService.
                var apiResponse = GetRestService<IAdvertisements>(_apiConfig.BaseUrl);
                PolicyResult<ApiResponse<List<AdvertisementModel>>> result = null;
                // ExecuteAndCaptureAsync records a thrown exception in the PolicyResult instead of
                // rethrowing it. In that case result.Result is left at its default, so reading
                // Content below throws and lands in the general catch, giving InternalServerError.
                result = await Policy.ExecuteAndCaptureAsync(async () =>
                {
                    return await apiResponse.RequestAds(authToken, body);
                });

                if (result.Result.Content != null)
                {
                    ApiResponse<List<AdvertisementModel>> resp = result.Result;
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
