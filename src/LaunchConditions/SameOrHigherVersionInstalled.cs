/*
 * A launch condition that compares the version installed under the product's upgrade code with
 * this setup's own version. If no version is found, this is a fresh install and the check passes.
 * A newer installed version is logged, written to the shared status and returned as failure. An
 * older one passes and marks the shared status as an update, and an equal one passes with no flag.
 */
using NLog;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    /// <summary>
    /// Fails when a newer version of the product is installed. An older one makes this run an
    /// update; the same version goes on, because SetupRunner reinstalls it.
    /// </summary>
    public class SameOrHigherVersionInstalled : ILaunchCondition
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IAppSearchWrapper _appSearchWrapper;
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;

        public SameOrHigherVersionInstalled(IAppSearchWrapper appSearchWrapper, IPDFCreatorVersionHelper versionHelper,
            ISetupStatusProvider setupStatusProvider)
        {
            _appSearchWrapper = appSearchWrapper;
            _versionHelper = versionHelper;
            _setupStatusProvider = setupStatusProvider;
        }

        public ExitReason CheckCondition(bool isInteractive)
        {
            var installedVersion = _appSearchWrapper.GetProductVersionFromUpgradeCode();
            if (installedVersion == null)
                return ExitReason.Success;

            var setupVersion = _versionHelper.GetApplicationVersion();
            // For example, 5.2.0 installed against a 5.1.0 setup fails here, while 5.0.0 falls
            // through and sets IsUpdate. Version compares component by component, and an unset
            // build or revision counts as lower, so 5.1 is less than 5.1.0.
            if (installedVersion > setupVersion)
            {
                Logger.Error($"Version {installedVersion} is installed, which is newer than {setupVersion}");
                _setupStatusProvider.Status.ExitReason = ExitReason.SameOrHigherVersionInstalled;
                return ExitReason.SameOrHigherVersionInstalled;
            }

            // Only reached when the installed version is not newer, so an equal version leaves
            // IsUpdate unchanged.
            if (installedVersion < setupVersion)
                _setupStatusProvider.Status.IsUpdate = true;

            return ExitReason.Success;
        }
    }
}
