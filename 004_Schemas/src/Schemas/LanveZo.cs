/*
 * Holds the store record that arrives under the "store" key of StoreInformationJSON, filled by
 * System.Text.Json through the JsonPropertyName on each property. Most values are kept exactly as
 * sent: opening hours, closing times, phone and zip code are strings, several numeric fields are
 * longs, and flags are bools. Any property missing from the JSON keeps its default, so strings and
 * objects stay null, numbers stay 0 and flags stay false. The type has no logic of its own;
 * consumers read it through StoreInfoService.StoreInformation.
 */
using System;
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas
{
    public class LanveZo
    {
        [JsonPropertyName("alternateTitle")]
        public string AlternateTitle { get; set; }
        [JsonPropertyName("bakeryClosingTime")]
        public string BakeryClosingTime { get; set; }
        /// <summary>
        /// Bkz, BkzWe, MmsBkz and the other long fields accept only JSON numbers; with default
        /// serializer options, a quoted number such as "123" makes deserialization fail.
        /// </summary>
        [JsonPropertyName("bkz")]
        public long Bkz { get; set; }
        [JsonPropertyName("bkzWe")]
        public long BkzWe { get; set; }
        [JsonPropertyName("cacheHash")]
        public string CacheHash { get; set; }
        /// <summary>
        /// Typed as object, so a non-null value of any shape is kept as a JsonElement rather than a
        /// typed object; the same applies to DepartmentOpenings, SeoInformation, SpecialOpening and
        /// StoreSupplier.
        /// </summary>
        [JsonPropertyName("center")]
        public object Center { get; set; }
        [JsonPropertyName("city")]
        public string City { get; set; }
        /// <summary>
        /// CityEncoded, StreetEncoded and ZipCodeEncoded are read from the payload as separate
        /// strings. Nothing here derives them from City, Street or ZipCode, so each pair can
        /// differ.
        /// </summary>
        [JsonPropertyName("cityEncoded")]
        public string CityEncoded { get; set; }
        [JsonPropertyName("departmentOpenings")]
        public object DepartmentOpenings { get; set; }
        [JsonPropertyName("dialingCode")]
        public string DialingCode { get; set; }
        [JsonPropertyName("doesGfExists")]
        public bool DoesGfExists { get; set; }
        [JsonPropertyName("driveStore")]
        public bool DriveStore { get; set; }
        /// <summary>
        /// Parsed into a Uri during deserialization, unlike the image and map paths, which stay
        /// strings; PressReleaseUrl is handled the same way.
        /// </summary>
        [JsonPropertyName("facebookUrl")]
        public Uri FacebookUrl { get; set; }
        [JsonPropertyName("fax")]
        public string Fax { get; set; }
        [JsonPropertyName("fishClosingTime")]
        public string FishClosingTime { get; set; }
        /// <summary>
        /// Each weekday has a Start and End string pair, copied without parsing; any checks on time
        /// format or comparisons of times must happen in the code that reads them.
        /// </summary>
        [JsonPropertyName("fridayEnd")]
        public string FridayEnd { get; set; }
        [JsonPropertyName("fridayStart")]
        public string FridayStart { get; set; }
        [JsonPropertyName("gfFirstname")]
        public string GfFirstname { get; set; }
        [JsonPropertyName("gfLastname")]
        public string GfLastname { get; set; }
        /// <summary>
        /// Uses the Salutations type, which exposes the mr and mrs keys as Mr and Mrs.
        /// </summary>
        [JsonPropertyName("gfPossibleSalutations")]
        public Salutations GfPossibleSalutations { get; set; }
        [JsonPropertyName("gfSalutation")]
        public string GfSalutation { get; set; }
        [JsonPropertyName("gfSignaturePath")]
        public string GfSignaturePath { get; set; }
        [JsonPropertyName("gfTitle")]
        public string GfTitle { get; set; }
        [JsonPropertyName("gmbh")]
        public string Gmbh { get; set; }
        [JsonPropertyName("googleParams")]
        public string GoogleParams { get; set; }
        [JsonPropertyName("imageCompletePath")]
        public string ImageCompletePath { get; set; }
        [JsonPropertyName("isBigBangStore")]
        public bool IsBigBangStore { get; set; }
        /// <summary>
        /// Latitude and Longitude are doubles read from JSON numbers, unlike the search results,
        /// whose coordinates StoreSearchService parses from strings.
        /// </summary>
        [JsonPropertyName("latitude")]
        public double Latitude { get; set; }
        [JsonPropertyName("leadingStoreName")]
        public string LeadingStoreName { get; set; }
        [JsonPropertyName("longStoreTitle")]
        public string LongStoreTitle { get; set; }
        [JsonPropertyName("longitude")]
        public double Longitude { get; set; }
        [JsonPropertyName("mapImage")]
        public string MapImage { get; set; }
        [JsonPropertyName("mapImagePath")]
        public string MapImagePath { get; set; }
        [JsonPropertyName("marketHallStore")]
        public bool MarketHallStore { get; set; }
        [JsonPropertyName("meatClosingTime")]
        public string MeatClosingTime { get; set; }
        [JsonPropertyName("mmsBkz")]
        public long MmsBkz { get; set; }
        [JsonPropertyName("mondayEnd")]
        public string MondayEnd { get; set; }
        [JsonPropertyName("mondayStart")]
        public string MondayStart { get; set; }
        /// <summary>
        /// Same Petrolstation type as the top-level petrolstation entry in StoreInformationJSON;
        /// the two are deserialized independently, and either can be null.
        /// </summary>
        [JsonPropertyName("petrolstation")]
        public Petrolstation Petrolstation { get; set; }
        [JsonPropertyName("phone")]
        public string Phone { get; set; }
        [JsonPropertyName("pid")]
        public long Pid { get; set; }
        [JsonPropertyName("pressReleaseUrl")]
        public Uri PressReleaseUrl { get; set; }
        [JsonPropertyName("regionRegional")]
        public long RegionRegional { get; set; }
        [JsonPropertyName("removeGfImage")]
        public bool RemoveGfImage { get; set; }
        [JsonPropertyName("saturdayEnd")]
        public string SaturdayEnd { get; set; }
        [JsonPropertyName("saturdayStart")]
        public string SaturdayStart { get; set; }
        [JsonPropertyName("seoInformation")]
        public object SeoInformation { get; set; }
        [JsonPropertyName("seoName")]
        public string SeoName { get; set; }
        [JsonPropertyName("seoUrlRelative")]
        public string SeoUrlRelative { get; set; }
        [JsonPropertyName("specialOpening")]
        public object SpecialOpening { get; set; }
        [JsonPropertyName("storeGroup")]
        public long StoreGroup { get; set; }
        [JsonPropertyName("storeImage")]
        public string StoreImage { get; set; }
        [JsonPropertyName("storeImagePath")]
        public string StoreImagePath { get; set; }
        [JsonPropertyName("storeLogo")]
        public string StoreLogo { get; set; }
        [JsonPropertyName("storeName")]
        public string StoreName { get; set; }
        [JsonPropertyName("storeNameWithBkz")]
        public string StoreNameWithBkz { get; set; }
        [JsonPropertyName("storeSupplier")]
        public object StoreSupplier { get; set; }
        [JsonPropertyName("storeType")]
        public string StoreType { get; set; }
        [JsonPropertyName("street")]
        public string Street { get; set; }
        [JsonPropertyName("streetEncoded")]
        public string StreetEncoded { get; set; }
        [JsonPropertyName("streetName")]
        public string StreetName { get; set; }
        [JsonPropertyName("streetNumber")]
        public string StreetNumber { get; set; }
        [JsonPropertyName("sundayEnd")]
        public string SundayEnd { get; set; }
        [JsonPropertyName("sundayStart")]
        public string SundayStart { get; set; }
        [JsonPropertyName("thursdayEnd")]
        public string ThursdayEnd { get; set; }
        [JsonPropertyName("thursdayStart")]
        public string ThursdayStart { get; set; }
        [JsonPropertyName("trailingStoreName")]
        public string TrailingStoreName { get; set; }
        [JsonPropertyName("tuesdayEnd")]
        public string TuesdayEnd { get; set; }
        [JsonPropertyName("tuesdayStart")]
        public string TuesdayStart { get; set; }
        [JsonPropertyName("uid")]
        public long Uid { get; set; }
        [JsonPropertyName("wednesdayEnd")]
        public string WednesdayEnd { get; set; }
        [JsonPropertyName("wednesdayStart")]
        public string WednesdayStart { get; set; }
        /// <summary>
        /// Kept as a string, so a postal code with a leading zero, such as 01234, keeps that zero.
        /// </summary>
        [JsonPropertyName("zipCode")]
        public string ZipCode { get; set; }
        [JsonPropertyName("zipCodeEncoded")]
        public string ZipCodeEncoded { get; set; }
    }
}
