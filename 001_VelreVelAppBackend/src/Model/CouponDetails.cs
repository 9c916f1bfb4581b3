/*
 * Describes one coupon as shown to a user: its owner, validity window, redeemed flag, display
 * texts, and the barcode payload with its type.
 */
namespace VelreVel.AppBackend.Model;

public class CouponDetails
{
    public string? Id { get; set; }

    public string? AccountNumber { get; set; }

    public string? AppUserId { get; set; }

    public DateTime ValidFrom { get; set; }

    public DateTime ValidTill { get; set; }

    public bool IsRedeemed { get; set; }

    public string? Image { get; set; }

    public bool IsPayback { get; set; }

    public string? Title { get; set; }

    public string? Subtitle { get; set; }

    public string? BarcodeData { get; set; }

    public BarcodeType BarcodeType { get; set; }

    public CouponType CouponType { get; set; }

    /// <summary>
    /// There are three fixed disclaimer slots, and any of them may be null.
    /// </summary>
    public string? Disclaimer1 { get; set; }

    public string? Disclaimer2 { get; set; }

    public string? Disclaimer3 { get; set; }
}
