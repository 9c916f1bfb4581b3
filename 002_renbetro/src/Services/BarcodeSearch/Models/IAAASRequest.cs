using Refit;

namespace renbetro.Services.BarcodeSearch.Models;

/// <summary>
/// The retailer's product search (AaaS) by EAN; the base URL is BarcodeSearchComponent.BaseAaasUrl.
/// </summary>
public interface IAAASRequest
{
	/// <summary>
	/// barcode and storeId fill the ean and store query parameters as given.
	/// </summary>
	[Get("/?ean={barcode}&store={storeId}")]
	Task<ApiResponse<AaaSResultJSON>> Get(string barcode, string storeId);
}
