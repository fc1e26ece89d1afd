/*
 * Parses the setup runner's version string into a Version and formats it in three shortened
 * styles.
 */
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    public class PDFCreatorVersionHelper : IPDFCreatorVersionHelper
    {
        private readonly ISetupRunner _setupRunner;

        public PDFCreatorVersionHelper(ISetupRunner setupRunner)
        {
            _setupRunner = setupRunner;
        }

        public Version GetApplicationVersion()
        {
            // The string is parsed anew on each call, and a string that is not a valid version
            // makes the Version constructor throw.
            return new Version(_setupRunner.VersionString);
        }

        public string FormatWithTwoDigits()
        {
            var version = GetApplicationVersion();
            return $"{version.Major}.{version.Minor}";
        }

        public string FormatWithThreeDigits()
        {
            var version = GetApplicationVersion();
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        public string FormatWithBuildNumber()
        {
            var version = GetApplicationVersion();
            // The result is prefixed with "v". For a two-part string such as "5.1", Build and
            // Revision are -1, giving "v5.1.-1.-1".
            return $"v{version.Major}.{version.Minor}.{version.Build}.{version.Revision}";
        }
    }
}
