/*
 * Maps the mr and mrs JSON keys to Mr and Mrs; LanveZo uses it for GfPossibleSalutations.
 */
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class Salutations
    {
        [JsonPropertyName("mr")]
        public string Mr { get; set; }
        [JsonPropertyName("mrs")]
        public string Mrs { get; set; }
    }
}
