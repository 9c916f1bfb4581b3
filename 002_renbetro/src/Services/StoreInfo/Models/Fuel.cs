/*
 * Mirrors the backend fuel data in a model whose JSON names are set by attributes. The copying
 * constructor catches any exception so a bad source cannot break the caller that builds this
 * model.
 */
using System;
using System.Text.Json.Serialization;

namespace renbetro.Services.StoreInfo.Models;

public class Fuel
{
    [JsonPropertyName("diesel")]
    public string Diesel { get; set; }
    [JsonPropertyName("supere10")]
    public string Supere10 { get; set; }
    [JsonPropertyName("supere5")]
    public string Supere5 { get; set; }
    [JsonPropertyName("datum")]
    public DateTime Date { get; set; }
    [JsonPropertyName("superplus")]
    public string Superplus { get; set; }
    [JsonPropertyName("autogas")]
    public string Autogas { get; set; }
    /// <summary>
    /// The JSON key differs from the property name, so renaming the property does not change the
    /// serialized shape.
    /// </summary>
    [JsonPropertyName("erdgas")]
    public string NaturalGas { get; set; }
    [JsonPropertyName("lkwdiesel")]
    public string TruckDiesel { get; set; }
    [JsonPropertyName("premiumdiesel")]
    public string Premiumdiesel { get; set; }
    [JsonPropertyName("adblue")]
    public string Adblue { get; set; }

    public Fuel()
    {
        
    }

    public Fuel(Real.StoreInfo.Schemas.Search.Fuel fuel)
    {
        var t = $"{this}.ctor";
        
        // Returning here skips the copy entirely, not just individual fields.
        if (fuel == null)
            return;
        
        // Fields are copied in order, so an exception part way through keeps the values copied
        // before it.
        try
        {
            Diesel = fuel.Diesel;
            Supere10 = fuel.Supere10;
            Supere5 = fuel.Supere5;
            Date = fuel.Date;
            Superplus = fuel.Superplus;
            Autogas = fuel.Autogas;
            NaturalGas = fuel.NaturalGas;
            TruckDiesel = fuel.TruckDiesel;
            Premiumdiesel = fuel.Premiumdiesel;
            Adblue = fuel.Adblue;
        }
        catch (Exception e)
        {
            Track.Exception(t, e);
        }
    }
}
