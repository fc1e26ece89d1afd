/*
 * Backs the first setup screen. It keeps the user's choices (language, install folder, components,
 * license key and proxy) in a UserInput object, validates and activates the license key, and
 * completes a workflow step when the user starts the installation. The workflow calls
 * ExecuteWorkflowStep, which swaps in the shared UserInput, replays its values through the
 * property setters and returns a task. StartInstall completes that task only after the license,
 * folder-access and PDFCreator-confirmation checks pass. License work goes through a checker built
 * from the proxy settings and is skipped when the builder is the empty variant. StartView_OnLoaded
 * runs an update check that is cancelled once the step completes.
 */
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;
using taldario.Obsidian;
using taldario.Obsidian.Interaction.DialogInteractions;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.Translatable;
using NLog;
using Optional;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class StartViewModel : TranslatableViewModelBase<StartViewTranslation>, IWorkflowViewModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IEditionProperties _editionProperties;
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private ILicenseChecker _licenseChecker;
        /// <summary>
        /// Holds the result of the last online activation, either an Activation or a LicenseError.
        /// FinalLicenseCheck saves it only when it holds an activation.
        /// </summary>
        private Option<Activation, LicenseError> _activation;
        private readonly LicenseKeySyntaxChecker _licenseKeySyntaxChecker = new LicenseKeySyntaxChecker();
        private readonly ITranslationHelper _translationHelper;
        private readonly IInteractionInvoker _interactionInvoker;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IInstallDirectoryHelper _installDirectoryHelper;
        private readonly IUpdateManager _updateManager;
        private readonly SystemInterface.IEnvironment _environment;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IChromeOfferHelper _chromeOfferHelper;
        private readonly IBannerManagerFactory _bannerManagerFactory;
        /// <summary>
        /// Starts as a private instance and is replaced by the workflow's object in
        /// ExecuteWorkflowStep. Every setter writes into whichever object is current, so values set
        /// before that call are dropped when Init reloads from the new object.
        /// </summary>
        private UserInput _userInput = new UserInput();
        private LicenseStatus _licenseStatus;

        public IAsyncCommand StartInstallCommand { get; }
        public IAsyncCommand ProxySettingsCommand { get; }

        public System.Windows.Input.ICommand SelectInstallDirectoryCommand { get; }
        public System.Windows.Input.ICommand ToggleAdvancedOptionsCommand { get; }

        public AsyncCommand CheckLicenseKeyCommand { get; }

        public System.Windows.Input.ICommand UrlOpenCommand { get; }
        public System.Windows.Input.ICommand ShowLicenseCommand { get; }

        public bool ExpandAdvancedOptions { get; set; }

        public bool ShowPdfArchitect { get; }
        public bool ShowHotFolder => _editionProperties.OfferHotFolder;
        public bool ShowImages2Pdf => _editionProperties.OfferImages2Pdf;
        public bool ShowProxyConfig => _editionProperties.ShowProxyConfig;
        public bool LicenseCheckIsEnabled { get; }

        public bool IsUpdate => _setupStatusProvider.Status.IsUpdate;
        public bool ShowChromeCheckbox => _chromeOfferHelper.ShowChromeCheckbox;

        public StartViewModel(IEditionProperties editionProperties,
            ITranslationUpdater translationUpdater, ITranslationHelper translationHelper,
            ILicenseCheckerBuilder licenseCheckerBuilder, IInteractionRequest interactionRequest,
            IInteractionInvoker interactionInvoker,
            IPdfArchitectTool architectTool, ILicenseStatusHelper licenseStatusHelper,
            IUrlOpenCommand urlOpenCommand,
            IUpdateManager updateManager, SystemInterface.IEnvironment environment,
            ISetupStatusProvider setupStatusProvider,
            IInstallDirectoryHelper installDirectoryHelper,
            IChromeOfferHelper chromeOfferHelper,
            IBannerManagerFactory bannerManagerFactory,
            ShowLicenseCommand showLicenseCommand) : base(translationUpdater)
        {
            _editionProperties = editionProperties;
            _translationHelper = translationHelper;
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _interactionRequest = interactionRequest;
            _interactionInvoker = interactionInvoker;
            _licenseStatusHelper = licenseStatusHelper;
            _setupStatusProvider = setupStatusProvider;
            _installDirectoryHelper = installDirectoryHelper;
            _chromeOfferHelper = chromeOfferHelper;
            _bannerManagerFactory = bannerManagerFactory;
            _updateManager = updateManager;
            _environment = environment;
            // Computed once at construction, so PDF Architect being installed later in the session
            // does not change this flag.
            ShowPdfArchitect = _editionProperties.OfferPdfArchitect && !architectTool.IsInstalled();

            UrlOpenCommand = urlOpenCommand;
            ShowLicenseCommand = showLicenseCommand;

            ToggleAdvancedOptionsCommand = new DelegateCommand(ToggleAdvancedOptionsExecute);
            SelectInstallDirectoryCommand = new DelegateCommand(SelectInstallDirectoryCommandExecute);
            ProxySettingsCommand = new AsyncCommand(ProxySettingsExecute);
            CheckLicenseKeyCommand = new AsyncCommand(CheckLicenseKey);
            StartInstallCommand = new AsyncCommand(StartInstall);
            Languages = _translationHelper.GetAvailableLanguages();

            // License checking counts as disabled for any EmptyLicenseCheckerBuilder. In that case
            // _licenseChecker stays null, and CheckLicenseKey returns without doing anything.
            LicenseCheckIsEnabled = !(_licenseCheckerBuilder is EmptyLicenseCheckerBuilder);

            // The initial status is not valid and asks for a key, so FinalLicenseCheck blocks
            // until a key check succeeds, unless checking is disabled or offline activation is on.
            LicenseStatus = new LicenseStatus(false, Translation.PleaseEnterLicenseKey);
        }

        public string CurrentLanguage
        {
            get { return _translationHelper.CurrentLanguage.NativeName; }

            // The ISO code stored in the user input comes from the helper's resolved current
            // language, not from the assigned value. The setter also flags a language that exists
            // only in the application and not in the setup, and it starts loading banners for that
            // language in the background.
            set
            {
                _translationHelper.SetLanguage(value);

                _userInput.LanguageIso2LetterCode = _translationHelper.CurrentLanguage.Iso2;

                IsLanguageOnlyInApplication = !_translationHelper.CurrentLanguage.IsAvailable;

                LanguageOnlyInApplication =
                    string.Format(Translation.LanguageNotInSetup, _translationHelper.CurrentLanguage.CommonName);

                RaisePropertyChanged(nameof(LanguageOnlyInApplication));
                RaisePropertyChanged(nameof(IsLanguageOnlyInApplication));
                RaisePropertyChanged(nameof(CurrentLanguage));

                PreLoadBanners(_userInput.LanguageIso2LetterCode);
            }
        }

        public IEnumerable<Language> Languages { get; private set; }

        public bool DesktopShortcutIsSelected
        {
            get { return _userInput.DesktopShortcutIsSelected; }
            set
            {
                _userInput.DesktopShortcutIsSelected = value;
                RaisePropertyChanged(nameof(DesktopShortcutIsSelected));
            }
        }

        public string InstallDirectory
        {
            get { return _userInput.InstallDirectory; }

            set
            {
                // The assigned path passes through EnsurePDFCreatorFolder before it is stored, so
                // the stored value can differ from the one assigned. This applies to assignments
                // from the folder browser and from Init as well.
                _userInput.InstallDirectory = _installDirectoryHelper.EnsurePDFCreatorFolder(value);
                RaisePropertyChanged(nameof(InstallDirectory));
            }
        }

        public string InstallButtonText => IsUpdate ? Translation.Update : Translation.Install;

        public bool InstallPDFCreator { get; set; } = true;

        public string LicenseKey
        {
            get { return _userInput.LicenseKey; }
            set
            {
                // The key is normalized first, and an unchanged normalized key is ignored.
                // Otherwise the new key is stored and a license check is triggered before the
                // change notification is raised, so LicenseStatus moves through its checking
                // states from here.
                value = _licenseKeySyntaxChecker.NormalizeLicenseKey(value);
                if (_userInput.LicenseKey == value)
                    return;
                _userInput.LicenseKey = value;
                CheckLicenseKeyCommand.Execute(null);

                RaisePropertyChanged(nameof(LicenseKey));
            }
        }

        public bool PdfArchitectIsSelected
        {
            get { return _userInput.PdfArchitectIsSelected; }
            set
            {
                _userInput.PdfArchitectIsSelected = value;
                RaisePropertyChanged(nameof(PdfArchitectIsSelected));
            }
        }

        public bool Images2PdfIsSelected
        {
            get { return _userInput.Images2PdfIsSelected; }
            set
            {
                _userInput.Images2PdfIsSelected = value;
                RaisePropertyChanged(nameof(Images2PdfIsSelected));
            }
        }

        public bool HotFolderIsSelected
        {
            get { return _userInput.HotFolderIsSelected; }
            set
            {
                _userInput.HotFolderIsSelected = value;
                RaisePropertyChanged(nameof(HotFolderIsSelected));
            }
        }

        public string LanguageOnlyInApplication { get; set; } = "";

        public bool IsLanguageOnlyInApplication { get; set; } = true;

        /// <summary>
        /// Rebuilds the checker so later activations go through the given proxy settings. When
        /// checking is disabled, the field keeps its null value.
        /// </summary>
        private void UpdateLicenseChecker(UserInput userInput)
        {
            if (!LicenseCheckIsEnabled)
                return;

            _licenseChecker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings);
        }

        private void SelectInstallDirectoryCommandExecute(object obj)
        {
            var interaction = new FolderBrowserInteraction
            {
                Description = Translation.SelectSetupInstallDirectory,
                SelectedPath = InstallDirectory
            };

            _interactionInvoker.Invoke(interaction);

            // Only a confirmed selection changes the folder; a cancelled dialog keeps the current
            // one.
            if (interaction.Success)
                InstallDirectory = interaction.SelectedPath;
        }

        private async Task ProxySettingsExecute(object obj)
        {
            // The dialog is prefilled with the current proxy values. If the dialog does not
            // succeed, those values stay untouched.
            var proxySettingsInteraction = new ProxySettingsInteraction(_userInput.ProxySettings.ProxyAddress, _userInput.ProxySettings.ProxyUsername, _userInput.ProxySettings.ProxyPassword);

            await _interactionRequest.RaiseAsync(proxySettingsInteraction);

            if (proxySettingsInteraction.Success == false)
                return;

            _userInput.ProxySettings.ProxyAddress = proxySettingsInteraction.Address;
            Logger.Debug("User entered proxy address: " + _userInput.ProxySettings.ProxyAddress);
            _userInput.ProxySettings.ProxyUsername = proxySettingsInteraction.Username;
            _userInput.ProxySettings.ProxyPassword = proxySettingsInteraction.Password;

            // The checker must be rebuilt before the check below runs, otherwise the activation
            // would still go through the previous proxy settings.
            UpdateLicenseChecker(_userInput);

            //Check if the changed settings fixed possible errors
            CheckLicenseKeyCommand.Execute(null);
        }


        /// <summary>
        /// Runs the checks in a fixed order: license, then folder access, then confirmation when
        /// PDFCreator itself is deselected. It stops at the first one that fails and leaves the
        /// step pending, so the user can correct the input and press the button again.
        /// </summary>
        private async Task StartInstall(object o)
        {
            var valid = await FinalLicenseCheck();

            if (!valid)
                return;

            valid = await CheckInstallPathAccess();

            if (!valid)
                return;

            if (!InstallPDFCreator)
                if (!await QueryInstallPdfCreator())
                    return;

            // Completing this source resolves the task that ExecuteWorkflowStep returned, and it
            // also ends the update check started in StartView_OnLoaded.
            TaskCompletionSource.SetResult(null);
        }

        /// <summary>
        /// Returns true only when the user answers Yes; any other response keeps the user on this
        /// screen.
        /// </summary>
        private async Task<bool> QueryInstallPdfCreator()
        {
            var result = new MessageInteraction(
                Translation.InstallPdfCreatorInfo,
                MessageOptions.YesNo, MessageIcon.Info);

            await _interactionRequest.RaiseAsync(result);
            return result.Response == MessageResponse.Yes;
        }

        /// <summary>
        /// Offline activation or disabled checking skips the check. Otherwise an invalid status
        /// shows a warning and blocks. A valid status saves the stored activation if there is one,
        /// and if saving throws, the error text is shown with a retry hint and the start is
        /// blocked.
        /// </summary>
        private async Task<bool> FinalLicenseCheck()
        {
            if (OfflineActivationIsEnabled)
                return true;

            if (!LicenseCheckIsEnabled)
                return true;

            if (!LicenseStatus.LicenseIsValid)
            {
                Logger.Error("License is invalid: " + LicenseStatus.StatusString);
                var msgInteraction = new MessageInteraction(Translation.LicenseActivationFailed, MessageOptions.OK, MessageIcon.Warning);
                await _interactionRequest.RaiseAsync(msgInteraction);
                return false;
            }

            try
            {
                _activation.MatchSome(a => _licenseChecker.SaveActivation(a));
            }
            catch (Exception ex)
            {
                Logger.Error("Error saving activation: " + ex.Message);
                var messageInteraction = new MessageInteraction(Translation.RetrySavingActivation + Environment.NewLine + Environment.NewLine + ex.Message, MessageOptions.OK, MessageIcon.Error);
                _interactionRequest.Raise(messageInteraction);
                return false;
            }
            return true;
        }

        /// <summary>
        /// When the helper reports no access to the chosen folder, an error message is shown and
        /// the advanced options are expanded. Setting the property directly needs the manual change
        /// notification.
        /// </summary>
        private async Task<bool> CheckInstallPathAccess()
        {
            if (_installDirectoryHelper.CheckAccess(InstallDirectory))
                return true;

            var msgInteraction = new MessageInteraction(Translation.NoAccessToPath, MessageOptions.OK, MessageIcon.Error);
            await _interactionRequest.RaiseAsync(msgInteraction);
            ExpandAdvancedOptions = true;
            RaisePropertyChanged(nameof(ExpandAdvancedOptions));
            return false;
        }

        public bool OfflineActivationIsEnabled
        {
            get { return _userInput.OfflineActivationIsEnabled; }
            set
            {
                _userInput.OfflineActivationIsEnabled = value;
                RaisePropertyChanged(nameof(OfflineActivationIsEnabled));
                RaisePropertyChanged(nameof(InstallButtonText));
            }
        }

        /// <summary>
        /// Moves LicenseStatus through stages. An empty key asks for a key, and malformed syntax
        /// reports invalid syntax. Otherwise a "checking" status is shown while activation runs,
        /// followed by the status derived from the result. Nothing happens while no checker exists,
        /// that is before Init or when checking is disabled.
        /// </summary>
        private async Task CheckLicenseKey(object o)
        {
            if (_licenseChecker == null)
                return;

            if (string.IsNullOrEmpty(LicenseKey))
            {
                LicenseStatus = new LicenseStatus(false, Translation.PleaseEnterLicenseKey);
                return;
            }

            if (_licenseKeySyntaxChecker.ValidateLicenseKey(LicenseKey) != ValidationResult.Valid)
            {
                LicenseStatus = new LicenseStatus(false, Translation.InvalidLicenseKeySyntax);
                return;
            }

            LicenseStatus = new LicenseStatus(false, Translation.CheckingLicenseKey);
            // Activation runs on a thread-pool thread so the UI stays responsive. The result is
            // kept in _activation for FinalLicenseCheck to save.
            _activation = await Task.Run(() => _licenseChecker.ActivateWithKey(LicenseKey));
            LicenseStatus = _licenseStatusHelper.DetermineLicenseStatus(_activation, Translation);
        }

        public LicenseStatus LicenseStatus
        {
            get { return _licenseStatus; }
            private set
            {
                _licenseStatus = value;
                RaisePropertyChanged(nameof(LicenseStatus));
            }
        }

        /// <summary>
        /// UserOpenedAdvancedSettings is only ever set to true here, so it records that the section
        /// was opened at least once, not whether it is open now.
        /// </summary>
        private void ToggleAdvancedOptionsExecute(object obj)
        {
            ExpandAdvancedOptions = !ExpandAdvancedOptions;
            RaisePropertyChanged(nameof(ExpandAdvancedOptions));
            
            if (ExpandAdvancedOptions)
            {
                _userInput.UserOpenedAdvancedSettings = true;
            }
        }

        /// <summary>
        /// The workflow awaits this task for the whole start step, and StartInstall is what
        /// completes it.
        /// </summary>
        private readonly TaskCompletionSource<object> TaskCompletionSource = new TaskCompletionSource<object>();

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            // The shared object is swapped in before Init, so every setter Init calls writes into
            // the workflow's UserInput.
            _userInput = userInput;
            Init();
            return TaskCompletionSource.Task;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            return true;
        }

        /// <summary>
        /// Reassigns each value through its public setter so the side effects run: language
        /// handling and banner preloading, folder normalization, and change notifications. The
        /// license part comes last and keeps its order, because the checker must exist before the
        /// saved key is read and the key is evaluated after that.
        /// </summary>
        private void Init()
        {
            CurrentLanguage = _userInput.LanguageIso2LetterCode;
            InstallDirectory = _userInput.InstallDirectory;
            DesktopShortcutIsSelected = _userInput.DesktopShortcutIsSelected;
            PdfArchitectIsSelected = _userInput.PdfArchitectIsSelected;
            HotFolderIsSelected = _userInput.HotFolderIsSelected;
            Images2PdfIsSelected = _userInput.Images2PdfIsSelected;
            OfflineActivationIsEnabled = _userInput.OfflineActivationIsEnabled;

            if (LicenseCheckIsEnabled)
            {
                UpdateLicenseChecker(_userInput); //set the license checker to use the selected proxy configuration
                if (string.IsNullOrWhiteSpace(_userInput.LicenseKey))
                    _userInput.LicenseKey = _licenseChecker.GetSavedLicenseKey().ValueOr("");
                ReEvaluateLicenseKey();
            }
        }

        /// <summary>
        /// Forces a new check of the current key, since the LicenseKey setter ignores unchanged
        /// values. For example, with a stored key K, the field is set to the blank placeholder "
        /// ", and assigning K back makes the setter see a difference, store K and start
        /// CheckLicenseKey.
        /// </summary>
        private void ReEvaluateLicenseKey()
        {
            if (!LicenseCheckIsEnabled)
                return;
            
            var key = _userInput.LicenseKey;
            _userInput.LicenseKey = "   ";
            LicenseKey = key;
        }

        private void PreLoadBanners(string language)
        {
            // Banner loading runs in the background without being awaited, so a language change
            // does not wait for it.
            Task.Run(() =>
            {
                var bannerManager = _bannerManagerFactory.BuildBannerManager(language);
                bannerManager.LoadBanners();
            });
        }

        public CloseButtonAction CloseButton()
        {
            // Closing the setup from this step always asks for a confirming warning.
            return CloseButtonAction.CloseWithWarning;
        }

        /// <summary>
        /// After a language switch, the button text and the license status are rebuilt, because
        /// LicenseStatus strings come from Translation and re-evaluating the key regenerates them
        /// in the new language.
        /// </summary>
        protected override void OnTranslationChanged()
        {
            RaisePropertyChanged(nameof(InstallButtonText));
            ReEvaluateLicenseKey();
        }

        /// <summary>
        /// Checks for an update, and may install it, while the user works on this screen. The
        /// background task below cancels the token once the step's task completes, which stops the
        /// update check when installation starts. If an update was launched, the process exits with
        /// code 0.
        /// </summary>
        public async Task StartView_OnLoaded()
        {
            var cts = new CancellationTokenSource();

            /* We never cancel the task, but only the update manager.
             * This way, in the case of an error/update cancle with user input in the workflow,
             * the task will not complete and the UI is not closed immediately.
             */
            Task.Run(async () =>
            {
                await TaskCompletionSource.Task;
                cts.Cancel();
            });

            if (await _updateManager.CheckAndMaybeInstallUpdate(cts.Token))
            {
                Logger.Debug("Update was launched");
                _environment.Exit(0);
            }
        }
    }
}
