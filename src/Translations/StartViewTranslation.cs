/*
 * Texts for the first wizard page, extending the shared activation texts. They cover licence key
 * entry and checking, the language, the install or update button, and the PDF Architect offer.
 * They also cover the advanced settings: the folder, the desktop shortcut, HotFolder, Images2PDF
 * and the proxy.
 */
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class StartViewTranslation : ActivationTranslation
    {
        public string PleaseEnterLicenseKey { get; private set; } = "Please enter your license key.";
        /// <summary>
        /// No Format helper exists for this {0} placeholder, so callers fill it with string.Format
        /// themselves. For example, "French" gives "The setup is not available in French."
        /// </summary>
        public string LanguageNotInSetup { get; private set; } = "The setup is not available in {0}.";
        public string Update { get; private set; } = "Update";
        public string Install { get; private set; } = "Install";
        public string SelectSetupInstallDirectory { get; private set; } = "Select the installation folder";
        public string InstallPdfCreatorInfo { get; private set; } = "You chose not to install PDFCreator. Do you want to continue?";
        public string LicenseActivationFailed { get; private set; } = "The license could not be activated. Please check your license key.";
        /// <summary>
        /// This property and InvalidLicenseKeySyntax repeat OfflineActivationTranslation's texts as
        /// separate properties, so a wording change must be made in both classes.
        /// </summary>
        public string RetrySavingActivation { get; private set; } = "The activation could not be saved. Please try again.";
        public string NoAccessToPath { get; private set; } = "You have no write access to the installation folder. Please choose another one.";
        public string InvalidLicenseKeySyntax { get; private set; } = "The license key has an invalid format.";
        public string CheckingLicenseKey { get; private set; } = "Checking the license key...";
        public string License { get; private set; } = "License";
        public string Language { get; private set; } = "Language";
        public string LicenseKey { get; private set; } = "License key";
        public string OfflineActivation { get; private set; } = "Activate offline";
        public string InstallPdfArchitect { get; private set; } = "Install PDF Architect";
        public string AdvancedSettings { get; private set; } = "Advanced settings";
        public string InstallDirectory { get; private set; } = "Installation folder";
        public string InstallPdfCreator { get; private set; } = "Install PDFCreator";
        public string DesktopShortcut { get; private set; } = "Create a desktop shortcut";
        public string HotFolder { get; private set; } = "Install HotFolder";
        public string Images2Pdf { get; private set; } = "Install Images2PDF";
        /// <summary>
        /// Only the label text; it shares its name with the ProxySettings class, not its data.
        /// </summary>
        public string ProxySettings { get; private set; } = "Proxy settings";
    }
}
