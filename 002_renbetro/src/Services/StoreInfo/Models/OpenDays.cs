/*
 * Converts a store's weekly opening days from the backend schema into per-weekday Day models. It
 * also precomputes one display string per weekday from each Day's start and end. The constructor
 * is the only code shown that fills the string properties; an instance built with the
 * parameterless constructor or by deserialization leaves them unset.
 */
using System;
using System.Text.Json.Serialization;

namespace renbetro.Services.StoreInfo.Models;

public class OpenDays
{
    [JsonPropertyName("mo")]
    public Day Mondays { get; set; }
    /// <summary>
    /// The *String properties carry no JsonPropertyName, so they are serialized under their
    /// property names (or the serializer's naming policy) and are not read from the backend keys.
    /// </summary>
    public string MondaysString { get; set; }
    [JsonPropertyName("di")]
    public Day Tuesdays { get; set; }
    public string TuesdaysString { get; set; }
    [JsonPropertyName("mi")]
    public Day Wednesdays { get; set; }
    public string WednesdaysString { get; set; }
    [JsonPropertyName("do")]
    public Day Thursdays { get; set; }
    public string ThursdaysString { get; set; }
    [JsonPropertyName("fr")]
    public Day Fridays { get; set; }
    public string FridaysString { get; set; }
    [JsonPropertyName("sa")]
    public Day Saturdays { get; set; }
    public string SaturdaysString { get; set; }
    [JsonPropertyName("so")]
    public Day Sundays { get; set; }
    public string SundaysString { get; set; }

    public OpenDays()
    {
        
    }

    /// <summary>
    /// A null source returns early, leaving every Day and every display string null.
    /// </summary>
    public OpenDays(Real.StoreInfo.Schemas.Search.OpenDays openDays)
    {
        var t = $"{this}.ctor";
        
        if (openDays == null)
            return;
        
        try
        {
            // new Day(null) yields a Day with null Start and End, so each weekday property is
            // non-null after this block even when the source day is missing.
            Mondays = new Day(openDays.Mondays);
            Tuesdays = new Day(openDays.Tuesdays);
            Wednesdays = new Day(openDays.Wednesdays);
            Thursdays = new Day(openDays.Thursdays);
            Fridays = new Day(openDays.Fridays);
            Saturdays = new Day(openDays.Saturdays);
            Sundays = new Day(openDays.Sundays);

            // These lines must run after the Day objects exist, because they read them. Start
            // "08:00" and End "20:00" give "08:00 - 20:00". A missing day gives " - ".
            MondaysString = $"{Mondays.Start} - {Mondays.End}";
            TuesdaysString = $"{Tuesdays.Start} - {Tuesdays.End}";
            WednesdaysString = $"{Wednesdays.Start} - {Wednesdays.End}";
            ThursdaysString = $"{Thursdays.Start} - {Thursdays.End}";
            FridaysString = $"{Fridays.Start} - {Fridays.End}";
            SaturdaysString = $"{Saturdays.Start} - {Saturdays.End}";
            SundaysString = $"{Sundays.Start} - {Sundays.End}";
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }
}
