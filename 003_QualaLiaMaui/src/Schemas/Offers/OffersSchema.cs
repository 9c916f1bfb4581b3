/*
 * Gives the top-level shape that GetByPage and GetByCategory return: status, an int timestamp and
 * the OffersResult wrapper.
 */
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Offers;

public class OffersSchema
{
    [JsonPropertyName("stat")]      public string Stat { get; set; }
    [JsonPropertyName("timestamp")] public int Timestamp { get; set; }
    [JsonPropertyName("result")]    public OffersResult Result { get; set; }
}
