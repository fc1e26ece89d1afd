/*
 * Holds the English default texts for each stage the setup reports: updating or installing,
 * backing up settings and printers, uninstalling the old version and installing printers. The
 * setters are private, so outside code cannot assign them directly.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class SetupRunnerTranslation : ITranslatable
    {
        public string UpdatingPDFCreator { get; private set; } = "Updating PDFCreator...";
        public string InstallingPDFCreator { get; private set; } = "Installing PDFCreator...";
        public string BackupSettingsAndPrinters { get; private set; } = "Backing up settings and printers...";
        public string UninstallingPDFCreator { get; private set; } = "Uninstalling the installed version...";
        public string InstallingPrinter { get; private set; } = "Installing printers...";
    }
}
