/*
 * Fetches the information record for one store and hands it to listeners. GetStoreInformation
 * checks connectivity, awaits the private GET, stores any non-null result in StoreInformation and
 * then raises StoreInformationReceived. GET builds the REST client from StoreConfig's current info
 * base URL, runs the call through Policy.ExecuteAndCaptureAsync, and turns every outcome into a
 * status code with optional content. Errors are sent to Sentry and never reach the caller.
 */
using RenbeTro.BaseApi.Abstractions;

using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

using Real.StoreInfo.Interfaces;
using Real.StoreInfo.Schemas;

using Polly;
using Polly.Retry;

using Sentry;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Real.StoreInfo
{
    public class StoreInfoService : BaseComponent
    {
        #region private definitions
        private static object _syncroot = new object();
        #endregion

        #region Singleton Creation
        private static StoreInfoService _instance;
        public static StoreInfoService Instance
        {
            get
            {

                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new StoreInfoService();
                    }
                }
                return _instance;
            }
        }
        #endregion

        #region StoreInformation
        public StoreInformationJSON StoreInformation { get; set; }
        #endregion

        #region Event definitions
        /// <summary>
        /// Raised only after StoreInformation has been replaced, so handlers can read the new
        /// value; nothing is raised when offline or when the request fails.
        /// </summary>
        public EventHandler<EventArgs> StoreInformationReceived;
        #endregion

        private StoreInfoService() { }

        /// <summary>
        /// Being async void, the caller cannot await it or catch its errors; completion is
        /// signalled only through StoreInformationReceived.
        /// </summary>
        public async void GetStoreInformation(string bkz)
        {
            try {
                // If reading IsOnline throws, the exception is swallowed and the request goes
                // ahead as if the device were online.
                try
                {
                    //If no online just do nothing
                    if (!IsOnline) return;
                }
                catch (Exception) { }
                var response = await GET(bkz);
                // A null Item2 means GET failed, so the previous StoreInformation is kept.
                if (response.Item2 != null)
                {
                    this.StoreInformation = response.Item2;
                    if (StoreInformationReceived != null) StoreInformationReceived(this, System.EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }

        private async Task<(HttpStatusCode, StoreInformationJSON)> GET(string bkz)
        {
            string context = $"{this?.ToString()}.ServerCartRequestAsync";
            try
            {
                var apiResponse = GetRestService<IStoreInformationService>(StoreConfig.Instance.InfoBaseUrl);
                PolicyResult<Refit.ApiResponse<StoreInformationJSON>> result = null;

                result = await Policy.ExecuteAndCaptureAsync(async () => {
                    return await apiResponse.GetStore(bkz);
                });
                // When the captured call failed, result.Result is null, so reading Content throws
                // and the general catch returns InternalServerError.
                if (result.Result.Content != null)
                {
                    var response = result.Result;
                    return (HttpStatusCode.OK, response.Content);
                }
                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException uriix)
            {
                // The status codes only label the kind of failure; GetStoreInformation looks at
                // Item2 alone.
                SentrySdk.CaptureException(uriix);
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
