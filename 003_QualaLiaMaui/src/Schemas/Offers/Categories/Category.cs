/*
 * Maps one category object, putting titel and typ into Title and Type. Every field is a string,
 * Pos and CountOffers included.
 */
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Offers.Categories;

public class Category
{
    [JsonPropertyName("href")]           public string Href { get; set; }
    [JsonPropertyName("id")]             public string Id { get; set; }
    [JsonPropertyName("titel")]          public string Title { get; set; }
    [JsonPropertyName("typ")]            public string Type { get; set; }
    [JsonPropertyName("parent")]         public string Parent { get; set; }
    /// <summary>
    /// Pos is text, so ordering categories by it as strings puts "10" before "2".
    /// </summary>
    [JsonPropertyName("pos")]            public string Pos { get; set; }
    [JsonPropertyName("icon_url")]       public string IconUrl { get; set; }
    [JsonPropertyName("count_offers")]   public string CountOffers { get; set; }
    [JsonPropertyName("mobile_ad_image")] public string MobileAdImage { get; set; }
    [JsonPropertyName("mobile_ad_url")]  public string MobileAdUrl { get; set; }
}
