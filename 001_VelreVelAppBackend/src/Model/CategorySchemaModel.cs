/*
 * Maps a JSON envelope with stat, timestamp and result fields; the categories themselves sit in
 * Result.
 */
using System.Text.Json.Serialization;

namespace VelreVel.AppBackend.Model;

public class CategorySchemaModel
{
    [JsonPropertyName("stat")]      public string Stat { get; set; } = default!;
    [JsonPropertyName("timestamp")] public int Timestamp { get; set; }
    [JsonPropertyName("result")]    public CategoriesResult Result { get; set; } = default!;
}
