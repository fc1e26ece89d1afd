/*
 * Runs the last setup page, which offers to launch the installed program, open a help file or open
 * a priority-support page, and holds the workflow until the launch command ends it.
 * ExecuteWorkflowStep stores the UserInput and returns a task that completes only when the start
 * command runs, so the main workflow waits on this page. The commands read the install directory,
 * language and license key from that UserInput, which is null until ExecuteWorkflowStep has run.
 * The free-edition subclass also fetches a random inline banner for the user's language and
 * publishes it as a bindable UI element.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.SetupStatusExtension;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemInterface.IO;
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class FinalViewModel : TranslatableViewModelBase<FinalViewTranslation>, IWorkflowViewModel
    {
        /// <summary>
        /// Null until ExecuteWorkflowStep assigns it; every command below reads from it.
        /// </summary>
        protected UserInput UserInput;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly IEditionProperties _editionProperties;
        private ISetupStatusProvider _setupStatusProvider;
        private readonly IProcessStarter _processStarter;
        /// <summary>
        /// False here; the free-edition subclass overrides it to true.
        /// </summary>
        virtual public bool ShowBanner => false;

        public FinalViewModel(ITranslationUpdater translationUpdater, IUrlOpenCommand urlOpenCommand, IPDFCreatorVersionHelper versionHelper, IEditionProperties editionProperties, ISetupStatusProvider setupStatusProvider, IProcessStarter processStarter)
            : base(translationUpdater)
        {
            _setupStatusProvider = setupStatusProvider;
            _processStarter = processStarter;
            _versionHelper = versionHelper;
            _editionProperties = editionProperties;
            UrlOpenCommand = urlOpenCommand;

            StartPDFCreatorCommand = new DelegateCommand(StartPDFCreatorExecute);
            OpenUserGuideCommand = new DelegateCommand(OpenUserGuideExecute);
            // Priority support is only executable when the edition defines a priority-support key.
            PrioritySupportCommand = new DelegateCommand(PrioritySupportExecute, PrioritySupportCanExecute);
        }

        /// <summary>
        /// Completed only by the start command, so the workflow step ends when the user launches
        /// the program, whether or not the launch works.
        /// </summary>
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        public ICommand StartPDFCreatorCommand { get; private set; }
        public ICommand UrlOpenCommand { get; private set; }

        public ICommand OpenUserGuideCommand { get; private set; }

        public ICommand PrioritySupportCommand { get; private set; }

        private void StartPDFCreatorExecute(object o)
        {
            try
            {
                var pdfCreatorExePath = PathSafe.Combine(UserInput.InstallDirectory, "PDFCreator.exe");
                _processStarter.StartUnelevated(pdfCreatorExePath);
                Logger.Info("User launched PDFCreator");
            }
            catch
            {
                // A failed launch is only logged; the step still completes below, so a launch
                // error never keeps the setup on this page.
                Logger.Error("There was an error while launching PDFCreator");
            }

            _taskCompletionSource.TrySetResult(null);
        }

        private void OpenUserGuideExecute(object o)
        {
            try
            {
                var helpFilePath = PathSafe.Combine(UserInput.InstallDirectory, "PDFCreator_english.chm");
                // Only the code "de", in any case, switches to the German help file; any other
                // code, such as "fr", keeps the English one. A null code throws here, the catch
                // swallows it, and nothing opens.
                if (UserInput.LanguageIso2LetterCode.ToLower() == "de")
                    helpFilePath = PathSafe.Combine(UserInput.InstallDirectory, "PDFCreator_german.chm");
                _processStarter.StartUnelevated(helpFilePath);
            }
            catch
            {
                // ignored
            }
        }

        private void PrioritySupportExecute(object obj)
        {
            // The built URL is handed to the shared open-URL command as its parameter.
            var url = BuildPrioritySupportUrl(UserInput);
            UrlOpenCommand.Execute(url);
        }

        private string BuildPrioritySupportUrl(UserInput userInput)
        {
            var version = GetNormalizedVersionString();
            var licenseKey = userInput.LicenseKey;
            var edition = _editionProperties.PrioritySupportKey;

            // The edition's priority-support key, the normalized version and the license key go
            // into the query string as they are.
            return $"https://go.support.example/priority-support?edition={edition}&version={version}&license_key={licenseKey}";
        }

        /// <summary>
        /// Spaces and parentheses become underscores, a single pass collapses double underscores,
        /// and leading and trailing underscores are trimmed.
        /// </summary>
        private string GetNormalizedVersionString()
        {
            // for PDFCreator: 4.2.1 (Build 3527) -> 4.2.1_Build_3527
            return _versionHelper.FormatWithBuildNumber()
                .Replace(" ", "_")
                .Replace("(", "_")
                .Replace(")", "_")
                .Replace("__", "_")
                .Trim('_');
        }

        private bool PrioritySupportCanExecute(object obj)
        {
            // A null or empty key disables the priority-support command.
            return !string.IsNullOrEmpty(_editionProperties.PrioritySupportKey);
        }

        /// <summary>
        /// Shown only after a successful install.
        /// </summary>
        public bool IsStepRequired(UserInput userInput)
        {
            // Reads the shared setup status, which the progress step fills in before the main
            // window checks this step.
            return _setupStatusProvider.Status.InstalledSuccessfully();
        }

        virtual public Task ExecuteWorkflowStep(UserInput userInput)
        {
            // The commands depend on this assignment, so it must happen before the page can be
            // used.
            UserInput = userInput;
            // Returns the same pending task on every call; it is already complete if the start
            // command has run.
            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            // The install is done at this point, so closing asks for no confirmation.
            return CloseButtonAction.CloseWithoutWarning;
        }
    }

    public class FreeFinalViewModel : FinalViewModel
    {
        private readonly IPDFCreatorVersionHelper _pdfCreatorVersionHelper;
        private readonly IBannerManagerFactory _bannerManagerFactory;
        override public bool ShowBanner => true;
        public System.Windows.UIElement BannerControl { get; private set; }

        public FreeFinalViewModel(ITranslationUpdater translationUpdater, IUrlOpenCommand urlOpenCommand, IPDFCreatorVersionHelper pdfCreatorVersionHelper, IEditionProperties editionProperties, IBannerManagerFactory bannerManagerFactory, ISetupStatusProvider setupStatusProvider, IProcessStarter processStarter)
            : base(translationUpdater, urlOpenCommand, pdfCreatorVersionHelper, editionProperties, setupStatusProvider, processStarter)
        {
            _pdfCreatorVersionHelper = pdfCreatorVersionHelper;
            _bannerManagerFactory = bannerManagerFactory;
        }

        override public async Task ExecuteWorkflowStep(UserInput userInput)
        {
            // Set here because ApplyBanner reads the language code before the base call assigns
            // it.
            UserInput = userInput;
            // The banner task is not awaited, so the page waits for the user while the banner
            // loads alongside it.
            ApplyBanner();
            await base.ExecuteWorkflowStep(userInput);
        }

        private async Task ApplyBanner()
        {
            var bannerManager = _bannerManagerFactory.BuildBannerManager(UserInput.LanguageIso2LetterCode);
            // The "setup_final" placement selects the banner; if nothing matching is returned, or
            // the result is not an inline banner, the cast yields null and no banner is shown.
            var banner = await bannerManager.GetRandomBanner("setup_final") as taldario.Banners.InlineBanner;

            if (banner == null)
                return;

            BannerControl = banner.UiElement.Value;
            // Raised by hand because BannerControl is a plain auto-property.
            RaisePropertyChanged(nameof(BannerControl));
        }
    }
}
