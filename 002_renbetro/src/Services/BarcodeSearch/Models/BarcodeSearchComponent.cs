/*
 * Looks up a product by barcode, first at the service at BaseAaasUrl and, only when that yields
 * nothing, at the opengtindb service. Each lookup returns a status code paired with a result.
 * GetBarcodeProducts picks between the two lookups, and RequestBarcodeProducts reduces the outcome
 * to OK with a result or BadRequest with null. The second service answers with key=value lines
 * rather than JSON, so its reply is parsed by hand into a GTINResultJSON. Failures are logged with
 * Track.Exception and become status codes.
 */
using System.Net;
using RenbeTro.BaseApi.Abstractions;
using Polly;
using Refit;

namespace renbetro.Services.BarcodeSearch.Models;

public class BarcodeSearchComponent : BaseComponent
{
	public static string BaseAaasUrl = @"https://www.retailer.example/webservices/product/searchbyeanorname";
	/// <summary>
	/// Store number sent with every query to the first service.
	/// </summary>
	public static string _AaasStore = "8715";
	private readonly string _baseGTINUrl = @"http://opengtindb.org/";
	/// <summary>
	/// User id sent with every GTIN query.
	/// </summary>
	private readonly string _userId = @"YOUR_OPENGTINDB_QUERY_ID";

	/// <summary>
	/// Only Item2 is checked, so the finer codes (gateway timeout, bad gateway, server error) all
	/// collapse to BadRequest.
	/// </summary>
	public async Task<(HttpStatusCode, object?)> RequestBarcodeProducts(string ean)
	{
		var tag = $"{this}.{nameof(RequestBarcodeProducts)}";
		try
		{
			var list = (await GetBarcodeProducts(ean)).Item2;
			if (list != null)
				return (HttpStatusCode.OK, list);
		}
		catch (Exception ex)
		{
			Track.Exception(tag, ex);
		}

		return (HttpStatusCode.BadRequest, null);
	}

	private async Task<(HttpStatusCode, object?)> GetBarcodeProducts(string barcode)
	{
		var tag = $"{this}.{nameof(GetBarcodeProducts)}";
		try
		{
			// When offline, returns before any request is sent.
			if (IsOnline == false)
				return (HttpStatusCode.GatewayTimeout, null);

			var aaaSResult = (await GetFromAaaS(barcode)).Item2;

			// GetFromAaaS returns null both when nothing is found and when it fails, so either
			// case falls through to the second service.
			if (aaaSResult == null)
			{
				var gtinResult = (await GetFromGTIN(barcode)).Item2;
				if (gtinResult != null)
					return (HttpStatusCode.OK, gtinResult);
			}
			else
				return (HttpStatusCode.OK, aaaSResult);

			return (HttpStatusCode.BadRequest, null);
		}
		catch (UriFormatException uriEx)
		{
			Track.Exception(tag, uriEx);
			return (HttpStatusCode.BadRequest, null);
		}
		catch (ArgumentException agEx)
		{
			Track.Exception(tag, agEx);
			return (HttpStatusCode.BadGateway, null);
		}
		catch (Exception ex)
		{
			Track.Exception(tag, ex);
			return (HttpStatusCode.InternalServerError, null);
		}
	}

	private async Task<(HttpStatusCode, AaaSResultJSON?)> GetFromAaaS(string barcode)
	{
		var tag = $"{this}.{nameof(GetFromAaaS)}";
		try
		{
			var api = GetRestService<IAAASRequest>(BaseAaasUrl);

			var response = await Policy
				.ExecuteAndCaptureAsync(async () => { return await api.Get(barcode, _AaasStore); });

			if (response.Result.Content != null && response.Result.Content.Products != null) {
				var result = response.Result;
				// An empty Products list counts as not found, so the second service gets tried.
				if (result.Content != null && result.Content.Products !=null && result.Content.Products.Count > 0)
					return (HttpStatusCode.OK, result.Content);
			}

			return (HttpStatusCode.NotFound, null);
		}
		catch (Exception ex)
		{
			Track.Exception(tag, ex);
		}

		return (HttpStatusCode.BadRequest, null);
	}

	private async Task<(HttpStatusCode, GTINResultJSON?)> GetFromGTIN(string barcode)
	{
		var tag = $"{this}.{nameof(GetFromGTIN)}";
		try
		{
			var api = GetRestService<IGTINRequest>(_baseGTINUrl);

			var response = await Policy
				.ExecuteAndCaptureAsync(async () => {return await api.Get(barcode, "query" , _userId);});

			// Any non-null body counts as a hit. A body reporting an error parses to null but
			// still returns OK, and GetBarcodeProducts then treats that null as no result.
			if (response.Result.Content != null)
			{
				var result = response.Result;
				if (result.Content != null)
				{
					GTINResultJSON? gtinResult = await ConvertToGTINResult(result);
					return (HttpStatusCode.OK, gtinResult);
				}
			}

			return (HttpStatusCode.NotFound, null);
		}
		catch (Exception ex)
		{
			Track.Exception(tag, ex);
		}

		return (HttpStatusCode.BadRequest, null);
	}

	/// <summary>
	/// Decodes the body as UTF-8 and reads one key=value pair per line. For example,
	/// "name=Milk\nvendor=Acme" sets Name to "Milk" and Vendor to "Acme". Because empty pieces are
	/// dropped, "name=" is skipped. A value containing '=' keeps only its first piece, so
	/// "name=a=b" gives Name "a".
	/// </summary>
	private async Task<GTINResultJSON?> ConvertToGTINResult(ApiResponse<HttpContent> result)
	{
		var tag = $"{this}.{nameof(ConvertToGTINResult)}";
		try
		{
			var gTINresult = new GTINResultJSON();
			var contentBytes = await result.Content!.ReadAsByteArrayAsync();
			var content = System.Text.Encoding.UTF8.GetString(contentBytes);
			string[] properties = content.Split('\n');
			foreach (var property in properties)
			{
				string[] keyValue = property.Split( '=', StringSplitOptions.RemoveEmptyEntries);
				if (keyValue.Length >=2 )
				{
					switch (keyValue[0])
					{
						// A non-zero error aborts with null. "error=0" matches no case and is
						// ignored.
						case "error" when keyValue[1] != "0": return null;
						case "name": gTINresult.Name = keyValue[1]; break;
						// detailname fills Name only if no name has been read yet, and always sets
						// Description. A later name line still overwrites it.
						case "detailname" : if (String.IsNullOrEmpty(gTINresult.Name))
							gTINresult.Name = keyValue[1];
							gTINresult.Description = keyValue[1]; break;
						case "vendor": gTINresult.Vendor = keyValue[1]; break;
						case "origin": gTINresult.Origin = keyValue[1]; break;
					}
				}
			}

			return gTINresult;
		}
		catch (Exception ex)
		{
			Track.Exception(tag, ex);
		}

		return null;
	}

}
