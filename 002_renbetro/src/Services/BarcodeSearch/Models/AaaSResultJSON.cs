/*
 * JSON shape of a product search reply, mapping status, timestamp and the result array onto
 * properties.
 */
using System.Text.Json.Serialization;

namespace renbetro.Services.BarcodeSearch.Models {
    public class AaaSResultJSON    {

        [JsonPropertyName("status")]
        public string Status { get; set; }

        [JsonPropertyName("timestamp")]
        public long Timestamp { get; set; }

        [JsonPropertyName("result")]
        public List<AaaSProduct> Products { get; set; }
    }
}
