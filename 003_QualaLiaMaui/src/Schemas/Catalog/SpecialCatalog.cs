/*
 * Maps a JSON object with the same properties and keys as Flyer, but as a separate type, so a
 * change to one does not carry over to the other. Keys absent from the JSON leave null, 0 or
 * DateTime.MinValue.
 */
using System;
using System.Text.Json.Serialization;

namespace QualaLia.Schemas.Catalog;

public class SpecialCatalog
{
    [JsonPropertyName("name")] public string Name { get; set; }
    [JsonPropertyName("group")] public string Group { get; set; }
    [JsonPropertyName("bkz")] public string Bkz { get; set; }
    [JsonPropertyName("url")] public string Url { get; set; }
    [JsonPropertyName("pdf")] public string Pdf { get; set; }
    [JsonPropertyName("size")] public string Size { get; set; }
    /// <summary>
    /// Pages is an int here, while CatalogModel names the matching count NumberOfPages. A JSON
    /// string in this key fails under default options.
    /// </summary>
    [JsonPropertyName("pages")] public int Pages { get; set; }
    [JsonPropertyName("width")] public int Width { get; set; }
    [JsonPropertyName("height")] public int Height { get; set; }
    /// <summary>
    /// Url, Pdf, ImageIntroURL and WebUrl reappear in CatalogModel, but the image-part and
    /// page-flip fields have no counterpart there.
    /// </summary>
    [JsonPropertyName("imagesBaseURL")] public string ImagesBaseURL { get; set; }
    [JsonPropertyName("imagesFilePreFix")] public string ImagesFilePreFix { get; set; }
    [JsonPropertyName("imagesFilePostFix")] public string ImagesFilePostFix { get; set; }
    [JsonPropertyName("imagesFileSize")] public string ImagesFileSize { get; set; }
    [JsonPropertyName("imageIntroURL")] public string ImageIntroURL { get; set; }
    [JsonPropertyName("webUrl")] public string WebUrl { get; set; }
    [JsonPropertyName("pageflipdataUrl")] public string PageflipdataUrl { get; set; }
    [JsonPropertyName("pageflipdataService")] public string PageflipdataService { get; set; }
    /// <summary>
    /// Week and the week-year fields are strings, unlike the int CatalogModel.Week, so any move
    /// between them needs parsing, which can fail on non-numeric text.
    /// </summary>
    [JsonPropertyName("week")] public string Week { get; set; }
    [JsonPropertyName("validFromDate")] public DateTime ValidFromDate { get; set; }
    [JsonPropertyName("validFromWeek")] public string ValidFromWeek { get; set; }
    [JsonPropertyName("validFromWeekYear")] public string ValidFromWeekYear { get; set; }
    [JsonPropertyName("validUntilDate")] public DateTime ValidUntilDate { get; set; }
    [JsonPropertyName("validUntilWeek")] public string ValidUntilWeek { get; set; }
    [JsonPropertyName("validUntilWeekYear")] public string ValidUntilWeekYear { get; set; }
    /// <summary>
    /// CatalogModel has a DateTime property for each of these four dates, under the same names.
    /// </summary>
    [JsonPropertyName("displayFromDate")] public DateTime DisplayFromDate { get; set; }
    [JsonPropertyName("displayFromWeek")] public string DisplayFromWeek { get; set; }
    [JsonPropertyName("displayFromWeekYear")] public string DisplayFromWeekYear { get; set; }
    [JsonPropertyName("displayUntilDate")] public DateTime DisplayUntilDate { get; set; }
    [JsonPropertyName("displayUntilWeek")] public string DisplayUntilWeek { get; set; }
    [JsonPropertyName("displayUntilWeekYear")] public string DisplayUntilWeekYear { get; set; }
}
