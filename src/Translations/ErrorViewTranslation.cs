/*
 * Texts for the page shown when the setup fails, plus the label for opening the setup log.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class ErrorViewTranslation : ITranslatable
    {
        public string FailedToUninstallCurrentVersion { get; private set; } = "The installed version of PDFCreator could not be uninstalled.";
        public string ErrorDuringSetup { get; private set; } = "An error occurred during the setup (error code {0}).";
        public string ErrorHeader { get; private set; } = "The setup failed";
        public string ShowSetupLog { get; private set; } = "Show the setup log";

        /// <summary>
        /// Puts the MSI exit code into {0}. For example, 1603 gives "An error occurred during the
        /// setup (error code 1603)."
        /// </summary>
        public string FormatErrorDuringSetup(int msiExitCode) => string.Format(ErrorDuringSetup, msiExitCode);
    }
}
