/*
 * Product record for the second barcode service. BarcodeSearchComponent fills Name, Vendor, Origin
 * and Description by hand from key=value text, while the attributes map the properties when the
 * record is handled as JSON.
 */
using System.Text.Json.Serialization;

namespace renbetro.Services.BarcodeSearch.Models;

public class GTINResultJSON
{
    [JsonPropertyName("error")] public string? Error { get; set; }
    [JsonPropertyName("asin")] public string? Asin { get; set; }
    [JsonPropertyName("name")] public string? Name { get; set; }
    [JsonPropertyName("detailname")] public string? DetailName { get; set; }
    [JsonPropertyName("vendor")] public string? Vendor { get; set; }
    [JsonPropertyName("origin")] public string? Origin { get; set; }
    [JsonPropertyName("descr")] public string? Description { get; set; }
}
