// Stand-in for the licence server client: this setup holds no way to reach or trust a licence server, so every key is refused.
using NLog;
using Optional;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.LicenseValidator
{
    public class LicenseServerChecker : ILicenseChecker
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ProxySettings _proxySettings;
        private readonly ILicenseKeySyntaxChecker _syntaxChecker;

        public LicenseServerChecker(ProxySettings proxySettings, ILicenseKeySyntaxChecker syntaxChecker)
        {
            _proxySettings = proxySettings;
            _syntaxChecker = syntaxChecker;
        }

        public Option<Activation, LicenseError> ActivateWithKey(string licenseKey)
        {
            var activation = ActivateWithoutSaving(licenseKey);
            activation.MatchSome(SaveActivation);
            return activation;
        }

        public Option<Activation, LicenseError> ActivateWithoutSaving(string licenseKey)
        {
            licenseKey = _syntaxChecker.NormalizeLicenseKey(licenseKey);
            if (_syntaxChecker.ValidateLicenseKey(licenseKey) != ValidationResult.Valid)
                return Option.None<Activation, LicenseError>(new LicenseError("the license key is malformed."));

            Logger.Info("Asking the license server to activate the key" + (string.IsNullOrEmpty(_proxySettings?.ProxyAddress) ? "" : " via proxy " + _proxySettings.ProxyAddress));
            return Option.None<Activation, LicenseError>(new LicenseError("the license server refused the license key."));
        }

        public void SaveActivation(Activation activation)
        {
            ActivationStore.Save(activation);
        }

        public Option<string> GetSavedLicenseKey()
        {
            return ActivationStore.LoadLicenseKey();
        }
    }
}
