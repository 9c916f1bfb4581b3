/*
 * Gives the top-level shape of the response that IStoreCatalogService returns: status, error text,
 * an info list, config strings and the result object.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Catalog;

public class StoreCatalogSchema
{
    [JsonPropertyName("stat")]
    public string Stat { get; set; }

    /// <summary>
    /// Timestamp is an int, so a JSON number beyond the int range fails to deserialize.
    /// </summary>
    [JsonPropertyName("timestamp")]
    public int Timestamp { get; set; }

    [JsonPropertyName("errorMsg")]
    public string ErrorMsg { get; set; }

    [JsonPropertyName("info")]
    public List<Info> Infos { get; set; }

    [JsonPropertyName("sconfig")]
    public List<string> SConfig { get; set; }

    [JsonPropertyName("result")]
    public CatalogResults Result { get; set; }
}
