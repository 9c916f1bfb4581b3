/*
 * Reads, creates, updates and deletes push-registration records on the backend, and posts
 * OneSignal notification data to it, each through a Refit client built from the shared config.
 * Lookup results reach callers only through PushUserReceivedEvent on ApiEvents.Instance.Push. The
 * write calls return nothing and discard their outcome. Every public method returns early when
 * offline and throws InvalidOperationException when no auth token is set. Inside, a private helper
 * runs the request under the inherited Policy, reports exceptions to Sentry and turns them into a
 * status-code pair.
 */
using System.Net;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using Refit;
using Sentry;

namespace VelreVel.AppBackend.Api;

public class PushApi : ApiBase, PushApiInterface
{
	/// <summary>
	/// Supplies AuthToken and BaseUrl, both read at call time.
	/// </summary>
	private readonly ISharedApiConfigService _apiConfig;

	public PushApi(ISharedApiConfigService apiConfigService)
	{
		_apiConfig = apiConfigService;
	}

	/// <summary>
	/// Callers get the result from the event, not from the return value. Subscribers get the user
	/// when one came back, and empty args when offline or when no user came back. A missing token
	/// throws before any event is raised.
	/// </summary>
	public async Task GetPushUser(string id)
	{
		var logPrefix = $"{this}.{nameof(this.GetPushUser)}";

		if (!IsOnline)
		{
			ApiEvents.Instance.Push.RaisePushUserReceivedEvent(this, new PushUserReceivedEventArgs());
			return;
		}


		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			var (resultCode, response) = await GET(id, _apiConfig.AuthToken);

			// Only the body is checked; the helper returns a non-null user only together with OK.
			if (response is not null)
			{
				ApiEvents.Instance.Push.RaisePushUserReceivedEvent(this, new PushUserReceivedEventArgs(response));
				return;
			}
			else
			{
				ApiEvents.Instance.Push.RaisePushUserReceivedEvent(this, new PushUserReceivedEventArgs());
			}
		}
		catch (Exception e)
		{
			// If a subscriber throws while the event is raised, the exception is reported here and
			// no second event follows.
			SentrySdk.CaptureException(e);
		}
	}

	/// <summary>
	/// Same mapping as the other helpers: content present gives OK, no content or a malformed URL
	/// gives BadRequest, an ArgumentException gives BadGateway, and anything else gives
	/// InternalServerError.
	/// </summary>
	private async Task<(HttpStatusCode, RegisteredPushUser?)> GET(string id, string authToken)
	{
		var logPrefix = $"{this}.{nameof(this.GET)}";

		try
		{
			var apiResponse = RestService.For<IPushApi>(_apiConfig.BaseUrl);

			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				return await apiResponse.GetPushUser(id, authToken);
			});


			if (response.Result.Content is not null)
			{
				var data = response.Result;
				return (HttpStatusCode.OK, data.Content);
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
	/// The helper's result is discarded, so callers cannot tell whether the user was created;
	/// failures are visible only in Sentry.
	/// </summary>
	public async Task AddPushUser(RegisteredPushUser data)
	{
		var logPrefix = $"{this}.{nameof(this.AddPushUser)}";

		if (!IsOnline)
		{
			return;
		}

		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			var (resultCode, response) = await POST(data, _apiConfig.AuthToken);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
		}
	}

	/// <summary>
	/// Success is judged by Polly's Outcome, not by a body: Successful means the delegate completed
	/// under the policy without an exception. Any other outcome becomes (BadRequest, false).
	/// </summary>
	private async Task<(HttpStatusCode, bool)> POST(RegisteredPushUser data, string authToken)
	{
		var logPrefix = $"{this}.{nameof(this.POST)}";

		try
		{
			var apiResponse = RestService.For<IPushApi>(_apiConfig.BaseUrl);

			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				 await apiResponse.CreatePushUser(data, authToken);
			});

			if (response.Outcome == Polly.OutcomeType.Successful)
			{
				return (HttpStatusCode.OK, true);
			}

			return (HttpStatusCode.BadRequest, false);
		}
		catch (UriFormatException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadRequest, false);
		}
		catch (ArgumentException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadGateway, false);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.InternalServerError, false);
		}
	}

	/// <summary>
	/// Like AddPushUser, this returns nothing and ignores the helper's outcome.
	/// </summary>
	public async Task UpdatePushUser(string id, RegisteredPushUser data)
	{
		var logPrefix = $"{this}.{nameof(this.UpdatePushUser)}";

		if (!IsOnline)
		{
			return;
		}

		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			var (resultCode, response) = await PUT(id, data, _apiConfig.AuthToken);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
		}
	}

	/// <summary>
	/// Sends id and data; success is judged by Polly's Outcome, as in POST.
	/// </summary>
	private async Task<(HttpStatusCode, bool)> PUT(string id, RegisteredPushUser data, string authToken)
	{
		var logPrefix = $"{this}.{nameof(this.PUT)}";

		try
		{
			var apiResponse = RestService.For<IPushApi>(_apiConfig.BaseUrl);

			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				await apiResponse.UpdatePushUser(id, data, authToken);
			});

			if (response.Outcome == Polly.OutcomeType.Successful)
			{
				return (HttpStatusCode.OK, true);
			}

			return (HttpStatusCode.BadRequest, false);
		}
		catch (UriFormatException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadRequest, false);
		}
		catch (ArgumentException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadGateway, false);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.InternalServerError, false);
		}
	}

	/// <summary>
	/// The request carries only id and the auth token.
	/// </summary>
	public async Task DeletePushUser(string id, RegisteredPushUser data)
	{
		var logPrefix = $"{this}.{nameof(this.DeletePushUser)}";

		if (!IsOnline)
		{
			return;
		}

		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			var (resultCode, response) = await DELETE(id, _apiConfig.AuthToken);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
		}
	}

	/// <summary>
	/// Success is judged by Polly's Outcome, with the same exception mapping as POST.
	/// </summary>
	private async Task<(HttpStatusCode, bool)> DELETE(string id, string authToken)
	{
		var logPrefix = $"{this}.{nameof(this.PUT)}";

		try
		{
			var apiResponse = RestService.For<IPushApi>(_apiConfig.BaseUrl);

			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				await apiResponse.DeletePushUser(id, authToken);
			});

			if (response.Outcome == Polly.OutcomeType.Successful)
			{
				return (HttpStatusCode.OK, true);
			}

			return (HttpStatusCode.BadRequest, false);
		}
		catch (UriFormatException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadRequest, false);
		}
		catch (ArgumentException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadGateway, false);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.InternalServerError, false);
		}
	}

	/// <summary>
	/// Posts data to the backend's SendViaOneSignal endpoint; as with the other writes, the outcome
	/// is not returned.
	/// </summary>
	public async Task SendViaOneSignal(OneSignalUserNotificationModel data)
	{
		var logPrefix = $"{this}.{nameof(this.AddPushUser)}";

		if (!IsOnline)
		{
			return;
		}

		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			var (resultCode, response) = await SendViaOneSignalPOST(data, _apiConfig.AuthToken);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
		}
	}

	/// <summary>
	/// Success is judged by Polly's Outcome, with the same exception-to-status mapping as the other
	/// helpers.
	/// </summary>
	private async Task<(HttpStatusCode, bool)> SendViaOneSignalPOST(OneSignalUserNotificationModel data, string authToken)
	{
		var logPrefix = $"{this}.{nameof(OneSignalUserNotificationModel)}";

		try
		{
			var apiResponse = RestService.For<IPushApi>(_apiConfig.BaseUrl);

			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				await apiResponse.SendViaOneSignal(data, authToken);
			});

			if (response.Outcome == Polly.OutcomeType.Successful)
			{
				return (HttpStatusCode.OK, true);
			}

			return (HttpStatusCode.BadRequest, false);
		}
		catch (UriFormatException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadRequest, false);
		}
		catch (ArgumentException e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.BadGateway, false);
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
			return (HttpStatusCode.InternalServerError, false);
		}
	}
}
