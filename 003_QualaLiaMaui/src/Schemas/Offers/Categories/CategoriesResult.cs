/*
 * Wraps the category list under the key "kategorien". A missing key leaves Kategorien null, not
 * empty.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Offers.Categories;

public class CategoriesResult
{
    [JsonPropertyName("kategorien")]
    public IList<Category> Kategorien { get; set; }
}
