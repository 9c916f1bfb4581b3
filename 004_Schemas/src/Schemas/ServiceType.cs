/*
 * Wraps a single title; both Service and Concessionaire nest it under their "type" key.
 */
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class ServiceType
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }
    }
}
