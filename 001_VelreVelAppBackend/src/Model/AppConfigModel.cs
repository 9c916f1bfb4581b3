/*
 * Holds one platform-specific app configuration record: its validity window, an override flag, and
 * base and endpoint URLs grouped by the prefix of their names. The class only carries values and
 * checks nothing, so any URL may be null and nothing keeps ValidFrom before ValidTill.
 */
namespace VelreVel.AppBackend.Model;

public class AppConfigModel
{
    public string? Id { get; set; }

    public string? AppId { get; set; }

    public string? Platform { get; set; }

    public bool OverrideActive { get; set; }

    public DateTime ValidFrom { get; set; }

    public DateTime ValidTill { get; set; }

    /// <summary>
    /// The Rosso* properties form one group of endpoint URLs, and each may be absent.
    /// </summary>
    public string? RossoTokenURL { get; set; }

    public string? RossoUserMeURL { get; set; }

    public string? RossoUsersURL { get; set; }

    public string? RossoBaseProviderAuthUrl { get; set; }

    public string? RossoBasePlatformUrl { get; set; }

    public string? RossoBaseRossoUrl { get; set; }

    public string? RossoRecoveryUrl { get; set; }

    public string? RossoTokenLinkTemplateUrl { get; set; }

    public string? RossoFallbackRossoUrl { get; set; }

    public string? PaybackBaseURL { get; set; }

    public string? PaybackInfoContentURL { get; set; }

    public string? PaybackOAuthRedirectURL { get; set; }

    public string? PaybackRedirectURL { get; set; }

    public string? PaybackInfo { get; set; }

    public string? PaybackEWE09Url { get; set; }

    public string? PaybackEWE { get; set; }

    public string? PaybackPbRedirectURL { get; set; }

    public string? PaybackTeaserBaseUrl { get; set; }

    public string? PaybackRealBaseSchema { get; set; }

    public string? PaybackCustomerServiceUrl { get; set; }

    /// <summary>
    /// Each *ServiceBaseUrl property gives its own base address instead of sharing one root.
    /// </summary>
    public string? OffersServiceBaseUrl { get; set; }

    public string? CatalogServiceBaseUrl { get; set; }

    public string? StoreInfoServiceBaseUrl { get; set; }

    public string? StoreSearchServiceBaseUrl { get; set; }

    public string? AaaSBaseUrl { get; set; }
}
