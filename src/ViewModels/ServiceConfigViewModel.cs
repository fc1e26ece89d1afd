/*
 * Runs the page where the account for the service is chosen: either the system account, or a user
 * picked from the directory together with a password. Username and Password write straight into
 * the UserInput held here, which ExecuteWorkflowStep replaces with the workflow's instance. Apply
 * ends the step only if the system account is selected or a logon check with the given credentials
 * succeeds. Otherwise, the Win32 error left by the failed check is turned into an error message,
 * and the user stays on the page.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ServiceConfigViewModel : TranslatableViewModelBase<ServiceConfigViewTranslation>, IWorkflowViewModel
    {
        internal static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDirectoryObjectPicker _directoryObjectPicker;
        private readonly DelegateCommand _setUserCommand;
        private readonly DelegateCommand _applyCommand;
        private bool _userSelectionEnabled;
        /// <summary>
        /// A placeholder until ExecuteWorkflowStep; anything entered before that call is not
        /// carried over.
        /// </summary>
        private UserInput _userInput = new UserInput();
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();
        private readonly IInteractionRequest _interactionRequest;
        /// <summary>
        /// Defaults to the system account, so no credentials are needed unless the user switches.
        /// </summary>
        private bool _useSystemAccount = true;
        private readonly IServiceLogonCheckHelper _serviceLogonCheckHelper;
        public ICommand SetUserCommand => _setUserCommand;
        public ICommand ApplyCommand => _applyCommand;

        public bool UseSystemAccount
        {
            get => _useSystemAccount;
            set
            {
                // User selection is the inverse of the system-account choice. Each set clears the
                // chosen name, even when the value is unchanged; the password is kept.
                UserSelectionEnabled = !value;
                Username = "";
                SetProperty(ref _useSystemAccount, value);

                // Logged only when switching to a named user.
                if (UserSelectionEnabled == true)
                    Logger.Info("User selection was enabled for service config");
            }
        }

        public bool UserSelectionEnabled
        {
            get => _userSelectionEnabled;
            set => SetProperty(ref _userSelectionEnabled, value);
        }

        public string Username
        {
            get => _userInput.ServiceUsername;
            set
            {
                _userInput.ServiceUsername = value;
                RaisePropertyChanged(nameof(Username));
            }
        }

        public string Password
        {
            get => _userInput.ServicePassword;
            set
            {
                _userInput.ServicePassword = value;
                RaisePropertyChanged(nameof(Password));
            }
        }

        public ServiceConfigViewModel(ITranslationUpdater translationUpdater, IDirectoryObjectPicker directoryObjectPicker, IInteractionRequest interactionRequest, IServiceLogonCheckHelper serviceLogonCheckHelper) : base(translationUpdater)
        {
            _directoryObjectPicker = directoryObjectPicker;
            _interactionRequest = interactionRequest;
            _setUserCommand = new DelegateCommand(SelectUser);
            _applyCommand = new DelegateCommand(StartInstallOrUpdate);
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
        }

        private void StartInstallOrUpdate(object obj)
        {
            if (UserCanRunServices())
                _taskCompletionSource.TrySetResult(null);
        }

        private bool UserCanRunServices()
        {
            // The system account skips the logon check entirely.
            if (UseSystemAccount == true)
                return true;

            var canLogon = _serviceLogonCheckHelper.CanLogon(Username, Password);
            if (canLogon)
                return true;

            // Read right after the failed check, before another interop call can replace the
            // thread's last error.
            var lastWin32Error = Marshal.GetLastWin32Error();
            var message = "";
            switch (lastWin32Error)
            {
                case 1326: // ERROR_LOGON_FAILURE
                    message = Translation.LogonFailedMessage;
                    break;

                case 1385: // ERROR_LOGON_TYPE_NOT_GRANTED
                    message = Translation.NoServiceUserErrorMessage;
                    break;

                // Any other code is passed into the translated unknown-error message.
                default:
                    message = Translation.UnknownError(lastWin32Error);
                    break;
            }

            var userQuestion = new MessageInteraction(message, MessageOptions.OK, MessageIcon.Error);
            _interactionRequest.Raise(userQuestion);

            // Returning false leaves the step's task pending, so the user stays on the page.
            return false;
        }

        private void SelectUser(object obj)
        {
            var pickerResult = _directoryObjectPicker.InvokePickUser();
            // A cancelled or failed pick leaves the current name unchanged.
            if (pickerResult.Success == false)
                return;

            Username = pickerResult.Name;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // Required on every run; no input skips it.
            return true;
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            // From here on, Username and Password read and write the workflow's shared input.
            _userInput = userInput;

            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithWarning;
        }
    }
}
