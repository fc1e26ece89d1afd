using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.Helper
{
    /// <summary>
    /// Builds the MSI property string from the user's choices.
    /// </summary>
    public class SetupParamsHelper : ISetupParamsHelper
    {
        public string GetSetupArgs(UserInput userInput)
        {
            var args = $"INSTALLDIR={Quote(userInput.InstallDirectory)}"
                       + $" HOTFOLDER={Flag(userInput.HotFolderIsSelected)}"
                       + $" IMAGES2PDF={Flag(userInput.Images2PdfIsSelected)}"
                       + $" DESKTOPSHORTCUT={Flag(userInput.DesktopShortcutIsSelected)}"
                       + $" STARTMENU={Flag(!userInput.DisableStartMenu)}"
                       + $" CONTEXTMENU={Flag(!userInput.DisableContextMenu)}"
                       + $" LANGUAGE={Quote(userInput.LanguageIso2LetterCode)}";

            // Without a service user the service keeps the system account.
            if (!string.IsNullOrWhiteSpace(userInput.ServiceUsername))
                args += $" SERVICEUSERNAME={Quote(userInput.ServiceUsername)} SERVICEPASSWORD={Quote(userInput.ServicePassword)}";

            return args;
        }

        private static string Flag(bool value) => value ? "1" : "0";

        // MSI writes a quote inside a quoted value as two quotes.
        private static string Quote(string value) => "\"" + value.Replace("\"", "\"\"") + "\"";
    }
}
