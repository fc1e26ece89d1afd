/*
 * Pairs whether a licence is valid with the translated text describing its status.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class LicenseStatus
    {
        public LicenseStatus(bool licenseIsValid, string statusString)
        {
            LicenseIsValid = licenseIsValid;
            StatusString = statusString;
        }

        public bool LicenseIsValid { get; }
        public string StatusString { get; }
    }
}
