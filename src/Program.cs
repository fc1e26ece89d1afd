using System;
using System.Collections.Generic;
using System.Configuration;
using taldario.Banners.Helper;
using taldario.LicenseValidator.Interface.Tools;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemWrapper;
using SystemWrapper.IO;
using SystemWrapper.Microsoft.Win32;
using WixSharp.UI;

namespace taldario.PDFCreator.Setup.GUI
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            return (int)CreateSetupWorkflow(args).Run(args);
        }

        /// <summary>
        /// Builds the setup as it runs. The wizard's objects are created only when the window is
        /// launched, so the silent path never loads a WPF type.
        /// </summary>
        public static SetupWorkflow CreateSetupWorkflow(string[] args)
        {
#if PROFESSIONAL
            IEditionProperties editionProperties = new ProfessionalEditionProperties();
            ILicenseCheckerBuilder licenseCheckerBuilder = new LicenseCheckerBuilder();
#else
            IEditionProperties editionProperties = new FreeEditionProperties();
            ILicenseCheckerBuilder licenseCheckerBuilder = new EmptyLicenseCheckerBuilder();
#endif
            var setupStatusProvider = new SetupStatusProvider();
            var runtimeFileLocationProvider = new RuntimeFileLocationProvider(new AssemblyHelper());
            var processStarter = new ProcessStarter();
            var pdfArchitectTool = new PdfArchitectTool(runtimeFileLocationProvider, processStarter);
            var userInputHelper = new UserInputHelper(new DefaultInstallPathProvider(), editionProperties, pdfArchitectTool);
            var translationFactory = new TranslationFactory();
            var appSearchWrapper = new AppSearchWrapper();
            var printerHelper = new PrinterHelper();
            var wixSharpSetup = new GenericSetupWrapper(new Lazy<GenericSetup>(() => new GenericSetup(runtimeFileLocationProvider.MsiFilePath)));
            var setupRunner = new SetupRunner(new SetupParamsHelper(), new InnoSetupHelper(), printerHelper,
                new PrinterInstaller(runtimeFileLocationProvider, processStarter, printerHelper), new SettingsBackup(),
                pdfArchitectTool, editionProperties, userInputHelper, translationFactory, appSearchWrapper, wixSharpSetup, processStarter);
            var versionHelper = new PDFCreatorVersionHelper(setupRunner);
            var licenseStatusHelper = new LicenseStatusHelper();
            var installDirectoryHelper = new InstallDirectoryHelper(new DirectoryWrap());
            var serviceLogonCheckHelper = new ServiceLogonCheckHelper();

            var launchConditions = new List<ILaunchCondition>
            {
                new SameOrHigherVersionInstalled(appSearchWrapper, versionHelper, setupStatusProvider),
                new PDFCreatorServerInstalled(setupStatusProvider),
                new TerminalServerEditionIsRequired(editionProperties, setupStatusProvider)
            };

            var mainWindowLauncher = new DeferredMainWindowLauncher(() => CreateMainWindowLauncher(args, editionProperties,
                new TranslationUpdater(translationFactory), new TranslationHelper(translationFactory), licenseCheckerBuilder,
                licenseStatusHelper, setupRunner, setupStatusProvider, versionHelper, processStarter, pdfArchitectTool,
                installDirectoryHelper, serviceLogonCheckHelper, runtimeFileLocationProvider));

            return new SetupWorkflow(launchConditions, setupRunner, userInputHelper,
                new InstallCheckRunner(setupStatusProvider, editionProperties, versionHelper, pdfArchitectTool, new Tools()),
                new CommandLineHelper(), mainWindowLauncher,
                new VerySilentInstaller(licenseCheckerBuilder, licenseStatusHelper, setupRunner, installDirectoryHelper, serviceLogonCheckHelper),
                new LoggingHelper(new FileWrap()));
        }

        private static IMainWindowLauncher CreateMainWindowLauncher(string[] args, IEditionProperties editionProperties,
            ITranslationUpdater translationUpdater, ITranslationHelper translationHelper,
            ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper,
            ISetupRunner setupRunner, ISetupStatusProvider setupStatusProvider, IPDFCreatorVersionHelper versionHelper,
            IProcessStarter processStarter, IPdfArchitectTool pdfArchitectTool, IInstallDirectoryHelper installDirectoryHelper,
            IServiceLogonCheckHelper serviceLogonCheckHelper, IRuntimeFileLocationProvider runtimeFileLocationProvider)
        {
            var file = new FileWrap();
            var interactionRequest = new InteractionRequest();
            var windowHandleProvider = new WindowHandleProvider();
            var bannerManagerFactory = new BannerManagerFactory();
            var urlOpenCommand = new UrlOpenCommand(processStarter);
            var updateManager = new UpdateManager(ConfigurationManager.AppSettings["UpdateInfoUrl"], args, versionHelper, interactionRequest, processStarter);

            var startViewModel = new StartViewModel(editionProperties, translationUpdater, translationHelper, licenseCheckerBuilder,
                interactionRequest, new InteractionInvoker(), pdfArchitectTool, licenseStatusHelper, urlOpenCommand, updateManager,
                new EnvironmentWrap(), setupStatusProvider, installDirectoryHelper, new ChromeOfferHelper(editionProperties, new RegistryWrap(), file),
                bannerManagerFactory, new ShowLicenseCommand(interactionRequest, runtimeFileLocationProvider));
            var offlineActivationViewModel = new OfflineActivationViewModel(translationUpdater, licenseCheckerBuilder, licenseStatusHelper,
                interactionRequest, urlOpenCommand, new LicenseKeySyntaxChecker());
            var serviceConfigViewModel = new ServiceConfigViewModel(translationUpdater, new DirectoryObjectPicker(), interactionRequest, serviceLogonCheckHelper);
#if PROFESSIONAL
            var progressViewModel = new ProgressViewModel(translationUpdater, setupRunner, setupStatusProvider);
            var finalViewModel = new FinalViewModel(translationUpdater, urlOpenCommand, versionHelper, editionProperties, setupStatusProvider, processStarter);
#else
            var progressViewModel = new ProgressAdOfferViewModel(bannerManagerFactory, translationUpdater, setupRunner, setupStatusProvider, processStarter, windowHandleProvider);
            var finalViewModel = new FreeFinalViewModel(translationUpdater, urlOpenCommand, versionHelper, editionProperties, bannerManagerFactory, setupStatusProvider, processStarter);
#endif
            var errorStep = new ErrorStep(new ErrorViewModel(translationUpdater, setupStatusProvider, setupRunner, editionProperties, urlOpenCommand), new ErrorView());
            var steps = new IWorkflowStep[]
            {
                new WizardStep(WorkflowStep.StartStep, startViewModel, new StartView()),
                new WizardStep(WorkflowStep.OfflineActivationStep, offlineActivationViewModel, new OfflineActivationView(offlineActivationViewModel)),
                new WizardStep(WorkflowStep.ServiceConfigStep, serviceConfigViewModel, new ServiceConfigView()),
                new WizardStep(WorkflowStep.ArchitectSecondChanceStep, new ArchitectSecondChanceViewModel(translationUpdater, pdfArchitectTool), new ArchitectSecondChanceView()),
                new WizardStep(WorkflowStep.CheckMsiStep, new CheckForRunningAppsViewModel(translationUpdater, new MutexHelper()), new CheckForRunningAppsView()),
                new WizardStep(WorkflowStep.ProgressStep, progressViewModel, new ProgressView()),
                errorStep,
                new WizardStep(WorkflowStep.FinalStep, finalViewModel, new FinalView())
            };

            // Each interaction is shown as an overlay in the window until the user has answered.
            var markdownViewModel = new MarkdownViewModel(translationUpdater);
            var markdownView = new MarkdownView(markdownViewModel);
            var updateDownloadViewModel = new UpdateDownloadViewModel(translationUpdater, file, new Downloader(), new PathWrap(), new HashHelper());
            var updateDownloadView = new UpdateDownloadView(updateDownloadViewModel);
            interactionRequest.ShowInteraction = interaction =>
            {
                var window = (MainWindow)windowHandleProvider.Window;
                switch (interaction)
                {
                    case MessageInteraction message:
                        var messageView = new MessageView(message);
                        return window.ShowOverlay(messageView, messageView.Answered);
                    case ProxySettingsInteraction proxySettings:
                        var proxySettingsView = new ProxySettingsView(proxySettings);
                        return window.ShowOverlay(proxySettingsView, proxySettingsView.Answered);
                    case ShowMarkdownInteraction markdown:
                        return window.ShowOverlay(markdownView, markdownViewModel.SetInteraction(markdown));
                    default:
                        return window.ShowOverlay(updateDownloadView, updateDownloadViewModel.SetInteraction((UpdateDownloadInteraction)interaction));
                }
            };

            var viewModel = new MainWindowViewModel(translationUpdater, versionHelper, steps, interactionRequest, setupStatusProvider, errorStep, editionProperties);
            return new MainWindowLauncher(viewModel, windowHandleProvider);
        }

        /// <summary>
        /// Creates the wizard only when it is launched.
        /// </summary>
        private class DeferredMainWindowLauncher : IMainWindowLauncher
        {
            private readonly Func<IMainWindowLauncher> _createLauncher;

            public DeferredMainWindowLauncher(Func<IMainWindowLauncher> createLauncher)
            {
                _createLauncher = createLauncher;
            }

            public ExitReason LaunchMainWindow(UserInput userInput) => _createLauncher().LaunchMainWindow(userInput);
        }
    }
}
