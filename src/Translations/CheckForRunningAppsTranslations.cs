/*
 * Texts shown while another installation or a running program holds up the setup.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class CheckForRunningAppsTranslations : ITranslatable
    {
        public string MsiIsRunning { get; private set; } = "Another installation is running. The setup continues when it has finished.";
        public string AppIsRunning { get; private set; } = "{0} is running. Please close it to continue the setup.";

        /// <summary>
        /// Puts the program name into {0}. For example, "PDFCreator" gives "PDFCreator is running.
        /// Please close it to continue the setup."
        /// </summary>
        public string FormatAppIsRunning(string appName) => string.Format(AppIsRunning, appName);
    }
}
