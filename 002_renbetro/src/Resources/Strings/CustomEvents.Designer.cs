namespace renbetro.Resources.Strings {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CustomEvents {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CustomEvents() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("renbetro.Resources.Strings.CustomEvents", typeof(CustomEvents).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BarcodeScannerScanFail ähnelt.
        /// </summary>
        public static string BarcodeScannerScanFail {
            get {
                return ResourceManager.GetString("BarcodeScannerScanFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BarcodeScannerScanSuccess ähnelt.
        /// </summary>
        public static string BarcodeScannerScanSuccess {
            get {
                return ResourceManager.GetString("BarcodeScannerScanSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CouponCenterDetailsShown ähnelt.
        /// </summary>
        public static string CouponCenterDetailsShown {
            get {
                return ResourceManager.GetString("CouponCenterDetailsShown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CouponCenterOpened ähnelt.
        /// </summary>
        public static string CouponCenterOpened {
            get {
                return ResourceManager.GetString("CouponCenterOpened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CouponCenterUniversalLinkActivation ähnelt.
        /// </summary>
        public static string CouponCenterUniversalLinkActivation {
            get {
                return ResourceManager.GetString("CouponCenterUniversalLinkActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageCzech ähnelt.
        /// </summary>
        public static string CurrentLanguageCzech {
            get {
                return ResourceManager.GetString("CurrentLanguageCzech", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageDutch ähnelt.
        /// </summary>
        public static string CurrentLanguageDutch {
            get {
                return ResourceManager.GetString("CurrentLanguageDutch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageEnglish ähnelt.
        /// </summary>
        public static string CurrentLanguageEnglish {
            get {
                return ResourceManager.GetString("CurrentLanguageEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageFrench ähnelt.
        /// </summary>
        public static string CurrentLanguageFrench {
            get {
                return ResourceManager.GetString("CurrentLanguageFrench", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageGerman ähnelt.
        /// </summary>
        public static string CurrentLanguageGerman {
            get {
                return ResourceManager.GetString("CurrentLanguageGerman", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguagePolish ähnelt.
        /// </summary>
        public static string CurrentLanguagePolish {
            get {
                return ResourceManager.GetString("CurrentLanguagePolish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageRomanian ähnelt.
        /// </summary>
        public static string CurrentLanguageRomanian {
            get {
                return ResourceManager.GetString("CurrentLanguageRomanian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageTurkish ähnelt.
        /// </summary>
        public static string CurrentLanguageTurkish {
            get {
                return ResourceManager.GetString("CurrentLanguageTurkish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CurrentLanguageUkrainian ähnelt.
        /// </summary>
        public static string CurrentLanguageUkrainian {
            get {
                return ResourceManager.GetString("CurrentLanguageUkrainian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GeofenceEntered ähnelt.
        /// </summary>
        public static string GeofenceEntered {
            get {
                return ResourceManager.GetString("GeofenceEntered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GeofenceExited ähnelt.
        /// </summary>
        public static string GeofenceExited {
            get {
                return ResourceManager.GetString("GeofenceExited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GeofenceLingered ähnelt.
        /// </summary>
        public static string GeofenceLingered {
            get {
                return ResourceManager.GetString("GeofenceLingered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die InitialStoreSelected ähnelt.
        /// </summary>
        public static string InitialStoreSelected {
            get {
                return ResourceManager.GetString("InitialStoreSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LocationDisabled ähnelt.
        /// </summary>
        public static string LocationDisabled {
            get {
                return ResourceManager.GetString("LocationDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LocationEnabled ähnelt.
        /// </summary>
        public static string LocationEnabled {
            get {
                return ResourceManager.GetString("LocationEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LoyaltyServiceActivated ähnelt.
        /// </summary>
        public static string LoyaltyServiceActivated {
            get {
                return ResourceManager.GetString("LoyaltyServiceActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LoyaltyServiceDeactivated ähnelt.
        /// </summary>
        public static string LoyaltyServiceDeactivated {
            get {
                return ResourceManager.GetString("LoyaltyServiceDeactivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageCzech ähnelt.
        /// </summary>
        public static string NewLanguageCzech {
            get {
                return ResourceManager.GetString("NewLanguageCzech", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageDutch ähnelt.
        /// </summary>
        public static string NewLanguageDutch {
            get {
                return ResourceManager.GetString("NewLanguageDutch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageEnglish ähnelt.
        /// </summary>
        public static string NewLanguageEnglish {
            get {
                return ResourceManager.GetString("NewLanguageEnglish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageFrench ähnelt.
        /// </summary>
        public static string NewLanguageFrench {
            get {
                return ResourceManager.GetString("NewLanguageFrench", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageGerman ähnelt.
        /// </summary>
        public static string NewLanguageGerman {
            get {
                return ResourceManager.GetString("NewLanguageGerman", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguagePolisch ähnelt.
        /// </summary>
        public static string NewLanguagePolisch {
            get {
                return ResourceManager.GetString("NewLanguagePolisch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageRomanian ähnelt.
        /// </summary>
        public static string NewLanguageRomanian {
            get {
                return ResourceManager.GetString("NewLanguageRomanian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageTurkish ähnelt.
        /// </summary>
        public static string NewLanguageTurkish {
            get {
                return ResourceManager.GetString("NewLanguageTurkish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewLanguageUkrainian ähnelt.
        /// </summary>
        public static string NewLanguageUkrainian {
            get {
                return ResourceManager.GetString("NewLanguageUkrainian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NewsfeedItemTapped ähnelt.
        /// </summary>
        public static string NewsfeedItemTapped {
            get {
                return ResourceManager.GetString("NewsfeedItemTapped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PaybackMarketingConsentGiven ähnelt.
        /// </summary>
        public static string PaybackMarketingConsentGiven {
            get {
                return ResourceManager.GetString("PaybackMarketingConsentGiven", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PaybackMarketingConsentRevoked ähnelt.
        /// </summary>
        public static string PaybackMarketingConsentRevoked {
            get {
                return ResourceManager.GetString("PaybackMarketingConsentRevoked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PaybackServiceActivated ähnelt.
        /// </summary>
        public static string PaybackServiceActivated {
            get {
                return ResourceManager.GetString("PaybackServiceActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PaybackServiceDeactivated ähnelt.
        /// </summary>
        public static string PaybackServiceDeactivated {
            get {
                return ResourceManager.GetString("PaybackServiceDeactivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PushNotificationsDisabled ähnelt.
        /// </summary>
        public static string PushNotificationsDisabled {
            get {
                return ResourceManager.GetString("PushNotificationsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PushNotificationsEnabled ähnelt.
        /// </summary>
        public static string PushNotificationsEnabled {
            get {
                return ResourceManager.GetString("PushNotificationsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ShareButtonTapped ähnelt.
        /// </summary>
        public static string ShareButtonTapped {
            get {
                return ResourceManager.GetString("ShareButtonTapped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ShoppinglistAddList ähnelt.
        /// </summary>
        public static string ShoppinglistAddList {
            get {
                return ResourceManager.GetString("ShoppinglistAddList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ShoppinglistAddToList ähnelt.
        /// </summary>
        public static string ShoppinglistAddToList {
            get {
                return ResourceManager.GetString("ShoppinglistAddToList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ShoppinglistDeleteList ähnelt.
        /// </summary>
        public static string ShoppinglistDeleteList {
            get {
                return ResourceManager.GetString("ShoppinglistDeleteList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ShoppinglistRemoveFromList ähnelt.
        /// </summary>
        public static string ShoppinglistRemoveFromList {
            get {
                return ResourceManager.GetString("ShoppinglistRemoveFromList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die StoreSelected ähnelt.
        /// </summary>
        public static string StoreSelected {
            get {
                return ResourceManager.GetString("StoreSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeeklyOffersCategoryChanged ähnelt.
        /// </summary>
        public static string WeeklyOffersCategoryChanged {
            get {
                return ResourceManager.GetString("WeeklyOffersCategoryChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeeklyOffersWhatsAppDeepLink ähnelt.
        /// </summary>
        public static string WeeklyOffersWhatsAppDeepLink {
            get {
                return ResourceManager.GetString("WeeklyOffersWhatsAppDeepLink", resourceCulture);
            }
        }
    }
}
