/*
 * Loads geofence regions from the backend and posts geofence state changes for a user, using a
 * Refit client built on the shared config's base URL and token. GetGeofences returns data directly
 * rather than raising events: null when offline, the server's regions on success, and an empty
 * list on any other failure. SendGeofenceEvent is fire-and-forget, and its failures reach only
 * Sentry.
 */
using System.Net;
using Polly;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using Sentry;

namespace VelreVel.AppBackend.Api;

public class GeofenceApi(ISharedApiConfigService apiConfigService) : ApiBase, GeofenceApiInterface
{
    private readonly ISharedApiConfigService _apiConfig = apiConfigService;

    /// <summary>
    /// Callers can tell offline (null) apart from a failed fetch (an empty collection). A missing
    /// token still throws to the caller.
    /// </summary>
    public async Task<IEnumerable<GeofenceRegion>?> GetGeofences()
    {
        if (!IsOnline)
        {
            return null;
        }

        if (string.IsNullOrEmpty(_apiConfig.AuthToken))
        {
            throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
        }

        try
        {
            var response = await GeofencesGET(_apiConfig.AuthToken);

            // An empty collection paired with OK is returned as it is.
            if (response.Item2 != null && response.Item1 == HttpStatusCode.OK)
            {
                return response.Item2;
            }
        }
        catch (Exception e)
        {
            SentrySdk.CaptureException(e);
        }
        // Reached on failure statuses and on swallowed exceptions alike.
        return new List<GeofenceRegion>();
    }

    /// <summary>
    /// Being async void, this method cannot be awaited, and an exception leaving it would not reach
    /// the caller. Every failure, including a missing token, is therefore reported to Sentry
    /// instead of thrown.
    /// </summary>
    public async void SendGeofenceEvent(string appUserId, string geofenceId, GeofenceState state)
    {
        if (!IsOnline)
        {
            return;
        }

        if (string.IsNullOrEmpty(_apiConfig.AuthToken))
        {
            SentrySdk.CaptureException(new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first."));
            return;
        }

        try
        {
            // The timestamp is the local time when this method runs. The returned status tuple is
            // discarded.
            await GeofencesEventPOST(_apiConfig.AuthToken, new GeofenceEventRequest()
            {
                AppUserId = appUserId,
                GeofenceId = geofenceId,
                State = state,
                Timestamp = DateTime.Now
            });
        }
        catch (Exception e)
        {
            SentrySdk.CaptureException(e);
        }
    }

    /// <summary>
    /// Uses the same status mapping as the other GET helpers: OK only with non-null content, and a
    /// fixed code per exception type.
    /// </summary>
    private async Task<(HttpStatusCode, IEnumerable<GeofenceRegion>?)> GeofencesGET(string authToken)
    {
        try
        {
            var apiResponse = GetRestService<IGeofenceApi>(_apiConfig.BaseUrl);
            var policyResult = await Policy.ExecuteAndCaptureAsync<Refit.ApiResponse<IEnumerable<GeofenceRegion>>>(async () => { return await apiResponse.GetGeofences(authToken); });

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

    private async Task<(HttpStatusCode, object?)> GeofencesEventPOST(string authToken, GeofenceEventRequest body)
    {
        try
        {
            var apiResponse = GetRestService<IGeofenceApi>(_apiConfig.BaseUrl);
            // No response body is read, and success is judged only by the captured outcome. Any
            // exception inside the call therefore becomes BadRequest here rather than reaching the
            // catches below.
            var policyResult = await Policy.ExecuteAndCaptureAsync(async () => { await apiResponse.SubmitGeofenceEvent(body, authToken); });

            if (policyResult.Outcome == Polly.OutcomeType.Successful)
            {
                return (HttpStatusCode.OK, null);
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
