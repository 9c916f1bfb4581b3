/*
 * Gives the top-level shape that GetOfferCategories returns: a status string, an int timestamp and
 * the CategoriesResult wrapper.
 */
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Offers.Categories;

public class CategorySchema
{
    [JsonPropertyName("stat")]      public string Stat { get; set; }
    [JsonPropertyName("timestamp")] public int Timestamp { get; set; }
    [JsonPropertyName("result")]    public CategoriesResult Result { get; set; }
}
