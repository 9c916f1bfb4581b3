/*
 * Maps one category entry from JSON; each attribute pins its property to an exact JSON key.
 */
using System.Text.Json.Serialization;

namespace VelreVel.AppBackend.Model;

public class Category
{
    [JsonPropertyName("href")]
    public string href { get; set; } = default!;

    [JsonPropertyName("id")]
    public string id { get; set; } = default!;

    [JsonPropertyName("titel")]
    public string titel { get; set; } = default!;

    [JsonPropertyName("typ")]
    public string typ { get; set; } = default!;

    [JsonPropertyName("parent")]
    public string parent { get; set; } = default!;

    [JsonPropertyName("pos")]
    public string pos { get; set; } = default!;

    [JsonPropertyName("icon_url")]
    public string icon_url { get; set; } = default!;

    /// <summary>
    /// This is typed as string, so with default System.Text.Json options the JSON must hold a
    /// string here, not a number.
    /// </summary>
    [JsonPropertyName("count_offers")]
    public string count_offers { get; set; } = default!;

    [JsonPropertyName("mobile_ad_image")]
    public string mobile_ad_image { get; set; } = default!;

    [JsonPropertyName("mobile_ad_url")]
    public string mobile_ad_url { get; set; } = default!;

    /// <summary>
    /// It has no JsonPropertyName, so it binds under its own name "anchor".
    /// </summary>
    public string anchor { get; set; } = default!;
}
