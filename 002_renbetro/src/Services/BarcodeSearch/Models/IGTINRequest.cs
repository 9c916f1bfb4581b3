using Refit;

namespace renbetro.Services.BarcodeSearch.Models;

/// <summary>
/// The opengtindb.org query: key=value lines for an EAN.
/// </summary>
public interface IGTINRequest
{
	/// <summary>
	/// The reply is key=value text rather than JSON, so it comes back as raw HttpContent.
	/// </summary>
	[Get("/?ean={barcode}&cmd={cmd}&queryid={userid}")]
	Task<ApiResponse<HttpContent>> Get(string barcode, string cmd, string userid);
}
