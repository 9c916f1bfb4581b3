/*
 * Wraps the Angebote list under the key "angebote". A missing key leaves the list null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Offers;

public class OffersResult
{
    [JsonPropertyName("angebote")]
    public List<Angebote> Angebote { get; set; }
}
