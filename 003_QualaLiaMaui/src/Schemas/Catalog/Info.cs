/*
 * Maps one info object. The key "generation time" contains a space, and JsonPropertyName matches
 * it exactly.
 */
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Catalog;

public class Info
{
    [JsonPropertyName("week")]           public string Week { get; set; }
    [JsonPropertyName("year")]           public string Year { get; set; }
    [JsonPropertyName("generation time")] public string GenerationTime { get; set; }
}
