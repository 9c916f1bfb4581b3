/*
 * Holds a petrol station's id, address strings and fuel entries. The JSON key is the singular
 * "fuel" while the property is named Fuels, and when that key is absent, Fuels stays null rather
 * than becoming an empty list.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class Petrolstation
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }
        [JsonPropertyName("street")]
        public string Street { get; set; }
        [JsonPropertyName("city")]
        public string City { get; set; }
        [JsonPropertyName("postcode")]
        public string Postcode { get; set; }
        [JsonPropertyName("fuel")]
        public List<Fuel> Fuels { get; set; }
    }
}
