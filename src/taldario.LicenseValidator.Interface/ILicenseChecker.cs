/*
 * Declares licence activation, whose activation calls return either an Activation or a
 * LicenseError, and whose saved key may be absent.
 */
using Optional;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator.Interface
{
    public interface ILicenseChecker
    {
        Option<Activation, LicenseError> ActivateWithKey(string licenseKey);
        Option<Activation, LicenseError> ActivateWithoutSaving(string licenseKey);
        void SaveActivation(Activation activation);
        Option<string> GetSavedLicenseKey();
    }
}
