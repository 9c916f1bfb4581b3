/*
 * Requests the app notice for an app id and platform and reports the result through the shared
 * AppNotice event, with a flag and the request time. The private helper builds a Refit client on
 * the configured base URL and returns an OK status only when a notice body came back. Offline
 * state, an absent notice and any failure all raise the same negative event. A missing auth token
 * throws to the caller.
 */
using System.Net;
using Polly;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using Sentry;

namespace VelreVel.AppBackend.Api;

public class NoticeApi(ISharedApiConfigService apiConfigService) : ApiBase, NoticeApiInterface
{
    private readonly ISharedApiConfigService _apiConfig = apiConfigService;

    public async Task GetNotice(string appId, string platform)
    {
        if (!IsOnline)
        {
            // Offline uses the current time because no request was made.
            ApiEvents.Instance.AppNotice.RaiseRequestCompleteEvent(this, new AppNoticeEventArgs(false, DateTime.Now));
            return;
        }

        if (string.IsNullOrEmpty(_apiConfig.AuthToken))
        {
            throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
        }

        try
        {
            var requestedAt = DateTime.Now;
            var response = await NoticeGET(_apiConfig.AuthToken, appId, platform);

            // Only this branch attaches the notice model, and only here is the event flag true.
            if (response.Item2 != null && response.Item1 == HttpStatusCode.OK)
            {
                ApiEvents.Instance.AppNotice.RaiseRequestCompleteEvent(this, new AppNoticeEventArgs(true, response.Item2, requestedAt));
                return;
            }

            // NoticeGET never pairs OK with null, so this branch and the fallback below raise the
            // identical negative event.
            if (response.Item2 == null && response.Item1 == HttpStatusCode.OK)
            {
                ApiEvents.Instance.AppNotice.RaiseRequestCompleteEvent(this, new AppNoticeEventArgs(false, requestedAt));
                return;
            }

            ApiEvents.Instance.AppNotice.RaiseRequestCompleteEvent(this, new AppNoticeEventArgs(false, requestedAt));
        }
        catch (Exception e)
        {
            // Exceptions here are logged and swallowed, so no event is raised for them.
            SentrySdk.CaptureException(e);
        }
    }

    /// <summary>
    /// The status is set here rather than taken from the server: OK whenever Content is non-null,
    /// BadRequest otherwise, and a fixed code for each caught exception type.
    /// </summary>
    private async Task<(HttpStatusCode, AppNoticeModel? noticeResponse)> NoticeGET(string authToken, string appId, string platform)
    {
        try
        {
            var apiResponse = GetRestService<INoticeApi>(_apiConfig.BaseUrl);
            var policyResult = await Policy.ExecuteAndCaptureAsync<Refit.ApiResponse<AppNoticeModel>>(async () => { return await apiResponse.GetNotice(authToken, appId, platform); });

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
