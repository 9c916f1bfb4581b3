/*
 * Builds filter JSON text holding only a page number, which fits the string filters parameter of
 * GetByPage.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Offers;

public class OfferFilter
{
    [JsonPropertyName("filters")]
    public Filters Filters { get; set; }

    public OfferFilter(int page)
    {
        Filters = new Filters { Seite = page };
    }

    public override string ToString()
    {
        // The cast selects the JsonSerializerOptions overload, since a bare null matches several
        // overloads. For page 2 the result is {"filters":{"seite":2}}.
        return JsonSerializer.Serialize(this, (JsonSerializerOptions)null);
    }
}

public class Filters
{
    [JsonPropertyName("seite")]
    public int Seite { get; set; }
}
