/*
 * Runs the whole setup. It starts logging, the install-check data and the setup runner, then
 * builds the user input from defaults, the command line and restrictions. After checking the
 * launch conditions, it runs either the main window or the unattended installer. Log copying and
 * the install check happen afterwards whatever the outcome, and the resulting ExitReason is
 * returned.
 */
using System.Collections.Generic;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupWorkflow
    {
        private readonly IEnumerable<ILaunchCondition> _launchConditions;
        private readonly IUserInputHelper _userInputHelper;
        private readonly IInstallCheckRunner _installCheckRunner;
        private readonly ICommandLineHelper _commandLineHelper;
        private readonly IMainWindowLauncher _mainWindowLauncher;
        private readonly IVerySilentInstaller _verySilentInstaller;
        private readonly ILoggingHelper _loggingHelper;
        private readonly ISetupRunner _setupRunner;

        public SetupWorkflow(IEnumerable<ILaunchCondition> launchConditions, ISetupRunner setupRunner,
            IUserInputHelper userInputHelper,
            IInstallCheckRunner installCheckRunner, ICommandLineHelper commandLineHelper,
            IMainWindowLauncher mainWindowLauncher, IVerySilentInstaller verySilentInstaller,
            ILoggingHelper loggingHelper)
        {
            _launchConditions = launchConditions;
            _setupRunner = setupRunner;
            _userInputHelper = userInputHelper;
            _installCheckRunner = installCheckRunner;
            _commandLineHelper = commandLineHelper;
            _mainWindowLauncher = mainWindowLauncher;
            _verySilentInstaller = verySilentInstaller;
            _loggingHelper = loggingHelper;
        }

        public ExitReason Run(string[] commandLineArgs)
        {
            _loggingHelper.InitLogging();
            // This starts early so the reported duration covers the whole session.
            _installCheckRunner.InitializeInstallCheckData();
            _setupRunner.InitSetup();

            var userInput = _userInputHelper.GenerateDefaultUserInput();
            _commandLineHelper.Evaluate(userInput, commandLineArgs);
            // Restrictions are applied after the command line, so they have the last word over
            // values passed in.
            _userInputHelper.ApplyRestrictions(userInput);

            // Both Silent and VerySilent count as non-interactive and go to the unattended
            // installer.
            var isInteractive = userInput.SetupMode == SetupMode.Interactive;
            var result = CheckLaunchConditions(isInteractive);
            if (result.IsSuccess())
            {
                // The unattended install is awaited synchronously, which blocks this thread until
                // it finishes.
                result = isInteractive ?
                    _mainWindowLauncher.LaunchMainWindow(userInput) :
                    _verySilentInstaller.Run(userInput).GetAwaiter().GetResult();
            }

            // This point is reached even when a launch condition failed, so logs and the install
            // check also cover aborted runs.
            var logFile = _setupRunner.LogFile;
            _loggingHelper.CopyLogFilesToFolder(userInput, result, logFile);
            _installCheckRunner.Run(userInput);

            return result;
        }

        private ExitReason CheckLaunchConditions(bool isInteractive)
        {
            // Conditions are checked in enumeration order, and the first failure is returned
            // without checking the rest; with no conditions, the result is Success.
            foreach (var condition in _launchConditions)
            {
                var exitReason = condition.CheckCondition(isInteractive);
                if (!exitReason.IsSuccess())
                    return exitReason;
            }

            return ExitReason.Success;
        }
    }
}
