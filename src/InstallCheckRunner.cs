/*
 * Gathers facts about a finished setup run and the installed PDF Architect, reports them through
 * InstallCheckHelper, and passes the install id it returns to IPdfArchitectTool as registry
 * campaign values. InitializeInstallCheckData must run before Run, because it records the start
 * time for the reported duration and the installed Architect version that both payloads use. Run
 * reads the shared SetupStatus, so it belongs after the setup has finished setting that status.
 * Any exception in Run is swallowed unless a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interfaces;
using taldario.PDFCreator.Setup.GUI.Properties;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.GUI
{
    public class InstallCheckRunner : IInstallCheckRunner
    {
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IEditionProperties _editionProperties;
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly IPdfArchitectTool _pdfArchitectTool;
        private readonly ITools _tools;

        private bool _latestPdfArchitectInstalled;
        private Version _alreadyInstalledPdfArchitectVersion;
        private DateTime _startTime;

        public InstallCheckRunner(ISetupStatusProvider setupStatusProvider, IEditionProperties editionProperties,
            IPDFCreatorVersionHelper versionHelper, IPdfArchitectTool pdfArchitectTool, ITools tools)
        {
            _setupStatusProvider = setupStatusProvider;
            _editionProperties = editionProperties;
            _versionHelper = versionHelper;
            _pdfArchitectTool = pdfArchitectTool;
            _tools = tools;
        }

        public void InitializeInstallCheckData()
        {
            // The start time is taken here so that durationInSeconds in Run covers the whole setup
            // session.
            _startTime = DateTime.Now;
            _alreadyInstalledPdfArchitectVersion = _tools.GetInstalledPdfArchitectVersion();

            _latestPdfArchitectInstalled = false;
            
            // When no version is installed, Architect is absent and cannot count as the latest.
            if (_alreadyInstalledPdfArchitectVersion != null)
            {
                // Only the major number is compared, so an installed version whose major equals or
                // exceeds the constant counts as latest, whatever its minor and build numbers.
                _latestPdfArchitectInstalled = _alreadyInstalledPdfArchitectVersion.Major >= ProjectConstants.CurrentPDFArchitectMajorVersion;
            }
        }

        public void Run(UserInput userInput)
        {
            // make sure the installer doesn't crash because of webrequest errors
            try
            {
                var setupStatus = _setupStatusProvider.Status;

                // Returning here sends no report and writes no PDF Architect registry values.
                if (setupStatus.ExitReason == ExitReason.SameOrHigherVersionInstalled)
                    return; // only start if a newer version gets installed

                var setupLanguage = userInput.LanguageIso2LetterCode;
                var isUpdate = setupStatus.IsUpdate;

                var pdfArchitectSelected = userInput.PdfArchitectIsSelected;
                var pdfArchitectAlreadyInstalled = _alreadyInstalledPdfArchitectVersion != null;
                var secondChanceSelection = userInput.PdfArchitectSecondChanceSelection;
                var openedAdvancedSettings = userInput.UserOpenedAdvancedSettings;

                var exitStatus = GetExitStatus(setupStatus);
                var exitReason = GetExitReason(setupStatus);

                // The workflow step enum is reported as its numeric value.
                var lastStep = (int)_setupStatusProvider.Status.CurrentStep;
                var durationInSeconds = (int)(DateTime.Now - _startTime).TotalSeconds;

                var setupPageCount = 3;

                var selectedComponents = GetSetupComponents(userInput);
                var campaign = Resources.Campaign;

                // The two empty strings fill report fields that this setup leaves blank.
                var installCheckProperties = new InstallCheckProperties(
                    _editionProperties.InstallCheckProductID,
                    _versionHelper.GetApplicationVersion(),
                    setupLanguage, string.Empty, string.Empty, campaign, isUpdate,
                    pdfArchitectSelected, secondChanceSelection,
                    pdfArchitectAlreadyInstalled, openedAdvancedSettings,
                    exitStatus, lastStep, durationInSeconds, setupPageCount, exitReason);

                // Selected components are joined as, for example, "PDFARCHITECT,HOTFOLDER", using
                // the same names CommandLineHelper looks for in the Components argument.
                var setupRuntimeProperties = new SetupRuntimeProperties(
                    userInput.ProxySettings.ProxyAddress,
                    userInput.ProxySettings.ProxyUsername,
                    userInput.ProxySettings.ProxyPassword,
                    _latestPdfArchitectInstalled,
                    _alreadyInstalledPdfArchitectVersion,
                    string.Join(",", selectedComponents),
                    userInput.SetupMode,
                    Environment.Is64BitOperatingSystem,
                    new Tools(),
                    new Kernel32());

                var logger = NLogLogger.CreateLogger();

                var installCheckHelper = new InstallCheckHelper(setupRuntimeProperties, new WebRequestSender(), logger);

                var result = installCheckHelper.RunInstallCheck(installCheckProperties);

                // The install id from the report becomes key2 with a "pdfc_" prefix, so id 123
                // gives "pdfc_123"; the update flag picks key1.
                var pdfArchitectParameters = new PdfArchitectParameters(
                    campaign,
                    "pdfc_" + result.InstallId,
                    _setupStatusProvider.Status.IsUpdate);

                _pdfArchitectTool.SetCmpValues(pdfArchitectParameters);
            }
            catch
            {
                // Failures such as web request errors must not crash the installer. With a
                // debugger attached they are rethrown so they stay visible.
                if (Debugger.IsAttached)
                    throw;
            }
        }

        /// <summary>
        /// Only these two reasons are passed on; every other exit reason is reported as None.
        /// </summary>
        private InstallCheckHelper.ExitReason GetExitReason(SetupStatus setupStatus)
        {
            if (setupStatus.ExitReason == ExitReason.TerminalServerEditionIsRequired)
            {
                return InstallCheckHelper.ExitReason.TerminalServerEditionIsRequired;
            }
            else if (setupStatus.ExitReason == ExitReason.PDFCreatorServerInstalled)
            {
                return InstallCheckHelper.ExitReason.PDFCreatorServerInstalled;
            }
            else
            {
                return InstallCheckHelper.ExitReason.None;
            }
        }

        /// <summary>
        /// Success and SuccessWithProblems map directly. Any other result counts as a critical
        /// error when the setup completed, and as a cancel when it stopped early.
        /// </summary>
        private InstallCheckHelper.ExitStatus GetExitStatus(SetupStatus status)
        {
            switch (status.Result)
            {
                case SetupResult.Success:
                    return InstallCheckHelper.ExitStatus.Success;

                case SetupResult.SuccessWithProblems:
                    return InstallCheckHelper.ExitStatus.Warning;

                default:
                    if (status.IsCompleted)
                    {
                        return InstallCheckHelper.ExitStatus.CriticalError;
                    }
                    return InstallCheckHelper.ExitStatus.Cancel;
            }
        }

        /// <summary>
        /// Names are added in a fixed order, so a full selection always lists PDFARCHITECT, then
        /// HOTFOLDER, then IMAGES2PDF.
        /// </summary>
        private IList<string> GetSetupComponents(UserInput userInput)
        {
            var setupComponents = new List<string>();
            if (userInput.PdfArchitectIsSelected)
                setupComponents.Add("PDFARCHITECT");
            if (userInput.HotFolderIsSelected)
                setupComponents.Add("HOTFOLDER");
            if (userInput.Images2PdfIsSelected)
                setupComponents.Add("IMAGES2PDF");

            return setupComponents;
        }
    }
}
