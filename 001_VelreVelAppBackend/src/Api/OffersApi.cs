/*
 * Fetches offers and offer categories from the backend through a Refit client. Network or server
 * trouble comes back as a schema object whose Stat is "failed" instead of an exception. Each
 * public method checks IsOnline and the shared auth token, then calls a private helper that runs
 * the request under the inherited Policy and turns the outcome into a status code and an optional
 * body. The public method returns the body only when that pair is OK and non-null. The auth token
 * must be set on the shared config before any call.
 */
using System.Net;
using QualaLia.Schemas.Offers;
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using VelreVel.AppBackend.Services.SharedApiConfig;
using Refit;
using Sentry;

namespace VelreVel.AppBackend.Api;

public class OffersApi : ApiBase, OffersApiInterface
{
	/// <summary>
	/// Shared config that supplies AuthToken and BaseUrl; both are read on every call, so changes
	/// apply to the next request.
	/// </summary>
	private readonly ISharedApiConfigService _apiConfig;

	public OffersApi(ISharedApiConfigService apiConfigService)
	{
		_apiConfig = apiConfigService;
	}

	public async Task<OffersSchema> GetOffers(string bkz, int page, string langCode)
	{
		var logPrefix = $"{this}.{nameof(this.GetOffers)}";

		// Offline is checked before the token, so an offline call without a token still gets a
		// failed schema and no exception.
		if (!IsOnline)
		{
			return new OffersSchema { Stat = "failed" };
		}

		// Thrown outside the try, so this exception reaches the caller instead of becoming a
		// failed result.
		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			var now = DateTime.Now;
			var (resultCode, response) = await OffersGET(_apiConfig.AuthToken, bkz, page, langCode);

			// The helper pairs OK only with non-null content, so every other pair falls through to
			// the failed schema.
			if (response is not null && resultCode == HttpStatusCode.OK)
			{
				return response;
			}
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
		}

		return new OffersSchema { Stat = "failed" };
	}

	/// <summary>
	/// Builds a new Refit client for the current BaseUrl on each call and picks a status code
	/// locally instead of using the server's: content present gives OK, no content or a
	/// UriFormatException gives BadRequest, an ArgumentException gives BadGateway, and anything
	/// else gives InternalServerError.
	/// </summary>
	private async Task<(HttpStatusCode, OffersSchema?)> OffersGET(string authToken, string bkz, int page, string langCode)
	{
		var logPrefix = $"{this}.{nameof(this.OffersGET)}";

		try
		{
			var apiResponse = RestService.For<IOffersApi>(_apiConfig.BaseUrl);

			// ExecuteAndCaptureAsync stores a failure in the returned PolicyResult instead of
			// throwing it.
			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				return await apiResponse.GetOffers(authToken, bkz, page, langCode);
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


	public async Task<CategorySchemaModel> GetCategories(QualaLia.Schemas.Offers.Categories.OfferCategoryType type, string bkz, string langCode)
	{
		var logPrefix = $"{this}.{nameof(this.GetCategories)}";

		if (!IsOnline)
		{
			return new CategorySchemaModel { Stat = "failed" };
		}

		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			string typeString = "";

			// Only Food maps to "food"; any other enum value, including ones added later, is sent
			// as "nonfood".
			if (type == QualaLia.Schemas.Offers.Categories.OfferCategoryType.Food)
			{
				typeString = "food";
			}
			else
			{
				typeString = "nonfood";
			}
			var now = DateTime.Now;
			var (resultCode, response) = await CategoriesGET(_apiConfig.AuthToken, bkz, typeString, langCode);

			if (response is not null && resultCode == HttpStatusCode.OK)
			{
				return response;
			}
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
		}

		return new CategorySchemaModel { Stat = "failed" };
	}

	/// <summary>
	/// Same outcome-to-status mapping as OffersGET, but the interface takes type before bkz.
	/// </summary>
	private async Task<(HttpStatusCode, CategorySchemaModel?)> CategoriesGET(string authToken, string bkz, string type, string langCode)
	{
		var logPrefix = $"{this}.{nameof(this.CategoriesGET)}";

		try
		{
			var apiResponse = RestService.For<IOffersApi>(_apiConfig.BaseUrl);

			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				return await apiResponse.GetCategories(authToken, type, bkz, langCode);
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

	public async Task<OffersSchema> GetOffersByCategory(string categoryId, string bkz, string langCode)
	{
		var logPrefix = $"{this}.{nameof(this.GetOffersByCategory)}";

		if (!IsOnline)
		{
			return new OffersSchema { Stat = "failed" };
		}

		if (string.IsNullOrEmpty(_apiConfig.AuthToken))
		{
			throw new InvalidOperationException("A authentication token is required, please call VersionApi.Setup first.");
		}

		try
		{
			var now = DateTime.Now;
			var (resultCode, response) = await OffersByCategoryGET(_apiConfig.AuthToken, bkz, categoryId, langCode);

			if (response is not null && resultCode == HttpStatusCode.OK)
			{
				return response;
			}
		}
		catch (Exception e)
		{
			SentrySdk.CaptureException(e);
		}

		return new OffersSchema { Stat = "failed" };
	}

	private async Task<(HttpStatusCode, OffersSchema?)> OffersByCategoryGET(string authToken, string bkz, string categoryId, string langCode)
	{
		var logPrefix = $"{this}.{nameof(this.OffersByCategoryGET)}";

		try
		{
			var apiResponse = RestService.For<IOffersApi>(_apiConfig.BaseUrl);

			var response = await Policy.ExecuteAndCaptureAsync(async () =>
			{
				// The interface takes categoryId before bkz, the reverse of this helper's
				// parameter order; swapping them would send each value in the other's place.
				return await apiResponse.GetOffersByCategory(authToken, categoryId, bkz, langCode);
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
}
