namespace VelreVel.AppBackend.Model;

/// <summary>
/// PushDevices has no initializer, so it is null until assigned and must be checked before adding
/// to it. All flags start as false, so a fresh instance enables nothing. IsSuperUser is a plain
/// settable flag in this class.
/// </summary>
public class AppUser
{
    public string? Id { get; set; }

    /// <summary>
    /// bwztr
    /// </summary>
    public string? AccountNumber { get; set; }

    /// <summary>
    /// Onesignal player id
    /// </summary>
    public string? OneSignalPlayerId { get; set; }

    /// <summary>
    /// email address
    /// </summary>
    public string? Email { get; set; }

    /// <summary>
    /// kundenkontonummer von payback
    /// </summary>
    public string? PaybackNumber { get; set; }

    /// <summary>
    /// flag to update the role of oneid user (isBpEnabled)
    /// </summary>
    public bool IsPaybackEnabled { get; set; }

    /// <summary>
    /// flag to update role of oneid user (isEbonEnabled)
    /// </summary>
    public bool IsEbonEnabled { get; set; }

    /// <summary>
    /// flag to update role of oneid user (isLoyaltyEnabled)
    /// </summary>
    public bool IsLoyaltyEnabled { get; set; }

    /// <summary>
    /// flag to update role of oneid user (isMyFamilyEnabled)
    /// </summary>
    public bool IsMyFamilyEnabled { get; set; }

    /// <summary>
    /// flag to update role of oneid user (isCouponCenterEnabled)
    /// </summary>
    public bool IsCouponCenterEnabled { get; set; }

    /// <summary>
    /// current app version of device
    /// </summary>
    public string? RealAppVersion { get; set; }

    /// <summary>
    /// array of onesignal device ids of user
    /// </summary>
    public List<string> PushDevices { get; set; }

    /// <summary>
    /// user&#x27;s first name
    /// </summary>
    public string? FirstName { get; set; }

    /// <summary>
    /// user&#x27;s last name
    /// </summary>
    public string? LastName { get; set; }

    /// <summary>
    /// environment created in
    /// </summary>
    public string? Environment { get; set; }

    /// <summary>
    /// flag if among credential&#x27;s role is super user
    /// </summary>
    public bool IsSuperUser { get; set; }

    /// <summary>
    /// flag to patch appuser if he is enabled to use onesignal
    /// </summary>
    public bool IsOneSignalEnabled { get; set; }

    /// <summary>
    /// flag to patch appuser if he is enabled to use radar
    /// </summary>
    public bool IsRadarEnabled { get; set; }

    /// <summary>
    /// bkz
    /// </summary>
    public string? StoreBkz { get; set; }
}
