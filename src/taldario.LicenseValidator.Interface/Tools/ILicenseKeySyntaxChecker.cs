/*
 * Declares normalizing a licence key and checking its form.
 */
namespace taldario.LicenseValidator.Interface.Tools
{
    public interface ILicenseKeySyntaxChecker
    {
        string NormalizeLicenseKey(string key);
        ValidationResult ValidateLicenseKey(string key);
    }
}
