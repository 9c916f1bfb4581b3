/*
 * Holds one department entry read from JSON with System.Text.Json: a top-level image string, a
 * headline and a description.
 */
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class Department
    {
        [JsonPropertyName("imageTopLevel")]
        public string ImageTopLevel { get; set; }
        [JsonPropertyName("headline")]
        public string Headline { get; set; }
        [JsonPropertyName("description")]
        public string Description { get; set; }
    }
}
