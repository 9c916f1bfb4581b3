/*
 * Holds one concessionaire entry read from JSON: a title, an image path kept as a plain string,
 * and a nested ServiceType.
 */
using System;
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class Concessionaire
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }
        [JsonPropertyName("image")]
        public string Image { get; set; }
        [JsonPropertyName("type")]
        public ServiceType Type { get; set; }
    }
}
