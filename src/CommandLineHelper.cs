/*
 * Copies setup options from command-line arguments onto an existing UserInput; a field keeps its
 * earlier value when its valued argument is absent. The flags NoIcons, DisableContextMenu and
 * DisableStartMenu are always written, so they override any defaults set before this call. The
 * setup mode and the component selection are then taken from the same parser.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI
{
    public class CommandLineHelper : ICommandLineHelper
    {
        public void Evaluate(UserInput userInput, string[] args)
        {
            var clp = new CommandLineParser(args);

            // When both license key arguments carry values, LicenseKey is read second and wins.
            if (clp.HasArgumentWithValue("PDFCreatorLicenseKey"))
                userInput.LicenseKey = clp.GetArgument("PDFCreatorLicenseKey");

            if (clp.HasArgumentWithValue("LicenseKey"))
                userInput.LicenseKey = clp.GetArgument("LicenseKey");

            if (clp.HasArgumentWithValue("ProxyName"))
                userInput.ProxySettings.ProxyAddress = clp.GetArgument("ProxyName");

            if (clp.HasArgumentWithValue("ProxyUsername"))
                userInput.ProxySettings.ProxyUsername = clp.GetArgument("ProxyUsername");

            if (clp.HasArgumentWithValue("ProxyPassword"))
                userInput.ProxySettings.ProxyPassword = clp.GetArgument("ProxyPassword");

            if (clp.HasArgumentWithValue("Lang"))
                userInput.LanguageIso2LetterCode = clp.GetArgument("Lang");

            if (clp.HasArgumentWithValue("Dir"))
                userInput.InstallDirectory = clp.GetArgument("Dir");

            // This is assigned every time, so without NoIcons the shortcut is selected even if a
            // default had cleared it.
            userInput.DesktopShortcutIsSelected = !clp.HasArgument("NoIcons");

            if (clp.HasArgumentWithValue("ServiceUsername"))
                userInput.ServiceUsername = clp.GetArgument("ServiceUsername");

            if (clp.HasArgumentWithValue("ServicePassword"))
                userInput.ServicePassword = clp.GetArgument("ServicePassword");

            userInput.DisableContextMenu = clp.HasArgument("DisableContextMenu");
            userInput.DisableStartMenu = clp.HasArgument("DisableStartMenu");

            userInput.SetupMode = DetermineSetupMode(clp);

            EvaluateComponents(clp, userInput);
        }

        private SetupMode DetermineSetupMode(CommandLineParser clp)
        {
            // Silent is checked first, so passing both Silent and VerySilent gives Silent, and
            // passing neither gives Interactive.
            if (clp.HasArgument("Silent"))
                return SetupMode.Silent;
            if (clp.HasArgument("VerySilent"))
                return SetupMode.VerySilent;
            return SetupMode.Interactive;
        }

        private void EvaluateComponents(CommandLineParser clp, UserInput userInput)
        {
            // Without a Components value, the three component selections keep their earlier state.
            if (!clp.HasArgumentWithValue("Components"))
                return;

            var components = clp.GetArgument("Components");
            // Each check is a case-insensitive substring search, so "pdfarchitect,images2pdf"
            // selects PDF Architect and Images2Pdf and clears HotFolder.
            userInput.PdfArchitectIsSelected = components.IndexOf("PDFARCHITECT", System.StringComparison.InvariantCultureIgnoreCase) >= 0;
            userInput.HotFolderIsSelected = components.IndexOf("HOTFOLDER", System.StringComparison.InvariantCultureIgnoreCase) >= 0;
            userInput.Images2PdfIsSelected = components.IndexOf("IMAGES2PDF", System.StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
