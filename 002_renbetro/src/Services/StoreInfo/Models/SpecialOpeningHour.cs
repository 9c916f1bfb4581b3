/*
 * Models one special opening-hours entry (a title, an overall start and end time, and a start/end
 * pair for each weekday) as plain strings under snake_case JSON keys. The copying constructor
 * takes the same fields from the backend search schema. No value is parsed or validated here, so
 * whatever format the backend sends is passed through unchanged.
 */
using System;
using System.Text.Json.Serialization;

namespace renbetro.Services.StoreInfo.Models;

public class SpecialOpeningHour
{
    [JsonPropertyName("title")]
    public string Title { get; set; }
    /// <summary>
    /// Starttime and Endtime are separate from the per-weekday pairs below and are copied
    /// independently of them.
    /// </summary>
    [JsonPropertyName("starttime")]
    public string Starttime { get; set; }
    [JsonPropertyName("endtime")]
    public string Endtime { get; set; }
    /// <summary>
    /// The declaration order of the weekday pairs differs from the copy order in the constructor.
    /// The two are matched by name, not by position.
    /// </summary>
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

    public SpecialOpeningHour()
    {
        
    }

    /// <summary>
    /// Builds the model from the backend entry. The parameterless constructor above is kept for
    /// deserialization and leaves everything null.
    /// </summary>
    public SpecialOpeningHour(Real.StoreInfo.Schemas.Search.SpecialOpeningHour specialOpeningHour)
    {
        var t = $"{this}.ctor";
        
        // With a null source every property stays null, including Title.
        if (specialOpeningHour == null)
            return;
        
        // Assignments run in sequence, so an exception from a source getter leaves the earlier
        // fields set and the later ones null. The exception is passed to Track.Exception instead
        // of reaching the caller.
        try
        {
            Title = specialOpeningHour.Title;
            Starttime = specialOpeningHour.Starttime;
            Endtime = specialOpeningHour.Endtime;
            MondayStart = specialOpeningHour.MondayStart;
            MondayEnd = specialOpeningHour.MondayEnd;
            TuesdayStart = specialOpeningHour.TuesdayStart;
            TuesdayEnd = specialOpeningHour.TuesdayEnd;
            WednesdayStart = specialOpeningHour.WednesdayStart;
            WednesdayEnd = specialOpeningHour.WednesdayEnd;
            ThursdayStart = specialOpeningHour.ThursdayStart;
            ThursdayEnd = specialOpeningHour.ThursdayEnd;
            FridayStart = specialOpeningHour.FridayStart;
            FridayEnd = specialOpeningHour.FridayEnd;
            SaturdayStart = specialOpeningHour.SaturdayStart;
            SaturdayEnd = specialOpeningHour.SaturdayEnd;
            SundayStart = specialOpeningHour.SundayStart;
            SundayEnd = specialOpeningHour.SundayEnd;
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }
}
