namespace VelreVel.AppBackend.Model;

/// <summary>
/// AccountNumber is declared non-null but stays null until set.
/// </summary>
public class CouponActivationRequest
{
    public string AccountNumber { get; set; } = default!;

    public string? AppUserId { get; set; }

    /// <summary>
    /// If &#x60;AppUserId&#x60; is &#x60;null&#x60;, a value for this property is required, else the value is ignored.
    /// </summary>
    public string? CouponCampaign { get; set; }
}
