/*
 * Plain classes that the "Settings" configuration section is bound onto, with one class per group
 * of keys. The binder fills a property when a key with the same name exists in the matching
 * subsection. Any key that is absent leaves its property null, so a missing subsection makes the
 * whole group property null and callers must check before reading nested values.
 */
namespace renbetro.Services.Configuration.Models {
    /// <summary>
    /// Root object returned by ConfigurationService.Configuration; each property corresponds to one
    /// subsection under "Settings".
    /// </summary>
    public class Settings {
        public OneSignalSettings OneSignal { get; set; }
        public SentrySettings Sentry { get; set; }
        public CrowdinSettings Crowdin { get; set; }
        public AppCenterSettings AppCenter { get; set; }
        public CustomerServiceSettings CustomerService { get; set; }
        public PaybackSettings Payback { get; set; }
        public WhitePageSettings WhitePage { get; set; }
        public LegalSettings Legal { get; set; }
        public BackendApiSettings BackendApi { get; set; }
    }

    public class SentrySettings {
        public string DSN { get; set; }
    }
    public class OneSignalSettings {
        public string AppId { get; set; }
    }
    public class CrowdinSettings {
        /// <summary>
        /// The property name is used as it stands, so the configuration key must carry the same
        /// spelling to be bound.
        /// </summary>
        public string DiestributionHash { get; set; }
    }

    public class AppCenterSettings {
        public string ProjectIDLiveiOS { get; set; }
        public string ProjectIDLiveAndroid { get; set; }
    }

    public class CustomerServiceSettings {
        public string LoyaltyUrl { get; set; }
        public string PaybackUrl { get; set; }
    }
    public class PaybackSettings {
        public string PaybackAppSchema { get; set; }
        public string MobileConsumer { get; set; }
        public string PaybackAppPartnerShortName { get; set; }
        public string PaybackAppPartnerDisplayName { get; set; }
        public string PaybackAppAccountBindingHost { get; set; }
        public string PaybackAppReAuthHost { get; set; }
        public string PaybackAppLwpHost { get; set; }
    }
    /// <summary>
    /// Holds one value per environment name; which one applies is decided by the caller.
    /// </summary>
    public class WhitePageSettings {
        public string Live { get; set; }
        public string PreProd { get; set; }
        public string Testing { get; set; }
    }

    public class LegalSettings {
        public string Imprint { get; set; }
        public string Terms { get; set; }
        public string Privacy { get; set; }
        public string Payback { get; set; }
        public string PaybackMarketingEWE { get; set; }
    }


    /// <summary>
    /// Read through Configuration.BackendApi; it stays null if the subsection or key is missing.
    /// </summary>
    public class BackendApiSettings {
        public string ApiKey { get; set; }
    }
}
