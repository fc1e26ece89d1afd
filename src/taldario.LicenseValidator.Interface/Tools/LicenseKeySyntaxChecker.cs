using System.Text.RegularExpressions;

namespace taldario.LicenseValidator.Interface.Tools
{
    /// <summary>
    /// A well-formed key is six groups of five letters or digits joined by dashes.
    /// </summary>
    public class LicenseKeySyntaxChecker : ILicenseKeySyntaxChecker
    {
        private static readonly Regex KeyPattern = new Regex(@"^[A-Z0-9]{5}(-[A-Z0-9]{5}){5}\z");

        public string NormalizeLicenseKey(string key)
        {
            return Regex.Replace(key ?? "", @"\s", "").ToUpperInvariant();
        }

        public ValidationResult ValidateLicenseKey(string key)
        {
            return KeyPattern.IsMatch(key ?? "") ? ValidationResult.Valid : ValidationResult.InvalidSyntax;
        }
    }
}
