/*
 * Produces the user input the wizard starts from and trims selections to what the edition and the
 * machine allow. GenerateDefaultUserInput takes the install path from the default path provider,
 * the language from the current UI culture and the optional components from the edition's offers.
 * ApplyRestrictions only clears flags, whatever set them, so it can run after command-line or user
 * changes without turning anything back on.
 */
using System.Globalization;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class UserInputHelper : IUserInputHelper
    {
        private readonly IDefaultInstallPathProvider _defaultInstallPathProvider;
        private readonly IEditionProperties _editionProperties;
        private readonly IPdfArchitectTool _pdfArchitectTool;

        public UserInputHelper(IDefaultInstallPathProvider defaultInstallPathProvider, IEditionProperties editionProperties,
            IPdfArchitectTool pdfArchitectTool)
        {
            _defaultInstallPathProvider = defaultInstallPathProvider;
            _editionProperties = editionProperties;
            _pdfArchitectTool = pdfArchitectTool;
        }

        /// <summary>
        /// Every component the edition offers starts selected.
        /// </summary>
        public UserInput GenerateDefaultUserInput()
        {
            return new UserInput
            {
                InstallDirectory = _defaultInstallPathProvider.GetPath(),
                LanguageIso2LetterCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
                DesktopShortcutIsSelected = true,
                PdfArchitectIsSelected = _editionProperties.OfferPdfArchitect,
                HotFolderIsSelected = _editionProperties.OfferHotFolder,
                Images2PdfIsSelected = _editionProperties.OfferImages2Pdf
            };
        }

        /// <summary>
        /// Only deselects: components the edition does not offer, and the editor when it is
        /// installed already.
        /// </summary>
        public void ApplyRestrictions(UserInput userInput)
        {
            // An editor that is already installed is deselected even when the edition offers it.
            // Because of short-circuit evaluation, IsInstalled is queried only when the offer is
            // on.
            if (!_editionProperties.OfferPdfArchitect || _pdfArchitectTool.IsInstalled())
                userInput.PdfArchitectIsSelected = false;

            if (!_editionProperties.OfferHotFolder)
                userInput.HotFolderIsSelected = false;

            if (!_editionProperties.OfferImages2Pdf)
                userInput.Images2PdfIsSelected = false;
        }
    }
}
