/*
 * Describes the JSON body of the store search endpoints for System.Text.Json. StoreFinderResult
 * wraps a Result, whose list holds one Store per entry, and each Store nests its weekly hours,
 * fuel prices and special opening hours. Every property is bound through JsonPropertyName, so the
 * C# names are free to differ from the keys. Keys absent from the payload leave properties null or
 * zero, and keys with no matching property are ignored.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Real.StoreInfo.Schemas.Search
{
    public class StoreFinderResult
    {
        [JsonPropertyName("stat")]
        public string Stat { get; set; }

        /// <summary>
        /// Bound as int: a JSON number with a fraction or outside the int range makes
        /// deserialization throw.
        /// </summary>
        [JsonPropertyName("timestamp")]
        public int Timestamp { get; set; }

        /// <summary>
        /// Null when the payload has no result key; callers must check it before reading
        /// Results.Stores.
        /// </summary>
        [JsonPropertyName("result")]
        public Result Results { get; set; }
    }


    /// <summary>
    /// Start and End stay raw strings; no time format is parsed or checked.
    /// </summary>
    public class Day
    {
        [JsonPropertyName("start")]
        public string Start { get; set; }

        [JsonPropertyName("end")]
        public string End { get; set; }
    }

    /// <summary>
    /// Each day is a separate key; a day missing from the object leaves its property null rather
    /// than an empty Day.
    /// </summary>
    public class OpenDays
    {
        [JsonPropertyName("mo")]
        public Day Mondays { get; set; }

        [JsonPropertyName("di")]
        public Day Tuesdays { get; set; }

        [JsonPropertyName("mi")]
        public Day Wednesdays { get; set; }

        [JsonPropertyName("do")]
        public Day Thursdays { get; set; }

        [JsonPropertyName("fr")]
        public Day Fridays { get; set; }

        [JsonPropertyName("sa")]
        public Day Saturdays { get; set; }

        [JsonPropertyName("so")]
        public Day Sundays { get; set; }
    }

    /// <summary>
    /// Prices are kept as strings, so any numeric use needs parsing by the caller.
    /// </summary>
    public class Fuel
    {
        [JsonPropertyName("diesel")]
        public string Diesel { get; set; }

        [JsonPropertyName("supere10")]
        public string Supere10 { get; set; }

        [JsonPropertyName("supere5")]
        public string Supere5 { get; set; }

        /// <summary>
        /// Unlike the prices this is a DateTime, so the datum value must be a JSON string in a
        /// format System.Text.Json accepts (ISO 8601), or the whole response fails to deserialize.
        /// </summary>
        [JsonPropertyName("datum")]
        public DateTime Date { get; set; }

        [JsonPropertyName("superplus")]
        public string Superplus { get; set; }

        [JsonPropertyName("autogas")]
        public string Autogas { get; set; }

        [JsonPropertyName("erdgas")]
        public string NaturalGas { get; set; }

        [JsonPropertyName("lkwdiesel")]
        public string TruckDiesel { get; set; }

        [JsonPropertyName("premiumdiesel")]
        public string Premiumdiesel { get; set; }

        [JsonPropertyName("adblue")]
        public string Adblue { get; set; }
    }

    /// <summary>
    /// Every field is a string, including start and end times, so comparing or sorting them needs
    /// parsing first.
    /// </summary>
    public class SpecialOpeningHour
    {
        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("starttime")]
        public string Starttime { get; set; }

        [JsonPropertyName("endtime")]
        public string Endtime { get; set; }

        [JsonPropertyName("monday_start")]
        public string MondayStart { get; set; }

        [JsonPropertyName("monday_end")]
        public string MondayEnd { get; set; }

        [JsonPropertyName("sunday_start")]
        public string SundayStart { get; set; }

        [JsonPropertyName("sunday_end")]
        public string SundayEnd { get; set; }

        [JsonPropertyName("wednesday_start")]
        public string WednesdayStart { get; set; }

        [JsonPropertyName("wednesday_end")]
        public string WednesdayEnd { get; set; }

        [JsonPropertyName("thursday_start")]
        public string ThursdayStart { get; set; }

        [JsonPropertyName("thursday_end")]
        public string ThursdayEnd { get; set; }

        [JsonPropertyName("friday_start")]
        public string FridayStart { get; set; }

        [JsonPropertyName("friday_end")]
        public string FridayEnd { get; set; }

        [JsonPropertyName("saturday_start")]
        public string SaturdayStart { get; set; }

        [JsonPropertyName("saturday_end")]
        public string SaturdayEnd { get; set; }

        [JsonPropertyName("tuesday_start")]
        public string TuesdayStart { get; set; }

        [JsonPropertyName("tuesday_end")]
        public string TuesdayEnd { get; set; }
    }

    public class Store
    {
        [JsonPropertyName("href")]
        public string Href { get; set; }

        [JsonPropertyName("bkz")]
        public string Bkz { get; set; }

        [JsonPropertyName("mms_bkz")]
        public string MmsBkz { get; set; }

        [JsonPropertyName("region_vr")]
        public string RegionVr { get; set; }

        [JsonPropertyName("region_d")]
        public string RegionD { get; set; }

        [JsonPropertyName("region_regional")]
        public string RegionRegional { get; set; }

        [JsonPropertyName("telefax")]
        public string Telefax { get; set; }

        [JsonPropertyName("strasse")]
        public string Street { get; set; }

        [JsonPropertyName("plz")]
        public string Postcode { get; set; }

        [JsonPropertyName("ort")]
        public string Location { get; set; }

        [JsonPropertyName("vorwahl")]
        public string Prefix { get; set; }

        /// <summary>
        /// Coordinates arrive as strings here even though the nearby search sends doubles; convert
        /// them before any distance math.
        /// </summary>
        [JsonPropertyName("breite")]
        public string Latitude { get; set; }

        [JsonPropertyName("laenge")]
        public string Longitude { get; set; }

        [JsonPropertyName("telefon")]
        public string Phone { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("markt")]
        public string Supermarkt { get; set; }

        [JsonPropertyName("markt_anzeige")]
        public string MarktIndicator { get; set; }

        [JsonPropertyName("telefon_vw")]
        public string PhonePrefix { get; set; }

        [JsonPropertyName("telefax_vw")]
        public string FaxPrefix { get; set; }

        [JsonPropertyName("oeffnung")]
        public string Opening { get; set; }

        /// <summary>
        /// I know this is ugly. I just want both values
        /// </summary>
        [JsonPropertyName("oeffnung_einzeltage_json")]
        public string OpenDaysJson { get; set; }

        /// <summary>
        /// Bound from a different key than OpenDaysJson, so the two are independent values: this
        /// one must be a JSON object, while OpenDaysJson must be a JSON string, or deserialization
        /// throws.
        /// </summary>
        [JsonPropertyName("oeffnung_einzeltage")]
        public OpenDays OpeningDays { get; set; }

        [JsonPropertyName("kraftstoffe")]
        public Fuel Fuels { get; set; }

        /// <summary>
        /// Null when the key is absent; an empty JSON array gives an empty list.
        /// </summary>
        [JsonPropertyName("sonderoeffnungszeiten")]
        public IList<SpecialOpeningHour> SpecialOpeningHours { get; set; }
    }

    /// <summary>
    /// Wrapper matching the maerkte key; Stores is null if the key is absent.
    /// </summary>
    public class Result
    {
        [JsonPropertyName("maerkte")]
        public IList<Store> Stores { get; set; }
    }
}
