namespace renbetro.Resources.Languages {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder-Klasse
    // über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public class Translations_en {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Translations_en() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("renbetro.Resources.Languages.Translations.en", typeof(Translations_en).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Außerkraftsetzen der CurrentUICulture-Eigenschaft des aktuellen Threads für alle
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
        
        public static string AppShellBarcodeCameraPermissionPromptAnswerCancel {
            get {
                return ResourceManager.GetString("AppShellBarcodeCameraPermissionPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string AppShellBarcodeCameraPermissionPromptAnswerSettings {
            get {
                return ResourceManager.GetString("AppShellBarcodeCameraPermissionPromptAnswerSettings", resourceCulture);
            }
        }
        
        public static string AppShellBarcodeCameraPermissionPromptMessage {
            get {
                return ResourceManager.GetString("AppShellBarcodeCameraPermissionPromptMessage", resourceCulture);
            }
        }
        
        public static string AppShellBarcodeCameraPermissionPromptTitle {
            get {
                return ResourceManager.GetString("AppShellBarcodeCameraPermissionPromptTitle", resourceCulture);
            }
        }
        
        public static string AppShellChangeStorePromptAnswerCancel {
            get {
                return ResourceManager.GetString("AppShellChangeStorePromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string AppShellChangeStorePromptAnswerChange {
            get {
                return ResourceManager.GetString("AppShellChangeStorePromptAnswerChange", resourceCulture);
            }
        }
        
        public static string AppShellChangeStorePromptTitle {
            get {
                return ResourceManager.GetString("AppShellChangeStorePromptTitle", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemBarcode {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemBarcode", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemCoupons {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemCoupons", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemCustomerService {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemCustomerService", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemDashboard {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemDashboard", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemJobs {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemJobs", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemLegal {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemLegal", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemOffers {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemOffers", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemPayback {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemPayback", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemRateApp {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemRateApp", resourceCulture);
            }
        }
        
        public static string AppShellFlyoutMenuItemShoppingList {
            get {
                return ResourceManager.GetString("AppShellFlyoutMenuItemShoppingList", resourceCulture);
            }
        }
        
        public static string AppShellGreetingEvening {
            get {
                return ResourceManager.GetString("AppShellGreetingEvening", resourceCulture);
            }
        }
        
        public static string AppShellGreetingMidDay {
            get {
                return ResourceManager.GetString("AppShellGreetingMidDay", resourceCulture);
            }
        }
        
        public static string AppShellGreetingMorning {
            get {
                return ResourceManager.GetString("AppShellGreetingMorning", resourceCulture);
            }
        }
        
        public static string AppShellLanguageCzech {
            get {
                return ResourceManager.GetString("AppShellLanguageCzech", resourceCulture);
            }
        }
        
        public static string AppShellLanguageDutch {
            get {
                return ResourceManager.GetString("AppShellLanguageDutch", resourceCulture);
            }
        }
        
        public static string AppShellLanguageEnglish {
            get {
                return ResourceManager.GetString("AppShellLanguageEnglish", resourceCulture);
            }
        }
        
        public static string AppShellLanguageFrench {
            get {
                return ResourceManager.GetString("AppShellLanguageFrench", resourceCulture);
            }
        }
        
        public static string AppShellLanguageGerman {
            get {
                return ResourceManager.GetString("AppShellLanguageGerman", resourceCulture);
            }
        }
        
        public static string AppShellLanguagePolish {
            get {
                return ResourceManager.GetString("AppShellLanguagePolish", resourceCulture);
            }
        }
        
        public static string AppShellLanguageRomanian {
            get {
                return ResourceManager.GetString("AppShellLanguageRomanian", resourceCulture);
            }
        }
        
        public static string AppShellLanguageTurkish {
            get {
                return ResourceManager.GetString("AppShellLanguageTurkish", resourceCulture);
            }
        }
        
        public static string AppShellLanguageUkrainian {
            get {
                return ResourceManager.GetString("AppShellLanguageUkrainian", resourceCulture);
            }
        }
        
        public static string AppShellLoadingDialogText {
            get {
                return ResourceManager.GetString("AppShellLoadingDialogText", resourceCulture);
            }
        }
        
        public static string AppShellOfflineAlertMessage {
            get {
                return ResourceManager.GetString("AppShellOfflineAlertMessage", resourceCulture);
            }
        }
        
        public static string AppShellOfflineAlertTitle {
            get {
                return ResourceManager.GetString("AppShellOfflineAlertTitle", resourceCulture);
            }
        }
        
        public static string AppShellToastWelcomeText {
            get {
                return ResourceManager.GetString("AppShellToastWelcomeText", resourceCulture);
            }
        }
        
        public static string AppShellTrackingActionSheetDisable {
            get {
                return ResourceManager.GetString("AppShellTrackingActionSheetDisable", resourceCulture);
            }
        }
        
        public static string AppShellTrackingActionSheetFirstParty {
            get {
                return ResourceManager.GetString("AppShellTrackingActionSheetFirstParty", resourceCulture);
            }
        }
        
        public static string AppShellTrackingActionSheetThirdParty {
            get {
                return ResourceManager.GetString("AppShellTrackingActionSheetThirdParty", resourceCulture);
            }
        }
        
        public static string AppShellTrackingActionSheetTitle {
            get {
                return ResourceManager.GetString("AppShellTrackingActionSheetTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeOverviewPageCardNumberLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeOverviewPageCardNumberLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeOverviewPageIssuedForLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeOverviewPageIssuedForLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeOverviewPageLogoutButtonText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeOverviewPageLogoutButtonText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeOverviewPageTitle {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeOverviewPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeScanPageButtonStaffNumberLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeScanPageButtonStaffNumberLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeScanPageButtonSubmitLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeScanPageButtonSubmitLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeScanPageEntryInstructionsLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeScanPageEntryInstructionsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeScanPageEntryPlaceholderLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeScanPageEntryPlaceholderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeScanPageInstructionsLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeScanPageInstructionsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountEmployeeScanPageTitle {
            get {
                return ResourceManager.GetString("ViewsAccountEmployeeScanPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountOverviewPageLoggedInAsLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountOverviewPageLoggedInAsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountOverviewPageLogoutButtonText {
            get {
                return ResourceManager.GetString("ViewsAccountOverviewPageLogoutButtonText", resourceCulture);
            }
        }
        
        public static string ViewsAccountOverviewPageManageServicesLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountOverviewPageManageServicesLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountOverviewPageTitle {
            get {
                return ResourceManager.GetString("ViewsAccountOverviewPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageDeleteAccountButtonText {
            get {
                return ResourceManager.GetString("ViewsAccountPageDeleteAccountButtonText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageDeleteAccountPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsAccountPageDeleteAccountPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageDeleteAccountPromptAnswerDelete {
            get {
                return ResourceManager.GetString("ViewsAccountPageDeleteAccountPromptAnswerDelete", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageDeleteAccountPromptMessage {
            get {
                return ResourceManager.GetString("ViewsAccountPageDeleteAccountPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageDeleteAccountPromptTitle {
            get {
                return ResourceManager.GetString("ViewsAccountPageDeleteAccountPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageDeleteAlertTitle {
            get {
                return ResourceManager.GetString("ViewsAccountPageDeleteAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageEmailAlertChangeRequestedMessage {
            get {
                return ResourceManager.GetString("ViewsAccountPageEmailAlertChangeRequestedMessage", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageEmailAlertSameAddressMessage {
            get {
                return ResourceManager.GetString("ViewsAccountPageEmailAlertSameAddressMessage", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageEmailAlertTitle {
            get {
                return ResourceManager.GetString("ViewsAccountPageEmailAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageEmailLabelNewText {
            get {
                return ResourceManager.GetString("ViewsAccountPageEmailLabelNewText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageEmailLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPageEmailLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageFirstNameLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPageFirstNameLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageGenderLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPageGenderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageLastNameLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPageLastNameLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageMandatoryFieldLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPageMandatoryFieldLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPagePasswordAlertMessage {
            get {
                return ResourceManager.GetString("ViewsAccountPagePasswordAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsAccountPagePasswordAlertTitle {
            get {
                return ResourceManager.GetString("ViewsAccountPagePasswordAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountPagePasswordLabel2Text {
            get {
                return ResourceManager.GetString("ViewsAccountPagePasswordLabel2Text", resourceCulture);
            }
        }
        
        public static string ViewsAccountPagePasswordLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPagePasswordLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageRepeatEmailLabelNewText {
            get {
                return ResourceManager.GetString("ViewsAccountPageRepeatEmailLabelNewText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageRepeatEmailLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPageRepeatEmailLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageRepeatPasswordLabel2Text {
            get {
                return ResourceManager.GetString("ViewsAccountPageRepeatPasswordLabel2Text", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageRepeatPasswordLabelText {
            get {
                return ResourceManager.GetString("ViewsAccountPageRepeatPasswordLabelText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageSubmitAccountChangesButtonText {
            get {
                return ResourceManager.GetString("ViewsAccountPageSubmitAccountChangesButtonText", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageTitle {
            get {
                return ResourceManager.GetString("ViewsAccountPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsAccountPageToastChangesSavedText {
            get {
                return ResourceManager.GetString("ViewsAccountPageToastChangesSavedText", resourceCulture);
            }
        }
        
        public static string ViewsAppVersionViewDevelopedWithLoveLabel1Text {
            get {
                return ResourceManager.GetString("ViewsAppVersionViewDevelopedWithLoveLabel1Text", resourceCulture);
            }
        }
        
        public static string ViewsAppVersionViewDevelopedWithLoveLabel2Text {
            get {
                return ResourceManager.GetString("ViewsAppVersionViewDevelopedWithLoveLabel2Text", resourceCulture);
            }
        }
        
        public static string ViewsBarcodeScannerPageInstructionsLabelText {
            get {
                return ResourceManager.GetString("ViewsBarcodeScannerPageInstructionsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsBarcodeScannerPageNoProductFoundAlertText {
            get {
                return ResourceManager.GetString("ViewsBarcodeScannerPageNoProductFoundAlertText", resourceCulture);
            }
        }
        
        public static string ViewsBarcodeScannerPageProductPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsBarcodeScannerPageProductPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsBarcodeScannerPageProductPromptAnswerShoppinglist {
            get {
                return ResourceManager.GetString("ViewsBarcodeScannerPageProductPromptAnswerShoppinglist", resourceCulture);
            }
        }
        
        public static string ViewsBaseDefaultOkButtonText {
            get {
                return ResourceManager.GetString("ViewsBaseDefaultOkButtonText", resourceCulture);
            }
        }
        
        public static string ViewsChangeEmailPageSubmitChangesButton {
            get {
                return ResourceManager.GetString("ViewsChangeEmailPageSubmitChangesButton", resourceCulture);
            }
        }
        
        public static string ViewsChangeEmailPageTitle {
            get {
                return ResourceManager.GetString("ViewsChangeEmailPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsChangePasswordPageSubmitPasswordChangesButton {
            get {
                return ResourceManager.GetString("ViewsChangePasswordPageSubmitPasswordChangesButton", resourceCulture);
            }
        }
        
        public static string ViewsChangePasswordPageTitle {
            get {
                return ResourceManager.GetString("ViewsChangePasswordPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsCouponCenterActivationContentViewConfirmButtonText {
            get {
                return ResourceManager.GetString("ViewsCouponCenterActivationContentViewConfirmButtonText", resourceCulture);
            }
        }
        
        public static string ViewsCouponCenterActivationContentViewInfoLabel1Text {
            get {
                return ResourceManager.GetString("ViewsCouponCenterActivationContentViewInfoLabel1Text", resourceCulture);
            }
        }
        
        public static string ViewsCouponCenterActivationContentViewInfoLabel2Text {
            get {
                return ResourceManager.GetString("ViewsCouponCenterActivationContentViewInfoLabel2Text", resourceCulture);
            }
        }
        
        public static string ViewsCouponCenterActivationContentViewInfoLabel3Text {
            get {
                return ResourceManager.GetString("ViewsCouponCenterActivationContentViewInfoLabel3Text", resourceCulture);
            }
        }
        
        public static string ViewsCouponCenterActivationContentViewIntroLabelText {
            get {
                return ResourceManager.GetString("ViewsCouponCenterActivationContentViewIntroLabelText", resourceCulture);
            }
        }
        
        public static string ViewsCouponCenterPageNotice {
            get {
                return ResourceManager.GetString("ViewsCouponCenterPageNotice", resourceCulture);
            }
        }
        
        public static string ViewsCouponCenterPageTitle {
            get {
                return ResourceManager.GetString("ViewsCouponCenterPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageBarcodeCannotBeDisplayedAlertText {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageBarcodeCannotBeDisplayedAlertText", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageBarcodeCannotBeDisplayedAlertTitle {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageBarcodeCannotBeDisplayedAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageHowItWorksLabelText {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageHowItWorksLabelText", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPagePbCategoryDisclaimerText1 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPagePbCategoryDisclaimerText1", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPagePbCategoryDisclaimerText2 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPagePbCategoryDisclaimerText2", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPagePbCategoryDisclaimerText3 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPagePbCategoryDisclaimerText3", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPagePbGenericDisclaimerText1 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPagePbGenericDisclaimerText1", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPagePbGenericDisclaimerText2 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPagePbGenericDisclaimerText2", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPagePbGenericDisclaimerText3 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPagePbGenericDisclaimerText3", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPagePleaseNoteLabelText {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPagePleaseNoteLabelText", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageRealbarDisclaimerText1 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageRealbarDisclaimerText1", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageRealbarDisclaimerText2 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageRealbarDisclaimerText2", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageRealbarDisclaimerText3 {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageRealbarDisclaimerText3", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageScanBarcodeLabelText {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageScanBarcodeLabelText", resourceCulture);
            }
        }
        
        public static string ViewsCouponDetailsPageTitle {
            get {
                return ResourceManager.GetString("ViewsCouponDetailsPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsCouponListCardViewShowBarcodeButtonText {
            get {
                return ResourceManager.GetString("ViewsCouponListCardViewShowBarcodeButtonText", resourceCulture);
            }
        }
        
        public static string ViewsCouponListCardViewValidFromText {
            get {
                return ResourceManager.GetString("ViewsCouponListCardViewValidFromText", resourceCulture);
            }
        }
        
        public static string ViewsCouponListCardViewValidFromTillText {
            get {
                return ResourceManager.GetString("ViewsCouponListCardViewValidFromTillText", resourceCulture);
            }
        }
        
        public static string ViewsCouponListCardViewValidTillText {
            get {
                return ResourceManager.GetString("ViewsCouponListCardViewValidTillText", resourceCulture);
            }
        }
        
        public static string ViewsCustomerServicePageCallCustomerServicePromptAnswerCall {
            get {
                return ResourceManager.GetString("ViewsCustomerServicePageCallCustomerServicePromptAnswerCall", resourceCulture);
            }
        }
        
        public static string ViewsCustomerServicePageCallCustomerServicePromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsCustomerServicePageCallCustomerServicePromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsCustomerServicePageCallCustomerServicePromptAnswerCopy {
            get {
                return ResourceManager.GetString("ViewsCustomerServicePageCallCustomerServicePromptAnswerCopy", resourceCulture);
            }
        }
        
        public static string ViewsCustomerServicePageContactUsLabelText {
            get {
                return ResourceManager.GetString("ViewsCustomerServicePageContactUsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsCustomerServicePageQustionsAboutTheAppLabelText {
            get {
                return ResourceManager.GetString("ViewsCustomerServicePageQustionsAboutTheAppLabelText", resourceCulture);
            }
        }
        
        public static string ViewsCustomerServicePageTitle {
            get {
                return ResourceManager.GetString("ViewsCustomerServicePageTitle", resourceCulture);
            }
        }
        
        public static string ViewsCustomerServicePageToastCopiedPhoneToClipboardText {
            get {
                return ResourceManager.GetString("ViewsCustomerServicePageToastCopiedPhoneToClipboardText", resourceCulture);
            }
        }
        
        public static string ViewsDashboardCloseAppPromptAnswerNo {
            get {
                return ResourceManager.GetString("ViewsDashboardCloseAppPromptAnswerNo", resourceCulture);
            }
        }
        
        public static string ViewsDashboardCloseAppPromptAnswerYes {
            get {
                return ResourceManager.GetString("ViewsDashboardCloseAppPromptAnswerYes", resourceCulture);
            }
        }
        
        public static string ViewsDashboardCloseAppPromptTitle {
            get {
                return ResourceManager.GetString("ViewsDashboardCloseAppPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsDashboardCouponInfoLabelSpan1 {
            get {
                return ResourceManager.GetString("ViewsDashboardCouponInfoLabelSpan1", resourceCulture);
            }
        }
        
        public static string ViewsDashboardCouponInfoLabelSpan4 {
            get {
                return ResourceManager.GetString("ViewsDashboardCouponInfoLabelSpan4", resourceCulture);
            }
        }
        
        public static string ViewsDashboardOfflineNoteLabel1 {
            get {
                return ResourceManager.GetString("ViewsDashboardOfflineNoteLabel1", resourceCulture);
            }
        }
        
        public static string ViewsDashboardOfflineNoteLabel2 {
            get {
                return ResourceManager.GetString("ViewsDashboardOfflineNoteLabel2", resourceCulture);
            }
        }
        
        public static string ViewsDashboardPaybackNotConnectedLabel {
            get {
                return ResourceManager.GetString("ViewsDashboardPaybackNotConnectedLabel", resourceCulture);
            }
        }
        
        public static string ViewsDashboardPaybackPointsText {
            get {
                return ResourceManager.GetString("ViewsDashboardPaybackPointsText", resourceCulture);
            }
        }
        
        public static string ViewsDashboardPaybackRedeemNowLabel {
            get {
                return ResourceManager.GetString("ViewsDashboardPaybackRedeemNowLabel", resourceCulture);
            }
        }
        
        public static string ViewsDashboardUpdatePromptAnswerNo {
            get {
                return ResourceManager.GetString("ViewsDashboardUpdatePromptAnswerNo", resourceCulture);
            }
        }
        
        public static string ViewsDashboardUpdatePromptAnswerYes {
            get {
                return ResourceManager.GetString("ViewsDashboardUpdatePromptAnswerYes", resourceCulture);
            }
        }
        
        public static string ViewsDashboardUpdatePromptTitle {
            get {
                return ResourceManager.GetString("ViewsDashboardUpdatePromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsDashboardWeeklyOffersTeaserTextSpan1 {
            get {
                return ResourceManager.GetString("ViewsDashboardWeeklyOffersTeaserTextSpan1", resourceCulture);
            }
        }
        
        public static string ViewsDashboardWeeklyOffersTeaserTextSpan3 {
            get {
                return ResourceManager.GetString("ViewsDashboardWeeklyOffersTeaserTextSpan3", resourceCulture);
            }
        }
        
        public static string ViewsDashboardWeeklyOffersTeaserTextSpan4 {
            get {
                return ResourceManager.GetString("ViewsDashboardWeeklyOffersTeaserTextSpan4", resourceCulture);
            }
        }
        
        public static string ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText {
            get {
                return ResourceManager.GetString("ViewsFlyoutStoreInfoViewStoreInfoOpenTillClosingText", resourceCulture);
            }
        }
        
        public static string ViewsFlyoutStoreInfoViewStoreInfoOpenTillText {
            get {
                return ResourceManager.GetString("ViewsFlyoutStoreInfoViewStoreInfoOpenTillText", resourceCulture);
            }
        }
        
        public static string ViewsFlyoutStoreInfoViewStoreInfoTitleLabel {
            get {
                return ResourceManager.GetString("ViewsFlyoutStoreInfoViewStoreInfoTitleLabel", resourceCulture);
            }
        }
        
        public static string ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText {
            get {
                return ResourceManager.GetString("ViewsFlyoutStoreInfoViewStoreInfoTodayClosedText", resourceCulture);
            }
        }
        
        public static string ViewsImageGalleryPageTitle {
            get {
                return ResourceManager.GetString("ViewsImageGalleryPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsLangSwitcherPageLanguageSelectionDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsLangSwitcherPageLanguageSelectionDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLangSwitcherPageTitle {
            get {
                return ResourceManager.GetString("ViewsLangSwitcherPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsLangSwitcherTranslatedWithDeepLLabelText {
            get {
                return ResourceManager.GetString("ViewsLangSwitcherTranslatedWithDeepLLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLegalPageEmployeeLoginButtonText {
            get {
                return ResourceManager.GetString("ViewsLegalPageEmployeeLoginButtonText", resourceCulture);
            }
        }
        
        public static string ViewsLegalPageImprintLabelText {
            get {
                return ResourceManager.GetString("ViewsLegalPageImprintLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLegalPagePrivacyLabelText {
            get {
                return ResourceManager.GetString("ViewsLegalPagePrivacyLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLegalPageTermsLabelText {
            get {
                return ResourceManager.GetString("ViewsLegalPageTermsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLegalPageTitle {
            get {
                return ResourceManager.GetString("ViewsLegalPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageAppleLoginButtonText {
            get {
                return ResourceManager.GetString("ViewsLoginPageAppleLoginButtonText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageCreateAccountButton {
            get {
                return ResourceManager.GetString("ViewsLoginPageCreateAccountButton", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageEmailLabelText {
            get {
                return ResourceManager.GetString("ViewsLoginPageEmailLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageFacebookCancel {
            get {
                return ResourceManager.GetString("ViewsLoginPageFacebookCancel", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageFacebookCancelTitle {
            get {
                return ResourceManager.GetString("ViewsLoginPageFacebookCancelTitle", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageFacebookError {
            get {
                return ResourceManager.GetString("ViewsLoginPageFacebookError", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageFacebookErrorTitle {
            get {
                return ResourceManager.GetString("ViewsLoginPageFacebookErrorTitle", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageFacebookRapErrorMessage {
            get {
                return ResourceManager.GetString("ViewsLoginPageFacebookRapErrorMessage", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageFacebookRapErrorTitle {
            get {
                return ResourceManager.GetString("ViewsLoginPageFacebookRapErrorTitle", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageLoginButtonText {
            get {
                return ResourceManager.GetString("ViewsLoginPageLoginButtonText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageLoginErrorAlertMessage {
            get {
                return ResourceManager.GetString("ViewsLoginPageLoginErrorAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageLoginErrorAlertTitle {
            get {
                return ResourceManager.GetString("ViewsLoginPageLoginErrorAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageLoginFailedAlertMessage {
            get {
                return ResourceManager.GetString("ViewsLoginPageLoginFailedAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageLoginFailedAlertTitle {
            get {
                return ResourceManager.GetString("ViewsLoginPageLoginFailedAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageLoginHeadlineLabelText {
            get {
                return ResourceManager.GetString("ViewsLoginPageLoginHeadlineLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageManageServicesLabelText {
            get {
                return ResourceManager.GetString("ViewsLoginPageManageServicesLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPagePasswordForgottenLabelText {
            get {
                return ResourceManager.GetString("ViewsLoginPagePasswordForgottenLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPagePasswordLabelText {
            get {
                return ResourceManager.GetString("ViewsLoginPagePasswordLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageServiceSettingsHeadlineLabelText {
            get {
                return ResourceManager.GetString("ViewsLoginPageServiceSettingsHeadlineLabelText", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageTitle {
            get {
                return ResourceManager.GetString("ViewsLoginPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsLoginPageToastLoginSuccessText {
            get {
                return ResourceManager.GetString("ViewsLoginPageToastLoginSuccessText", resourceCulture);
            }
        }
        
        public static string ViewsMandatoryUpdatePageUpdateAvailableLabelText {
            get {
                return ResourceManager.GetString("ViewsMandatoryUpdatePageUpdateAvailableLabelText", resourceCulture);
            }
        }
        
        public static string ViewsMandatoryUpdatePageUpdateButtonText {
            get {
                return ResourceManager.GetString("ViewsMandatoryUpdatePageUpdateButtonText", resourceCulture);
            }
        }
        
        public static string ViewsOnBoardingPageMyStoresNearbyLabelText {
            get {
                return ResourceManager.GetString("ViewsOnBoardingPageMyStoresNearbyLabelText", resourceCulture);
            }
        }
        
        public static string ViewsOnBoardingPageSelectLocationLabelText {
            get {
                return ResourceManager.GetString("ViewsOnBoardingPageSelectLocationLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPasswordForgottenPageAlertFailedMessage {
            get {
                return ResourceManager.GetString("ViewsPasswordForgottenPageAlertFailedMessage", resourceCulture);
            }
        }
        
        public static string ViewsPasswordForgottenPageAlertSuccessMessage {
            get {
                return ResourceManager.GetString("ViewsPasswordForgottenPageAlertSuccessMessage", resourceCulture);
            }
        }
        
        public static string ViewsPasswordForgottenPageAlertTitle {
            get {
                return ResourceManager.GetString("ViewsPasswordForgottenPageAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsPasswordForgottenPageHowtoLabelText {
            get {
                return ResourceManager.GetString("ViewsPasswordForgottenPageHowtoLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPasswordForgottenPageRecoverPasswordButtonText {
            get {
                return ResourceManager.GetString("ViewsPasswordForgottenPageRecoverPasswordButtonText", resourceCulture);
            }
        }
        
        public static string ViewsPasswordForgottenPageTitle {
            get {
                return ResourceManager.GetString("ViewsPasswordForgottenPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsPaybackAccountBindingPageCloseButtonText {
            get {
                return ResourceManager.GetString("ViewsPaybackAccountBindingPageCloseButtonText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackAccountBindingPageHeadlineLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackAccountBindingPageHeadlineLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackAccountBindingPagePaybackAccountBindingButtonText {
            get {
                return ResourceManager.GetString("ViewsPaybackAccountBindingPagePaybackAccountBindingButtonText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackAccountBindingPagePaybackRegisterButtonText {
            get {
                return ResourceManager.GetString("ViewsPaybackAccountBindingPagePaybackRegisterButtonText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackConsentPageAcceptConsentButtonText {
            get {
                return ResourceManager.GetString("ViewsPaybackConsentPageAcceptConsentButtonText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackConsentPageTitleMarketingConsent {
            get {
                return ResourceManager.GetString("ViewsPaybackConsentPageTitleMarketingConsent", resourceCulture);
            }
        }
        
        public static string ViewsPaybackConsentPageTitlePaybackServices {
            get {
                return ResourceManager.GetString("ViewsPaybackConsentPageTitlePaybackServices", resourceCulture);
            }
        }
        
        public static string ViewsPaybackECouponsPageTitle {
            get {
                return ResourceManager.GetString("ViewsPaybackECouponsPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsPaybackEweRenewCheckNowLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackEweRenewCheckNowLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackEweRenewTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackEweRenewTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackLoginPageTitle {
            get {
                return ResourceManager.GetString("ViewsPaybackLoginPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsPaybackLoginPageToastLoginSuccessText {
            get {
                return ResourceManager.GetString("ViewsPaybackLoginPageToastLoginSuccessText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageClaimLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageClaimLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageDisclaimerLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageDisclaimerLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageLockedPointsDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageLockedPointsDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageOnboardingStep1LabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageOnboardingStep1LabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageOnboardingStep2LabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageOnboardingStep2LabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageOnboardingTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageOnboardingTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPagePaybackPointsTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPagePaybackPointsTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPagePaybackServicesTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPagePaybackServicesTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageRedeemablePointsDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageRedeemablePointsDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageSignUpAndRegisterLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageSignUpAndRegisterLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTileECouponDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTileECouponDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTileECouponTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTileECouponTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTileEVoucherDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTileEVoucherDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTileEVoucherTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTileEVoucherTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTilePaybackPayDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTilePaybackPayDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTilePaybackPayTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTilePaybackPayTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTileServiceSettingDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTileServiceSettingDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTileServiceSettingsTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTileServiceSettingsTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTotalPointsDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTotalPointsDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageTransactionHistoryLinkText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageTransactionHistoryLinkText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackOverviewPageWarningInternetConnectionText {
            get {
                return ResourceManager.GetString("ViewsPaybackOverviewPageWarningInternetConnectionText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackRegistrationPageTitle {
            get {
                return ResourceManager.GetString("ViewsPaybackRegistrationPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsPaybackRevokeTokenBodyLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackRevokeTokenBodyLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackRevokeTokenTitleLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackRevokeTokenTitleLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackTeaserLabelText {
            get {
                return ResourceManager.GetString("ViewsPaybackTeaserLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPaybackVoucherPageTitle {
            get {
                return ResourceManager.GetString("ViewsPaybackVoucherPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPageActionSheetLocationAlwaysOptionAlways {
            get {
                return ResourceManager.GetString("ViewsPermissionsPageActionSheetLocationAlwaysOptionAlways", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPageActionSheetLocationAlwaysOptionDisable {
            get {
                return ResourceManager.GetString("ViewsPermissionsPageActionSheetLocationAlwaysOptionDisable", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPageActionSheetLocationAlwaysOptionWhenInUse {
            get {
                return ResourceManager.GetString("ViewsPermissionsPageActionSheetLocationAlwaysOptionWhenInUse", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPageActionSheetLocationAlwaysTitle {
            get {
                return ResourceManager.GetString("ViewsPermissionsPageActionSheetLocationAlwaysTitle", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPagePermissionsAllowButtonText {
            get {
                return ResourceManager.GetString("ViewsPermissionsPagePermissionsAllowButtonText", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPagePermissionsDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsPermissionsPagePermissionsDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPagePermissionsHeadlineLabelText {
            get {
                return ResourceManager.GetString("ViewsPermissionsPagePermissionsHeadlineLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPagePermissionsSettingsButtonText {
            get {
                return ResourceManager.GetString("ViewsPermissionsPagePermissionsSettingsButtonText", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPagePrivacyPolicyLinkLabelText {
            get {
                return ResourceManager.GetString("ViewsPermissionsPagePrivacyPolicyLinkLabelText", resourceCulture);
            }
        }
        
        public static string ViewsPermissionsPageWarningCheckPermissions {
            get {
                return ResourceManager.GetString("ViewsPermissionsPageWarningCheckPermissions", resourceCulture);
            }
        }
        
        public static string ViewsProductDetailsPageTitle {
            get {
                return ResourceManager.GetString("ViewsProductDetailsPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsProductDetailsPageValidityDateOfCurrentCatalogString1 {
            get {
                return ResourceManager.GetString("ViewsProductDetailsPageValidityDateOfCurrentCatalogString1", resourceCulture);
            }
        }
        
        public static string ViewsProductDetailsPageValidityDateOfCurrentCatalogString2 {
            get {
                return ResourceManager.GetString("ViewsProductDetailsPageValidityDateOfCurrentCatalogString2", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part1Text {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part1Text", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part2Text {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part2Text", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part3Text {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part3Text", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part4Text {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part4Text", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part5Text {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageAdditionalInfoLabelRow1Part5Text", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageAgreementLabelText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageAgreementLabelText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageEmailHeader {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageEmailHeader", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageEmailHeaderExist {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageEmailHeaderExist", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageEmailHeaderFailed {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageEmailHeaderFailed", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageEmailPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageEmailPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageErrorMessageLabelText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageErrorMessageLabelText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageFamilyNameHeader {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageFamilyNameHeader", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageFamilyNameHeaderFailed {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageFamilyNameHeaderFailed", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageFamilyNamePlaceholderText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageFamilyNamePlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageFirstNameHeader {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageFirstNameHeader", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageFirstNameHeaderFailed {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageFirstNameHeaderFailed", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageFirstNamePlaceholderText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageFirstNamePlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageFirstPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageFirstPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageProviderRegistrationIntroLabel {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageProviderRegistrationIntroLabel", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageRegisterButtonText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageRegisterButtonText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageTitle {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageToastRegistrationSuccessText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageToastRegistrationSuccessText", resourceCulture);
            }
        }
        
        public static string ViewsProviderRegistrationPageWarningerrorText {
            get {
                return ResourceManager.GetString("ViewsProviderRegistrationPageWarningerrorText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageAgreementLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageAgreementLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageEmailAddressEntryPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageEmailAddressEntryPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageEmailLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageEmailLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageFirstNameEntryPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageFirstNameEntryPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageFirstNameLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageFirstNameLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageGenderLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageGenderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageGenderPickerPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageGenderPickerPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageLastNameEntryPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageLastNameEntryPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageLastNameLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageLastNameLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPagePasswordEntryPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPagePasswordEntryPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPagePasswordLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPagePasswordLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPagePrivacyLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPagePrivacyLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageRegistrationButtonText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageRegistrationButtonText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageRegistrationCompleteLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageRegistrationCompleteLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageRepeatPasswordEntryPlaceholderText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageRepeatPasswordEntryPlaceholderText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageRepeatPasswordLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageRepeatPasswordLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageTermsLabelText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageTermsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageTitle {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsRegistrationPageToastRegistrationSuccessText {
            get {
                return ResourceManager.GetString("ViewsRegistrationPageToastRegistrationSuccessText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageAboutGeofenceAlertMessage {
            get {
                return ResourceManager.GetString("ViewsSettingsPageAboutGeofenceAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageAboutGeofenceAlertTitle {
            get {
                return ResourceManager.GetString("ViewsSettingsPageAboutGeofenceAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageAboutNotificationsAlertMessage {
            get {
                return ResourceManager.GetString("ViewsSettingsPageAboutNotificationsAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageAboutNotificationsAlertTitle {
            get {
                return ResourceManager.GetString("ViewsSettingsPageAboutNotificationsAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageDisablePaybackAlertMessage {
            get {
                return ResourceManager.GetString("ViewsSettingsPageDisablePaybackAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageDisablePaybackAlertTitle {
            get {
                return ResourceManager.GetString("ViewsSettingsPageDisablePaybackAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageDisablePaybackServicesPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsSettingsPageDisablePaybackServicesPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageDisablePaybackServicesPromptAnswerDisable {
            get {
                return ResourceManager.GetString("ViewsSettingsPageDisablePaybackServicesPromptAnswerDisable", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageDisablePaybackServicesPromptMessage {
            get {
                return ResourceManager.GetString("ViewsSettingsPageDisablePaybackServicesPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageDisablePaybackServicesPromptTitle {
            get {
                return ResourceManager.GetString("ViewsSettingsPageDisablePaybackServicesPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageGeofenceDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageGeofenceDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageGeofenceLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageGeofenceLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageMarketingEWELabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageMarketingEWELabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageMarketingLabel1Text {
            get {
                return ResourceManager.GetString("ViewsSettingsPageMarketingLabel1Text", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageMarketingLabel2Text {
            get {
                return ResourceManager.GetString("ViewsSettingsPageMarketingLabel2Text", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageNotificationsDescriptionLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageNotificationsDescriptionLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageNotificationsHeaderLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageNotificationsHeaderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageNotificationsLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageNotificationsLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageNotificationsPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsSettingsPageNotificationsPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageNotificationsPromptAnswerSettings {
            get {
                return ResourceManager.GetString("ViewsSettingsPageNotificationsPromptAnswerSettings", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageNotificationsPromptMessage {
            get {
                return ResourceManager.GetString("ViewsSettingsPageNotificationsPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageNotificationsPromptTitle {
            get {
                return ResourceManager.GetString("ViewsSettingsPageNotificationsPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPagePaybackHeaderLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPagePaybackHeaderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPagePaybackServicesLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPagePaybackServicesLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPagePaybackServicesMoreInfoLabelText {
            get {
                return ResourceManager.GetString("ViewsSettingsPagePaybackServicesMoreInfoLabelText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPagePlayerIdDescriptionLabel {
            get {
                return ResourceManager.GetString("ViewsSettingsPagePlayerIdDescriptionLabel", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageRevokeMarketingPermissionPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsSettingsPageRevokeMarketingPermissionPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageRevokeMarketingPermissionPromptAnswerRevoke {
            get {
                return ResourceManager.GetString("ViewsSettingsPageRevokeMarketingPermissionPromptAnswerRevoke", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageRevokeMarketingPermissionPromptMessage {
            get {
                return ResourceManager.GetString("ViewsSettingsPageRevokeMarketingPermissionPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageRevokeMarketingPermissionPromptTitle {
            get {
                return ResourceManager.GetString("ViewsSettingsPageRevokeMarketingPermissionPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageSystemSettingsInfo1 {
            get {
                return ResourceManager.GetString("ViewsSettingsPageSystemSettingsInfo1", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageSystemSettingsInfo2 {
            get {
                return ResourceManager.GetString("ViewsSettingsPageSystemSettingsInfo2", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageTitle {
            get {
                return ResourceManager.GetString("ViewsSettingsPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageToastLoyaltyEnabledText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageToastLoyaltyEnabledText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageToastNotificationsDisabledText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageToastNotificationsDisabledText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageToastNotificationsEnabledText {
            get {
                return ResourceManager.GetString("ViewsSettingsPageToastNotificationsEnabledText", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageToolbarItemNext {
            get {
                return ResourceManager.GetString("ViewsSettingsPageToolbarItemNext", resourceCulture);
            }
        }
        
        public static string ViewsSettingsPageWarningCheckPermissions {
            get {
                return ResourceManager.GetString("ViewsSettingsPageWarningCheckPermissions", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageChooseShoppingListPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageChooseShoppingListPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageChooseShoppingListPromptTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageChooseShoppingListPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageCreateListPromptButtonCancel {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageCreateListPromptButtonCancel", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageCreateListPromptButtonOk {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageCreateListPromptButtonOk", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageCreateListPromptMessage {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageCreateListPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageCreateListPromptPlaceholder {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageCreateListPromptPlaceholder", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageCreateListPromptTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageCreateListPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageNameAlreadyInUseAlertMessage {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageNameAlreadyInUseAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageNameAlreadyInUseAlertTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageNameAlreadyInUseAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageNoShoppingListAlertMessage {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageNoShoppingListAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageNoShoppingListAlertTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageNoShoppingListAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListOverviewPageToastProductAddedToListText {
            get {
                return ResourceManager.GetString("ViewsShoppingListOverviewPageToastProductAddedToListText", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageBarcodeCameraPermissionPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageBarcodeCameraPermissionPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageBarcodeCameraPermissionPromptAnswerSettings {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageBarcodeCameraPermissionPromptAnswerSettings", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageBarcodeCameraPermissionPromptMessage {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageBarcodeCameraPermissionPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageBarcodeCameraPermissionPromptTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageBarcodeCameraPermissionPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageChooseOptionPromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageChooseOptionPromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageChooseOptionPromptDelete {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageChooseOptionPromptDelete", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageChooseOptionPromptTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageChooseOptionPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageChooseOptionPromptUpdate {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageChooseOptionPromptUpdate", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageDeleteListPromptAnswerNo {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageDeleteListPromptAnswerNo", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageDeleteListPromptAnswerYes {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageDeleteListPromptAnswerYes", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageDeleteListPromptMessage {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageDeleteListPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageDeleteListPromptTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageDeleteListPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageNameAlreadyInUseAlertMessage {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageNameAlreadyInUseAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageNameAlreadyInUseAlertTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageNameAlreadyInUseAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageToastProductRemovedFromListText {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageToastProductRemovedFromListText", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageUpdateListPromptButtonCancel {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageUpdateListPromptButtonCancel", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageUpdateListPromptButtonOk {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageUpdateListPromptButtonOk", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageUpdateListPromptMessage {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageUpdateListPromptMessage", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListPageUpdateListPromptTitle {
            get {
                return ResourceManager.GetString("ViewsShoppingListPageUpdateListPromptTitle", resourceCulture);
            }
        }
        
        public static string ViewsShoppingListViewDoneItemsHeaderLabelText {
            get {
                return ResourceManager.GetString("ViewsShoppingListViewDoneItemsHeaderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageCallStorePromptAnswerCall {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageCallStorePromptAnswerCall", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageCallStorePromptAnswerCancel {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageCallStorePromptAnswerCancel", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageCallStorePromptAnswerCopy {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageCallStorePromptAnswerCopy", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageChangeStoreButtonText {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageChangeStoreButtonText", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageClosedLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageClosedLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageFridayLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageFridayLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageGasPricesHeaderLabelText {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageGasPricesHeaderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageMondayLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageMondayLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageOfflineAlertMessage {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageOfflineAlertMessage", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageOfflineAlertTitle {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageOfflineAlertTitle", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageOpeningHoursHeaderLabelText {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageOpeningHoursHeaderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageSaturdayLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageSaturdayLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageServicesHeaderLabelText {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageServicesHeaderLabelText", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageSundayLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageSundayLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageThursdayLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageThursdayLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageToastCopiedPhoneToClipboardText {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageToastCopiedPhoneToClipboardText", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageTuesdayLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageTuesdayLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsStoreDetailPageWednesdayLabelTest {
            get {
                return ResourceManager.GetString("ViewsStoreDetailPageWednesdayLabelTest", resourceCulture);
            }
        }
        
        public static string ViewsWebViewPageTitleImprint {
            get {
                return ResourceManager.GetString("ViewsWebViewPageTitleImprint", resourceCulture);
            }
        }
        
        public static string ViewsWebViewPageTitleLayalty {
            get {
                return ResourceManager.GetString("ViewsWebViewPageTitleLayalty", resourceCulture);
            }
        }
        
        public static string ViewsWebViewPageTitleMarketingConsent {
            get {
                return ResourceManager.GetString("ViewsWebViewPageTitleMarketingConsent", resourceCulture);
            }
        }
        
        public static string ViewsWebViewPageTitlePAYBACKServices {
            get {
                return ResourceManager.GetString("ViewsWebViewPageTitlePAYBACKServices", resourceCulture);
            }
        }
        
        public static string ViewsWebViewPageTitlePrivacy {
            get {
                return ResourceManager.GetString("ViewsWebViewPageTitlePrivacy", resourceCulture);
            }
        }
        
        public static string ViewsWebViewPageTitleTerms {
            get {
                return ResourceManager.GetString("ViewsWebViewPageTitleTerms", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyHeaderViewOfflineNoticeLabelText {
            get {
                return ResourceManager.GetString("ViewsWeeklyHeaderViewOfflineNoticeLabelText", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersOverviewPageTitle {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersOverviewPageTitle", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageActionSheetCategoryCancel {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageActionSheetCategoryCancel", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageActionSheetCategoryTitle {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageActionSheetCategoryTitle", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageCategoryFilterLabelDefaultText {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageCategoryFilterLabelDefaultText", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageCategoryText {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageCategoryText", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageDeeplinkStoreChangeAnswerNo {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageDeeplinkStoreChangeAnswerNo", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageDeeplinkStoreChangeAnswerYes {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageDeeplinkStoreChangeAnswerYes", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageDeeplinkStoreChangeTitle {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageDeeplinkStoreChangeTitle", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageDefaultCategoryTitle {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageDefaultCategoryTitle", resourceCulture);
            }
        }
        
        public static string ViewsWeeklyOffersPageTitle {
            get {
                return ResourceManager.GetString("ViewsWeeklyOffersPageTitle", resourceCulture);
            }
        }
    }
}
