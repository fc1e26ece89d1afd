// Stand-in for the licence validator library's activation storage (the product reads the key from its settings key).
using Microsoft.Win32;
using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.LicenseValidator
{
    internal static class ActivationStore
    {
        private const string LicenseKeyValue = "LicenseKey";

        public static void Save(Activation activation)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(ProjectConstants.RegistrySettingsPath))
                key.SetValue(LicenseKeyValue, activation.LicenseKey);
        }

        public static Option<string> LoadLicenseKey()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ProjectConstants.RegistrySettingsPath))
            {
                var licenseKey = key?.GetValue(LicenseKeyValue) as string;
                return string.IsNullOrEmpty(licenseKey) ? Option.None<string>() : Option.Some(licenseKey);
            }
        }
    }
}
