/*
 * Downloads the complete store list from the search service and hands it to listeners, either
 * unfiltered or cut down to the stores within a radius of a point. GetAllStores and both
 * GetStoresNearby overloads write the same SearchResult property and raise the same
 * SearchResultsReceived event, so whichever finishes last sets the result. The postal-code
 * overload geocodes first and passes the coordinates to the coordinate overload, which fetches all
 * stores through GET and filters them on the device. Failures go to Sentry; callers learn of
 * success only through the event.
 */
using RenbeTro.BaseApi.Abstractions;

using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

using Real.StoreInfo.Interfaces;
using Real.StoreInfo.Schemas.Search;

using Polly;
using Polly.Retry;

using Sentry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;

namespace Real.StoreInfo
{
    public class StoreSearchService : BaseComponent
    {
        #region private definitions
        private static object _syncroot = new object();
        #endregion

        #region Singleton Creation
        private static StoreSearchService _instance;
        public static StoreSearchService Instance
        {
            get
            {

                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new StoreSearchService();
                    }
                }
                return _instance;
            }
        }
        #endregion

        #region SearchResult
        public StoreFinderResult SearchResult { get; set; }
        #endregion

        #region Event definitions
        public EventHandler<EventArgs> SearchResultsReceived;
        #endregion

        private StoreSearchService() { }

        /// <summary>
        /// When offline or when the fetch fails, SearchResult is left unchanged and no event is
        /// raised.
        /// </summary>
        public async void GetAllStores() {
            try
            {
                try
                {
                    //If no online just do nothing
                    if (!IsOnline) return;
                }
                catch (Exception) { }
                var response = await GET();
                if (response.Item2 != null)
                {
                    this.SearchResult = response.Item2;
                    if (SearchResultsReceived != null) SearchResultsReceived(this, System.EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }

        public async void GetStoresNearby(string postalcode, int radius)
        {
            try
            {
                try
                {
                    //If no online just do nothing
                    if (!IsOnline) return;
                }
                catch (Exception) { }

                // The country suffix restricts geocoding of the bare postal code to Germany; only
                // the first location returned is used.
                IEnumerable<Location> locations = await Geocoding.GetLocationsAsync(postalcode + ", Germany");
                if (locations != null && locations.Count() > 0)
                {
                    Location loc = locations.First();
                    // Not awaited: the coordinate overload is async void, so this method ends as
                    // soon as that call starts, and its errors are caught and reported there.
                    GetStoresNearby(loc.Latitude, loc.Longitude, radius);
                }
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }

        /// <summary>
        /// Radius is in kilometres and inclusive. With a radius of 10, a store 9.8 km away is kept
        /// and one 10.4 km away is removed.
        /// </summary>
        public async void GetStoresNearby(double latitude, double longitude, int radius)
        {
            try
            {
                try
                {
                    //If no online just do nothing
                    if (!IsOnline) return;
                }
                catch (Exception) { }

                var response = await GET();
                if (response.Item2 != null)
                {
                    var searchResultOrig = response.Item2;
                    // Keyed by Bkz. A duplicate Bkz makes Add throw, which, like a Double.Parse
                    // failure, ends the method in the catch below without updating SearchResult or
                    // raising the event.
                    Dictionary<string, double> storeDistance = new Dictionary<string, double>();
                    var givenPosition = new Location(latitude, longitude);
                    foreach (var store in searchResultOrig.Results.Stores)
                    {
                        // Coordinates arrive as strings; the invariant culture makes "52.5" parse
                        // the same way on a device whose locale uses a comma as the decimal
                        // separator.
                        double storeLat = Double.Parse(store.Latitude, CultureInfo.InvariantCulture.NumberFormat);
                        double storeLon = Double.Parse(store.Longitude, CultureInfo.InvariantCulture.NumberFormat);
                        var distance = Location.CalculateDistance(new Location(storeLat, storeLon), givenPosition, DistanceUnits.Kilometers);
                        storeDistance.Add(store.Bkz, distance);
                    }
                    // The ordering affects only this list; the stores kept in the result stay in
                    // the order the server sent them.
                    var lowerDistances = storeDistance.Where(d => d.Value <= radius).OrderBy(d => d.Value).ToList();
                    // Loops over a copy, because removing items from the list while enumerating it
                    // directly would throw.
                    foreach (var store in searchResultOrig.Results.Stores.ToList())
                        if (!lowerDistances.Where(n => n.Key.Equals(store.Bkz)).Any())
                            searchResultOrig.Results.Stores.Remove(store);
                    // Replaces any earlier result, including a full list from GetAllStores.
                    this.SearchResult = searchResultOrig;

                    if (SearchResultsReceived != null) SearchResultsReceived(this, System.EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
            }
        }
        /// <summary>
        /// Always requests the full list with no parameters, reading SearchBaseUrl from StoreConfig
        /// on each call; its status codes and error handling mirror StoreInfoService.GET.
        /// </summary>
        private async Task<(HttpStatusCode, StoreFinderResult)> GET()
        {
            string context = $"{this?.ToString()}.ServerCartRequestAsync";
            try {
                var apiResponse = GetRestService<IStoreSearchService>(StoreConfig.Instance.SearchBaseUrl);
                PolicyResult<Refit.ApiResponse<StoreFinderResult>> result = null;
                result = await Policy.ExecuteAndCaptureAsync(async () => {
                    return await apiResponse.GetAllStores();
                });
                if (result.Result.Content != null)
                {
                    var response = result.Result;
                    return (HttpStatusCode.OK, response.Content);
                }
                return (HttpStatusCode.BadRequest, null);
            }
            catch (UriFormatException uriix)
            {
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
