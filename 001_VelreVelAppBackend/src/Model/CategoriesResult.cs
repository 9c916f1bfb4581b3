/*
 * Wraps the category list, which is read from the JSON key "kategorien".
 */
using System.Text.Json.Serialization;

namespace VelreVel.AppBackend.Model;

public class CategoriesResult
{
    [JsonPropertyName("kategorien")]
    public IList<Category> Kategorien { get; set; } = default!;
}
