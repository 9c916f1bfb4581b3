/*
 * Data model for one product record read from JSON with System.Text.Json. Each JsonPropertyName
 * attribute maps a lowercase or snake_case key onto a PascalCase property. Every property is a
 * string, including prices, ratings, year and week values, so any numeric parsing or formatting is
 * left to the code that reads the record.
 */
using System;
using System.Text.Json.Serialization;

namespace renbetro.Services.BarcodeSearch.Models {
	/// <summary>
	/// Under default serializer options, key matching is case-sensitive, so each attribute name
	/// must match the incoming key exactly.
	/// </summary>
	public class AaaSProduct {

        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("kategorie")]
        public string Kategorie { get; set; }

        [JsonPropertyName("tipp")]
        public string Tipp { get; set; }

        [JsonPropertyName("hero")]
        public string Hero { get; set; }

        [JsonPropertyName("hammer")]
        public string Hammer { get; set; }

        [JsonPropertyName("titel")]
        public string Titel { get; set; }

        [JsonPropertyName("text_intro")]
        public string TextIntro { get; set; }

        [JsonPropertyName("text_ext")]
        public string TextExt { get; set; }

        [JsonPropertyName("text_info")]
        public string TextInfo { get; set; }

        [JsonPropertyName("text_tipp")]
        public string TextTipp { get; set; }

        /// <summary>
        /// The three price fields are strings, so under default options a JSON number in these keys
        /// fails deserialization instead of being converted.
        /// </summary>
        [JsonPropertyName("preis_alt")]
        public string PreisAlt { get; set; }

        [JsonPropertyName("preis")]
        public string Preis { get; set; }

        [JsonPropertyName("preis_uvp")]
        public string PreisUvp { get; set; }

        [JsonPropertyName("mgb")]
        public string Mgb { get; set; }

        [JsonPropertyName("kw")]
        public string Kw { get; set; }

        [JsonPropertyName("jahr")]
        public string Jahr { get; set; }

        [JsonPropertyName("ean")]
        public string Ean { get; set; }

        [JsonPropertyName("ratings_avg")]
        public string RatingsAvg { get; set; }

        [JsonPropertyName("ratings_total")]
        public string RatingsTotal { get; set; }

        [JsonPropertyName("deeplink")]
        public string Deeplink { get; set; }

        /// <summary>
        /// This key is the only one here in mixed case, and it must match that casing in the
        /// payload.
        /// </summary>
        [JsonPropertyName("ChannelId")]
        public string ChannelId { get; set; }

        /// <summary>
        /// The key is spelled exactly as the payload sends it; changing it would leave the property
        /// null.
        /// </summary>
        [JsonPropertyName("bildstandart")]
        public string Bildstandart { get; set; }

        [JsonPropertyName("grundpreis")]
        public string Grundpreis { get; set; }
    }
}
