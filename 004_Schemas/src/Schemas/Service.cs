/*
 * Describes one store service: a name, its desktop text, a nested ServiceType, and two images
 * parsed as Uri values, whereas Concessionaire keeps its image as a plain string.
 */
using System;
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class Service
    {
        [JsonPropertyName("image")]
        public Uri Image { get; set; }
        [JsonPropertyName("serviceImage")]
        public Uri ServiceImage { get; set; }
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("serviceTextDesktop")]
        public string ServiceTextDesktop { get; set; }
        [JsonPropertyName("type")]
        public ServiceType Type { get; set; }
    }
}
