using System.ComponentModel.DataAnnotations;

namespace VelreVel.AppBackend.Model;

/// <summary>
/// StoreId is compared as text, so the documented forms "0560400" and "560400" differ.
/// AdsCutOffDate is not nullable, and when unset it holds DateTime.MinValue. The IsClosed and
/// IsNotAdvertising flags start as false.
/// </summary>
public class StoreInfoModel
{
    public string? Id { get; set; }

    /// <summary>
    /// The unique ID of the store
    /// </summary>
    /// <example>0560400</example>
    /// <example>560400</example>
    [Display(Name = "BKZ")]
    public string StoreId { get; set; } = default!;

    /// <summary>
    /// The name of the store
    /// </summary>
    [Display(Name = "Name")]
    public string Name { get; set; } = default!;

    /// <summary>
    /// The display name of the store
    /// </summary>
    [Display(Name = "Display Name")]
    public string DisplayName { get; set; } = default!;

    /// <summary>
    /// true when the store is closed, false otherwise
    /// </summary>
    /// <example>false</example>
    [Display(Name = "Is Closed")]
    public bool IsClosed { get; set; }

    /// <summary>
    /// true when there should be no advertisement at all
    /// </summary>
    /// <example>false</example>
    [Display(Name = "No advertising")]
    public bool IsNotAdvertising { get; set; }

    /// <summary>
    /// date as of which there should no longer be any advertising
    /// </summary>
    /// <example>09/30/2022 12:00:00</example>
    [Display(Name = "Advertising End Date")]
    public DateTime AdsCutOffDate { get; set; }
}
