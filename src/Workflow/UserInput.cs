/*
 * Collects every choice of one setup run in settable properties. Strings start empty rather than
 * null, flags start false, and the enums start at their first member.
 */
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    /// <summary>
    /// Everything the user chose, shared by reference between the steps and the installer.
    /// </summary>
    public class UserInput
    {
        public string LicenseKey { get; set; } = "";
        /// <summary>
        /// Get-only, so the proxy object itself is never replaced. Steps change its fields, and
        /// every holder of this UserInput sees the change.
        /// </summary>
        public ProxySettings ProxySettings { get; } = new ProxySettings();
        public string LanguageIso2LetterCode { get; set; } = "";
        public string InstallDirectory { get; set; } = "";
        public bool DesktopShortcutIsSelected { get; set; }
        public string ServiceUsername { get; set; } = "";
        public string ServicePassword { get; set; } = "";
        public bool DisableContextMenu { get; set; }
        public bool DisableStartMenu { get; set; }
        /// <summary>
        /// Starts as Interactive, the first member of SetupMode.
        /// </summary>
        public SetupMode SetupMode { get; set; }
        public bool PdfArchitectIsSelected { get; set; }
        public bool HotFolderIsSelected { get; set; }
        public bool Images2PdfIsSelected { get; set; }
        /// <summary>
        /// Starts as NoArchitectSelectionMade until a choice is recorded.
        /// </summary>
        public PdfArchitectSecondChance PdfArchitectSecondChanceSelection { get; set; }
        public bool UserOpenedAdvancedSettings { get; set; }
        public bool OfflineActivationIsEnabled { get; set; }
        public bool UsesOfflineActivation { get; set; }
    }
}
