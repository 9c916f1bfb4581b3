/*
 * Copies a day's start and end values from the backend search schema into a JSON-serializable
 * model, so that one unexpected exception cannot stop the conversion of the surrounding data.
 */
using System;
using System.Text.Json.Serialization;

namespace renbetro.Services.StoreInfo.Models;

public class Day
{
    [JsonPropertyName("start")]
    public string Start { get; set; }
    [JsonPropertyName("end")]
    public string End { get; set; }

    public Day()
    {
        
    }

    public Day(Real.StoreInfo.Schemas.Search.Day day)
    {
        var t = $"{this}.ctor";

        // A null source leaves Start and End null rather than throwing.
        if (day == null)
            return;
        
        try
        {
            Start = day.Start;
            End = day.End;
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }
}
