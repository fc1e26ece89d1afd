/*
 * Outcome of a licence key syntax check: valid or malformed.
 */
namespace taldario.LicenseValidator.Interface.Tools
{
    public enum ValidationResult
    {
        Valid,
        InvalidSyntax
    }
}
