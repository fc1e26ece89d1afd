/*
 * Declares offline activation: build a string from a key, then validate the server's answer into
 * an Activation or LicenseError.
 */
using Optional;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator.Interface
{
    public interface IOfflineActivator
    {
        string BuildOfflineActivationString(string licenseKey);
        Option<Activation, LicenseError> ValidateOfflineActivationString(string serverAnswer);
        void SaveActivation(Activation activation);
    }
}
