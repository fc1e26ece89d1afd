/*
 * Shows the error page whenever the setup status does not report a successful install.
 * ExecuteWorkflowStep fills in the setup log path and picks a message. A failed uninstall of the
 * current version gets a dedicated message and hides the setup log link. Any other failure gets a
 * generic message carrying the MSI exit code. ShowError instead displays an exception's full text.
 * Both return the same task, and no member of this class completes it.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.SetupStatusExtension;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using NLog;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ErrorViewModel : TranslatableViewModelBase<ErrorViewTranslation>, IWorkflowViewModel
    {
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly ISetupRunner _setupRunner;
        private readonly IEditionProperties _editionProperties;
        private string _errorMessage;
        private string _logFile;

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }

        public ICommand OpenCommand { get; }
        /// <summary>
        /// Starts as Visible, the enum's default value. The setter does not notify, so the one
        /// place that changes it raises PropertyChanged itself.
        /// </summary>
        public Visibility ShowSetupLogVisibility { get; private set; }

        public string LogFile
        {
            get { return _logFile; }
            set { SetProperty(ref _logFile, value); }
        }

        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        public ErrorViewModel(ITranslationUpdater translationUpdater,
            ISetupStatusProvider setupStatusProvider,
            ISetupRunner setupRunner,
            IEditionProperties editionProperties,
            IUrlOpenCommand urlOpenCommand) : base(translationUpdater)
        {
            _setupStatusProvider = setupStatusProvider;
            _setupRunner = setupRunner;
            _editionProperties = editionProperties;
            OpenCommand = urlOpenCommand;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            return !_setupStatusProvider.Status.InstalledSuccessfully();
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            LogFile = _setupRunner.LogFile;
            // Example: an MsiUninstallFailed exit reason shows the uninstall message without the
            // log link; any other reason shows the exit code, for example 1603.
            if (_setupStatusProvider.Status.ExitReason == ExitReason.MsiUninstallFailed)
            {
                ErrorMessage = Translation.FailedToUninstallCurrentVersion;
                ShowSetupLogVisibility = Visibility.Collapsed;
                RaisePropertyChanged(nameof(ShowSetupLogVisibility));
            }
            else
                ErrorMessage = Translation.FormatErrorDuringSetup(_setupStatusProvider.Status.MsiExitCode);

            return _taskCompletionSource.Task;
        }

        public Task ShowError(Exception exception)
        {
            LogFile = _setupRunner.LogFile;

            // Exception.ToString includes the type, message, inner exceptions and stack trace, not
            // just the message.
            ErrorMessage = exception.ToString();
            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            // Closing on the error page uses the variant without a warning.
            return CloseButtonAction.CloseWithoutWarning;
        }
    }
}
