/*
 * Holds one fuel entry of a petrol station: a name, a long timestamp, and a value kept as text
 * rather than a number.
 */
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class Fuel
    {
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("timestamp")]
        public long Timestamp { get; set; }
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
