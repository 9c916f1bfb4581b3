/*
 * Maps one item of the OffersResult and PageModel lists from JSON. Every property is a string,
 * including prices, ratings, page, week and year.
 */
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Offers;

public class Angebote
{
    /// <summary>
    /// Because no property accepts a non-string value, a key that arrives as an unquoted JSON
    /// number or boolean makes deserialization fail under default options.
    /// </summary>
    [JsonPropertyName("href")]             public string Href { get; set; }
    [JsonPropertyName("id")]               public string Id { get; set; }
    [JsonPropertyName("typ")]              public string Typ { get; set; }
    [JsonPropertyName("kategorie")]        public string Kategorie { get; set; }
    [JsonPropertyName("tipp")]             public string Tipp { get; set; }
    [JsonPropertyName("hero")]             public string Hero { get; set; }
    [JsonPropertyName("hammer")]           public string Hammer { get; set; }
    [JsonPropertyName("titel")]            public string Titel { get; set; }
    [JsonPropertyName("text_intro")]       public string TextIntro { get; set; }
    [JsonPropertyName("text_ext")]         public string TextExt { get; set; }
    [JsonPropertyName("text_info")]        public string TextInfo { get; set; }
    [JsonPropertyName("text_tipp")]        public string TextTipp { get; set; }
    /// <summary>
    /// The three price fields are raw text, so arithmetic or comparison needs parsing with the
    /// right culture, and this type does not fix the format of that text.
    /// </summary>
    [JsonPropertyName("preis_alt")]        public string PreisAlt { get; set; }
    [JsonPropertyName("preis")]            public string Preis { get; set; }
    [JsonPropertyName("preis_uvp")]        public string PreisUVP { get; set; }
    [JsonPropertyName("bildstandard")]     public string BildStandard { get; set; }
    [JsonPropertyName("bildextra")]        public string BildExtra { get; set; }
    [JsonPropertyName("bildslider")]       public string BildSlider { get; set; }
    [JsonPropertyName("mgb")]              public string MGB { get; set; }
    [JsonPropertyName("ean")]              public string EAN { get; set; }
    [JsonPropertyName("art_var_geb_nr")]   public string ArtVarGebNr { get; set; }
    /// <summary>
    /// Ratings are text too, so sorting them as strings puts "10" before "9" unless they are parsed
    /// first.
    /// </summary>
    [JsonPropertyName("ratings_avg")]      public string RatingsAvg { get; set; }
    [JsonPropertyName("ratings_total")]    public string RatingsTotal { get; set; }
    /// <summary>
    /// Seite and Rasterfeld are strings, so comparing Seite with PageModel's int PageNumber needs a
    /// conversion.
    /// </summary>
    [JsonPropertyName("seite")]            public string Seite { get; set; }
    [JsonPropertyName("rasterfeld")]       public string Rasterfeld { get; set; }
    [JsonPropertyName("grundpreis")]       public string GrundPreis { get; set; }
    [JsonPropertyName("kw")]               public string KW { get; set; }
    [JsonPropertyName("jahr")]             public string Jahr { get; set; }
    [JsonPropertyName("bildmobil")]        public string BildMobil { get; set; }
    [JsonPropertyName("bildmobil_small")]  public string BildMobilSmall { get; set; }
    /// <summary>
    /// The three deeplink fields arrive separately, and nothing here joins the tracking parameter
    /// onto the link.
    /// </summary>
    [JsonPropertyName("deeplink")]         public string Deeplink { get; set; }
    [JsonPropertyName("deeplink_tracking")] public string DeeplinkTracking { get; set; }
    [JsonPropertyName("deeplink_tracking_param")] public string DeeplinkTrackingParam { get; set; }
}
