/*
 * Drives the install in order. It collects printers and backs up registry settings, then
 * uninstalls an installed product of the same version and runs the MSI through the WixSharp
 * wrapper. After that it installs printers, handles PDF Architect, restores settings and records
 * the setup language. Progress and step texts reach the UI through ProgressPercentageChanged and
 * CurrentActionChanged. The step texts come from a translation that is replaced when the language
 * changes. InitSetup must run before RunInstall, because version, log, exit code and StartInstall
 * all go through the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;
using Translatable;
using Microsoft.Win32;
using SystemInterface.Diagnostics;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class SetupRunner : ISetupRunner
    {
        private readonly ISetupParamsHelper _setupParamsHelper;
        private readonly IInnoSetupHelper _innoSetupHelper;
        private readonly IPrinterHelper _printerHelper;
        private readonly IPrinterInstaller _printerInstaller;
        private readonly ISettingsBackup _settingsBackup;
        private readonly IPdfArchitectTool _pdfArchitectTool;
        private readonly IEditionProperties _editionProperties;
        private readonly IUserInputHelper _userInputHelper;
        private readonly IAppSearchWrapper _appSearchWrapper;
        private readonly IWixSharpSetup _wixSharpSetup;
        private readonly IProcessStarter _processStarter;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private SetupRunnerTranslation _translation;
        /// <summary>
        /// Holds the printers found before the install, which GetMissingPrinters compares against
        /// afterwards. It is empty until RunPreInstallTasks runs.
        /// </summary>
        private List<string> _previouslyInstalledPrinters = new List<string>();

        public SetupRunner(ISetupParamsHelper setupParamsHelper, IInnoSetupHelper innoSetupHelper, IPrinterHelper printerHelper,
            IPrinterInstaller printerInstaller, ISettingsBackup settingsBackup, IPdfArchitectTool pdfArchitectTool,
            IEditionProperties editionProperties, IUserInputHelper userInputHelper, ITranslationFactory translationFactory, 
            IAppSearchWrapper appSearchWrapper, IWixSharpSetup wixSharpSetup, IProcessStarter processStarter)
        {
            _setupParamsHelper = setupParamsHelper;
            _innoSetupHelper = innoSetupHelper;
            _printerHelper = printerHelper;
            _printerInstaller = printerInstaller;
            _settingsBackup = settingsBackup;
            _pdfArchitectTool = pdfArchitectTool;
            _editionProperties = editionProperties;
            _userInputHelper = userInputHelper;
            _appSearchWrapper = appSearchWrapper;
            _wixSharpSetup = wixSharpSetup;
            _processStarter = processStarter;

            _translation = translationFactory.CreateTranslation<SetupRunnerTranslation>();
            // Swaps in an updated translation on each language change, so later step texts follow
            // the new language.
            translationFactory.TranslationChanged += (sender, args) =>
            {
                _translation = translationFactory.UpdateOrCreateTranslation(_translation);
            };
        }

        public void InitSetup()
        {
            _wixSharpSetup.InitSetup();
        }

        public event EventHandler<ProgressEventArgs>? ProgressPercentageChanged;

        public event EventHandler<string>? CurrentActionChanged;

        /// <summary>
        /// Comes from the wrapper. SameVersionInstalled parses it with new Version, which throws on
        /// null or a malformed string.
        /// </summary>
        public string VersionString => _wixSharpSetup.ProductVersion;

        /// <summary>
        ///     MSI log file
        /// </summary>
        public string LogFile => _wixSharpSetup.LogFile;

        /// <summary>
        /// After SetupComplete this holds the MSI result that RunInstall checks against the
        /// accepted codes.
        /// </summary>
        public int MsiErrorCode => _wixSharpSetup.MsiErrorCode;

        /// <summary>
        /// Only logs the MSI action name and does not change the UI's current action text.
        /// </summary>
        private void UpdateInstallAction(string? msiAction)
        {
            _logger.Info("MSI Action: " + msiAction);
        }

        private void UpdateCurrentAction(string action)
        {
            CurrentActionChanged?.Invoke(this, action);
        }


        /// <summary>
        /// Passes the MSI's position and total through unchanged.
        /// </summary>
        private void HandleMsiProgressChanged(IWixSharpSetup msiSetup)
        {
            ProgressPercentageChanged?.Invoke(this, new ProgressEventArgs(msiSetup.ProgressCurrentPosition, msiSetup.ProgressTotal));
        }
        
        private async Task<int> UninstallMsi()
        {
            _logger.Info("Starting Deinstallation");

            UpdateCurrentAction(_translation.UninstallingPDFCreator);

            // The product code is appended directly after /x with no space.
            var productId = _appSearchWrapper.GetProductCodeFromUpgradeCode();

            var processStartInfo = new ProcessStartInfo
            {
                FileName = "msiexec.exe",
                RedirectStandardInput = true,
                RedirectStandardOutput = false,
                Arguments = "/qn /x" + productId,
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            var process = _processStarter.StartWithSameElevation(processStartInfo);
            // ExitCode is read only after WaitForExit returns, when the process has ended.
            await Task.Run(() => process.WaitForExit()); // Don't block the GUI

            // Mark product as not installed since we just uninstalled it
            _wixSharpSetup.IsCurrentlyInstalled = false;

            _logger.Info("MSI completed uninstallation with exit code {0}", process.ExitCode);
            return process.ExitCode;
        }

        /// <summary>
        /// Order matters here. Restrictions change userInput before the MSI arguments are built
        /// from it. The printer list and settings backup must exist before the MSI runs, because
        /// post-install tasks compare and restore against them.
        /// </summary>
        public async Task<InstallResult> RunInstall(UserInput userInput)
        {
            _logger.Info("Starting installation");

            // Codes 1641 and 3010 mean a reboot was started or is needed. Both count as success
            // and continue to post-install tasks.
            var acceptedResultCodes = new[] {
                0,      // Success
                1641,   // reboot initiated
                3010 // reboot required
            };

            _userInputHelper.ApplyRestrictions(userInput);

            var args = _setupParamsHelper.GetSetupArgs(userInput);

            if (_innoSetupHelper.IsPdfcreatorInnoSetupInstalled())
            {
                _logger.Info("Found an Inno Setup installation");
                UpdateCurrentAction(_translation.UpdatingPDFCreator);
                // When an Inno Setup install is found, UPDATEPRINTER=TRUE is appended to the MSI
                // arguments. Its leading space separates it from the earlier arguments.
                args += " UPDATEPRINTER=TRUE";
            }

            _logger.Info("MSI arguments: " + args);

            // A failed pre-install result is returned as is, and the MSI never starts.
            var preInstallError = await RunPreInstallTasks(userInput);
            if (preInstallError.SetupResult != SetupResult.Success)
                return preInstallError;

            UpdateCurrentAction(_translation.InstallingPDFCreator);
            _logger.Info("Execute MSI");
            // Turns the SetupComplete event into an awaitable task, so RunInstall resumes only
            // after the MSI finishes.
            var tcs = new TaskCompletionSource<bool>();
            // Handlers are attached on each call and never detached, so RunInstall is for one run
            // per instance.
            _wixSharpSetup.ActionStarted += (sender, a) => UpdateInstallAction(_wixSharpSetup.CurrentActionName);
            _wixSharpSetup.ProgressChanged += (sender, a) => HandleMsiProgressChanged(_wixSharpSetup);
            _wixSharpSetup.SetupComplete += (sender, a) => tcs.SetResult(true);

            _wixSharpSetup.StartInstall(args);
            await tcs.Task;

            // Any code other than 0, 1641 or 3010 returns GenericMsiError with that code.
            // Post-install tasks are skipped, so settings are not restored.
            if (!acceptedResultCodes.Contains(MsiErrorCode))
            {
                _logger.Error("MSI failed with exit code {0}", MsiErrorCode);
                return new InstallResult(MsiErrorCode, ExitReason.GenericMsiError, SetupResult.Failed);
            }

            _logger.Info("MSI completed successfully with exit code {0}", MsiErrorCode);

            return await RunPostInstallTasks(userInput);
        }

        /// <summary>
        /// Returns true only when the installed product reports exactly this package's version. For
        /// example, 4.2.0 against 4.2.0 is true, and 4.2.0 against 4.2.1 is false. Version equality
        /// compares every component, so 4.2 and 4.2.0 differ.
        /// </summary>
        private bool SameVersionInstalled()
        {
            var productVersion = new Version(VersionString);

            var existingVersion = _appSearchWrapper.GetProductVersionFromUpgradeCode();

            if (existingVersion == null)
                return false;

            return productVersion == existingVersion;
        }

        private async Task<InstallResult> RunPreInstallTasks(UserInput userInput)
        {
            _logger.Info("Run RunPreInstallTasks");
            UpdateCurrentAction(_translation.BackupSettingsAndPrinters);

            // Printers are recorded before anything changes, so printers lost during the install
            // can be found later.
            CollectCurrentPrinters();

            _settingsBackup.StoreSettings();

            // An installed product with the same version is uninstalled first
            if (SameVersionInstalled())
            {
                var msiExitCode = await UninstallMsi();
                // The check repeats after uninstalling. If the same version is still reported, the
                // msiexec exit code is returned with MsiUninstallFailed. Otherwise that exit code
                // is ignored.
                if (SameVersionInstalled())
                {
                    _logger.Error("Failed to uninstall the current PDFCreator.");

                    return new InstallResult(msiExitCode, ExitReason.MsiUninstallFailed, SetupResult.Failed);
                }
            }

            // Success here carries code 0 and only lets RunInstall continue; it is never
            // RunInstall's own result.
            return new InstallResult(0, ExitReason.Success, SetupResult.Success);
        }

        private async Task<InstallResult> RunPostInstallTasks(UserInput userInput)
        {
            _logger.Info("Run RunPostInstallTasks");
            InstallResult? result = null;

            // A printer failure only lowers the outcome to SuccessWithProblems with code -1, and
            // the remaining steps still run.
            if (!await InstallPrinter(userInput))
                result = new InstallResult(-1, ExitReason.PrinterError, SetupResult.SuccessWithProblems);

            CopyOrInstallArchitect(userInput);

            _settingsBackup.RestoreSettings();

            // Set only when printers succeeded. It then carries the MSI code, which can be 1641 or
            // 3010.
            result ??= new InstallResult(MsiErrorCode, ExitReason.Success, SetupResult.Success);

            // Runs after the result is chosen. A registry failure is only logged and never changes
            // the result.
            WriteSetupLanguageToRegistry(userInput);
            return result;
        }

        private void WriteSetupLanguageToRegistry(UserInput userInput)
        {
            try
            {
                // The key is opened writable. If it does not exist, OpenSubKey returns null and
                // nothing is written.
                using (var key = Registry.LocalMachine.OpenSubKey(ProjectConstants.RegistrySettingsPath, true))
                    key?.SetValue("SetupLanguage", userInput.LanguageIso2LetterCode);
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Could not write setup language to registry!");
            }
        }

        /// <summary>
        /// PDF Architect is installed in the background only when the user selected it. Otherwise
        /// its installer is just copied.
        /// </summary>
        private void CopyOrInstallArchitect(UserInput userInput)
        {
            if (userInput.PdfArchitectIsSelected)
            {
                _logger.Info("Installing PDF Architect (in background)");
                _pdfArchitectTool.CopyAndInstallInBackground(userInput);
            }
            else
            {
                _logger.Info("Copying PDF Architect installer");
                _pdfArchitectTool.CopyInstallerToInstallDir(userInput);
            }
        }

        private async Task<bool> InstallPrinter(UserInput userInput)
        {
            var missingPrinters = GetMissingPrinters();

            // Printers are installed when the edition requires it or when any printer present
            // before the MSI is now gone. Otherwise this step counts as success.
            if (_editionProperties.InstallPrinter || missingPrinters.Any())
            {
                _logger.Info("Installing or updating printers");

                UpdateCurrentAction(_translation.InstallingPrinter);
                // Progress is set to a fixed 90 of 100 before the printer step starts.
                ProgressPercentageChanged?.Invoke(this, new ProgressEventArgs(90, 100));

                return await _printerInstaller.InstallOrUpdatePrinterIfRequired(userInput.InstallDirectory, missingPrinters);
            }

            return true;
        }

        private void CollectCurrentPrinters()
        {
            _previouslyInstalledPrinters = _printerHelper.GetPdfCreatorPrinters();
            _logger.Info("Current PDFCreator printers: " + string.Join(",", _previouslyInstalledPrinters));
        }

        private List<string> GetMissingPrinters()
        {
            var installedPrinters = _printerHelper.GetPdfCreatorPrinters();
            // Computes the set difference of names present before but not after. For example, {A,
            // B} before and {A} after gives {B}. New printers and duplicate names add no entries.
            var missingPrinters = _previouslyInstalledPrinters.Except(installedPrinters).ToList();
            if (missingPrinters.Any())
                _logger.Warn("Missing printers: " + string.Join(",", missingPrinters));
            return missingPrinters;
        }
    }
}
