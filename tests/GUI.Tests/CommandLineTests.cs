/*
 * Tests how the setup GUI reads its command line, builds the installer argument string, and sets
 * edition defaults and restrictions. The parsing tests accept "-" or "/" in any case and split
 * only at the first equals sign. They treat unprefixed words and empty values as giving no value.
 * The theory runs with PDF Architect both absent and installed.
 */
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace GUI.Tests
{
    public class CommandLineTests
    {
        [Fact]
        public void Evaluate_ReadsOptionsInAnyCaseWithEitherPrefix()
        {
            var userInput = new UserInput { LanguageIso2LetterCode = "en" };

            // /noicons is expected to clear the desktop shortcut, and /Components=images2pdf to
            // select Images2Pdf with the hot folder not selected.
            new CommandLineHelper().Evaluate(userInput, new[] { "-VERYSILENT", "/dir=C:\\a=b", "/Components=images2pdf", "/noicons", "/Lang=" });

            Assert.Equal(SetupMode.VerySilent, userInput.SetupMode);
            Assert.Equal("C:\\a=b", userInput.InstallDirectory);
            Assert.True(userInput.Images2PdfIsSelected);
            Assert.False(userInput.HotFolderIsSelected);
            Assert.False(userInput.DesktopShortcutIsSelected);
            // The empty /Lang= keeps the preset "en" rather than clearing it.
            Assert.Equal("en", userInput.LanguageIso2LetterCode);
        }

        [Fact]
        public void Parser_EmptyValueAndBareWordsAreNoValues()
        {
            var parser = new CommandLineParser(new[] { "/Lang=", "Dir=x", "/", "/Key=a=b" });

            // An option with an empty value still counts as present, and "lang" finds "/Lang="
            // regardless of case.
            Assert.True(parser.HasArgument("lang"));
            Assert.False(parser.HasArgumentWithValue("Lang"));
            Assert.False(parser.HasArgument("Dir"));
            // A missing argument reads as an empty string.
            Assert.Equal("", parser.GetArgument("Dir"));
            Assert.Equal("a=b", parser.GetArgument("KEY"));
        }

        [Fact]
        public void GetSetupArgs_HoldsEveryInstallValue()
        {
            var userInput = new UserInput
            {
                InstallDirectory = "C:\\P F", Images2PdfIsSelected = true, DesktopShortcutIsSelected = true,
                DisableContextMenu = true, LanguageIso2LetterCode = "de"
            };
            var helper = new SetupParamsHelper();

            // Each component flag is 1 or 0, and DisableContextMenu = true gives CONTEXTMENU=0.
            // STARTMENU=1 appears though the test sets no start menu value, and text values are
            // quoted.
            Assert.Equal("INSTALLDIR=\"C:\\P F\" HOTFOLDER=0 IMAGES2PDF=1 DESKTOPSHORTCUT=1 STARTMENU=1 CONTEXTMENU=0 LANGUAGE=\"de\"",
                helper.GetSetupArgs(userInput));

            userInput.ServiceUsername = "svc";
            userInput.ServicePassword = "p\"w";
            // Service credentials are absent while no service account is set and are appended at
            // the end once it is; a quote inside a value is doubled, so p"w becomes "p""w".
            Assert.EndsWith(" SERVICEUSERNAME=\"svc\" SERVICEPASSWORD=\"p\"\"w\"", helper.GetSetupArgs(userInput));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Defaults_AndRestrictions_FollowTheEdition(bool architectInstalled)
        {
            // One Fakes serves as the install path provider and a second as the PDF Architect
            // tool, whose Installed field the theory varies.
            var helper = new UserInputHelper(new Fakes(), new FreeEditionProperties(), new Fakes { Installed = architectInstalled });

            var userInput = helper.GenerateDefaultUserInput();
            Assert.Equal("/opt/pdf", userInput.InstallDirectory);
            Assert.Equal(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, userInput.LanguageIso2LetterCode);
            Assert.True(userInput.DesktopShortcutIsSelected && userInput.PdfArchitectIsSelected && userInput.Images2PdfIsSelected);
            Assert.False(userInput.HotFolderIsSelected);

            userInput.HotFolderIsSelected = true;
            helper.ApplyRestrictions(userInput);
            Assert.False(userInput.HotFolderIsSelected);
            Assert.True(userInput.Images2PdfIsSelected);
            // The restrictions clear the hot folder, keep Images2Pdf, and deselect PDF Architect
            // only when it is already installed.
            Assert.Equal(!architectInstalled, userInput.PdfArchitectIsSelected);
        }

        /// <summary>
        /// Test double: GetPath fixes the default directory to "/opt/pdf", IsInstalled returns the
        /// Installed field, and the install members do nothing.
        /// </summary>
        private class Fakes : IDefaultInstallPathProvider, IPdfArchitectTool
        {
            public bool Installed;
            public string GetPath() => "/opt/pdf";
            public bool IsInstalled() => Installed;
            public void CopyAndInstallInBackground(UserInput userInput) { }
            public string CopyInstallerToInstallDir(UserInput userInput) => "";
            public void SetCmpValues(PdfArchitectParameters parameters) { }
        }
    }
}
