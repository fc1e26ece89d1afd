/*
 * Performs the unattended install. It checks the license, then write access to the install folder,
 * then the service logon, and at the first failure returns the matching ExitReason without
 * installing. Only when all three pass does it run the setup runner's install and return that
 * result's exit reason.
 */
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;

using NLog;

namespace taldario.PDFCreator.Setup.GUI
{
    public class VerySilentInstaller : IVerySilentInstaller
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private readonly ISetupRunner _setupRunner;
        private readonly IInstallDirectoryHelper _installDirectoryHelper;
        private readonly IServiceLogonCheckHelper _serviceLogonCheckHelper;

        public VerySilentInstaller(ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper,
            ISetupRunner setupRunner, IInstallDirectoryHelper installDirectoryHelper, IServiceLogonCheckHelper serviceLogonCheckHelper)
        {
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _setupRunner = setupRunner;
            _installDirectoryHelper = installDirectoryHelper;
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
        }

        public async Task<ExitReason> Run(UserInput userInput)
        {
            if (!DoLicenseCheck(userInput))
                return ExitReason.LicenseCheckFailed;

            if (!_installDirectoryHelper.CheckAccess(userInput.InstallDirectory))
                return ExitReason.NoAccessToInstallPath;

            if (!CheckServiceLogon(userInput))
                return ExitReason.InvalidServiceLogon;

            // Only the ExitReason of the install result is passed back to the workflow.
            return (await _setupRunner.RunInstall(userInput)).ExitReason;
        }

        private bool DoLicenseCheck(UserInput userInput)
        {
            // With the empty builder no license is required, so the check passes at once.
            if (_licenseCheckerBuilder is EmptyLicenseCheckerBuilder)
                return true;

            var licenseChecker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings);
            // Activation is tried without saving, so nothing is stored unless the status below is
            // valid.
            var activation = licenseChecker.ActivateWithoutSaving(userInput.LicenseKey);
            var result = _licenseStatusHelper.DetermineLicenseStatus(activation, new ActivationTranslation());

            if (!result.LicenseIsValid)
            {
                // The status text is logged; the caller only sees LicenseCheckFailed.
                Logger.Error("License check failed: " + result.StatusString);
                return false;
            }

            // The activation is saved only when it holds a value.
            activation.MatchSome(a => licenseChecker.SaveActivation(a));

            return true;
        }

        private bool CheckServiceLogon(UserInput userInput)
        {
            // Without a service user name there is nothing to verify, so the check passes.
            if (string.IsNullOrWhiteSpace(userInput.ServiceUsername))
                return true;

            return _serviceLogonCheckHelper.CanLogon(userInput.ServiceUsername, userInput.ServicePassword);
        }
    }
}
