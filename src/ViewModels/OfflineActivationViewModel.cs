/*
 * Runs the offline license activation page. The license key is normalized as it is set, and once
 * its syntax is valid it is turned into an offline activation string. The license-server answer
 * set from the view is validated into either an activation or a license error, and that result is
 * turned into a license status. Continue is enabled only while that status says the license is
 * valid; pressing it saves the activation and ends the step, or shows the save error and keeps the
 * page open. The offline activator is only created in ExecuteWorkflowStep, so the members that use
 * it need that call first.
 */
using Optional;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class OfflineActivationViewModel : TranslatableViewModelBase<OfflineActivationTranslation>, IWorkflowViewModel
    {
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();
        private readonly IInteractionRequest _interactionRequest;
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private IOfflineActivator _offlineActivator;
        private UserInput _userInput;
        /// <summary>
        /// Keeps the last validated answer: either an activation or a license error. Only an
        /// activation is ever saved.
        /// </summary>
        private Option<Activation, LicenseError> _activation;
        private LicenseStatus _licenseStatus;
        public IUrlOpenCommand UrlOpenCommand { get; }
        public ILicenseKeySyntaxChecker LicenseKeySyntaxChecker { get; }
        public DelegateCommand ContinueButtonCommand { get; }

        public OfflineActivationViewModel(ITranslationUpdater translationUpdater, ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper,
            IInteractionRequest interactionRequest, IUrlOpenCommand urlOpenCommand, ILicenseKeySyntaxChecker licenseKeySyntaxChecker) : base(translationUpdater)
        {
            UrlOpenCommand = urlOpenCommand;
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _interactionRequest = interactionRequest;
            LicenseKeySyntaxChecker = licenseKeySyntaxChecker;
            // A placeholder until ExecuteWorkflowStep replaces it with the workflow's input.
            _userInput = new UserInput();
            // Starts as invalid, so Continue stays disabled until a server answer validates.
            _licenseStatus = new LicenseStatus(false, "");

            // Continue is executable only while the current status reports a valid license.
            ContinueButtonCommand = new DelegateCommand(ContinueExecute, o => _licenseStatus.LicenseIsValid == true);
        }

        public string LicenseKey
        {
            get => _userInput.LicenseKey;
            set
            {
                // The key is normalized on every set, so the stored key can differ from what was
                // typed. The activation string is notified as well because it is computed from the
                // key.
                _userInput.LicenseKey = LicenseKeySyntaxChecker.NormalizeLicenseKey(value);
                RaisePropertyChanged(nameof(LicenseKey));
                RaisePropertyChanged(nameof(OfflineActivationString));
            }
        }

        public string OfflineActivationString
        {
            get
            {
                // Until the key's syntax is valid, the view shows a translated syntax message
                // instead of an activation string; a valid key is trimmed before use.
                if (LicenseKeySyntaxChecker.ValidateLicenseKey(LicenseKey) == ValidationResult.Valid)
                    return _offlineActivator.BuildOfflineActivationString(LicenseKey.Trim());

                return Translation.InvalidLicenseKeySyntax;
            }
        }

        public LicenseStatus LicenseStatus
        {
            get => _licenseStatus;
            private set
            {
                _licenseStatus = value;
                RaisePropertyChanged(nameof(LicenseStatus));
            }
        }

        public string LicenseServerAnswer
        {
            set
            {
                // An empty or whitespace answer sets an invalid status with its own message; the
                // previously validated activation is left in place.
                if (string.IsNullOrWhiteSpace(value))
                {
                    LicenseStatus = new LicenseStatus(false, Translation.LicenseServerAnswerIsEmpty);
                }
                else
                {
                    _activation = _offlineActivator.ValidateOfflineActivationString(value);

                    LicenseStatus = _licenseStatusHelper.DetermineLicenseStatus(_activation, Translation);
                }
                // Makes the view re-query Continue after the status has changed.
                ContinueButtonCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // Shown only when offline activation was enabled earlier in the workflow.
            return userInput.OfflineActivationIsEnabled;
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            // Built before the key is assigned below, because that assignment notifies the
            // activation string, and reading that string calls the activator.
            _offlineActivator = _licenseCheckerBuilder.GetOfflineActivator();
            _userInput = userInput;
            // Going through the setter normalizes the key carried over from earlier steps and
            // refreshes both bound values.
            LicenseKey = _userInput.LicenseKey;

            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithWarning;
        }

        private void ContinueExecute(object o)
        {
            // Set before saving, so it stays true even when saving fails and the page stays open.
            _userInput.UsesOfflineActivation = true;

            if (!SaveActivationElseNotifyUser())
                return;

            _taskCompletionSource.TrySetResult(null);
        }

        private bool SaveActivationElseNotifyUser()
        {
            try
            {
                // Only an activation is saved; if the option holds a license error, nothing
                // happens here and the method reports success.
                _activation.MatchSome(a => _offlineActivator.SaveActivation(a));
            }
            catch (Exception ex)
            {
                var messageToUser = new MessageInteraction(
                    Translation.RetrySavingActivation + Environment.NewLine + Environment.NewLine + ex.Message,
                    MessageOptions.OK, MessageIcon.Error);

                // The exception text follows a blank line. The step is not completed, so the user
                // can press Continue again.
                _interactionRequest.Raise(messageToUser);
                return false;
            }

            return true;
        }
    }
}
